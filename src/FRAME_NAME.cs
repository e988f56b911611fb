/// <summary>
/// Names screens in Main, Sub and Modal groups; None is -1, so MainIntro takes the value 0.
/// </summary>
public enum FRAME_NAME
{
    None = -1,

    MainIntro,
    MainEntry,
    MainCenter,
    MainGame,
    MainPlay,

    SubExpectResult,
    SubMyExpect,
    SubHorseChart,
    SubRacing,

    /// <summary>
    /// The modal group starts at 9 and ends with ModalBetting at 21.
    /// </summary>
    ModalAlert,
    ModalSelectHorse,
    ModalAdjustExpect,
    ModalTrend,
    ModalTotalRaceInfo,
    ModalOdds,
    ModalShop,
    ModalDarkHorse,
    ModalDetailView,
    ModalHorseRank,
    ModalHelp,
    ModalAds,
    ModalBetting,
}

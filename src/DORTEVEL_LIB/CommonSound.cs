/*
 * Holds the Resources paths of the game's sound clips as string constants: four numbered derby
 * race clips, a click clip and a game-win clip, all under Sound.
 */
namespace DORTEVEL_LIB
{
    /// <summary>
    /// Clip names: paths of sound files under Resources.
    /// </summary>
    public class CommonSound
    {
        public const string DERBY_RACE_0 = "Sound/derby_race_0";
        public const string DERBY_RACE_1 = "Sound/derby_race_1";
        public const string DERBY_RACE_2 = "Sound/derby_race_2";
        public const string DERBY_RACE_3 = "Sound/derby_race_3";
        public const string COMMON_CLICK_0 = "Sound/common_click_0";
        public const string COMMON_GAME_WIN_3 = "Sound/common_game_win_3";
    }
}

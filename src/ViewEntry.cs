/// <summary>
/// Declares sound tags with None as 0, and scenes valued ENTRY 0, LOBBY 1, GAME 2.
/// </summary>
public enum SoundTag
{
    None = 0,
    Derby,
    Slot,
    Baccarat,
    Bingo,
}
public enum Scene
{
    ENTRY = 0,
    LOBBY,
    GAME,
}

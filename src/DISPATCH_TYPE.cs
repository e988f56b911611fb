/// <summary>
/// Lists dispatch kinds; None is -1, so LobbyUpdate takes the value 0.
/// </summary>
public enum DISPATCH_TYPE
{
    None = -1,
    LobbyUpdate,
}

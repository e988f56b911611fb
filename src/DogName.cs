/// <summary>
/// Lists seven coat names, numbered 0 to 6 in the order declared.
/// </summary>
public enum DogName
{
    FawnBrindle = 0,
    Fawn,
    WhiteBrindle,
    White,
    WhiteBlack,
    Black,
    DarkBrindle,
}

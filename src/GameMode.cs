/// <summary>
/// Three game modes: normal, a specified floor, and bonus.
/// </summary>
public enum GameMode
{
    Normal,
    SpecifiedFloor,
    Bonus
}

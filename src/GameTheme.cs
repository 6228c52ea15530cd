/// <summary>
/// Theme choices: Standard as the zero default, plus Christmas.
/// </summary>
public enum GameTheme
{
    Standard,
    Christmas
}

/// <summary>
/// Environment kinds (menu, game, cut scene), with None as the zero default.
/// </summary>
public enum EnvironmentType
{
    None,
    Menu,
    Game,
    CutScene,
}

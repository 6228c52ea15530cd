/// <summary>
/// Game setup steps, valued in listed order from Initialized to FocusedOnCharacter.
/// </summary>
public enum GameStep
{
    Initialized,
    SceneReady,
    FocuedOnButcher,
    ButcherStartedWalk,
    FocusedOnCharacter
}

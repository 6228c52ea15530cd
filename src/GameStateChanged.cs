/// <summary>
/// Callback signature that passes a single boolean state to handlers.
/// </summary>
public delegate void GameStateChanged(bool state);

/// <summary>
/// Delegate type for input handlers that receive one Direction argument.
/// </summary>
public delegate void InputEvent(Direction direction);

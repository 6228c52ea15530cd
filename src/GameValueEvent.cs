/// <summary>
/// Callback signature that passes a change value together with a total.
/// </summary>
public delegate void GameValueEvent(int changeValue, int total);

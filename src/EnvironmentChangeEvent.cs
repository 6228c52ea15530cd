/// <summary>
/// Callback signature for handlers that receive the new EnvironmentType.
/// </summary>
public delegate void EnvironmentChangeEvent(EnvironmentType newEnvironmentType);

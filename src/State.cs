/// <summary>
/// A two-value Off/On switch; a default-initialized State is Off.
/// </summary>
public enum State
{
	Off,
	On
}

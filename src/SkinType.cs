/// <summary>
/// An enum holding one value, Default, which is also its zero value.
/// </summary>
public enum SkinType
{
	Default
}

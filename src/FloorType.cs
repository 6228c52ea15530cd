/// <summary>
/// Floor kinds, with NotSelected as the zero default value.
/// </summary>
public enum FloorType
{
    NotSelected,
    Standard,
    Freezer,
}

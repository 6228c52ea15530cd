/// <summary>
/// Four directions in clockwise order from Right, plus Unknown with value 4.
/// </summary>
public enum Direction
{
    Right,
    Bottom,
    Left,
    Up,
    Unknown
}

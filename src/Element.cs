/// <summary>
/// Common base of coins, doors, magnet, shield and cage; adds no members.
/// </summary>
public class Element : WorldObject
{
}

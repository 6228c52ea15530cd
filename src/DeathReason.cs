/// <summary>
/// Causes of death; None is set explicitly to 8, so values 6 and 7 have no name.
/// </summary>
public enum DeathReason
{
    Butcher,
    BBQ,
    Electricity,
    Grinder,
    Knives,
    Saw,
    None = 8, 
}

/// <summary>
/// Character kinds, with None as the zero default value.
/// </summary>
public enum CharacterType
{
    None,
    FarmPig,
    BadPig,
    StylishPig,
    SuperPig,
    Butcher,
}

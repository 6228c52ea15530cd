/// <summary>
/// Callback signature for handlers that receive the new Character.
/// </summary>
public delegate void CharacterEvent(Character newCharacter);

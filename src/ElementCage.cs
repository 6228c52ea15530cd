/// <summary>
/// Cage pickup; ActivePrefabsContainer pools elements by this exact runtime type.
/// </summary>
public class ElementCage : Element
{
}

/// <summary>
/// Shield pickup; pooled by its exact type through GetElement.
/// </summary>
public class ElementShield : Element
{
}

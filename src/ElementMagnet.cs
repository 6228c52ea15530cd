/// <summary>
/// Magnet pickup; pooled by its exact type through GetElement.
/// </summary>
public class ElementMagnet : Element
{
}

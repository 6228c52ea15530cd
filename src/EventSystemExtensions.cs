/*
 * Extension that asks the EventSystem whether the pointer is over any UI object.
 */
using UnityEngine.EventSystems;

public static class EventSystemExtensions
{
	public static bool IsPointerOverUIObject(this EventSystem eventSystem)
	{
		return eventSystem.IsPointerOverGameObject();
	}
}

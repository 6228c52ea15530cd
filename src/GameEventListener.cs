/*
 * Component that subscribes to its GameEvent while enabled and invokes its UnityEvent response
 * whenever that event is raised.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameEventListener : MonoBehaviour
{
    public GameEvent Event;
    public UnityEvent Response;

    private void OnEnable()
    {
        Event.RegisterListener(this);
    }

    /// <summary>
    /// Unregistering on disable keeps inactive objects from being called.
    /// </summary>
    private void OnDisable()
    {
        Event.UnregisterListener(this);
    }

    public void OnEventRaised()
    {
        Response.Invoke();
    }
}

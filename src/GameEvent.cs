/*
 * Event asset that GameEventListener components register with. Raise calls each registered
 * listener's OnEventRaised.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "[Event]", menuName = "Data/Event/Standard", order = 0)]
public class GameEvent : ScriptableObject
{
    private List<GameEventListener> listeners;

    public GameEvent()
    {
        this.listeners = new List<GameEventListener>();
    }

    [ButtonAttribute(ButtonSizes.Large), GUIColorAttribute(0, 1, 0)]
    public void Raise()
    {
        if(this.listeners != null)
        {
            // Walking backwards means a listener that removes itself during its response does not
            // shift the listeners still waiting to be called.
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                listeners[i].OnEventRaised();
            }
        }
    }

    public void RegisterListener(GameEventListener listener)
    {
        // A null list is logged and replaced, so registration still goes ahead.
        if (listeners == null)
        {
            Debug.LogError("Null listeners");
            listeners = new List<GameEventListener>();
        }

        // Add does not check for duplicates, so a listener registered twice is called twice per
        // Raise.
        listeners.Add(listener);
    }

    public void UnregisterListener(GameEventListener listener)
    {
        if (listeners == null)
        {
            Debug.LogError("Null listeners");
            listeners = new List<GameEventListener>();
        }

        // Remove drops only the first matching entry.
        listeners.Remove(listener);
    }
}

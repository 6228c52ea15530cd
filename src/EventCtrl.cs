/*
 * Holds only public event fields on one component, a shared point for input, environment,
 * character, coin, pause and back-button events.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class EventCtrl : MonoBehaviour
{
    public InputEvent OnSwipe;
    public EnvironmentChangeEvent OnEnvironmentChange;
    /// <summary>
    /// Uses the same event type as the change event above, so both take the same kind of listener.
    /// </summary>
    public EnvironmentChangeEvent OnEnvironmentReady;
    public CharacterEvent OnCharacterChanged;
    public CharacterEvent OnCharacterPurchased;
    public GameValueEvent CoinsChanged;
    public GameStateChanged GameIsPaused;
    public VoidEvent AndroidBackButtonPressed;
}

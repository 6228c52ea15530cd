using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "[IntVar]", menuName = "Data/Variables/Int", order = 0)]
public class IntVariable : ScriptableObject
{
    [SerializeField]
    private int _value;

    [TitleAttribute("Should we invoke event on change?")]
    [EnumToggleButtonsAttribute]
    public State UseEvent = State.Off;
    
    [Header("Invoke when changed")]
    [ShowIfAttribute("ShouldShowEvent",true)]
    public GameEvent Event;

    public int Value
    {
        get
        {
            return _value;
        }

        // Raises Event on every assignment while UseEvent is on, equal values included, so ++ on
        // Value raises once per increment.
        set
        {
            _value = value;
            if (UseEvent == State.On && Event != null)
            {
                Event.Raise();
            }
        }
    }

    /// <summary>
    /// Named by the ShowIf attribute above; renaming it breaks that inspector condition.
    /// </summary>
    public bool ShouldShowEvent()
    {
        return UseEvent == State.On;
    }
}

using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "[BoolVar]", menuName = "Data/Variables/Bool", order = 2)]
public class BoolVariable : ScriptableObject
{
    [SerializeField]
    private bool _value;

    [TitleAttribute("Should we invoke event on change?")]
    [EnumToggleButtonsAttribute]
    public State UseEvent = State.Off;
    
    [Header("Invoke when changed")]
    [ShowIfAttribute("ShouldShowEvent",true)]
    public GameEvent Event;

    public bool Value
    {
        get
        {
            return _value;
        }

        // Raises Event on every assignment when one is set, equal values included; UseEvent only
        // controls whether the field shows in the inspector.
        set
        {
            _value = value;
            if (Event != null)
            {
                Event.Raise();
            }
        }
    }

    public bool ShouldShowEvent()
    {
        return UseEvent == State.On;
    }
}

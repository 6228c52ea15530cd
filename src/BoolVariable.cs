/*
 * Stores a bool in an asset whose setter can raise a GameEvent. UseEvent switches that on, and
 * ShouldShowEvent lets Odin's ShowIf display the Event field only while UseEvent is On.
 */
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

        // Raises Event on every assignment while UseEvent is on, equal values included.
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
    /// ShowIfAttribute finds this method by its string name, so renaming it breaks that inspector
    /// condition.
    /// </summary>
    public bool ShouldShowEvent()
    {
        return UseEvent == State.On;
    }
}

/*
 * Stores a float in an asset and raises Event on every assignment whenever Event is set, with no
 * on/off switch.
 */
using UnityEngine;
using Sirenix.OdinInspector;


[CreateAssetMenu(fileName = "[FloatVar]", menuName = "Data/Variables/Float", order = 1)]
public class FloatVariable : ScriptableObject
{
    [SerializeField]
    public float _value;

    [Header("Invoke when changed")]
    public GameEvent Event;

    public float Value
    {
        get
        {
            return _value;
        }

        set
        {
            _value = value;
            if(Event != null)
            {
                Event.Raise();
            }
        }
    }
}

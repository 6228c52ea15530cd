/*
 * Inspector debug settings that can force the device to be treated as an iPhone X.
 */
using Sirenix.OdinInspector;

using UnityEngine;

[CreateAssetMenu(fileName = "[Container]Debug", menuName = "Data/Containers/Debug", order = 1)]
public class DebugContainer : ScriptableObject
{
    public bool TestingEnabled = false;
    
    [TitleAttribute("Set device as IphoneX")]
    [ShowIfAttribute("TestingEnabled",true)]
    [HideLabelAttribute]
    [EnumToggleButtonsAttribute]
    public State IsIPhoneX = State.Off;
    
    
    /// <summary>
    /// Null when testing is off, so callers can tell "no override" from false. Otherwise it is true
    /// only while the toggle is On.
    /// </summary>
    public bool? IsIphoneX 
    {
        get
        {
            if (TestingEnabled)
            {
                return IsIPhoneX==State.On;
            }

            return null;
        }
    }
}

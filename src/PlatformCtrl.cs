/*
 * Holds a platform's slot index, where 0 is the front, and its seated character.
 */
using UnityEngine;

// Control system
public class PlatformCtrl : MonoBehaviour
{
    public int atIndex = 0;
    public CharacterType characterForPlace = CharacterType.None;

    [Header("active data")]
    public Character asignedCharacter = null;
}

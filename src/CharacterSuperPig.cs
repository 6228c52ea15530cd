/*
 * Empty CharacterPlayer subclass with no behaviour beyond the base.
 */
using UnityEngine;

public class CharacterSuperPig : CharacterPlayer {

}

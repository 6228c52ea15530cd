/*
 * Empty subclass whose type selects the snowman Christmas explosion.
 */
using UnityEngine;

public class CharacterStylishPig : CharacterPlayer {

}

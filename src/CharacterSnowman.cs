/*
 * Adds nothing itself; being this type selects the Snowdie death sound.
 */
using UnityEngine;

public class CharacterSnowman : CharacterStylishPig
{

}

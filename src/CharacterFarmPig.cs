/*
 * Adds nothing to CharacterPlayer; its type alone picks the farm pig carried.
 */
using UnityEngine;

public class CharacterFarmPig : CharacterPlayer
{

}

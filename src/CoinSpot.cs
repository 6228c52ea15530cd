/*
 * Marks a scene spot with a Direction for other code to read.
 */
using UnityEngine;


public class CoinSpot : MonoBehaviour
{
    public Direction direction;
}

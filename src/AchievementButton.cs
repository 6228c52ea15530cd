/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class AchievementButton : MonoBehaviour
{
    
}

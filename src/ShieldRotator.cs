/*
 * Spins this object a full turn about the up axis every two seconds while enabled, and cancels its
 * tweens when disabled.
 */
using UnityEngine;

public class ShieldRotator : MonoBehaviour
{
    private void OnEnable()
    {
        LeanTween.rotateAround(gameObject, Vector3.up, 360, 2).setLoopClamp();
    }

    private void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}

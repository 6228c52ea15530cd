/*
 * Holds two floats; RunIdleRotation has an empty body.
 */
using UnityEngine;

public class UIElementRotator : MonoBehaviour
{
	public float from;

	public float offset;

	public void RunIdleRotation ()
	{
	}
}

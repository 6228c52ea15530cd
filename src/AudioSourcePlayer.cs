/*
 * Lets a named sound child play its assigned AudioSource.
 */
using UnityEngine;

public class AudioSourcePlayer : MonoBehaviour
{
	public AudioSource source;

	public void Play()
	{
		source.Play();
	}
}

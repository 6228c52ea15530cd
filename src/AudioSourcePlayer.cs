using UnityEngine;

public class AudioSourcePlayer : MonoBehaviour
{
	public AudioSource source;

	public void Play()
	{
		if (Game.Manager.Data.SoundState)
		{
			source.Play();
		}
	}
}

/*
 * Moves, scales and shows an effect object, then plays every listed particle system; scale 2
 * doubles each axis.
 */
using UnityEngine;

public class ParticleEffect : MonoBehaviour
{
	public ParticleSystem[] Particles;

	public void StartAt(Vector3 position, float scale = 1f)
	{
		transform.position = position;
		transform.localScale = Vector3.one * scale;
		gameObject.SetActive(true);
		for (int i = 0; i < Particles.Length; i++)
		{
			Particles[i].Play();
		}
	}
}

using UnityEngine;

/// <summary>
/// The ice cage dropped by the IceBlock pick-up; the first butcher it touches is frozen.
/// </summary>
public class CageDropParent : MonoBehaviour
{
	public bool coughtSomething;

	void OnTriggerEnter(Collider other)
	{
		if (!coughtSomething && other.gameObject.GetComponent<CharacterEnemy>() != null)
		{
			coughtSomething = true;
			Game.EnvironmentGame.StopButcher();
		}
	}
}

using System.Collections;
using UnityEngine;

public class ElementCoin : Element
{
	public bool isCenteringAfterCollect = true;
	public bool isCollected;
	public Room parent;

	const float flySpeed = 40f;

	/// <summary>
	/// A pooled coin is collectable again each time it is reactivated.
	/// </summary>
	void OnEnable()
	{
		isCollected = false;
	}

	/// <summary>
	/// After the delay the coin flies from startPosition to the target, taking longer the farther it
	/// is, then goes back to the pool.
	/// </summary>
	public void Collect(Transform target, Vector3 startPosition, float distance, float delay)
	{
		StartCoroutine(FlyTo(target, startPosition, 0.1f + distance / flySpeed, delay));
	}

	IEnumerator FlyTo(Transform target, Vector3 startPosition, float duration, float delay)
	{
		yield return new WaitForSeconds(delay);
		float time = 0f;
		while (time < duration)
		{
			time += Time.deltaTime;
			transform.position = Vector3.Lerp(startPosition, target.position, time / duration);
			yield return null;
		}
		Game.Manager.ActivePrefabs.DisableCoin(this);
	}
}

using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts the number shown by the TextMeshProUGUI on this object up or down to a value over a
/// duration. The three flags are accepted but not used yet.
/// </summary>
public class IntTextValue : MonoBehaviour
{
	int current;
	Coroutine running;

	public void Run(int value, float duration, bool? bump, bool? normal, bool? doubled)
	{
		Run(current, value, duration, bump, normal, doubled);
	}

	public void Run(int from, int to, float duration, bool? bump, bool? normal, bool? doubled)
	{
		if (running != null)
		{
			StopCoroutine(running);
			running = null;
		}
		// Without a duration, or on an inactive object where no coroutine can run, the value is set at once.
		if (duration <= 0f || !gameObject.activeInHierarchy)
		{
			SetValue(to);
			return;
		}
		running = StartCoroutine(Count(from, to, duration));
	}

	IEnumerator Count(int from, int to, float duration)
	{
		float time = 0f;
		while (time < duration)
		{
			time += Time.deltaTime;
			SetValue(Mathf.FloorToInt(Mathf.Lerp(from, to, time / duration)));
			yield return null;
		}
		SetValue(to);
		running = null;
	}

	void SetValue(int value)
	{
		current = value;
		GetComponent<TextMeshProUGUI>().text = value.ToString();
	}
}

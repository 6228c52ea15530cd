using UnityEngine;

/// <summary>
/// One of the scenes the game switches between. Swipes reach it only while it is the current
/// environment.
/// </summary>
public class EnvironmentManagerBase : MonoBehaviour
{
	public EnvironmentType environmentType;
	public GameObject RoomParent;

	protected virtual void Awake()
	{
		Game.Events.OnSwipe += OnSwipe;
	}

	private void OnSwipe(Direction direction)
	{
		if (Game.Manager.Session.CurrentEnvironment == environmentType)
			OnSwipeEvent(direction);
	}

	public virtual void OnSwipeEvent(Direction direction)
	{
	}

	/// <summary>
	/// Makes this the current environment and tells the listeners.
	/// </summary>
	public void Activate()
	{
		gameObject.SetActive(true);
		Game.Manager.Session.CurrentEnvironment = environmentType;

		if (Game.Events.OnEnvironmentChange != null)
			Game.Events.OnEnvironmentChange(environmentType);
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}
}

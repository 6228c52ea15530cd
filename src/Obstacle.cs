using UnityEngine;

/// <summary>
/// Hazard placed by a room. Rooms set its fields, call OnInitialize when it is placed and
/// OnCharacterEnteredRoom when the pig enters; from then on it is safe and dangerous in turn, safe
/// for GameEnvironment.obstacleSafePlaceTime, and its collider is live only while dangerous.
/// </summary>
public class Obstacle : WorldObject
{
	public Room currentRoom;
	public bool HasCollisionEnabled = true;
	public bool isTutorialObstacle;
	public int roomIndex;

	public ObstacleCollider DangerCollider;
	public float dangerTime = 1f;

	public bool isRunning;
	public bool isDangerous;
	public float phaseTimer;

	public virtual void OnInitialize()
	{
		isRunning = false;
		SetDangerous(false);
	}

	public virtual void OnCharacterEnteredRoom()
	{
		isRunning = true;
	}

	/// <summary>
	/// Time left in the current phase.
	/// </summary>
	public float PhaseTimeLeft
	{
		get { return (isDangerous ? dangerTime : Game.EnvironmentGame.obstacleSafePlaceTime) - phaseTimer; }
	}

	void Update()
	{
		if (!isRunning || Game.EnvironmentGame.GameIsPaused)
		{
			return;
		}

		phaseTimer += Time.deltaTime;
		if (PhaseTimeLeft <= 0f)
		{
			SetDangerous(!isDangerous);
		}
	}

	void SetDangerous(bool state)
	{
		isDangerous = state;
		phaseTimer = 0f;
		DangerCollider.gameObject.SetActive(state);
	}
}

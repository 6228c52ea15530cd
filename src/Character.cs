using UnityEngine;

/// <summary>
/// Base of the pigs and the butcher. Update runs OnMenuUpdate or OnGameUpdate for the current
/// environment; CharacterPlayer and CharacterEnemy do their own looking and moving there.
/// </summary>
public class Character : WorldObject
{
	public CharacterType Type;
	public GameObject VisualParent;
	public GameObject Shadow;

	public bool autoLookAtCamera;
	public bool isCought;

	protected float movementDelay;

	/// <summary>
	/// The biker's special doubles its speed and skips the easing (CharacterPlayer.OnGameUpdate).
	/// </summary>
	public bool IsBikerAndSpecialActive
	{
		get { return this is CharacterBadPig && Game.HUD.GameHud.SpecialAbility.abilityState == SpecialAbilityState.Active; }
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Update()
	{
		switch (Game.Manager.Session.CurrentEnvironment)
		{
			case EnvironmentType.Menu: OnMenuUpdate(); break;
			case EnvironmentType.Game: OnGameUpdate(); break;
		}
	}

	protected virtual void OnMenuUpdate()
	{
	}

	protected virtual void OnGameUpdate()
	{
	}

	protected virtual void OnCharacterReachedMiddle()
	{
		Game.EnvironmentGame.OnCharacterReachedMiddle();
	}

	public virtual void SetTarget(Room start, Room end, int endStep, Vector3 targetPos, bool easeIn, bool easeOut)
	{
	}

	/// <summary>
	/// Units per second: OverallSpeedValue * PigSpeedMultiplier (25 * 0.5 = 12.5), and the super pig
	/// is faster by SuperPigMovementCoeficent (1 doubles it).
	/// </summary>
	protected float CharacterOverallSpeed()
	{
		GameBalanceData balance = Game.Constants.BalancingData;
		float speed = balance.OverallSpeedValue * balance.PigSpeedMultiplier;
		if (this is CharacterSuperPig)
		{
			speed *= 1f + balance.SuperPigMovementCoeficent;
		}
		return speed;
	}

	/// <summary>
	/// Puts the character in a new run, no longer caught.
	/// </summary>
	public void SetupCharacter(Transform parent, Vector3 position)
	{
		transform.SetParent(parent);
		transform.position = position;
		isCought = false;
		gameObject.SetActive(true);
	}

	public void ActivateVisual()
	{
		VisualParent.SetActive(true);
		if (this is CharacterBadPig)
		{
			(this as CharacterBadPig).SetPigVisualStates(true);
		}
	}

	public void DeactivateVisual()
	{
		VisualParent.SetActive(false);
	}

	/// <summary>
	/// Hides the biker's pig but leaves the bike.
	/// </summary>
	public void DeactivateVisualOnlyBikerHog()
	{
		if (this is CharacterBadPig)
		{
			(this as CharacterBadPig).SetPigVisualStates(false);
		}
	}

	public void ActivateShadow()
	{
		Shadow.SetActive(true);
	}

	public void DeactivateShadow()
	{
		Shadow.SetActive(false);
	}
}

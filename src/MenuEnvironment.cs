/*
 * Menu room scene object, reached through the static Instance, which hands out the carousel's
 * platforms and platform offset straight from PlatformRotator.
 */
using UnityEngine;

/// <summary>
/// The character selection room: platforms carousel, doors and confetti.
/// </summary>
public class MenuEnvironment : EnvironmentManagerBase
{
	public static MenuEnvironment Instance;

	public PlatformRotatorCtrl PlatformRotator;
	public FactoryTextsCtrl factoryTexts;
	public Animator DoorsAnimator;
	public ParticleSystem[] Confetti;
	public Transform lookPoint;
	public Transform lookPointProfile;

	protected override void Awake()
	{
		// Instance is set before base.Awake, so it already points here while the base setup runs.
		Instance = this;
		base.Awake();
	}

	public PlatformCtrl[] GetPlatforms()
	{
		return PlatformRotator.Platforms;
	}

	public Vector3 GetPlatformOffset()
	{
		return PlatformRotator.PlatformOffset;
	}
}

/*
 * Cycles a special-ability button through 20 seconds OnCooldown, then ReadyToActivate, then 3
 * seconds Active, and back to cooldown. Update runs the timer only while the game is unpaused and
 * the player has moved after a stop. The button calls OnButtonActivate, which acts only in the
 * ready state. Activate and Deactivate switch the images, burning effect, camera zoom and the
 * character's special state together, and Reset reuses Deactivate.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialAbilityCtrl : MonoBehaviour
{
	public Image imageBg;
	public Image imageCooldown;
	public Image imageCooldownGlow;
	public Image imageReadyToActivate;

	public Image pulseReadyGlow;

	public GameObject BurningEffect;
	public GameObject OverlayWheel;

	const float specialAbilityTime = 3;
	const float cooldownTime = 20;

	[ShowOnly]
	public float specialAbilityTimer = 0;
	[ShowOnly]
	public SpecialAbilityState abilityState = SpecialAbilityState.OnCooldown;

	/// <summary>
	/// This makes the warning pulse play once per cooldown; Deactivate clears it.
	/// </summary>
	bool didPulseBeforeReady = false;

	float percentage = 0;

	private void Update()
	{
		if (Game.EnvironmentGame.GameIsPaused || !Game.EnvironmentGame.HasMovedAfterStop)
		{
			return;
		}

		if (abilityState == SpecialAbilityState.Active)
		{
			specialAbilityTimer -= Time.deltaTime;
			if (specialAbilityTimer <= 0)
			{
				Deactivate();
			}
		}
		else if (abilityState == SpecialAbilityState.OnCooldown)
		{
			specialAbilityTimer -= Time.deltaTime;
			UpdateFillerVisual(specialAbilityTimer, cooldownTime);
			// With under 4 seconds left, the glow flashes once before the button becomes ready.
			if (specialAbilityTimer < 4 && !didPulseBeforeReady)
			{
				didPulseBeforeReady = true;
				PulseTimer();
			}

			if (specialAbilityTimer <= 0)
			{
				SetReady();
			}
		}
	}

	void PulseTimer()
	{
		imageCooldownGlow.color = new Color(1, 1, 1, 0);
		LeanTween.color(imageCooldownGlow.GetComponent<RectTransform>(), new Color(1, 1, 1, 1), 0.5f).setLoopPingPong(1);
		// Each ping-pong lasts about one second, so the one-second delay runs the second flash
		// right after the first.
		LeanTween.color(imageCooldownGlow.GetComponent<RectTransform>(), new Color(1, 1, 1, 1), 0.5f).setLoopPingPong(1).setDelay(1);
	}

	void DoPulseReadyGlow()
	{
		pulseReadyGlow.gameObject.SetActive(true);
		pulseReadyGlow.GetComponent<CanvasGroup>().alpha = 1;
		pulseReadyGlow.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		// Over one second the glow grows from 0.8 to 3 times scale while fading out.
		LeanTween.scale(pulseReadyGlow.GetComponent<RectTransform>(), new Vector3(3, 3, 3), 1f);
		LeanTween.alphaCanvas(pulseReadyGlow.GetComponent<CanvasGroup>(), 0, 1f);
	}

	public void Reset()
	{
		Deactivate();
	}

	public void ToggleAvailability(bool state)
	{
		// Only the first child is shown or hidden.
		transform.GetChild(0).gameObject.SetActive(state);
	}

	public void Activate()
	{
		// A caught character cannot activate, and nothing changes.
		if (Game.EnvironmentGame.CurrentCharacter.isCought)
		{
			return;
		}

		Game.Audio.PlayAudio("Special", "Biker");

		
		Game.EnvironmentGame.CameraGame.SetBoostTargetZoom();
		
		imageCooldownGlow.color = new Color(1, 1, 1, 0);

		imageBg.gameObject.SetActive(false);
		imageCooldown.gameObject.SetActive(false);
		imageReadyToActivate.gameObject.SetActive(true);
		OverlayWheel.SetActive(false);

		BurningEffect.gameObject.SetActive(true);
		BurningEffect.gameObject.GetComponent<Animator>().Rebind();
		BurningEffect.gameObject.GetComponent<Animator>().Play("Default");
		abilityState = SpecialAbilityState.Active;
		// The timer now counts down the 3-second active period.
		specialAbilityTimer = specialAbilityTime;

		Game.EnvironmentGame.CurrentCharacter.SetSpecialState(true);
		if (Game.EnvironmentGame.CurrentCharacter is CharacterBadPig)
		{
			(Game.EnvironmentGame.CurrentCharacter as CharacterBadPig).BikeSpecialParticles.SetActive(true);
		}
	}

	public void SetReady()
	{
		DoPulseReadyGlow();

		imageCooldownGlow.color = new Color(1, 1, 1, 0);
		imageReadyToActivate.gameObject.transform.localScale = Vector3.one;
		LeanTween.scale(imageReadyToActivate.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setEasePunch();

		BurningEffect.gameObject.SetActive(false);
		imageBg.gameObject.SetActive(false);
		imageCooldown.gameObject.SetActive(false);
		imageReadyToActivate.gameObject.SetActive(true);
		OverlayWheel.SetActive(false);

		// Update does nothing in this state, so the button waits here until it is pressed.
		abilityState = SpecialAbilityState.ReadyToActivate;
	}

	/// <summary>
	/// This returns the button to a full cooldown with an empty filler, default zoom and the
	/// special state off.
	/// </summary>
	public void Deactivate()
	{
		pulseReadyGlow.gameObject.SetActive(false);

		imageCooldownGlow.color = new Color(1, 1, 1, 0);

		imageBg.gameObject.SetActive(true);
		imageCooldown.gameObject.SetActive(true);
		imageReadyToActivate.gameObject.SetActive(false);
		OverlayWheel.SetActive(true);
		UpdateFillerVisual(cooldownTime, cooldownTime);
		didPulseBeforeReady = false;

		Game.EnvironmentGame.CameraGame.SetDefaultTargetZoom();
		

		BurningEffect.gameObject.SetActive(false);
		abilityState = SpecialAbilityState.OnCooldown;
		specialAbilityTimer = cooldownTime;

		Game.EnvironmentGame.CurrentCharacter.SetSpecialState(false);
		if (Game.EnvironmentGame.CurrentCharacter is CharacterBadPig)
		{
			(Game.EnvironmentGame.CurrentCharacter as CharacterBadPig).BikeSpecialParticles.SetActive(false);
		}
	}

	public void OnButtonActivate()
	{
		if (abilityState == SpecialAbilityState.ReadyToActivate)
		{
			Activate();
		}
	}

	void UpdateFillerVisual(float current, float max)
	{
		// The fill is 1 - current/max, so it rises from 0 to 1 as the timer falls; 15 of 20
		// seconds left gives 0.25.
		percentage = (1 - ((1 / max) * current));
		imageCooldown.fillAmount = percentage;
	}
}

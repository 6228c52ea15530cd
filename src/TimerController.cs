/*
 * Runs one timed powerup at a time. StartPowerup sets the type, icon and background, fades the
 * panel in and notifies the HUD, which replaces any running powerup and restarts the timer. Update
 * fills the timer image and calls EndPowerup once the duration passes. EndPowerup unfreezes the
 * butcher for IceBlock, clears the type and fades the panel out.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour
{
	public Image icon;
	public Image PowerupTimer;

	public const float powerupTimeShield = 20;
	public const float powerupTimeMagnet = 20;
	public const float powerupTimeIceBlock = 10;

	public PowerupType activePowerup;

	public float PowerupTime
	{
		get
		{
			switch (activePowerup)
			{
				case PowerupType.IceBlock: return powerupTimeIceBlock;
				case PowerupType.Magnet: return powerupTimeMagnet;
				case PowerupType.Shield: return powerupTimeShield;
				// Unlisted types return -1, so a timer started with one ends on the first unpaused
				// frame.
				default: return -1;
			}
		}
	}

	[HideInInspector]
	public float powerupTimer = 0;

	public void Reset()
	{
		EndPowerup();
	}

	public void StartPowerup(PowerupType type)
	{
        activePowerup = type;
        PowerupIconContainer iconContainer = Game.Manager.CustomAssets.GetPowerupContainer(type);
        icon.sprite = iconContainer.icon;
        PowerupTimer.sprite = iconContainer.background;
		powerupTimer = 0;
		transform.GetChild(0).gameObject.SetActive(true);
		// Cancelling first stops a pending fade-out from hiding the panel after it reappears.
		LeanTween.cancel(transform.GetChild(0).gameObject);
		transform.GetChild(0).GetComponent<CanvasGroup>().alpha = 0;
		LeanTween.alphaCanvas(transform.GetChild(0).GetComponent<CanvasGroup>(), 1, 0.3f);
		Game.HUD.GameHud.gameNotifications.PowerupActivated(type);
        Game.EnvironmentGame.ToggleEffectsBasedOnState();
	}

	public void EndPowerup()
	{
        powerupTimer = 0;
        // The type is checked before it is cleared, because it decides whether to unfreeze.
        if (activePowerup == PowerupType.IceBlock)
        {
            Game.EnvironmentGame.Butcher.UnfreezePosition();
        }
        activePowerup = PowerupType.None;
		
		LeanTween.cancel(transform.GetChild(0).gameObject);
		LeanTween.alphaCanvas(transform.GetChild(0).GetComponent<CanvasGroup>(), 0, 0.3f).setOnComplete(() =>
		{
			transform.GetChild(0).gameObject.SetActive(false);
		});

		Game.EnvironmentGame.ToggleEffectsBasedOnState();
	}

	void Update()
	{
		if (Game.EnvironmentGame.GameIsPaused)
		{
			return;
		}

		if (activePowerup != PowerupType.None)
		{
			powerupTimer += Time.deltaTime;
            // The fill rises from 0 to 1 over the duration; 5 seconds into a 10-second IceBlock
            // gives 0.5.
            PowerupTimer.fillAmount = (1f/PowerupTime) * powerupTimer;
			if (powerupTimer >= PowerupTime)
			{
				EndPowerup();
			}
		}

	}
}

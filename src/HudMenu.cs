/*
 * Menu HUD that listens for character selection and purchase events while enabled. On selection it
 * plays a special idle animation and, for characters the player doesn't own, shows the matching
 * unlock button and price. On purchase it plays an animation, an effect, confetti and timed
 * sounds, and hides both unlock buttons.
 */
using TMPro;
using UnityEngine;

public class HudMenu : HudBase
{
	public UIButton UnlockButton;
	public UIButton UnlockButtonForInsta;
	public TextMeshProUGUI unlockPrice;

	public AchievementButton AchievmentBtn;
	public Transform FreeCoinsCenteredPosition;

	public CongratzEffect characterPurchasedEffect;


	/// <summary>
	/// Subscriptions are paired with the removals in OnDisable, so a disabled HUD receives no
	/// events.
	/// </summary>
	private void OnEnable()
	{
		Game.Events.OnCharacterChanged += OnCharacterChanged;
		Game.Events.OnCharacterPurchased += OnCharacterPurchased;
	}

	private void OnDisable()
	{
		Game.Events.OnCharacterChanged -= OnCharacterChanged;
		Game.Events.OnCharacterPurchased -= OnCharacterPurchased;
	}

	/// <summary>
	/// The handler casts to CharacterPlayer without a check, so the event must deliver that type;
	/// owned characters also become the game's selected character.
	/// </summary>
	private void OnCharacterChanged(Character selected)
	{
		((CharacterPlayer)selected).PlayAnimationIdleSpecial();
		if (Game.Manager.CharacterCtrl.PlayerHasCharacter(selected.Type))
		{
			Game.EnvironmentGame._selectedCharacter = selected.Type;
			UnlockButton.gameObject.SetActive(false);
			UnlockButtonForInsta.gameObject.SetActive(false);
		}
		else
		{
			// The stylish pig gets its own unlock button in place of the priced one, though the
			// price text is still set.
			if (selected is CharacterStylishPig)
			{
				UnlockButton.gameObject.SetActive(false);
				UnlockButtonForInsta.gameObject.SetActive(true);
			}
			else
			{
				UnlockButton.gameObject.SetActive(true);
				UnlockButtonForInsta.gameObject.SetActive(false);
			}
			unlockPrice.text = Game.Constants.GetPriceByCharType(selected.Type).ToString();
		}
		Game.EnvironmentMenu.factoryTexts.SetTo(selected.Type);
	}

	private void OnCharacterPurchased(Character purchased)
	{
		((CharacterPlayer)purchased).PlayAnimationPurchased(false);

		characterPurchasedEffect.Show();
		for (int i = 0; i < Game.EnvironmentMenu.Confetti.Length; i++)
		{
			Game.EnvironmentMenu.Confetti[i].Play();
		}
		Game.Audio.PlayConfeti1();
		// Confetti sounds alternate in two pairs, at 0, 0.2, 1.75 and 1.95 seconds.
		LeanTween.delayedCall(0.2f, Game.Audio.PlayConfeti2);
		LeanTween.delayedCall(1.75f, Game.Audio.PlayConfeti1);
		LeanTween.delayedCall(1.95f, Game.Audio.PlayConfeti2);

		if (purchased is CharacterStylishPig)
		{
			UnlockButton.gameObject.SetActive(false);
			UnlockButtonForInsta.gameObject.SetActive(false);
		}
		else
		{
			UnlockButton.gameObject.SetActive(false);
			UnlockButtonForInsta.gameObject.SetActive(false);
		}
	}
}

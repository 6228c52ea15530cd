/*
 * Settings popup that toggles the saved music and sound flags and switches the Facebook login
 * state. Each toggle flips the flag in Game.Manager.Data, saves it, then refreshes the on/off
 * objects and icons and tells the manager to apply the change. The Facebook button logs out, or
 * logs in asking for publish_actions; the login callback Result relabels the buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopupSettings : Popup
{
	public CustomAssetsManager CustomAssets;

	public GameObject OnMusic;

	public GameObject OffMusic;

	public GameObject OnSound;

	public GameObject OffSound;

	public GameObject RestorePurchases;

	public GameObject Music;

	public GameObject Sound;

	public Image SoundImg;

	public Image MusicImg;

	public TextMeshProUGUI[] FacebookText;

	protected override void OnOpenStarted ()
	{
		// Visuals are refreshed before the base open runs, so the popup appears showing the saved
		// state.
		ToggleVisuals();
		base.OnOpenStarted();
	}

	private void OnEnable ()
	{
		// Hides the restore-purchases entry every time the popup is enabled.
		RestorePurchases.SetActive(false);
	}

	public void ToggleMusic ()
	{
		Game.Manager.Data.MusicState = !Game.Manager.Data.MusicState;
		// The flag is saved before UpdateMusic applies it.
		Game.Save(Game.Manager.Data);
		SetMusic();
	}

	private void SetMusic ()
	{
		ToggleVisuals();
		Game.Manager.UpdateMusic();
	}

	public void ToggleSound ()
	{
		Game.Manager.Data.SoundState = !Game.Manager.Data.SoundState;
		Game.Save(Game.Manager.Data);
		SetSound();
	}

	private void SetSound ()
	{
		ToggleVisuals();
		Game.Manager.UpdateSound();
	}

	private void ToggleVisuals ()
	{
		// Each flag shows one of its on/off objects and sets a green or gray sprite.
		if (Game.Manager.Data.SoundState)
		{
			OnSound.SetActive(true);
			OffSound.SetActive(false);
			SoundImg.sprite = CustomAssets.SoundGreen;
		}
		else
		{
			OnSound.SetActive(false);
			OffSound.SetActive(true);
			SoundImg.sprite = CustomAssets.SoundGray;
		}
		if (Game.Manager.Data.MusicState)
		{
			OnMusic.SetActive(true);
			OffMusic.SetActive(false);
			MusicImg.sprite = CustomAssets.MusicGreen;
		}
		else
		{
			OnMusic.SetActive(false);
			OffMusic.SetActive(true);
			MusicImg.sprite = CustomAssets.MusicGray;
		}
		ToggleFacebookVisuals();
	}

	private void ToggleFacebookVisuals ()
	{
		// Without an initialized SDK the labels keep their current text.
		if (!FB.IsInitialized)
		{
			return;
		}
		// Every label gets the same text: "Logout" when logged in, otherwise "Connect".
		for (int i = 0; i < FacebookText.Length; i++)
		{
			if (FB.IsLoggedIn)
			{
				FacebookText[i].SetText("Logout");
				continue;
			}
			FacebookText[i].SetText("Connect");
		}
	}

	public void OnFacebookClick ()
	{
		Debug.Log("OnFacebookClick");
		if (!FB.IsInitialized)
		{
			Debug.Log("Is not initialized");
			return;
		}
		if (FB.IsLoggedIn)
		{
			Debug.Log("Is logged in");
			FB.LogOut();
			ToggleFacebookVisuals();
			return;
		}
		Debug.Log("Is logged out");
		// Result receives the outcome of this login request.
		FB.LogInWithPublishPermissions(new List<string> { "publish_actions" }, Result);
	}

	public void Result (ILoginResult result)
	{
		Debug.Log("Result received");
		if (result != null)
		{
			Debug.Log("Raw result :" + result.RawResult);
			if (AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions != null)
			{
				if (AccessToken.CurrentAccessToken.Permissions.Contains<string>("publish_actions"))
				{
					Debug.Log("have publish actions");
				}
				else
				{
					Debug.Log("no publish actions");
				}
			}
			else if (AccessToken.CurrentAccessToken == null)
			{
				Debug.Log("Access tokoken is null");
			}
			else
			{
				Debug.Log("Permissions is null");
			}
		}
		// Relabels even when result is null, so the button matches the SDK's current login state.
		ToggleFacebookVisuals();
	}
}

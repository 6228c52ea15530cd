using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the popups placed under it.
/// </summary>
public class PopupManager : MonoBehaviour
{
	public static PopupManager Instance;

	public List<Popup> AllPopups;

	private void Awake()
	{
		Instance = this;
		AllPopups = new List<Popup>(GetComponentsInChildren<Popup>(true));
	}

	private void OnEnable()
	{
		Game.Events.AndroidBackButtonPressed += OnBackButton;
	}

	private void OnDisable()
	{
		Game.Events.AndroidBackButtonPressed -= OnBackButton;
	}

	/// <summary>
	/// The back key closes the open popup if the user may close it; in a run with none open it
	/// pauses, as the pause button does.
	/// </summary>
	private void OnBackButton()
	{
		Popup top = AllPopups.FindLast(m => m.isOpen);
		if (top == null)
		{
			if (Game.Manager.Session.CurrentEnvironment == EnvironmentType.Game && !Game.EnvironmentGame.GameIsPaused && !Game.EnvironmentGame.isCought)
				OpenPause();
		}
		else if (top.userCanCloseThisWindow)
		{
			if (top is PopupPause)
				ClosePause();
			else if (top is PopupComics)
				CloseComics();
			else
				top.Close();
		}
	}

	public bool PopupIsOpen
	{
		get { return AllPopups.Exists(m => m.isOpen); }
	}

	public T GetPopup<T>() where T : Popup
	{
		return AllPopups.Find(m => m is T) as T;
	}

	public void OpenSettings()
	{
		GetPopup<PopupSettings>().Open();
	}

	public void OpenDailyGift()
	{
		GetPopup<PopupDailyGift>().Open();
	}

	public void OpenAchievements()
	{
		GetPopup<PopupAchievements>().Open();
	}

	public void CloseAchievements()
	{
		GetPopup<PopupAchievements>().Close();
	}

	public void CloseAchievementsInGame()
	{
		GetPopup<PopupAchievementsInGame>().Close();
	}

	public void OpenAllowNotifications()
	{
		GetPopup<PopupAllowNotificaitons>().Open();
	}

	public void CloseAllowNotifications()
	{
		GetPopup<PopupAllowNotificaitons>().Close();
	}

	public void OpenRateUs()
	{
		GetPopup<PopupRateUs>().Open();
	}

	public void CloseRateUs()
	{
		GetPopup<PopupRateUs>().Close();
	}

	public void OpenComics()
	{
		GetPopup<PopupComics>().Open();
	}

	/// <summary>
	/// During a run, closing the comics starts the tutorial.
	/// </summary>
	public void CloseComics()
	{
		PopupComics comics = GetPopup<PopupComics>();
		if (!comics.isOpen)
			return;

		comics.Close();

		if (Game.Manager.Session.CurrentEnvironment == EnvironmentType.Game)
			Game.EnvironmentGame.OnComicsClosed();
	}

	public void OpenPause()
	{
		Game.EnvironmentGame.GameIsPaused = true;
		GetPopup<PopupPause>().Open();
	}

	public void ClosePause()
	{
		GetPopup<PopupPause>().Close();
		Game.EnvironmentGame.GameIsPaused = false;
	}

	public void OpenContinuation()
	{
		GetPopup<PopupContinuation>().Open();
	}

	public void CloseContinuation()
	{
		GetPopup<PopupContinuation>().Close();
	}

	public void OpenResult()
	{
		GetPopup<PopupResult>().Open();
	}

	public void CloseResult()
	{
		GetPopup<PopupResult>().Close();
	}

	public void OpenNoInternet()
	{
		GetPopup<PopupNoInternet>().Open();
	}

	public void CloseNoInternet()
	{
		GetPopup<PopupNoInternet>().Close();
	}

	public void OpenDebug()
	{
		GetPopup<PopupDebug>().Open();
	}

	public void CloseDebug()
	{
		GetPopup<PopupDebug>().Close();
	}

	/// <summary>
	/// No coins store exists; offline the no-internet popup is shown, online nothing opens.
	/// </summary>
	public void OpenCoinsPurchase()
	{
		if (!Game.Manager.HasInternet())
			OpenNoInternet();
	}
}

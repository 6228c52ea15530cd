/*
 * Notification-permission popup. Its ShouldShow check passes when it hasn't been seen before or
 * this session and the daily reward index is 0 and collected. When opening finishes it records
 * that it was seen and saves. A coroutine then reveals stars one by one, fades in the yes and no
 * buttons and pulses the yes button. Yes stores consent, saves, schedules notifications and
 * closes; both answers close the popup and are logged to analytics.
 */
using System.Collections;
using UnityEngine;

public class PopupAllowNotificaitons : Popup
{
	public GameObject[] Stars;
	public GameObject YesButton;
	public GameObject NoButton;

	public bool ShouldShow()
    {
		Debug.Log("Game.Manager.Data.HasSeenNotifPopup " + Game.Manager.Data.HasSeenNotifPopup);
		Debug.Log("Game.Manager.Session.HasShownNotificationPopup " + Game.Manager.Session.HasShownNotificationPopup.Value);
		Debug.Log("Game.Manager.Data.DailyRewardContainer.Index == 0 " + (Game.Manager.Data.DailyRewardContainer.Index == 0));
		Debug.Log("Game.Manager.Data.DailyRewardContainer.isCollected " + Game.Manager.Data.DailyRewardContainer.isCollected);
		// All four conditions are required: the saved flag blocks later sessions and the session
		// flag blocks reopening within this one.
		if (!Game.Manager.Data.HasSeenNotifPopup && !Game.Manager.Session.HasShownNotificationPopup.Value && Game.Manager.Data.DailyRewardContainer.Index == 0 && Game.Manager.Data.DailyRewardContainer.isCollected)
        {
			return true;
        }
		return false;
    }

	public void OnYes()
    {
        Game.Manager.Data.HasAllowedNotif = true;
		Game.Save(Game.Manager.Data);
		Game.Manager.GetComponent<LocalNotificationCtrl>().DoNotifications();
		Game.Popups.CloseAllowNotifications();
		Game.Manager.AnalyticsCtrl.LogAllowNotifs(true);
	}

	public void OnNo()
    {
        Game.Popups.CloseAllowNotifications();
		Game.Manager.AnalyticsCtrl.LogAllowNotifs(false);
	}
	protected override void OnOpenFinished()
    {
        base.OnOpenFinished();

        // The flags are set when opening completes, not when the player answers, so dismissing
        // with no answer still counts as seen.
        Game.Manager.Data.HasSeenNotifPopup = true;
        Game.Save(Game.Manager.Data);
		Game.Manager.Session.HasShownNotificationPopup.Value = true;

		StartCoroutine(ActivateElements());
    }

	IEnumerator ActivateElements()
    {
		// Stops any running pulse on the yes button and restores its scale before the buttons are
		// shown again.
		LeanTween.cancel(YesButton);
		YesButton.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(0.25f);
		Game.Audio.PlayAudio("AllowNotifsGifts");

		// Stars appear 0.1 s apart, and Rebind restarts each star's Animator from its default
		// state.
		for (int i = 0; i < Stars.Length; i++)
        {
			Stars[i].SetActive(true);
			Stars[i].GetComponent<Animator>().Rebind();
			yield return new WaitForSeconds(0.1f);
		}

		YesButton.SetActive(true);
		YesButton.GetComponent<CanvasGroup>().alpha = 0;
		// Each button's content starts 100 units lower and slides up while fading in over 0.5 s;
		// the yes pulse starts only after its fade completes.
		YesButton.transform.GetChild(0).transform.localPosition = new Vector3(0, -100, 0);
		LeanTween.moveLocal(YesButton.transform.GetChild(0).gameObject, Vector3.zero, 0.5f);
		LeanTween.alphaCanvas(YesButton.GetComponent<CanvasGroup>(), 1, 0.5f).setOnComplete(LoopYes);
		yield return new WaitForSeconds(0.25f);
		NoButton.SetActive(true);
		NoButton.GetComponent<CanvasGroup>().alpha = 0;
		NoButton.transform.GetChild(0).transform.localPosition = new Vector3(0, -100, 0);
		LeanTween.moveLocal(NoButton.transform.GetChild(0).gameObject, Vector3.zero, 0.5f);
		LeanTween.alphaCanvas(NoButton.GetComponent<CanvasGroup>(), 1, 0.5f);

		yield return new WaitForSeconds(0.25f);

		for (int i = 0; i < Stars.Length; i++)
		{
			// Each star needs a child named After, because Find returns null when the child is
			// missing.
			Stars[i].transform.Find("After").gameObject.SetActive(true);
			LeanTween.scale(Stars[i], new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setEasePunch();
			yield return new WaitForSeconds(0.05f);
		}
	}

	private void LoopYes()
    {
		LeanTween.scale(YesButton, new Vector3(1.2f, 1.2f, 1.2f), 0.75f).setLoopPingPong();
	}

    protected override void OnOpenStarted()
    {
        base.OnOpenStarted();

		// Everything is hidden when opening starts so the coroutine can reveal it in sequence.
		for (int i = 0; i < Stars.Length; i++) 
		{
			Stars[i].SetActive(false);
			Stars[i].transform.Find("After").gameObject.SetActive(false);
		}
		YesButton.SetActive(false);
		NoButton.SetActive(false);
	}
}

/*
 * Rate-us popup. ShouldShow allows it once per session and once ever, after three games. Opening
 * marks it seen and saves, then a coroutine reveals the stars and buttons in turn. Yes saves the
 * rated flag and opens the store page, No closes the popup, and returning to the app while it is
 * open also closes it.
 */
using System.Collections;
using UnityEngine;

public class PopupRateUs : Popup {

    public GameObject[] Stars;
    public GameObject RateUsNow;

    public GameObject YesButton;
    public GameObject NoButton;

    public bool ShouldShow()
    {
        // Example: never seen, not shown this session and 3 games played shows the popup. With 2
        // games it does not.
        if(!Game.Manager.Data.HasSeenRatePopup && !Game.Manager.Session.HasShownRateUsPopup.Value && Game.Manager.Data.TotalGamesPlayed >= 3)
        {
            return true;
        }

        return false;
    }

    public void OnYes()
    {
        Game.Manager.Data.HasRatedYes = true;
        Game.Save(Game.Manager.Data);
        Application.OpenURL(Game.Manager.gameSystemData.ApplicationStoreUrl);
        Game.Manager.AnalyticsCtrl.LogRateUs(true);
    }

    /// <summary>
    /// Unity calls this with false when the app resumes, so coming back after Yes opened the store
    /// closes the popup.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if(!pause)
        {
            if(isOpen)
            {
                Game.Popups.CloseRateUs();
            }
        }
    }

    public void OnNo()
    {
        Game.Popups.CloseRateUs();
        Game.Manager.AnalyticsCtrl.LogRateUs(false);
    }

    protected override void OnOpenFinished()
    {
        base.OnOpenFinished();
        // Marked seen on open rather than on answer, so closing without answering still stops it
        // from showing again.
        Game.Manager.Session.HasShownRateUsPopup.Value = true;
        Game.Manager.Data.HasSeenRatePopup = true;
        Game.Save(Game.Manager.Data);

        StartCoroutine(ActivateElements());
    }

    IEnumerator ActivateElements()
    {
        RateUsNow.SetActive(true);
        // Rebind resets the animator so its animation replays on each open.
        RateUsNow.GetComponent<Animator>().Rebind();
        // Stops a pulse loop left from an earlier open and restores the normal scale.
        LeanTween.cancel(YesButton);
        YesButton.transform.localScale = Vector3.one;     

        yield return new WaitForSeconds(0.25f);

        Game.Audio.PlayStarEnding();
        // Stars appear 0.2 seconds apart, so N stars take 0.2 * N seconds.
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(true);
            Stars[i].GetComponent<Animator>().Rebind();
            yield return new WaitForSeconds(0.2f);
        }

        YesButton.SetActive(true);
        YesButton.GetComponent<CanvasGroup>().alpha = 0;
        // Each button slides up 100 units into place while fading in over half a second. Once its
        // fade completes, Yes starts pulsing.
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

        Game.Audio.PlayStarEnding();
        //Play last loops
        for (int i = 0; i < Stars.Length; i++)
        {
            // Each star needs a child named After, or Find returns null.
            Stars[i].transform.Find("After").gameObject.SetActive(true);
            LeanTween.scale(Stars[i], new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setEasePunch();
            yield return new WaitForSeconds(0.05f);
        }
    }

    void LoopYes()
    {
        LeanTween.scale(YesButton, new Vector3(1.2f, 1.2f, 1.2f), 0.75f).setLoopPingPong();
    }

    protected override void OnOpenStarted()
    {
        base.OnOpenStarted();
        // Hides everything first, so ActivateElements reveals from an empty state.
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(false);
            Stars[i].transform.Find("After").gameObject.SetActive(false);
        }

        RateUsNow.SetActive(false);
        YesButton.SetActive(false);
        NoButton.SetActive(false);

    }

}

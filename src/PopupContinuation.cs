/*
 * Runs the continue-after-death popup. Initialize stores the room progress and the step,
 * OnOpenStarted picks a free, video or coins template from that step and resets the progress bar,
 * and OnOpenFinished starts a ten-second countdown that Update drives each frame. The continue
 * button dispatches on activeTempalte to a free continue, a rewarded video or a coin spend, and a
 * coin spend falls back to an in-app purchase when coins are short. The purchase and ad callbacks
 * resume the game, switch templates and restart the timer, or call OnExit to end the run. Every
 * path shares the useTimer flag, and each continue path clears it so the countdown stops while a
 * request is pending.
 */
using TMPro;
using UnityEngine;

public class PopupContinuation : Popup {
    public enum ActiveTemplate { None, Coins, Ad, Free}

    public CustomAssetsManager CustomAssets;

    public GameObject NormalCotainer;
    public GameObject WatchAVideoContainer;
    public GameObject UseCoinsContainer;

    public CoinsCtrlContinuation currentCoinsVisual;
    public TextMeshProUGUI coinAmount;
    public TextMeshProUGUI timerBg;
    public TextMeshProUGUI timer;
    public GameObject clock1;
    public GameObject clock2;
    public TextMeshProUGUI NearlyThereText;
    public RectTransform PigSlider;

    [HideInInspector]
    public ActiveTemplate activeTempalte;

    /// <summary>
    /// Counts continue attempts through coins or video since the last Initialize. IsDeadEnd treats
    /// three or more as final.
    /// </summary>
    private int continuationSettingTimes = 0;

    /// <summary>
    /// Fraction of the floor's rooms already reached, set in Initialize. It drives both the bar
    /// width and the choice of encouragement text.
    /// </summary>
    private float sliderPercentage;
    /// <summary>
    /// lastCoinsAmount is the price that SetCoinsTemplate shows and OnContinueForMoney charges.
    /// lastContinuationStep is the step from Initialize, used to choose the template and the price.
    /// </summary>
    private int lastCoinsAmount, lastContinuationStep;

    public bool useTimer;
    /// <summary>
    /// timerTime counts down from maxTimerTime seconds in Update and is also passed to the rewarded
    /// video call.
    /// </summary>
    private float maxTimerTime = 10, timerTime;

    /// <summary>
    /// Clock hand angles in degrees. The first hand turns from 160 to -200, one full turn, and the
    /// second from 160 to -3440, ten full turns, over the countdown.
    /// </summary>
    private float startRotation = 160;
    private float endRotation = -200;
    private float endRotSecond = -3440;

    /// <summary>
    /// Last whole second written to the labels. It starts at 10 to match maxTimerTime, so the first
    /// label write happens when the value drops to 9.
    /// </summary>
    private int lastTimerValue = 10;
    /// <summary>
    /// Seconds until the next tick sound. Resetting it to 0.25 gives four alternating ticks per
    /// second.
    /// </summary>
    private float audioTimer = 0.25f;
    private bool tickIndex;

    public void Initialize(int currentRoomInFloor, int maxRoomsInFloor, int contiStep)
    {
        // Gives each new popup session three attempts before IsDeadEnd ends it.
        continuationSettingTimes = 0;
        lastContinuationStep = contiStep;
        // Example: room 3 of 4 gives 1/4 * 3 = 0.75, and room 0 gives 0.
        sliderPercentage = 1f / maxRoomsInFloor * currentRoomInFloor;
    }

    public void OnExit()
    {
        // Stops the countdown so a later Update cannot trigger the exit a second time.
        useTimer = false;

        Game.Popups.CloseContinuation();
        UnityEngine.Debug.Log("PopupContinuation/OnExit");
        Game.EnvironmentGame.CompleteGame(false, false);
        Game.Audio.PlayUIClick();

        // Counts one more run ended without a watched video. ContinuationAdCallback sets this
        // counter back to zero when a video is watched.
        Game.Manager.Session.timeForAdCounter.Value++;
    }

    public void OnContinue()
    {
        // Dispatches on the template chosen at open or at the last switch. None only plays the
        // click sound.
        switch (activeTempalte)
        {
            case ActiveTemplate.Ad:
                OnContinueForAds();
                break;
            case ActiveTemplate.Coins:
                OnContinueForMoney();
                break;
            case ActiveTemplate.Free:
                OnContinueForFree();
                break;
            default:
                break;
        }
        Game.Audio.PlayUIClick();
    }

    public void OnContinueForFree()
    {
        useTimer = false;
        ContinueGameWhenAllDone();
    }

    void OnContinueForMoney()
    {
        // The attempt is counted before the balance check, so a purchase attempt also uses up one
        // of the three tries.
        continuationSettingTimes++;

        // Example: with 25 coins and a price of 20 the continue is paid directly. With 15 coins
        // the purchase flow starts instead.
        if (Game.Manager.Data.coins >= lastCoinsAmount)
        {
            useTimer = false;
            // The coins are deducted and the data saved before the game resumes.
            Game.Manager.AddCoins(-lastCoinsAmount);
            Game.Save(Game.Manager.Data);
            ContinueGameWhenAllDone();
        }
        else
        {
            // Gives up when the attempts are used up, or when the player can neither pay nor go
            // online.
            if (IsDeadEnd())
            {
                OnExit();
                return;
            }

            useTimer = false;
            // Pauses gameplay and ignores its events while the store dialog is open.
            Game.EnvironmentGame.ignoreGameplayEvents = true;
            Game.EnvironmentGame.GameIsPaused = true;
            Game.Manager.Inapps.PurchaseProduct("continue_game", PurchaseCallback);
        }
    }

    private void PurchaseCallback(bool isPurchased)
    {
        if (isPurchased)
        {
            ContinueGameWhenAllDone();
        }

        //Start timer
        else
        {
            // A failed or cancelled purchase restarts the full countdown and offers a video. When
            // full ads are off, it offers coins again.
            useTimer = true;
            SetVideoTemplate();

            timerTime = maxTimerTime;
            lastTimerValue = 10;
        }
    }

    void OnContinueForAds()
    {
        // Counted as an attempt even when the ad turns out not to be loaded.
        continuationSettingTimes++;
        useTimer = false;
        
        Game.EnvironmentGame.ignoreGameplayEvents = true;
        Game.EnvironmentGame.GameIsPaused = true;
        // Passes the remaining timer seconds to the ad call together with the callback.
        FyberManager.Instance.Rewarded.Show(ContinuationAdCallback, timerTime);
    }

    private void ContinuationAdCallback(ShowVideoResult result)
    {
        Debug.Log("Callback result :" + result);
        switch (result)
        {
            case (ShowVideoResult.AdNotLoaded):
                Debug.Log("Callback result AdNotLoaded");
                // With no loaded ad, the popup either exits or switches to coins and opens the
                // no-internet popup on top.
                if (IsDeadEnd())
                {
                    OnExit();
                    return;
                }

                useTimer = true;
                SetCoinsTemplate();
                Game.Popups.OpenNoInternet();
                break;

            case (ShowVideoResult.Watched):
                Debug.Log("Callback result Watched");
                ContinueGameWhenAllDone();
                Game.Manager.AnalyticsCtrl.LogRewardedWatched(false);
                // A watched video resets the counter that OnExit increments.
                Game.Manager.Session.timeForAdCounter.Value = 0;
                break;

            case (ShowVideoResult.NotWatched):
                Debug.Log("Callback result NotWatched");
                OnExit();
                break;
            // Any other result resumes the timer from its current value, not from maxTimerTime,
            // and offers coins. AdNotLoaded does the same.
            default:
                useTimer = true;
                SetCoinsTemplate();
                break;
        }
    }

    private void ContinueGameWhenAllDone()
    {
        // Closes the popup before the game resumes.
        Game.Popups.CloseContinuation();
        Game.EnvironmentGame.ContinueGame();
    }

    protected override void OnOpenFinished()
    {
        base.OnOpenFinished();

        // Asks the rewarded ad manager to prepare a video only when the video template is showing.
        if (activeTempalte == ActiveTemplate.Ad)
        {
            FyberManager.Instance.Rewarded.RequestRewardedIfHasTo();
        }

        useTimer = true;

        timerTime = maxTimerTime;
        lastTimerValue = 10;

        Vector2 origSizeDelta = PigSlider.sizeDelta;
        float maxExtraWidth = 587;
        // The target width is 75 plus 587 times progress. Example: 0.5 gives 368.5 and full
        // progress gives 662. The bar tweens there over one second from the 50 set in
        // OnOpenStarted.
        origSizeDelta.x = (maxExtraWidth * sliderPercentage) + 75;
        LeanTween.size(PigSlider, origSizeDelta, 1);
    }

    protected override void OnOpenStarted()
    {
        base.OnOpenStarted();

        // The template is chosen first, so activeTempalte is already set when OnOpenFinished
        // checks it.
        SelectContinuationLogic(lastContinuationStep);

        Vector2 origSizeDelta = PigSlider.sizeDelta;
        origSizeDelta.x = 50;
        PigSlider.sizeDelta = origSizeDelta;

        // Three text bands: up to a quarter, up to three quarters, and above. ContinuationTexts
        // needs at least three entries.
        if (sliderPercentage <= 0.25f)
        {
            NearlyThereText.text = CustomAssets.ContinuationTexts[0];
        }
        else if (sliderPercentage > 0.25f && sliderPercentage <= 0.75f)
        {
            NearlyThereText.text = CustomAssets.ContinuationTexts[1];
        }
        else
        {
            NearlyThereText.text = CustomAssets.ContinuationTexts[2];
        }

        currentCoinsVisual.Initialize();
    }

    private void SetVideoTemplate()
    {
        //Ad type full ads = false -> coins template
        if (!Game.Manager.remoteData.FullAdsAndroid)
        {
            SetCoinsTemplate();
            return;
        }

        activeTempalte = ActiveTemplate.Ad;
        WatchAVideoContainer.SetActive(true);
        UseCoinsContainer.SetActive(false);
    }

    private void SetCoinsTemplate()
    {
        activeTempalte = ActiveTemplate.Coins;
        // The price is recomputed from the step every time the coin template is shown.
        lastCoinsAmount = GetContinuationPrice();
        coinAmount.text = lastCoinsAmount.ToString();
        WatchAVideoContainer.SetActive(false);
        UseCoinsContainer.SetActive(true);
    }

    private void SetForFreeTemplate()
    {
        activeTempalte = ActiveTemplate.Free;
        WatchAVideoContainer.SetActive(false);
        UseCoinsContainer.SetActive(false);
    }

    /// <summary>
    /// True after three or more attempts, or when the balance is below the current price and
    /// HasInternet reports no connection.
    /// </summary>
    private bool IsDeadEnd()
    {
        if(continuationSettingTimes >= 3)
        {
            return true;
        }

        if(Game.Manager.Data.coins < lastCoinsAmount && !Game.Manager.HasInternet())
        {
            return true;
        }

        return false;
    }

    public int GetContinuationPrice()
    {
        // Example: step 3 costs 30 coins.
        return lastContinuationStep * 10;
    }

    //================================
    //Logic
    //================================
    public void SelectContinuationLogic(int deathCount)
    {
        // A death count of 1 or less gets the free continue.
        if(deathCount <= 1)
        {
            ContinuationLogic1();
        }
        else
        {
            // From 2 upward the count cycles through six templates: video, coins, video, coins,
            // video, coins. Example: 9 gives 7, 7 / 6 = 1, remainder 1, so the coins template.
            int subtrackeddDeathCount = deathCount - 2;
            // The int division already truncates, so Floor leaves the value unchanged.
            int multiplier = (int) Mathf.Floor(subtrackeddDeathCount / 6);
            subtrackeddDeathCount = subtrackeddDeathCount - (multiplier * 6);
            
            switch (subtrackeddDeathCount)
            {
                case 0:
                    ContinuationLogic2();
                    break;
                case 1:
                    ContinuationLogic3();
                    break;
                case 2:
                    ContinuationLogic4();
                    break;
                case 3:
                    ContinuationLogic5();
                    break;
                case 4:
                    ContinuationLogic6();
                    break;
                case 5:
                    ContinuationLogic7();
                    break;
                default:
                    ContinuationLogic2();
                    break;
            }
        }
    }

    private void ContinuationLogic1()
    {
        Debug.Log("---C1---");
        SetForFreeTemplate();
    }

    /// <summary>
    /// Each video step becomes a coins step when the remote full-ads setting is off, because
    /// SetVideoTemplate falls back.
    /// </summary>
    private void ContinuationLogic2()
    {
        Debug.Log("---C2---");
        SetVideoTemplate();
    }

    private void ContinuationLogic3()
    {
        Debug.Log("---C3---");
        SetCoinsTemplate();
    }

    private void ContinuationLogic4()
    {
        Debug.Log("---C4---");
        SetVideoTemplate();
    }

    private void ContinuationLogic5()
    {
        Debug.Log("---C5---");
        SetCoinsTemplate();
    }

    private void ContinuationLogic6()
    {
        Debug.Log("---C6---");
        SetVideoTemplate();
    }

    private void ContinuationLogic7()
    {
        Debug.Log("---C7---");
        SetCoinsTemplate();
    }
    
    //Timer things
    private void Update()
    {
        // The countdown runs only while useTimer is set. Each continue path clears it.
        if (useTimer)
        {
            timerTime -= Time.deltaTime;
            UpdateTimer();
            UpdateVisualTimer();
            DoAudioClick();
        }
    }

    void DoAudioClick()
    {
        audioTimer -= Time.deltaTime;
        if(audioTimer <= 0)
        {
            if (tickIndex)
            {
                Game.Audio.PlayTimerTick1();
                tickIndex = false;
            }
            else
            {
                Game.Audio.PlayTimerTick2();
                tickIndex = true;
            }

            audioTimer = 0.25f;
        }
    }

    void UpdateTimer()
    {
        // Acts once per change of whole second. Because the int cast truncates toward zero, the
        // value reaches -1 only when timerTime passes -1, so the label shows 0 for about two
        // seconds before the exit.
        if(lastTimerValue != (int) timerTime)
        {
            lastTimerValue = (int) timerTime;

            if(lastTimerValue < 0)
            {
                lastTimerValue = 0;
                useTimer = false;
                // The isOpen check keeps the exit from running on a popup that is already closed.
                if (isOpen)
                {
                    OnExit();
                }
            }

            timerBg.text = lastTimerValue.ToString();
            timer.text = lastTimerValue.ToString();
        }
    }

    void UpdateVisualTimer()
    {
        // Fraction of time elapsed: 0 at the start and 1 at zero. It goes past 1 afterwards, but
        // Mathf.Lerp clamps it. Example: 5 seconds left gives 0.5, which puts the first hand at
        // -20 degrees.
        float multiplier = 1f - (timerTime / maxTimerTime);
        clock1.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(startRotation, endRotation, multiplier));
        clock2.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(startRotation, endRotSecond, multiplier));
    }
}

/*
 * Debug popup whose handlers run test actions: start a normal game with the chosen settings, open
 * the continue popup, drive the Fyber ad units, wipe or edit save data, and unlock content.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupDebug : Popup {

    public Toggle toggleButcher;
    public Toggle toggleMovement;
    public Toggle toggleGodMode;
    public Dropdown dd;
    

    public void RunNormal()
    {
        Game.Popups.CloseDebug();
        // The dropdown index is zero-based, so the first option passes 1 as the second settings
        // argument.
        Game.EnvironmentGame.GameSettings = new ActiveGameSettings(GameMode.Normal, dd.value + 1, toggleButcher.isOn, toggleMovement.isOn, toggleGodMode.isOn);
        Game.Manager.Play();
    }

    public void DebugShowVictory()
    {
    }

    public void DebugShowLoose()
    {
    }

    public void ShowTimerScreen()
    {
        Game.Popups.CloseDebug();
        Game.Popups.OpenContinuation();
    }

    public void DebugFyberAds()
    {
        // Shows an interstitial with no callback.
        FyberManager.Instance.Interstitial.Show(null);
    }

    public void DebugFyberRewarded()
    {
        // Passes no callback and 10 as the second argument, the same slot that the continue popup
        // fills from its timer.
        FyberManager.Instance.Rewarded.Show(null, 10);
    }

    public void DebugFyberBanner()
    {
    }

    public void DebugFyberBannerHide()
    {
        FyberManager.Instance.Banner.SetBannerState(false);
    }

    public void DebugFyberBannerDestroy()
    {
        FyberManager.Instance.Banner.ForcedSwitch();
    }

    public void DebugFyberBannerShow()
    {
        FyberManager.Instance.Banner.SetBannerState(true);
    }

    public void ClearPrefs()
    {
        // Replaces the data in memory, writes a separate fresh instance to storage, then reloads
        // the game.
        Game.Manager._data = new GameSaveData();
        Game.Save(new GameSaveData());
        Game.Overlay._Loading.LoadGame(false);
        Game.Popups.CloseDebug();
    }

    public void DebugUnlockChars()
    {
        Game.Manager.UnlockAll();
    }

    public void DebugTestAchievements()
    {
        // Sets every achievement to level 1 and pushes the best-game stats to 99999. None of this
        // is saved here.
        for (int i = 0; i < Game.Manager.Data.AchievementData.data.Count; i++)
        {
            Game.Manager.Data.AchievementData.data[i].Level = 1;
        }

        //Extra
        Game.Manager.Data.Stats.mostCoinsCollectedPerGame = 99999;
        Game.Manager.Data.Stats.mostRoomsCompletedPerGame = 99999;
        Game.Manager.Data.Stats.mostPointsPerGame = 99999;
    }

    public void DebugAddCoins1000()
    {
       // Runs the coin animation with an amount of 1000.
       Game.Overlay.CoinAnimations.RunCoinAnimation(1000);
    }

    public void ClearChars()
    {
        // Marks every character unavailable in memory only. Nothing is saved here.
        for (int i = 0; i < Game.Manager.Data.allCharacters.Count; i++)
        {
            Game.Manager.Data.allCharacters[i].isAvailable = false;
        }
    }

    public void ShowFyberPanel()
    {
        FyberPlugin.IntegrationAnalyzer.ShowTestSuite();
    }

    public void InstagramOpen()
    {
        // Opens a fixed external web page in the browser.
        Application.OpenURL("https://www.instagram.com/example_account/");
    }
}

/*
 * Runs the covering transition used when switching between the game and the menu. A normal load
 * grows the circle for 0.5 s, pops in the running figure over 0.75 s, then configures the target
 * environment and starts hiding after 1 s. Hiding shrinks the figure over 1.3 s and the circle
 * over 0.25 s, then turns off the click blocker and raises OnEnvironmentReady with the environment
 * type. With skipFirstStep the cover starts fully shown, the environment is configured at once and
 * only the hide runs. eType and prepareEnvironment are read later by tween callbacks, so starting
 * another load before the chain finishes overwrites them.
 */
using TMPro;
using UnityEngine;

// Control system
public class LoadingCtrl : MonoBehaviour
{
    public GameObject Circle;
    public TextMeshProUGUI UsefullTip;
    public GameObject HogRun;
    public GameObject ClickBlocker;

    private EnvironmentType eType;
    private bool prepareEnvironment;

    private bool firstTimerCompleted;

    private void Awake()
    {
        ToggleLoadingAsap(true);
    }

    public void ToggleLoadingAsap(bool state)
    {
        Circle.SetActive(state);
        HogRun.SetActive(state);
    }

    public void LoadGame(bool skipFirstStep = false)
    {
        Game.Audio.FadeOutBackground();

        if (skipFirstStep)
        {
            ClickBlocker.SetActive(true);
            Circle.SetActive(true);
            HogRun.SetActive(true);

            // Scale 30 matches the end state of RunShow, so the screen starts already covered.
            Circle.transform.localScale = new Vector3(30, 30, 30);
            HogRun.transform.localScale = Vector3.one;

            SetGameStuff();

            Setup(EnvironmentType.Game, false, true);
        }
        else
        {
            ClickBlocker.SetActive(true);
            Circle.SetActive(true);
            HogRun.SetActive(true);
            // Starting from zero lets RunShow grow both objects into view.
            Circle.transform.localScale = Vector3.zero;
            HogRun.transform.localScale = Vector3.zero;

            Setup(EnvironmentType.Game, true, false);
        }
    }

    public void LoadMenu(bool skipFirstStep = false)
    {
        Game.Audio.FadeOutBackground();

        if (skipFirstStep)
        {
            ClickBlocker.SetActive(true);
            Circle.SetActive(true);
            HogRun.SetActive(true);

            Circle.transform.localScale = new Vector3(30, 30, 30);
            HogRun.transform.localScale = Vector3.one;

            SetMenuStuff();
            Setup(EnvironmentType.Menu, false, true);
        }
        else
        {
            ClickBlocker.SetActive(true);
            Circle.SetActive(true);
            HogRun.SetActive(true);
            Circle.transform.localScale = Vector3.zero;
            HogRun.transform.localScale = Vector3.zero;

            Setup(EnvironmentType.Menu, true, false);
        }
    }

    /// <summary>
    /// isOpenAnim picks the show chain or the hide chain. firstTimeOpen is true only from the
    /// skipFirstStep paths, because RunShowStep3 calls back with false.
    /// </summary>
    public void Setup(EnvironmentType type, bool isOpenAnim, bool firstTimeOpen)
    {
        eType = type;
        firstTimerCompleted = true;
        prepareEnvironment = firstTimeOpen;

        if (isOpenAnim)
            RunShow();
        else
            RunHide();
    }

    private void RunShow()
    {
        LeanTween.scale(Circle, new Vector3(30, 30, 30), 0.5f)
            .setOnComplete(RunShowStep2);

    }

    private void RunShowStep2()
    {
        LeanTween.scale(HogRun, Vector3.one, .75f)
            .setEaseOutBack()
            .setOnComplete(RunShowStep3);
    }


    private void RunShowStep3()
    {
        if (eType == EnvironmentType.Game)
        {
            SetGameStuff();

            // The one second pause holds the cover in place before RunHide begins.
            LeanTween.delayedCall(1, () => { Setup(eType, false, false); });
        }
        else if (eType == EnvironmentType.Menu)
        {
            SetMenuStuff();

            LeanTween.delayedCall(1, () => { Setup(eType, false, false); });
        }
    }

    private void RunHide()
    {
        // On the first ever game open the helper overlay is shown before the cover leaves.
        if (Game.Manager.Data.GameIsOpenedBefore == false && eType == EnvironmentType.Game)
        {
            Game.Overlay.ToggleHelperOverlay(true);
        }

        // Only on skipFirstStep loads: every popup canvas except PopupComics is switched on and
        // then off again after 0.3 s, while the 1.3 s figure shrink is still covering the screen.
        if (prepareEnvironment)
        {
            EnableAllPopups();
            LeanTween.delayedCall(.3f, () => { DisableAllPopups(); });
        }

        // The music faded out at the start of LoadGame or LoadMenu and changed in SetGameStuff or
        // SetMenuStuff fades back in here.
        Game.Audio.FadeInBackground();

        LeanTween.scale(HogRun, Vector3.zero, 1.3f)
            .setEaseInBack()
            .setOnComplete(RunHideStep2);
    }

    private void RunHideStep2()
    {
        LeanTween.scale(Circle, Vector3.zero, .25f)
            .setOnComplete(RunHideStep3);
    }

    private void RunHideStep3()
    {
        // The blocker has been active since the load began, so clicks are held back until the
        // cover is gone.
        ClickBlocker.SetActive(false);

        if (Game.Events.OnEnvironmentReady != null)
            Game.Events.OnEnvironmentReady.Invoke(eType);
    }

    private void SetGameStuff()
    {
        Game.HUD.SetGameHud();

        Game.EnvironmentGame.Activate();
        Game.EnvironmentMenu.Deactivate();
        Game.EnvironmentCutScene.Deactivate();

        Game.EnvironmentGame.SetupGame();

        // The Christmas theme takes priority over the character, and the biker track plays only
        // for CharacterBadPig outside that theme.
        if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
        {
            Game.Audio.ChangeBackgroundMusic("Gameplay_christmas");
        }
        else if (Game.EnvironmentGame.CurrentCharacter is CharacterBadPig)
        {
            Game.Audio.ChangeBackgroundMusic("Gameplay_biker");
        }
        else
        {
            Game.Audio.ChangeBackgroundMusic("Gameplay_default");
        }

        // SetupGame has hidden the banner for the tutorial; it stays hidden there.
        FyberManager.Instance.Banner.SetBannerState(!Game.EnvironmentGame.tutorialIsActive);
    }

    private void SetMenuStuff()
    {
        Game.HUD.SetMenuHud();

        Game.EnvironmentGame.Deactivate();
        Game.EnvironmentMenu.Activate();
        Game.EnvironmentCutScene.Deactivate();

        // Characters, rooms and door animations are put back in their starting state each time the
        // menu is entered.
        Game.Manager.CharacterCtrl.PlaceCharactersOnPlatforms();
        Game.EnvironmentGame.RoomController.ReturnRooms();
        Game.EnvironmentMenu.DoorsAnimator.Rebind();

        // Clears the pause flag on the way to the menu so a pause does not carry over.
        Game.EnvironmentGame.GameIsPaused = false;

        FyberManager.Instance.Banner.SetBannerState(true);

        if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
        {
            Game.Audio.ChangeBackgroundMusic(("Character_christmas"));
        }
        else
        {
            Game.Audio.ChangeBackgroundMusic(("Character_standard"));
        }

    }

    private void EnableAllPopups()
    {
        for (int i = 0; i < Game.Popups.AllPopups.Count; i++)
        {
            // PopupComics is skipped here and in DisableAllPopups, so its canvas is never touched
            // by this toggle.
            if(Game.Popups.AllPopups[i] is PopupComics)
                continue;

            Game.Popups.AllPopups[i].Canvas.gameObject.SetActive(true);
        }
    }

    private void DisableAllPopups()
    {
        for (int i = 0; i < Game.Popups.AllPopups.Count; i++)
        {
            if(Game.Popups.AllPopups[i] is PopupComics)
                continue;

            Game.Popups.AllPopups[i].Canvas.gameObject.SetActive(false);
        }
    }
}

/*
 * Sound and music toggles for the pause popup. Each toggle flips its stored flag, saves, redraws
 * the on/off states and icons for both settings, and asks the game manager to apply the change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupPause : Popup
{
    public CustomAssetsManager CustomAssets;

    public GameObject OnMusic;
    public GameObject OffMusic;
    public GameObject OnSound;
    public GameObject OffSound;

    public Image SoundImg;
    public Image MusicImg;

    #region Other overrides and logic

    protected override void OnOpenStarted()
    {
        // Icons are set from the stored flags before the base open step runs.
        ToggleVisuals();

        base.OnOpenStarted();
    }
    #endregion

    #region OLD
    public void ToggleMusic()
    {
        // The flag is flipped and saved before SetMusic runs, so ToggleVisuals draws the new
        // state.
        Game.Manager.Data.MusicState = !Game.Manager.Data.MusicState;
        Game.Save(Game.Manager.Data);
        SetMusic();
    }

    private void SetMusic()
    {
        ToggleVisuals();
        Game.Manager.UpdateMusic();
    }

    public void ToggleSound()
    {
        Game.Manager.Data.SoundState = !Game.Manager.Data.SoundState;
        Game.Save(Game.Manager.Data);
        SetSound();
    }

    private void SetSound()
    {
        ToggleVisuals();
        Game.Manager.UpdateSound();
    }

    /// <summary>
    /// Redraws both sound and music each time, so either toggle keeps both in step with the stored
    /// data.
    /// </summary>
    private void ToggleVisuals()
    {
        if (Game.Manager.Data.SoundState == true)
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

        if (Game.Manager.Data.MusicState == true)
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
    }
    #endregion
}

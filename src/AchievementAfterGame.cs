/*
 * Plays the pop-up for a completed achievement level after a game. StartStatAnim resolves the
 * AchievementData by id from PopupAchievements, fills the card, schedules the coin payout one
 * second later and restarts the Animator. The other public methods launch the coin fly animation,
 * ask PopupAchievementsInGame to start the next achievement, and hide this object.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementAfterGame : MonoBehaviour
{
    public Transform coinVisual;
    [SerializeField] public Image _image;
    [SerializeField] public TextMeshProUGUI _header;
    [SerializeField] public TextMeshProUGUI _description;
    [SerializeField] public TextMeshProUGUI _rewardAmount;
    [SerializeField] public Image Checkmark;
    private AchievementData _data;
    private AchievementSingleData _saveData;


    public Animator aniamtion;

    public void StartStatAnim(AchievementSingleData data)
    {
        _saveData = data;
        
        // First throws InvalidOperationException when no achievement has a matching id.
        _data = Game.Popups.GetPopup<PopupAchievements>().AllAchievements.First(m=>m.id==data.Id);

        _image.sprite = _data.image;
        _header.text = _data.Name;
        _description.text = String.Format(_data.Description, _data.Levels[_saveData.Level].Goal);
        _rewardAmount.text = _data.Levels[_saveData.Level].Reward.ToString();

        // One second later the record is marked Claimed and the level's reward is added to the
        // coins.
        LeanTween.delayedCall(1f,AddActualCoinValue);
        
        gameObject.SetActive(true);

        // Rebind resets the Animator, so "Default" restarts from its beginning even when this card
        // was shown before.
        aniamtion.Rebind();
        aniamtion.Play("Default");

    }

    void AddActualCoinValue()
    {
        _saveData.state = AchievementState.Claimed;
        Game.Manager.AddCoins(_data.Levels[_saveData.Level].Reward);
    }
   
    public void OnAchievementAppear()
    {
        Game.Overlay.CoinAnimations.RunNewCoinAnimation(_data.Levels[_saveData.Level].Reward, Game.Popups.GetPopup<PopupAchievementsInGame>().scalerParent.transform, coinVisual.transform.position, Game.Popups.GetPopup<PopupAchievementsInGame>().CoinAnimationFinish.transform.position);
    }

    public void OnAlmostFinished()
    {
        Game.Popups.GetPopup<PopupAchievementsInGame>().StartNewAchievement();
    }
    
    public void OnFinished()
    {
        gameObject.SetActive(false);
    }
}

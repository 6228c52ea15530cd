/*
 * Fills one achievement card from an AchievementData asset and the per-level save records fetched
 * from Game.Manager. Initialize must run first. It appends one record per level to whatever the
 * list already holds, sorts the records by Level, and sets the sprite and header. OnOpenStarted
 * then picks a record, and UpdateData writes that level's goal and reward into the text fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Achievement : MonoBehaviour
{
    [SerializeField] public Image _image;
    [SerializeField] public TextMeshProUGUI _header;
    [SerializeField] public TextMeshProUGUI _description;
    [SerializeField] public TextMeshProUGUI _rewardAmount;
    [SerializeField] public AchievementData _data;
    [SerializeField] public List<AchievementSingleData> _saveData;

    public void Initialize(AchievementData data)
    {
        _data = data;
        if (_saveData == null)
        {
            _saveData=new List<AchievementSingleData>();
        }

        for (int i = 0; i < _data.Levels.Count; i++)
        {
            _saveData.Add(Game.Manager.Data.AchievementData.GetAchievementData(_data.id,i));
        }

        // Sorting makes list index i match level i, which OnOpenStarted relies on when it steps
        // from the last claimed index to the next.
        _saveData = _saveData.OrderBy( m=> m.Level).ToList();
        _image.sprite = _data.image;
        _header.text = _data.Name;
    }
    public void UpdateData(AchievementSingleData currentToShow)
    {
        int reward = _data.Levels[currentToShow.Level].Reward;
        // Description is a format string, and {0} receives the level's goal. For example, "Collect
        // {0} coins" with goal 50 gives "Collect 50 coins".
        _description.text = String.Format(_data.Description, _data.Levels[currentToShow.Level].Goal);
        _rewardAmount.text = reward.ToString();
    }
    /// <summary>
    /// Shows the level after the highest claimed one: level 0 when none is claimed, the last level
    /// once all are claimed. With 3 levels and 0 and 1 claimed, lastClaimedIndex is 1 and level 2
    /// is shown.
    /// </summary>
    public void OnOpenStarted()
    {


        int lastClaimedIndex = -1;

        for (int i = 0; i < _saveData.Count; i++)
        {

            if (_saveData[i].state == AchievementState.Claimed)
            {
                lastClaimedIndex = i;
            }
        }

        if (lastClaimedIndex == -1)
        {
           UpdateData(_saveData[0]);
        }

        int indexToShow = lastClaimedIndex+1;

        if (_saveData.Count > indexToShow)
        {
            UpdateData(_saveData[indexToShow]);
        }
        else
        {
            // Reached only when the last claimed record is also the last in the list, so the final
            // level stays on screen.
            UpdateData(_saveData[lastClaimedIndex]);
        }

    }

    public void OnOpenFinished()
    {

      
    }

}

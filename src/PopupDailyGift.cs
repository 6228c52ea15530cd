/*
 * Decides whether to show the daily reward popup, and on open advances or resets a stored streak
 * index before drawing the reward tiles. ShouldShowPopup and OnOpenStarted sort the dates the same
 * way: they compare the stored collection date with now by calendar date, giving same day, next
 * day or anything else. ShouldShowPopup only reads the stored data. OnOpenStarted writes the new
 * index, date and collected flag in memory, and CollectGiftAnywhere then collects the tile at that
 * index and closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupDailyGift : Popup {

    public List<DailyReward> AllRewards;
    public int extrDays = 6;

    public bool ShouldShowPopup()
    {
        System.DateTime? lastSavedDate = Game.Manager.Data.DailyRewardContainer.CollectedDate;
        Debug.Log("lastSavedDate" + lastSavedDate);

        System.DateTime? currentDate = System.DateTime.Now;
        Debug.Log("currentDate" + currentDate);

        // With no saved date, now stands in. The check then falls into the same-day case and shows
        // the popup while the collected flag is false.
        if (lastSavedDate == null)
        {
            Debug.Log("lastSavedDate == null");
            lastSavedDate = System.DateTime.Now;
        }

        System.DateTime? nextDayToSavedDate = lastSavedDate.Value.AddDays(1);
        Debug.Log("nextDayToSavedDate" + nextDayToSavedDate);

        // An index of 4 or more stops the popup entirely, even on a new day.
        if (Game.Manager.Data.DailyRewardContainer.Index >= 4)
        {
            return false;
        }

        bool isNextDay = false;
        bool isWayTooMuchDay = false;
        bool isToday = false;

        // Calendar dates are compared, not times. Example: saved at 23:50 and checked at 00:10 the
        // following day counts as next day.
        if (lastSavedDate.Value.Date == currentDate.Value.Date)
        {
            Debug.Log("isToday");
            isToday = true;
        }

        else if (nextDayToSavedDate.Value.Date == currentDate.Value.Date)
        {
            Debug.Log("isNextDay");
            isNextDay = true;
        }

        else
        {
            Debug.Log("isWayTooMuchDay");
            isWayTooMuchDay = true;
        }
            
        if(isToday && !Game.Manager.Data.DailyRewardContainer.isCollected)
        {
            return true;
        }

        // A new day or a longer gap shows the popup whether or not the last reward was collected.
        if(isNextDay)
        {
            return true;
        }

        if(isWayTooMuchDay)
        {
            return true;
        }

        return false;
    }

    protected override void OnOpenStarted()
    {
        base.OnOpenStarted();

        System.DateTime? lastSavedDate = Game.Manager.Data.DailyRewardContainer.CollectedDate;
        System.DateTime? currentDate = System.DateTime.Now;
        
        // A missing date starts a fresh streak at index 0, not collected. The stored date itself
        // stays unset, because this case always falls into same day.
        if (lastSavedDate == null)
        {
            lastSavedDate = System.DateTime.Now;
            Game.Manager.Data.DailyRewardContainer.isCollected = false;
            Game.Manager.Data.DailyRewardContainer.Index = 0;
        }

        System.DateTime? nextDayToSavedDate = lastSavedDate.Value.AddDays(1);

        bool isNextDay = false;
        bool isWayTooMuchDay = false;
        bool isToday = false;

        if (lastSavedDate.Value.Date == currentDate.Value.Date)
        {
            isToday = true;
        }

        else if (nextDayToSavedDate.Value.Date == currentDate.Value.Date)
        {
            isNextDay = true;
        }

        else
        {
            isWayTooMuchDay = true;
        }

        if (isToday && !Game.Manager.Data.DailyRewardContainer.isCollected)
        {
            Game.Manager.Data.DailyRewardContainer.isCollected = false;
        }

        if (isNextDay)
        {
            // The next day advances the streak by one tile and moves the stored date to now.
            // Example: index 1, collected yesterday, becomes index 2, not collected.
            Game.Manager.Data.DailyRewardContainer.CollectedDate = currentDate;
            Game.Manager.Data.DailyRewardContainer.Index ++;
            Game.Manager.Data.DailyRewardContainer.isCollected = false;
        }

        if (isWayTooMuchDay)
        {
            // A gap of two or more days, by calendar date, restarts the streak at the first tile.
            Game.Manager.Data.DailyRewardContainer.CollectedDate = currentDate;
            Game.Manager.Data.DailyRewardContainer.Index = 0;
            Game.Manager.Data.DailyRewardContainer.isCollected = false;
        }

        //Start display. All is set.
        int savedDay = Game.Manager.Data.DailyRewardContainer.Index;
        bool savedCollected = Game.Manager.Data.DailyRewardContainer.isCollected;

        // Tiles after the index draw as not collected and tiles before it as collected. The tile
        // at the index pulses and glows until it is collected.
        for (int i = 0; i < AllRewards.Count; i++)
        {
            if(i > savedDay)
            {
                AllRewards[i].Initialize(false);
            }

            else if (i == savedDay)
            {
                if (savedCollected)
                {
                    AllRewards[i].Initialize(true);
                    AllRewards[i].CoolBg.SetActive(false);
                }

                else
                {
                    AllRewards[i].Initialize(false);
                    AllRewards[i].gameObject.transform.localScale = Vector3.one;
                    // Scales back and forth between 1 and 1.1 on a one-second tween, without end.
                    LeanTween.scale(AllRewards[i].gameObject, new Vector3(1.1f, 1.1f, 1.1f), 1f).setLoopPingPong();
                    AllRewards[i].ParticleGlow.SetActive(true);
                    AllRewards[i].CoolBg.SetActive(true);
                }
            }

            else
            {
                AllRewards[i].Initialize(true);
            }
        }
    }

    

    protected override void OnOpenFinished()
    {
        base.OnOpenFinished();
    }

    /// <summary>
    /// Collects only today's reward and only if not yet collected, then closes the popup, which has
    /// no other way out.
    /// </summary>
    public void CollectGiftAnywhere()
    {
        int index = Game.Manager.Data.DailyRewardContainer.Index;
        bool collected = Game.Manager.Data.DailyRewardContainer.isCollected;

        // An index beyond the end of AllRewards collects nothing, but the popup still closes.
        for (int i = 0; i < AllRewards.Count; i++)
        {
            if(i == index && !collected)
            {
                AllRewards[i].CollectReward();
            }
        }

        Close();
    }

}

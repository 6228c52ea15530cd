/*
 * Keeps a serializable list of achievement records, one per id and level. A lookup creates the
 * record the first time it is asked for, so callers always get a record back. Each record can also
 * read its current progress from the game's stored per-game best stats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class AchievementsSaveData
{
    public AchievementsSaveData()
    {
        data = new List<AchievementSingleData>();
    }

    public List<AchievementSingleData> data;

    public AchievementSingleData GetAchievementData(int id, int level)
    {
        // The list is rebuilt here if it is null, so the lookup below cannot fail on a missing
        // list.
        if (data == null)
        {
            data = new List<AchievementSingleData>();
        }


        AchievementSingleData res = data.FirstOrDefault(m => m.Id == id && m.Level == level);

        // A missing record is created in the NotColected state and stored, so later lookups return
        // this same instance.
        if (res == null)
        {
            res = new AchievementSingleData(id, level);
            data.Add(res);

            return res;
        }

        return res;
    }
}

[Serializable]
public class AchievementSingleData
{
    public AchievementState state;
    public int Id;
    public int Level;

    public AchievementSingleData(int id, int level)
    {
        Id = id;
        Level = level;
        state = AchievementState.NotColected;
    }

    public int GetCurrentValueById()
    {
        // Ids 1, 2 and 3 map to best-per-game stats, and any other id yields -1.
        switch (Id)
        {
            case 1:
                return Game.Manager.Data.Stats.mostRoomsCompletedPerGame;

            case 2:
                return Game.Manager.Data.Stats.mostPointsPerGame;

            case 3:
                return Game.Manager.Data.Stats.mostCoinsCollectedPerGame;
        }

        return -1;
    }
}

/*
 * Serializable achievement record holding display fields and a list of per-level goal and reward
 * values, looked up by zero-based level index.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AchievementData
{
	public string Name;
	public int id;
	public string Description;
	public Sprite image;
	public List<AchievementLevel> Levels;

	public AchievementData()
	{
		Levels = new List<AchievementLevel>();
	}

	public int GetGoalByLevel(int level)
	{
		return Levels[level].Goal;
	}

	public int GetRewardByLevel(int level)
    {
		return Levels[level].Reward;
    }
}

/*
 * Serializable data pairing one achievement level's goal with its reward.
 */
using UnityEngine;
using TMPro;
using System;

#region Main Game Code


[Serializable]
public class AchievementLevel
{

public int Goal;

public int Reward;




}



#endregion Main Game Code

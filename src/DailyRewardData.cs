/*
 * Serializable amounts for the first four daily rewards and a character type for the fifth.
 */
using UnityEngine;

[System.Serializable]
public class DailyRewardData
{
    public int Day1 = 30;
    public int Day2 = 50;
    public int Day3 = 100;
    public int Day4 = 200;
    public CharacterType Day5 = CharacterType.BadPig;

}

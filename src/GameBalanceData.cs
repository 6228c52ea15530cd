/*
 * Editor-created asset holding the game's balance settings: level layout, character prices, speed
 * multipliers and daily reward amounts. Two inspector buttons log values for checking while
 * editing. One logs how GetFloorByLoop maps play floors 1 to 24; the other logs a coin estimate
 * for each design floor.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "GameData", menuName = "Data/GameData", order = 1)]
public class GameBalanceData : ScriptableObject
{
    [Header("|--- Level design ---|")]
    public StageDesignData LevelDesign;
    [Header("|--- Character design ---|")]
    public List<PriceToType> CharacterPrices;

    [Range(0f, 1f),Header("Extra speed 0 - nothing , 1 - 2x times faster")]
    public float SuperPigMovementCoeficent;

    [Range(0f, 1f), Header("Speed subtract of initial speed 0 - nothing , 1 - 2x stays still")]
    public float ButcherMovementCapCoeficent;

    [Header("|--- Daily reward design ---|")]
    public DailyRewardData DailyTasksDesign;

    [Header("Movement Speed Multiplier")]
    public float OverallSpeedValue = 25f;

    [Header("Pig Speed Multiplier")]
    public float PigSpeedMultiplier = 0.5f;

    [Header("Butcher Speed Multiplier")]
    public float ButcherSpeedMultiplier = 0.07f;

    public void GenerateStageSpeed()
    {

    }

    [Button(ButtonSizes.Small), ]
    public void CalculateFloorLogic()
    {
        // Logs floors 1 through 24. From floor 9 on they cycle through design floors 5 to 8, so 9
        // maps to 5 and 13 maps to 5 again.
        for (int i = 1; i < 25; i++)
        {
            int result = LevelDesign.GetFloorByLoop(i);
            Debug.Log(i + " result is " + result);
        }
    }

    [Button(ButtonSizes.Small), ]
    public void CalculateCoins()
    {
        // For each floor, sums three times CoinsDropChance for every room of every stage, with the
        // two exceptions below.
        for (int i = 0; i < LevelDesign.AllFloors.Count; i++)
        {
            GameFloor _floor = LevelDesign.AllFloors[i];

            int _levelTotal = 0;

            for (int s = 0; s < _floor.AllStages.Count; s++)
            {
                GameStage _stage = _floor.AllStages[s];
                for (int r = 0; r < ActiveGameRoomIndexing.RoomsInStage; r++)
                {
                    // Room 0 adds nothing when the stage drops a powerup.
                    if (r == 0)
                    {
                        if (_stage.PowerupDrop)
                        {
                        }
                        else
                        {
                            _levelTotal += _stage.CoinsDropChance * 3;
                        }
                    }
                    else if (r == 4)
                    {
                        // Room 4 counts a fixed 6 when the stage has a long room. Example:
                        // CoinsDropChance 2 with no powerup and no long room gives 6 per room, so
                        // 6 times RoomsInStage per stage.
                        if (_stage.IncludeLongRoom)
                        {
                            _levelTotal += 6;
                        }
                        else
                        {
                            _levelTotal += _stage.CoinsDropChance * 3;
                        }
                    }
                    else
                    {
                        _levelTotal += _stage.CoinsDropChance * 3;
                    }

                }


            }

            Debug.Log("Floor " + (i + 1) + " has total coins: " + _levelTotal);

        }
    }
}

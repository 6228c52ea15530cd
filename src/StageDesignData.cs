/*
 * Serializable level layout: a list of design floors, each holding stages with spawn and room
 * settings, plus a tutorial floor. GetFloor maps a play floor number onto a design floor and
 * cycles floors 5 to 8 beyond floor 8; GetStage indexes floors directly. Both use the floor from
 * the game settings instead when the mode is SpecifiedFloor.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class StageDesignData
{
    public List<GameFloor> AllFloors;
    public GameFloor TutorialFloor;

    public GameFloor GetFloor(int floorId)
    {
        int floor = GetFloorByLoop(floorId);
        if (Game.EnvironmentGame.GameSettings.gameMode == GameMode.SpecifiedFloor)
        {
            floor = Game.EnvironmentGame.GameSettings.floorId;
        }

        // Low numbers are clamped to 1 here and high ones to the last floor below. Example: with 6
        // floors, play floor 12 maps to 8 and returns AllFloors[5].
        if (floor < 1)
        {
            floor = 1;
        }

        if (AllFloors.Count > floor - 1)
        {
            return AllFloors[floor - 1];
        }
        else
        {
            return AllFloors[AllFloors.Count - 1];
        }
    }

    /// <summary>
    /// Floors 1 to 8 pass through unchanged. Above 8, the offset past floor 8 is taken modulo 4 and
    /// added to 5. Example: 10 gives 6, and 14 gives offset 5, which wraps to 1, so 6 again.
    /// </summary>
    public int GetFloorByLoop(int gameFloor)
    {
        if (gameFloor > 8)
        {
            int i = gameFloor - 8 - 1;

            int number = (int)Mathf.Floor(i / 4f);
            i -= number * 4;
            return 5 + i;
        }
        else
            return gameFloor;
    }

    /// <summary>
    /// Unlike GetFloor, this has no cycling and no lower clamp, so a floorId below 1 gives a
    /// negative index. stageId counts from 1.
    /// </summary>
    public GameStage GetStage(int stageId, int floorId)
    {
        if (Game.EnvironmentGame.GameSettings.gameMode == GameMode.SpecifiedFloor)
        {
            floorId = Game.EnvironmentGame.GameSettings.floorId;
        }
        int floorToUse = 0;

        if (AllFloors.Count > floorId - 1)
        {
            floorToUse = floorId - 1;
        }
        else
        {
            floorToUse = AllFloors.Count - 1;
        }

        GameFloor floor = AllFloors[floorToUse];

        return floor.AllStages[stageId - 1];
    }
}

[System.Serializable]
public class GameFloor
{
    [EnumToggleButtons] public FloorType FloorVisual;
    [EnumToggleButtons] public SkinType FloorSkin;
    [Space(2f)]
    public List<ObstacleType> AvailableObstacles;
    [Space(2f)]
    public List<PowerupType> AvailablePowerups;

    public List<GameStage> AllStages;
}

[System.Serializable]
public class GameStage
{
    /// <summary>
    /// Not serialized, so it starts at the default value and is never saved with the asset.
    /// </summary>
    [System.NonSerialized]
    public Direction PreviousDirection;

    #region Stage Settings
    [Header("Obstacle settings")]
    [Space(10), Range(0, 100)] public int ObstacleDropChance = 0;
    [Space(5), Range(0, 100)] public int ObstaclesInFrontOfDoorsChance = 0;

    [Header("Powerup settings")]
    public bool PowerupDrop = false;

    [Header("Pickup settings")]
    [Space(10), Range(0, 3)] public int CoinsDropChance = 0;
    [Space(2), Tooltip("Simplified logic to let player feel good")] public bool simpleCoinsLogicOverride = false;

    [Header("Room settings")]
    [Space(10)] public bool IncludeLongRoom;
    public float obstacleSpeed = 1.0f;

    #endregion

}

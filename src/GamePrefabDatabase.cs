/*
 * Asset listing the room prefabs, obstacles and skin materials for each floor type. Both lookups
 * scan their lists in order and fall back to the first entry when no type matches, so the first
 * floor and the first skin act as defaults.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "PrefabDatabase", menuName = "Data/GamePrefabDatabase", order = 2)]
public class GamePrefabDatabase : ScriptableObject
{
    [Title("Floor data")]
    public List<FloorData> Floors;

    /// <summary>
    /// Returns the first match, so later entries with a duplicate type are never returned. An empty
    /// Floors list makes the fallback index out of range.
    /// </summary>
    public FloorData GetFloorDataByType(FloorType type)
    {
        for (int i = 0; i < Floors.Count; i++)
        {
            if(Floors[i].typeOfFloor == type)
            {
                return Floors[i];
            }
        }
        return Floors[0];
    }

}

[System.Serializable]
public class FloorData
{
    [Title("Floor name"), HideLabel,GUIColor(0.5f, 0.7f, 0.95f, 1f)]
    public string Name;

    [Title("Floor type"), HideLabel,EnumToggleButtons]
    public FloorType typeOfFloor;

    [Header("Prefabs")]
    [AssetsOnly,InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject ShortRoomPrefab;
    [AssetsOnly, InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject LongRoomPrefab;

    [Header("Skins")]
    public List<SkinData> Skins;

    [Header("Obstacles")]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject[] RoomObstacles;

    /// <summary>
    /// Same first-match lookup, with Skins[0] as the fallback.
    /// </summary>
    public SkinData GetSkinByType(SkinType t)
    {
        for (int i = 0; i < Skins.Count; i++)
        {
            if (Skins[i].type == t)
            {
                return Skins[i];
            }
        }
        return Skins[0];
    }

}

/// <summary>
/// Materials for one skin: long and short rooms, doors, and long and short rails.
/// </summary>
[System.Serializable]
public class SkinData
{
    [EnumToggleButtons]
    public SkinType type;
    [InlineEditor(InlineEditorModes.GUIAndPreview)]
    public Material Long;
    [InlineEditor(InlineEditorModes.GUIAndPreview)]
    public Material Short;
    [InlineEditor(InlineEditorModes.GUIAndPreview)]
    public Material Doors;
    [InlineEditor(InlineEditorModes.GUIAndPreview)]
    public Material RailsLong;
    [InlineEditor(InlineEditorModes.GUIAndPreview)]
    public Material RailsShort;
}

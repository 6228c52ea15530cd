/*
 * Central prefab registry: character prefab sets per theme, room props, death and pickup prefabs,
 * and named particle effects. AssetsOnly restricts those fields to project assets rather than
 * scene objects. GetCharacterDataByTheme picks a theme's entry, and that entry's PrefabContainer
 * then resolves a character by type.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "[Container]PrefabManager", menuName = "Data/Containers/PrefabManager", order = 4)]
public class PrefabManager : ScriptableObject
{
    /// <summary>
    /// If two entries share a theme, only the first is ever returned.
    /// </summary>
    public List<CharacterSkinContainer> CharactersData;
    [AssetsOnly]
    public List<GameObject> ShortRoomProps;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject DeathMeatPrefab;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject DeathWurstPrefab;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject DeathBakonPrefab;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject ExitSignPrefab;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject HelmetPrefab;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject CoinPrefab;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject MagnetPrefab;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject ShieldPrefab;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject CagePrefab;
    [AssetsOnly]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public GameObject CageVisualObjectPrefab;

    public List<EffectContainer> GameEffects;
    
    /// <summary>
    /// Scans the list in order and returns the first entry with this theme. With no match it logs
    /// the theme and returns null, so callers must check before reading Prefabs.
    /// </summary>
    public CharacterSkinContainer GetCharacterDataByTheme(GameTheme theme)
    {
        for (int i = 0; i < CharactersData.Count; i++)
        {
            if (CharactersData[i].Type == theme)
            {
                return CharactersData[i];
            }
        }  
        Debug.LogError("Theme not found : " + theme);
        return null;
    }
}


/// <summary>
/// Links one GameTheme to the PrefabContainer holding that theme's character prefabs.
/// </summary>
[System.Serializable]
public class CharacterSkinContainer
{
    public GameTheme Type;
    public PrefabContainer Prefabs;
}

/// <summary>
/// Pairs a name with a particle effect prefab. Nothing in these files looks effects up by that
/// name.
/// </summary>
[System.Serializable]
public class EffectContainer
{
    public string name;
    [AssetsOnly]
    public ParticleEffect effectPrefab;
}

/*
 * Inspector entry that pairs a character type with its price, both display names and an ability
 * description.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class PriceToType
{
    [GUIColor(0, 1, 0, 1)]
    public string characterName;
    [GUIColor(0.7f, 0.95f, 0.75f, 1)]
    public string christmasName;
    [GUIColor(1, 1, 0, 1)]
    public string abilityDescription;
    [EnumToggleButtons]
    public CharacterType type;
    public int price;
}

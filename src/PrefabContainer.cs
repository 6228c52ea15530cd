/*
 * List of Character prefabs with a generic lookup by type.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "[Container]GamePrefabData", menuName = "Data/Containers/GamePrefabData", order = 4)]
public class PrefabContainer : ScriptableObject
{
    public List<Character> Characters;

    /// <summary>
    /// Returns the first entry whose runtime type is T or derives from it. T is unconstrained. If
    /// nothing matches, it logs an error and returns null.
    /// </summary>
    public Character GetPrefabByCharacterType<T>()
    {

        for (int i = 0; i < Characters.Count; i++)
        {
            if (Characters[i] is T)
            {
                return Characters[i];
            }
        }
        
        Debug.LogError("Character prefab entry does not exist");
        return null;
    }
}

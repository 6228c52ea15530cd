/*
 * Puts a character on each menu platform. For each platform it looks up, in
 * ActivePrefabs.AllCharacters, the character of the type that platform asks for. It reparents that
 * character, gives it the shared offset, unit scale, camera-facing and a shadow, and records it on
 * the platform, then resets state specific to the pig or player class. Both lookups return the
 * first match in list order, or null with a warning. PlayerHasCharacter reads the saved character
 * data instead of the scene instances.
 */
using UnityEngine;

public class CharacterCtrl : MonoBehaviour
{
    public ActivePrefabsContainer ActivePrefabs;

    public void PlaceCharactersOnPlatforms()
    {
        PlatformCtrl[] platforms = Game.EnvironmentMenu.GetPlatforms();
        for (int i = 0; i < platforms.Length; i++)
        {
            // If no instance of the platform's type exists, c is null and the following lines
            // throw.
            Character c = GetCharacterByType(platforms[i].characterForPlace);
            c.transform.SetParent(platforms[i].transform);
            c.transform.localPosition = Game.EnvironmentMenu.GetPlatformOffset();
            // Scale is reset after reparenting, so the character's size does not depend on the
            // platform's own scale.
            c.transform.localScale = Vector3.one;
            c.autoLookAtCamera = true;
            c.VisualParent.SetActive(true);
            platforms[i].asignedCharacter = c;
            c.ActivateShadow();
            if (c is CharacterBadPig)
            {
                (c as CharacterBadPig).SetPigVisualStates(true);
                (c as CharacterBadPig).BikeSpecialParticles.SetActive(false);
            }
            if (c is CharacterPlayer)
            {
                (c as CharacterPlayer).ResetAnimator();
                (c as CharacterPlayer).ResetTutorialDeathGlow();
            }
        }
        // Runs once, after every platform has its character.
        Game.EnvironmentMenu.PlatformRotator.SetScales(true);
    }

    /// <summary>
    /// Matches by runtime type with "is", so an instance of a subclass of T also matches, and the
    /// earliest in the list wins.
    /// </summary>
    public Character GetCharacterByType<T>()
    {
        Character character = null;
        for (int i = 0; i < this.ActivePrefabs.AllCharacters.Count; i++)
        {
            if (ActivePrefabs.AllCharacters[i] is T)
            {
                character = ActivePrefabs.AllCharacters[i];
                break;
            }
        }
        if (character == null)
        {
            Debug.LogWarning("Character with that type is not initialized " + typeof(T));
        }
        return character;
    }

    /// <summary>
    /// Compares the Type field; if two instances share a type, only the first in the list is ever
    /// returned.
    /// </summary>
    public Character GetCharacterByType(CharacterType type)
    {
        Character character = null;
        for (int i = 0; i < this.ActivePrefabs.AllCharacters.Count; i++)
        {
            if (ActivePrefabs.AllCharacters[i].Type == type)
            {
                character = ActivePrefabs.AllCharacters[i];
                break;
            }
        }
        if (character == null)
        {
            Debug.LogWarning("Character with that type is not initialized " + type);
        }
        return character;
    }

    public bool PlayerHasCharacter(CharacterType type)
    {
        // The answer is just the isAvailable flag of the stored record for that type.
        CharacterData character = Game.Manager.Data.GetCharacter(type);
        if (character.isAvailable)
        {
            return true;
        }
        return false;
    }
}

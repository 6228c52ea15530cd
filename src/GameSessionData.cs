/*
 * Per-session counters and flags, with the user's music and sound choices read live from
 * Game.Manager.Data. Reset clears the counters and flags, sets the environment to None and music
 * on, and leaves GameSoundState and gameTheme unchanged.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "[Container]GameSessionData", menuName = "Data/Containers/GameSessionData", order = 7)]
public class GameSessionData : ScriptableObject
{
    public IntVariable GamesPlayedThisSession;
    

    public BoolVariable HasShownRateUsPopup;
    
    public BoolVariable HasShownNotificationPopup;
    
    [ReadOnly]
    public EnvironmentType CurrentEnvironment;

    public IntVariable timeForAdCounter;

    [ReadOnly] 
    public GameTheme gameTheme;

    [ReadOnly]
    public bool GameMusicState;

    [ReadOnly]
    public bool GameSoundState;

    [ReadOnly]
    public bool UserMusicState=>Game.Manager.Data.MusicState;

    [ReadOnly]
    public bool UserSoundState =>Game.Manager.Data.SoundState;

    /// <summary>
    /// Each assignment goes through a variable's setter, so enabled events fire even when the value
    /// is already zero or false.
    /// </summary>
    public void Reset()
    {
        GamesPlayedThisSession.Value = 0;
        HasShownRateUsPopup.Value = false;
        HasShownNotificationPopup.Value = false;
        timeForAdCounter.Value = 0;
        CurrentEnvironment = EnvironmentType.None;
        GameMusicState = true;
    }

    public void AddToPlayedGames()
    {
        // ++ reads Value and then assigns it back, raising the variable's event once per game if
        // that event is enabled.
        GamesPlayedThisSession.Value++;
    }
}

/*
 * Static entry point that saves GameSaveData as JSON in PlayerPrefs and reads RemoteSettingsData
 * the same way. Its properties return the singleton managers and environments, looking up each
 * type's Instance on every read. GameSaveData gathers coins, characters, achievements, daily
 * rewards, flags and stats, and JsonUtility writes its public fields and its [SerializeField]
 * fields. GetCharacter fills allCharacters lazily, so new entries reach storage only through a
 * later Save.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Game {

    public const string GameSaveId = "GAME_SAVE_JSON_NEW";
	public const string GameSettingsId = "GAME_SETTINGS_JSON_DATA";

    /// <summary>
    /// Stamps GameSystemData.GameVersion over the data's own value, serializes with JsonUtility and
    /// flushes PlayerPrefs to disk at once.
    /// </summary>
    public static void Save(GameSaveData data)
	{
		data.GameVersion = GameSystemData.GameVersion;
        string jsonString = JsonUtility.ToJson(data);
		PlayerPrefs.SetString(GameSaveId, jsonString);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Never returns null: a missing or empty key and a null FromJson result both fall back to a
	/// fresh GameSaveData with constructor defaults.
	/// </summary>
	public static GameSaveData Load()
	{
        GameSaveData data = null;
        string jsonString = PlayerPrefs.GetString(GameSaveId, string.Empty);
        if (string.IsNullOrEmpty(jsonString))
		{
            data = new GameSaveData();
		}
		else
		{
            data = JsonUtility.FromJson<GameSaveData>(jsonString);
		}

        if (data == null)
        {
            data = new GameSaveData();
		}

        return data;
	}

	/// <summary>
	/// Same fallback rules as Load, read from the GameSettingsId key.
	/// </summary>
	public static RemoteSettingsData LoadRemoteSettings()
	{
		RemoteSettingsData data = null;
		string jsonString = PlayerPrefs.GetString(GameSettingsId, string.Empty);
		if (string.IsNullOrEmpty(jsonString))
		{
			data = new RemoteSettingsData();
		}
		else
		{
			data = JsonUtility.FromJson<RemoteSettingsData>(jsonString);
		}

		if (data == null)
		{
			data = new RemoteSettingsData();
		}

		return data;
	}

	public static GameManager Manager {
		get { return GameManager.Instance; }
	}

	public static PopupManager Popups {
		get { return PopupManager.Instance; }
	}

	public static OverlayManager Overlay {
		get { return OverlayManager.Instance; }
	}

	public static HudManager HUD {
		get { return HudManager.Instance; }
	}

	public static GameEnvironment EnvironmentGame {
		get { return GameEnvironment.Instance; }
	}

	public static MenuEnvironment EnvironmentMenu {
		get { return MenuEnvironment.Instance; }
	}

	public static CutSceneEnvironment EnvironmentCutScene {
		get { return CutSceneEnvironment.Instance; }
	}

	/// <summary>
	/// Goes through Manager, so it depends on GameManager.Instance being present.
	/// </summary>
	public static EventCtrl Events {
		get { return Manager.EventCtrl; }
	}


	public static GameConstants Constants {
		get { return GameConstants.Instance; }
	}

	public static AudioManager Audio
	{
		get { return AudioManager.Instance; }
	}

}

[System.Serializable]
public class GameSaveData
{
    public int GameVersion;
    public int TotalGamesPlayed;
    public int coins = 0;
	public List<CharacterData> allCharacters;
    public AchievementsSaveData AchievementData;
    public DailyRewardDataContainer DailyRewardContainer;



	/// <summary>
	/// Private, but marked [SerializeField] so JsonUtility still saves it; read and written through
	/// MusicState and SoundState.
	/// </summary>
	[SerializeField]
	private bool musicEnabled = true;

	[SerializeField]
	private bool soundEnabled = true;

	public bool GameIsOpenedBefore = false;

	public bool HasSeenRatePopup = false;
	public bool HasRatedYes = false;

	public bool HasSeenNotifPopup = false;
	public bool HasAllowedNotif = false;

    public bool NoAdsPurchased = false;
    


    public StatsData Stats;


	public GameSaveData() {
        allCharacters = new List<CharacterData>();
        AchievementData = new AchievementsSaveData();
        DailyRewardContainer = new DailyRewardDataContainer();
        musicEnabled = true;
        soundEnabled = true;

		GameIsOpenedBefore = false;

		HasSeenRatePopup = false;
		HasRatedYes = false;

		HasSeenNotifPopup = false;
		HasAllowedNotif=false;

		Stats = new StatsData ();
        // Save overwrites this with GameSystemData.GameVersion.
        GameVersion = 1;
        NoAdsPurchased = false;
	}

	public bool SoundState
	{
		get { return soundEnabled; }
		set { soundEnabled = value; }
	}

	public bool MusicState
	{
		get { return musicEnabled; }
		set { musicEnabled = value; }
	}

	/// <summary>
	/// Returns the stored entry for the type, or creates, adds and returns a new one. FarmPig
	/// starts available and every other type starts unavailable. A null list is recreated first.
	/// Later calls return the same added instance, and Find returns the first match if duplicates
	/// exist.
	/// </summary>
	public CharacterData GetCharacter(CharacterType type) {
		if (allCharacters == null) {
			allCharacters = new List<CharacterData>();
		}

		if (allCharacters.Exists(m => m.type == type)) {
			return allCharacters.Find(m => m.type == type);
		} else {
            if(type == CharacterType.FarmPig)
            {
                CharacterData chd = new CharacterData(type, true);
                allCharacters.Add(chd);
                return chd;
            }else
            {
                CharacterData chd = new CharacterData(type, false);
                allCharacters.Add(chd);
                return chd;
            }
		}
	}
}

[System.Serializable]
public class CharacterData {
	public CharacterType type;
	public bool isAvailable;

	public CharacterData(CharacterType _type, bool _isAvailable) {
		type = _type;
		isAvailable = _isAvailable;
	}
}

[System.Serializable]
public class StatsData
{
	public int mostRoomsCompletedPerGame;
	public int mostPointsPerGame;
	public int mostCoinsCollectedPerGame;

	/// <summary>
	/// All three values start at 0.
	/// </summary>
	public StatsData() {
		mostRoomsCompletedPerGame = 0;
		mostPointsPerGame = 0;
		mostCoinsCollectedPerGame = 0;
	}
}

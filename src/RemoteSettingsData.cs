using System;

/// <summary>
/// Settings stored as JSON under Game.GameSettingsId.
/// </summary>
[Serializable]
public class RemoteSettingsData
{
	public bool FullAdsAndroid = true;
	public int NewestVersion = GameSystemData.GameVersion;
}

/*
 * Sends each game event to Answers as a custom event named after it, with the given values as
 * attributes. Events without values pass null instead of a dictionary. Every public method funnels
 * into Log, which creates the shared Java-side instance on the first event and reuses it
 * afterwards.
 */
using System.Collections.Generic;
using Fabric.Answers.Internal;

/// <summary>
/// Sends game events as Answers custom events with their values as attributes.
/// </summary>
public class AnalyticsCtrl
{
	private AnswersSharedInstanceJavaObject answers;

	public void LogTutorialStarted()
	{
		Log("TutorialStarted", null);
	}

	public void LogTutorial(int step, int roomTime, int resets)
	{
		Log("Tutorial", new Dictionary<string, object> { { "step", step }, { "roomTime", roomTime }, { "resets", resets } });
	}

	public void LogLevelStart()
	{
		Log("LevelStart", null);
	}

	public void LogDeath(DeathReason reason, float obstacleSafePlaceTime, float butcherSpeedMultiplier, int rooms)
	{
		// The reason is sent as its enum name, so attribute values read like "Butcher" rather than
		// a number.
		Log("Death", new Dictionary<string, object> { { "reason", reason.ToString() }, { "obstacleSafePlaceTime", obstacleSafePlaceTime }, { "butcherSpeedMultiplier", butcherSpeedMultiplier }, { "rooms", rooms } });
	}

	public void LogCompletedRun(int coins, int points, int rooms, int deaths, string character, int gameTime, DeathReason reason)
	{
		// Like Death, the reason is sent as a string; the other values are sent unchanged.
		Log("CompletedRun", new Dictionary<string, object> { { "coins", coins }, { "points", points }, { "rooms", rooms }, { "deaths", deaths }, { "character", character }, { "gameTime", gameTime }, { "reason", reason.ToString() } });
	}

	public void LogAllowNotifs(bool allowed)
	{
		Log("AllowNotifs", new Dictionary<string, object> { { "allowed", allowed } });
	}

	public void LogRateUs(bool yes)
	{
		Log("RateUs", new Dictionary<string, object> { { "yes", yes } });
	}

	public void LogRewardedWatched(bool watched)
	{
		Log("RewardedWatched", new Dictionary<string, object> { { "watched", watched } });
	}

	public void LogClickedOnFreeCoins()
	{
		Log("ClickedOnFreeCoins", null);
	}

	private void Log(string eventName, Dictionary<string, object> values)
	{
		// Created lazily, so an AnalyticsCtrl that never logs never touches the Java object.
		if (answers == null)
			answers = new AnswersSharedInstanceJavaObject();

		// Each event gets a new event object that wraps eventName and its values.
		answers.Log("logCustom", new AnswersEventInstanceJavaObject("CustomEvent", values, eventName));
	}
}

/*
 * Base class for xUnit tests that drive the game scene through a simulated player loop. The
 * constructor and Dispose reset loaded objects and swap console output for Log. Helpers write a
 * save before Launch, then press buttons, step frames and check the captured log.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test clean: no objects, a fresh PlayerPrefs folder, and the log captured.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly StringWriter Log = new StringWriter();
	private readonly TextWriter console = Console.Out;

	protected SceneTest()
	{
		PlayerLoop.Unload();
		// A new GUID folder for each test keeps one test's saves from being read by the next.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		Console.SetOut(Log);
	}

	public void Dispose()
	{
		PlayerLoop.Unload();
		Console.SetOut(console);
	}

	protected static GameSaveData SavedGame(Action<GameSaveData> edit = null)
	{
		GameSaveData data = new GameSaveData();
		data.GameIsOpenedBefore = true;
		edit?.Invoke(data);
		Game.Save(data);
		return data;
	}

	// A save with nothing due in the menu.
	protected static GameSaveData MenuSave(Action<GameSaveData> edit = null)
	{
		return SavedGame(d => { d.DailyRewardContainer.isCollected = true; d.HasSeenNotifPopup = true; edit?.Invoke(d); });
	}

	protected GameObject Launch(float seconds = 4f)
	{
		GameObject scene = GameScene.Load();
		PlayerLoop.Run(seconds);
		return scene;
	}

	protected static void Click(GameObject scene, string name, float seconds = 1f)
	{
		// First throws if no interactable button has this name, which fails the test.
		Button button = scene.GetComponentsInChildren<Button>().First(b => b.name == name && b.IsInteractable());
		button.Press();
		PlayerLoop.Run(seconds);
	}

	protected static void WaitUntil(Func<bool> condition, float seconds)
	{
		// Steps 1/60-second frames until the condition holds or time runs out; 2 seconds gives at
		// most 120 frames, and a timeout raises no failure.
		for (float t = 0f; t < seconds && !condition(); t += 1f / 60f)
			PlayerLoop.Frame(1f / 60f);
	}

	protected static Character Front => Game.EnvironmentMenu.PlatformRotator.GetActivePlatform().asignedCharacter;

	// Turns the menu's carousel until the character is at the front.
	protected static GameObject Turn(GameObject scene, CharacterType type)
	{
		// Clicks Right at most four times, running two seconds after each, then the assert fails
		// if the character never reached the front.
		for (int i = 0; i < 4 && Front.Type != type; i++)
			Click(scene, "Right", 2f);
		Assert.Equal(type, Front.Type);
		return scene;
	}

	protected static string TextOf(GameObject scene, string name)
	{
		return scene.GetComponentsInChildren<TextMeshProUGUI>().First(t => t.name == name).text;
	}

	protected void AssertNoErrors()
	{
		// Fails the test if anything written through Console during it contains "Error:".
		Assert.DoesNotContain("Error:", Log.ToString());
	}
}

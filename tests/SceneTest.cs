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

	protected GameObject Launch(float seconds = 4f)
	{
		GameObject scene = GameScene.Load();
		PlayerLoop.Run(seconds);
		return scene;
	}

	protected static void Click(GameObject scene, string name, float seconds = 1f)
	{
		Button button = scene.GetComponentsInChildren<Button>().First(b => b.name == name && b.IsInteractable());
		button.Press();
		PlayerLoop.Run(seconds);
	}

	protected static string TextOf(GameObject scene, string name)
	{
		return scene.GetComponentsInChildren<TextMeshProUGUI>().First(t => t.name == name).text;
	}

	protected void AssertNoErrors()
	{
		Assert.DoesNotContain("Error:", Log.ToString());
	}
}

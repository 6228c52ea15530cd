// The host's part of Unity and no more: starts the game's scene, then reads commands, one a line,
// from standard input and feeds them to the engine stand-in.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each command advances the player loop in steps of FrameTime, so the game sees the input across
/// ordinary frames.
/// </summary>
public static class Program
{
	/// <summary>
	/// One frame at 60 frames per second.
	/// </summary>
	const float FrameTime = 1f / 60f;

	public static void Main()
	{
		GameObject scene = GameScene.Load();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A split into at most two parts keeps an argument with spaces, such as a button name,
			// whole.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			// A blank or all-space line gives no words and is skipped.
			if (words.Length == 0)
				continue;
			// The argument is trimmed because the remainder of the split can still carry leading
			// spaces; a command with no argument gets an empty string.
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "click":
					// A button must be interactable, but a toggle of that name is flipped whatever
					// its state; when both share the name, the button wins.
					Button button = scene.GetComponentsInChildren<Button>().FirstOrDefault(b => b.name == arg && b.IsInteractable());
					Toggle toggle = scene.GetComponentsInChildren<Toggle>().FirstOrDefault(t => t.name == arg);
					if (button != null)
						button.Press();
					else if (toggle != null)
						toggle.isOn = !toggle.isOn;
					else
						Console.WriteLine("no active button " + arg);
					// One frame runs after the click so that its effects are in place before the
					// next command.
					PlayerLoop.Frame(FrameTime);
					break;
				case "swipe":
					Vector2 centre = new Vector2(540, 960);
					// Any argument other than up, down or left swipes right, so "swipe x" is a
					// right swipe of 300 units from the fixed start point.
					Vector2 way = arg == "up" ? Vector2.up : arg == "down" ? -Vector2.up : arg == "left" ? -Vector2.right : Vector2.right;
					Input.Swipe(centre, centre + way * 300f);
					// 0.1 seconds is about 6 frames.
					PlayerLoop.Run(0.1f, FrameTime);
					break;
				case "key":
					// Escape is pressed whatever the argument is.
					Input.PressKey(KeyCode.Escape);
					PlayerLoop.Run(3 * FrameTime, FrameTime);
					break;
				case "wait":
					// The invariant culture makes "1.5" mean one and a half seconds in any locale.
					PlayerLoop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture), FrameTime);
					break;
				case "screen":
					PrintScreen(scene);
					break;
				case "quit":
					// Quit handlers run only here; end of input leaves the loop without them.
					PlayerLoop.SendToAll("OnApplicationQuit");
					return;
				default:
					Console.WriteLine("commands: click NAME, swipe up|down|left|right, key escape, wait SECONDS, screen, quit");
					break;
			}
		}
	}

	static void PrintScreen(GameObject scene)
	{
		Console.WriteLine("== screen: " + Game.Manager.Session.CurrentEnvironment);
		GameEnvironment game = Game.EnvironmentGame;
		// Room details print only in the game environment while a primary room exists; each
		// obstacle adds its type and "dangerous" or "safe".
		if (Game.Manager.Session.CurrentEnvironment == EnvironmentType.Game && game.RoomController.PrimaryRoom != null)
			Console.WriteLine("room " + game.Stats.Rooms.Value + " (floor " + game.ActiveGameIndexing.floorIndexing + ", stage " + game.ActiveGameIndexing.stageIndexing
				+ "), " + game.RoomController.PrimaryRoom.GetType().Name + ", way out " + game.RoomController.PrimaryRoom.NextDirection + ", coins " + game.Stats.Coins.Value
				+ string.Concat(game.RoomController.PrimaryRoom.GeneratedObstacles.Select(o => ", " + o.GetType().Name + (o.isDangerous ? " dangerous" : " safe"))));
		foreach (Popup popup in Game.Popups.AllPopups.Where(p => p.Canvas.gameObject.activeInHierarchy))
			Console.WriteLine("popup " + popup.GetType().Name);
		foreach (TextMeshProUGUI text in scene.GetComponentsInChildren<TextMeshProUGUI>().Where(t => t.text != ""))
			Console.WriteLine("text " + text.name + ": " + text.text);
		// Only interactable buttons are listed, matching what click accepts; toggles are not
		// listed.
		Console.WriteLine("buttons: " + string.Join(", ", scene.GetComponentsInChildren<Button>().Where(b => b.IsInteractable()).Select(b => b.name)));
		Console.WriteLine("==");
	}
}

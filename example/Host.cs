// The start: the host's part, as Unity's player would do it on a phone. It builds the scene, then plays
// frames from commands typed on standard input and prints what the screen would show after each.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Host {
	public static void Main () {
		Scene.Build();
		Frame();
		Console.WriteLine(Show());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			if (line.Trim() == "") continue;
			Console.WriteLine(Run(line) ? Show() : "commands: tap X Y, hold N, tilt X, key Escape, wait N");
		}
	}

	/// <summary>
	/// Plays one command; false when it is not one.
	/// </summary>
	public static bool Run (string command) {
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		int frames;
		if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], out x) && float.TryParse(words[2], out y)) {
			Tap(new Vector2(x, y));
		} else if (words.Length == 2 && words[0] == "hold" && int.TryParse(words[1], out frames)) {
			Hold(frames);
		} else if (words.Length == 2 && words[0] == "tilt" && float.TryParse(words[1], out x)) {
			Input.acceleration = new Vector3(x, 0, 0);
		} else if (words.Length == 2 && words[0] == "key" && words[1] == "Escape") {
			Input.keyDown = KeyCode.Escape;
			Frame();
			Input.keyUp = KeyCode.Escape;
			Frame();
		} else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out frames)) {
			for (int i = 0; i < frames && !Application.quitRequested; i++) {
				Frame();
			}
		} else {
			return false;
		}
		return true;
	}

	/// <summary>
	/// One frame with these touches; the keys last for this frame only.
	/// </summary>
	public static void Frame (params Touch[] touches) {
		Input.touches = touches;
		Engine.Frame();
		Input.touches = new Touch[0];
		Input.keyDown = KeyCode.None;
		Input.keyUp = KeyCode.None;
	}

	/// <summary>
	/// A touch at these screen pixels for one frame.
	/// </summary>
	public static void Tap (Vector2 pixels) {
		Touch touch = new Touch();
		touch.position = pixels;
		Frame(touch);
	}

	/// <summary>
	/// A finger held at the right edge, away from the buttons.
	/// </summary>
	public static void Hold (int frames) {
		Touch touch = new Touch();
		touch.position = new Vector2(Screen.width - 1, Screen.height / 2);
		for (int i = 0; i < frames && !Application.quitRequested; i++) {
			touch.phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary;
			Frame(touch);
		}
	}

	/// <summary>
	/// The buttons on stage by element, each with the screen pixel at its centre.
	/// </summary>
	public static Dictionary<string, Vector2> Buttons () {
		Dictionary<string, Vector2> buttons = new Dictionary<string, Vector2>();
		foreach (FNode node in Futile.stage.Nodes()) {
			FButton button = node as FButton;
			if (button == null) continue;
			FSprite sprite = (FSprite)button.children[0];
			Vector2 centre = button.LocalToGlobal(new Vector2((0.5f - button.anchorX) * sprite.width, 0));
			buttons[sprite.element.name] = new Vector2((centre.x + Futile.screen.originX * Futile.screen.width) * Futile.screen.displayScale,
				(centre.y + Futile.screen.originY * Futile.screen.height) * Futile.screen.displayScale);
		}
		return buttons;
	}

	public static Page Page () {
		return (Page)Futile.stage.children.Find(node => node is Page);
	}

	/// <summary>
	/// The texts of the labels on stage that show any.
	/// </summary>
	public static List<string> Labels () {
		List<string> labels = new List<string>();
		foreach (FNode node in Futile.stage.Nodes()) {
			FLabel label = node as FLabel;
			if (label != null && label.text != "") labels.Add(label.text);
		}
		return labels;
	}

	public static string Show () {
		StringBuilder screen = new StringBuilder();
		screen.AppendFormat("page {0}, state {1}, score {2}, money {3}\n", Page() == null ? "none" : Page().GetType().Name, Game.State, Game.Score, Game.Money);
		screen.AppendFormat("bike speed {0} at {1}\n", Player.Speed, Player.Instance.transform.position);
		foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>()) {
			screen.AppendFormat("car in lane {0} at {1}, {2}\n", enemy.Pos, enemy.transform.position, enemy.state);
		}
		Coin[] coins = UnityEngine.Object.FindObjectsOfType<Coin>();
		screen.AppendFormat("coins {0}:", coins.Length);
		foreach (Coin coin in coins) {
			screen.Append(" " + coin.transform.position);
		}
		screen.Append("\n");
		foreach (KeyValuePair<string, Vector2> button in Buttons()) {
			screen.AppendFormat("button {0} at {1} {2}\n", button.Key, button.Value.x, button.Value.y);
		}
		foreach (string label in Labels()) {
			screen.AppendFormat("label \"{0}\"\n", label);
		}
		return screen.ToString();
	}
}

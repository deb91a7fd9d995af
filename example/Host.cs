// The host's part of the engine: opens the boot scene and turns typed player actions into
// frames, touches, key presses and button clicks; `screen` prints what the open scene shows.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
	public const float frameTime = 1f / 30;

	public static bool quit { get { return SceneManager.quit; } }

	/// <summary>Starts afresh at the boot scene and runs until it has opened the next one.</summary>
	public static void start () {
		SceneManager.reset ();
		Scenes.register ();
		Application.LoadLevel ("0.LoadingUp");
		frame ();
	}

	/// <summary>One frame; after a scene load, frames on until the new scene has had Start.</summary>
	static void frame () {
		while (SceneManager.runFrame (frameTime))
			;
	}

	/// <summary>Runs one command and returns what it prints.</summary>
	public static string command (string line) {
		int hash = line.IndexOf ('#');
		string[] words = (hash < 0 ? line : line.Substring (0, hash)).Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		float[] n = words.Skip (1).Select (w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray ();
		switch (words [0]) {
		case "tap":
			touch (new Vector2 (n [0], n [1]), new Vector2 (n [0], n [1]));
			return "";
		case "swipe":
			touch (new Vector2 (n [0], n [1]), new Vector2 (n [2], n [3]));
			return "";
		case "click":
			return click (words [1], words.Length > 2 ? (int?)int.Parse (words [2]) : null);
		case "key":
			Input.keysDown.Add (Enum.Parse<KeyCode> (words [1]));
			frame ();
			Input.keysDown.Clear ();
			return "";
		case "wait":
			for (int i = (int)Math.Round (n [0] / frameTime); i > 0 && !quit; i--)
				frame ();
			return "";
		case "screen":
			return screen ();
		case "load":
			Application.LoadLevel (words [1]);
			frame ();
			return "";
		}
		return "unknown command: " + words [0] + "\n";
	}

	static void touch (Vector2 from, Vector2 to) {
		Input.touches = new [] { new Touch { phase = TouchPhase.Began, position = from } };
		frame ();
		Input.touches = new [] { new Touch { phase = TouchPhase.Ended, position = to } };
		frame ();
		Input.touches = new Touch[0];
	}

	/// <summary>A UI button: calls Type.method on the active component of that type.</summary>
	static string click (string target, int? argument) {
		string[] parts = target.Split ('.');
		Component component = SceneManager.allObjects.Where (o => o.activeInHierarchy)
			.Select (o => o.GetComponents<Component> ().FirstOrDefault (c => c.GetType ().Name == parts [0]))
			.FirstOrDefault (c => c != null);
		if (component == null)
			return "no active " + parts [0] + "\n";
		System.Reflection.MethodInfo method = component.GetType ().GetMethod (parts [1]);
		if (method == null)
			return "no method " + target + "\n";
		method.Invoke (component, argument == null ? null : new object[] { argument.Value });
		frame ();
		return "";
	}

	/// <summary>The open scene's name and each active object with its text, sprite or slider.</summary>
	public static string screen () {
		StringBuilder s = new StringBuilder ("== " + Application.loadedLevelName + " ==\n");
		foreach (GameObject o in SceneManager.allObjects.Where (o => o.activeInHierarchy)) {
			s.Append ("  " + o.name);
			Text text = o.GetComponent<Text> ();
			Slider slider = o.GetComponent<Slider> ();
			Sprite sprite = o.GetComponent<Image> ()?.sprite ?? o.GetComponent<SpriteRenderer> ()?.sprite;
			if (text != null)
				s.Append (": \"" + text.text.Replace ("\n", "\\n") + "\"");
			if (slider != null)
				s.Append (": " + slider.value.ToString ("0.##", CultureInfo.InvariantCulture) + " of " + slider.maxValue.ToString ("0.##", CultureInfo.InvariantCulture));
			if (sprite != null)
				s.Append (": " + sprite.name);
			if (o.tag == "Bomb")
				s.Append (" at " + o.transform.position.x.ToString (CultureInfo.InvariantCulture) + " " + o.transform.position.y.ToString (CultureInfo.InvariantCulture));
			s.Append ("\n");
		}
		return s.ToString ();
	}
}

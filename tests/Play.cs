using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh save folder and plays through the example host's scenes and commands.
/// </summary>
public abstract class Play : IDisposable {
	protected readonly string folder = Path.Combine (Path.GetTempPath (), "bombgame-test-" + Guid.NewGuid ().ToString ("N"));

	protected Play () {
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", folder);
		Directory.CreateDirectory (folder);
	}

	public void Dispose () {
		Directory.Delete (folder, true);
	}

	protected static void run (params string[] commands) {
		foreach (string command in commands)
			Host.command (command);
	}

	protected static string scene { get { return Application.loadedLevelName; } }
	protected static bool shown (string name) { return GameObject.Find (name) != null; }
	protected static string text (string name) { return find<Text> (name).text; }

	/// <summary>The named object's component, shown or not.</summary>
	protected static T find<T> (string name) {
		return SceneManager.allObjects.Last (o => o.name == name).GetComponent<T> ();
	}

	protected void save<T> (string file, T value) {
		using (FileStream stream = File.Create (Path.Combine (folder, file)))
			new XmlSerializer (typeof(T)).Serialize (stream, value);
	}

	protected T saved<T> (string file) {
		using (FileStream stream = File.OpenRead (Path.Combine (folder, file)))
			return (T)new XmlSerializer (typeof(T)).Deserialize (stream);
	}

	/// <summary>Boots, opens the classic stage through the menus and the hint scene, and waits out
	/// the stage banner.</summary>
	protected static void classic (int stage) {
		Host.start ();
		run ("click StartMenuFunction.playButtonPressed", "click PlaySelectionFunction.classicButtonPressed",
			"click StageSceneButtons.loadClassicLevel " + stage, "wait 3", "wait 1.8");
	}

	protected static void endless () {
		Host.start ();
		run ("click StartMenuFunction.playButtonPressed", "click PlaySelectionFunction.endlessButtonPressed", "wait 3", "wait 1.8");
	}

	protected static string tap (int x, int y) {
		return string.Format (CultureInfo.InvariantCulture, "tap {0} {1}", 1.65f + 2.85f * x, -7.4f - 2.85f * y);
	}

	protected static ParentBomb[] bombs () {
		return GameObject.FindGameObjectsWithTag ("Bomb").Select (b => b.GetComponent<ParentBomb> ()).ToArray ();
	}

	/// <summary>Stops the spawner and stands a copy of the scene's own prefab of that type on cell
	/// (x, y), as BombSpawn does.</summary>
	protected static T place<T> (int x, int y) where T : ParentBomb {
		BombSpawn spawn = find<BombSpawn> ("BombSpawn");
		spawn.gameObject.SetActive (false);
		T prefab = (T)typeof(BombSpawn).GetFields ().First (f => f.FieldType == typeof(T)).GetValue (spawn);
		T bomb = UnityEngine.Object.Instantiate (prefab);
		bomb.transform.position = new Vector3 (1.65f + 2.85f * x, -7.4f - 2.85f * y, 0);
		BombSpawn.board [x, y] = 1;
		return bomb;
	}
}

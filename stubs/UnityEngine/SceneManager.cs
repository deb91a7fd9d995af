// Stand-in for the Unity engine: the part of the host that loads scenes and runs frames. The host
// registers a builder per scene name; a builder makes the scene's objects as a scene file would.
// Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static string pendingLoad;
		static List<Component> building;
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();
		static int frame;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
			public int startFrame;
		}

		/// <summary>Every live object, active or not.</summary>
		public static IEnumerable<GameObject> allObjects { get { return objects; } }

		/// <summary>Drops every object, coroutine and pending load, and sets the clock back.</summary>
		public static void reset () {
			objects.Clear ();
			routines.Clear ();
			pendingLoad = null;
			quit = false;
			Time.timeScale = 1;
			Time.time = 0;
			Application.loadedLevelName = "";
			Input.touches = new Touch[0];
			Input.keysDown.Clear ();
		}

		/// <summary>
		/// One frame of dt real seconds: Start, Update, coroutines, then what the frame destroyed
		/// goes, then a scene load asked for during it. Says whether a scene loaded.
		/// </summary>
		public static bool runFrame (float dt) {
			frame++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Component> live = new List<Component> ();
			foreach (GameObject o in objects.ToArray ())
				if (o.activeInHierarchy)
					live.AddRange (o.components);
			foreach (Component c in live) {
				if (c.awoken && !c.started && c.gameObject.activeInHierarchy) {
					c.started = true;
					send (c, "Start");
				}
			}
			foreach (Component c in live)
				if (c.started && c.gameObject.activeInHierarchy)
					send (c, "Update");
			foreach (Routine r in routines.ToArray ()) {
				if (r.startFrame == frame || !routines.Contains (r))
					continue;
				if (!r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
					continue;
				}
				r.wait -= Time.deltaTime;
				if (r.wait <= 0.00001f)
					step (r);
			}
			objects.RemoveAll (o => o.destroyed);
			if (pendingLoad == null)
				return false;
			load ();
			return true;
		}

		static void load () {
			string name = pendingLoad;
			pendingLoad = null;
			foreach (GameObject o in objects)
				if (!keptOnLoad (o))
					o.destroyed = true;
			objects.RemoveAll (o => o.destroyed);
			routines.RemoveAll (r => r.owner.gameObject.destroyed);
			Application.loadedLevelName = name;
			building = new List<Component> ();
			Action builder;
			if (builders.TryGetValue (name, out builder))
				builder ();
			else
				Debug.LogError ("Scene '" + name + "' couldn't be loaded");
			// Awake in the order the components were made; what an Awake activates wakes in turn.
			for (int i = 0; i < building.Count; i++)
				if (building [i].gameObject.activeInHierarchy)
					awake (building [i]);
			building = null;
			activated ();
		}

		static bool keptOnLoad (GameObject o) {
			return o.kept || (o.transform.parent != null && keptOnLoad (o.transform.parent.gameObject));
		}

		internal static void made (Component c) {
			if (building != null)
				building.Add (c);
			else if (c.gameObject.activeInHierarchy)
				awake (c);
		}

		internal static void activated () {
			if (building != null)
				return;
			foreach (GameObject o in objects.ToArray ())
				if (o.activeInHierarchy)
					foreach (Component c in o.components.ToArray ())
						awake (c);
		}

		internal static void deactivated () {
			routines.RemoveAll (r => !r.owner.gameObject.activeInHierarchy);
		}

		static void awake (Component c) {
			if (c.awoken)
				return;
			c.awoken = true;
			send (c, "Awake");
		}

		internal static Coroutine startCoroutine (MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps, startFrame = frame };
			routines.Add (r);
			step (r);
			return new Coroutine ();
		}

		static void step (Routine r) {
			try {
				if (r.steps.MoveNext ()) {
					WaitForSeconds w = r.steps.Current as WaitForSeconds;
					r.wait = w == null ? 0 : w.seconds;
					return;
				}
			} catch (Exception e) {
				Debug.LogError (e);
			}
			routines.Remove (r);
		}

		/// <summary>Calls a message such as Awake or Update by name, whatever its access; an
		/// exception is logged and the frame goes on, as in the engine.</summary>
		static void send (Component c, string message) {
			Type type = c.GetType ();
			MethodInfo method;
			if (!messages.TryGetValue ((type, message), out method)) {
				for (Type t = type; method == null && t != typeof(Component); t = t.BaseType)
					method = t.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages [(type, message)] = method;
			}
			try {
				method?.Invoke (c, null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}
	}
}

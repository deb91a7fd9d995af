// Stand-in for the Unity engine (UnityEngine): objects, components and their lifetime, no more
// than the game's scripts and the example host use. Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Copies the original's object with every component and its field values; the copy is
		/// active and its components get Awake at once.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object {
			GameObject source = objectOf (original);
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = source.transform.position;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component clone = c.copy ();
				clone.gameObject = copy;
				copy.components.Add (clone);
				SceneManager.made (clone);
			}
			if (original is GameObject)
				return (T)(object)copy;
			return (T)(object)copy.components [source.components.IndexOf ((Component)(object)original)];
		}

		/// <summary>The object is gone from Find and from the frame loop by the end of the frame.</summary>
		public static void Destroy (Object obj) {
			objectOf (obj).destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target) {
			objectOf (target).kept = true;
		}

		/// <summary>The object itself, or the object a component stands on.</summary>
		static GameObject objectOf (Object o) {
			return o as GameObject ?? ((Component)o).gameObject;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal bool destroyed;
		internal bool kept;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			SceneManager.objects.Add (this);
			transform = new Transform { gameObject = this };
			components.Add (transform);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			SceneManager.made (component);
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		/// <summary>
		/// Activating wakes components that have not had Awake; deactivating ends the coroutines
		/// of every component that is no longer active.
		/// </summary>
		public void SetActive (bool value) {
			if (active == value)
				return;
			active = value;
			if (value)
				SceneManager.activated ();
			else
				SceneManager.deactivated ();
		}

		/// <summary>Active objects only.</summary>
		public static GameObject Find (string name) {
			foreach (GameObject o in SceneManager.objects)
				if (o.activeInHierarchy && o.name == name)
					return o;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return SceneManager.objects.FindAll (o => o.activeInHierarchy && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		internal bool awoken;
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component copy () {
			Component clone = (Component)MemberwiseClone ();
			clone.awoken = false;
			clone.started = false;
			return clone;
		}
	}

	public class MonoBehaviour : Component {
		public Coroutine StartCoroutine (System.Collections.IEnumerator routine) {
			return SceneManager.startCoroutine (this, routine);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
	}

	public class RectTransform : Component {
		public Vector2 anchorMin;
		public Vector2 anchorMax;
	}

	public class Coroutine {
	}

	/// <summary>Resumes the coroutine after this many seconds of scaled time.</summary>
	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}

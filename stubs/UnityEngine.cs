// Stand-in for the Unity engine, which is not rebuilt here: only the members that src/ calls, plus Host,
// which lets a host program run the scripts as Unity would (no physics, rendering or hierarchy).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}
	public enum KeyCode { Escape }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

	public class Object {
		public string name;
	}
	public class Component : Object {
		public GameObject gameObject;
	}
	// Every object carries a RectTransform here, as UI objects do in Unity.
	public class Transform : Component {
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 position;
	}
	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}
	public class Canvas : Component {
		public RenderMode renderMode;
	}
	public class Animation : Component {
		public string lastPlayed;
		public void Play (string animation) { lastPlayed = animation; }
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; }

		public GameObject (string name, bool active = true) {
			this.name = name;
			activeSelf = active;
			AddComponent<RectTransform> ();
		}
		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this, name = name };
			components.Add (component);
			if (component is MonoBehaviour behaviour) {
				Host.behaviours.Add (behaviour);
				if (activeSelf)
					Host.Call (behaviour, "OnEnable");
			}
			return component;
		}
		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}
		public void SetActive (bool value) {
			if (value == activeSelf)
				return;
			activeSelf = value;
			if (value)
				foreach (var behaviour in components.OfType<MonoBehaviour> ())
					Host.Call (behaviour, "OnEnable");
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void Invoke (string methodName, float time) {
			Host.invokes.Add ((this, methodName, Host.time + time));
		}
	}

	// The host's side of the engine: the frame loop, Invoke's clock and the keys pressed this frame.
	public static class Host {
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public static float time;
		public static Action<string> loadScene;

		// Lifecycle methods are private in the scripts, so they are found by name, as Unity does.
		internal static void Call (MonoBehaviour target, string method) {
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke (target, null);
		}
		public static void PressKey (KeyCode key) { keysDown.Add (key); }

		// One frame: Start once for scripts not yet started, Update, then the clock moves on and due Invokes run.
		public static void Frame (float deltaTime) {
			var active = behaviours.Where (b => b.gameObject.activeSelf).ToList ();
			foreach (var behaviour in active.Where (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (var behaviour in active)
				Call (behaviour, "Update");
			keysDown.Clear ();
			time += deltaTime;
			foreach (var invoke in invokes.Where (i => i.due <= time).ToList ()) {
				invokes.Remove (invoke);
				Call (invoke.target, invoke.method);
			}
		}
		// Unloads every script of the old scene, before the host builds one.
		public static void Clear () {
			behaviours.Clear ();
			invokes.Clear ();
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { return ints.TryGetValue (key, out var value) ? value : 0; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}
	public static class Screen {
		public static int width = 1080, height = 1920;
	}
	public static class Input {
		public static bool GetKeyDown (KeyCode key) { return Host.keysDown.Contains (key); }
	}
	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}
}

namespace UnityEngine.UI {
	public class Button : Component {
		public bool interactable = true;
	}
	public class Text : Component {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The host builds the named scene.
		public static void LoadScene (string sceneName) {
			Host.loadScene (sceneName);
		}
	}
}

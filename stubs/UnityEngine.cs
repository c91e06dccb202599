/*
 * Stand-in for the game engine's scene objects (not the engine): objects, components, assets and
 * the frame loop that a scene file and the player would drive. Engine holds one global scene and is
 * the host's side: it steps frames, moves and clicks the pointer, and records what was drawn, what
 * sounded and what was logged. There is no renderer and no real audio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object FindObjectOfType(Type type) {
			foreach(GameObject g in Engine.scene) {
				Component c = g.GetComponent(type);
				if(c != null) return c;
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target) {
		}
	}

	public class GameObject : Object {
		private List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.scene.Add(this);
		}

		public static GameObject Find(string name) {
			return Engine.scene.Find(g => g.name == name);
		}

		public Component GetComponent(Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		/// <summary>
		/// Makes the component as the engine does: through its parameterless constructor, or with no
		/// constructor at all where the class has none. The scene then sets its inspector values.
		/// </summary>
		public T AddComponent<T>() where T : Component {
			T c = (typeof(T).GetConstructor(Type.EmptyTypes) != null) ? Activator.CreateInstance<T>() : (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
			c.gameObject = this;
			c.name = name;
			if(c is Behaviour b) b.enabled = true;
			components.Add(c);
			return c;
		}

		internal List<Component> all() {
			return components;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken;
		internal bool started;

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component {
		public bool enabled;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			if(routine.MoveNext()) Engine.coroutines.Add(routine);
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class AudioClip : Object {
	}

	public class TextAsset : Object {
		public string text;

		public TextAsset(string text) {
			this.text = text;
		}
	}

	/// <summary>
	/// Records each sound it plays into Engine.sounds, as "music" or "one-shot", with the clip's
	/// name and "(muted)" where the source was muted.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;

		public void Play() {
			Engine.sounds.Add("music " + clip?.name + (mute ? " (muted)" : ""));
		}

		public void Stop() {
		}

		public void PlayOneShot(AudioClip oneShot) {
			Engine.sounds.Add("one-shot " + oneShot?.name + (mute ? " (muted)" : ""));
		}
	}

	public static class Time {
		public static float time;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static string dataPath;

		public static RuntimePlatform platform {
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static void Quit() {
			Engine.quitRequested = true;
		}
	}

	public static class Resources {
		public static Object Load(string path, Type type) {
			string file = Application.dataPath + "/Resources/" + path + ".txt";
			if(type != typeof(TextAsset) || !System.IO.File.Exists(file)) return null;
			return new TextAsset(System.IO.File.ReadAllText(file));
		}
	}

	/// <summary>
	/// Reads a file:// address at once; a coroutine that yields it resumes on the next frame.
	/// </summary>
	public class WWW {
		public string error;
		public string text;

		public WWW(string url) {
			string file = url.Replace("file://", "");
			if(System.IO.File.Exists(file)) text = System.IO.File.ReadAllText(file);
			else error = "Couldn't open file " + file;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.logs.Add(message.ToString());
		}
	}

	public static class Mathf {
		public static int RoundToInt(float f) {
			return (int)Math.Round(f, MidpointRounding.ToEven);
		}

		public static float Floor(float f) {
			return (float)Math.Floor(f);
		}
	}

	public static class Random {
		private static System.Random generator = new System.Random();

		public static float value {
			get { return (float)generator.NextDouble(); }
		}
	}

	/// <summary>
	/// Keeps its values in memory for the life of the process.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
	}

	/// <summary>
	/// The host: one scene, stepped a frame at a time with a fixed time step. Each frame runs Awake
	/// on new components, Start before a component's first Update, then Update, the coroutines,
	/// LateUpdate and OnGUI, the last three only for enabled behaviours, as the engine does.
	/// </summary>
	public static class Engine {
		public const float frameTime = 0.02f;
		public static List<GameObject> scene = new List<GameObject>();
		public static List<IEnumerator> coroutines = new List<IEnumerator>();
		public static List<string> sounds = new List<string>();
		public static List<string> logs = new List<string>();
		public static bool quitRequested;

		/// <summary>
		/// Empties the scene and starts time, input and the screen afresh; the assets are read from
		/// dataPath.
		/// </summary>
		public static void reset(string dataPath) {
			scene.Clear(); coroutines.Clear(); sounds.Clear(); logs.Clear();
			GUI.drawn.Clear();
			Application.dataPath = dataPath;
			Time.time = 0;
			quitRequested = false;
			Screen.fullScreen = false;
			Input.pointer = new Vector2(-1, -1);
		}

		public static void frame() {
			List<Component> components = new List<Component>();
			foreach(GameObject g in scene.ToArray()) components.AddRange(g.all());
			foreach(Component c in components) {
				if(!c.awoken) { c.awoken = true; call(c, "Awake"); }
			}
			foreach(Component c in components) {
				if(!c.started && isEnabled(c)) { c.started = true; call(c, "Start"); }
			}
			foreach(Component c in components) if(isEnabled(c)) call(c, "Update");
			foreach(IEnumerator routine in coroutines.ToArray()) {
				if(!routine.MoveNext()) coroutines.Remove(routine);
			}
			foreach(Component c in components) if(isEnabled(c)) call(c, "LateUpdate");
			GUI.drawn.Clear();
			GUI.clickTaken = false;
			foreach(Component c in components) {
				if(!isEnabled(c)) continue;
				GUI.color = new Color(1, 1, 1, 1);
				GUI.skin = null;
				call(c, "OnGUI");
			}
			Input.clicked = false;
			Time.time += frameTime;
		}

		public static void run(float seconds) {
			for(float t = 0; t < seconds && !quitRequested; t += frameTime) frame();
		}

		/// <summary>
		/// Puts the pointer at a screen point (origin top left) and runs one frame, clicking there when
		/// click is set.
		/// </summary>
		public static void pointer(float x, float y, bool click) {
			Input.pointer = new Vector2(x, y);
			Input.clicked = click;
			frame();
		}

		private static bool isEnabled(Component c) {
			return !(c is Behaviour) || ((Behaviour)c).enabled;
		}

		private static void call(Component c, string method) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if(m != null) m.Invoke(c, null);
		}
	}
}

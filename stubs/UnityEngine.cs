// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): the members
// the scripts call, and a plain player loop (EngineLoop) for the host. No rendering, physics or animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		/// <summary>
		/// This is only a null check. Unity also overloads ==, so a destroyed object counts as null
		/// there.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			EngineLoop.objects.Add(this);
			// Every object gets a RectTransform, whereas Unity gives a plain Transform outside UI.
			transform = AddComponent<RectTransform>();
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			EngineLoop.components.Add(c);
			return c;
		}
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			if (includeInactive || activeSelf) {
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}
		/// <summary>
		/// Matches names only: a path with '/' finds nothing here, while Unity's GameObject.Find
		/// follows it.
		/// </summary>
		public static GameObject Find(string name) { return EngineLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		/// <summary>
		/// Searches direct children by name only; Unity's Transform.Find also accepts a path.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { EngineLoop.Resume(new EngineLoop.Routine { owner = this, body = routine }); }
		public void Invoke(string methodName, float time) { EngineLoop.routines.Add(new EngineLoop.Routine { owner = this, method = methodName, due = Time.time + time }); }
		public bool IsInvoking(string methodName) { return EngineLoop.routines.Any(r => r.owner == this && r.method == methodName); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { Console.WriteLine("Animator " + gameObject.name + " trigger " + name); }
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Console.WriteLine("AudioSource " + gameObject.name + " plays"); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Font : Object { }

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Only the PNG size is read, with no pixels; Unity's LoadImage also decodes JPG.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			// A PNG: the eight-byte signature, then the IHDR chunk with width and height big-endian.
			if (data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class TextAsset : Object
	{
		public string text;
		public override string ToString() { return text; }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) { fields.Add(fieldName + "=" + value); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { fields.Add(fieldName + "=" + fileName + " (" + contents.Length + " bytes)"); }
		public override string ToString() { return string.Join(", ", fields); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public override string ToString() { return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
	}

	public static class PlayerPrefs
	{
		// One line a key in persistentDataPath/PlayerPrefs.txt: "int" or "string", the key and the value, tab-separated.
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			prefs.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath)) {
				string[] parts = line.Split('\t');
				if (parts.Length == 3) prefs[parts[1]] = parts[0] == "int" ? (object)int.Parse(parts[2]) : parts[2];
			}
		}
		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		/// <summary>
		/// Nothing else writes the file, whereas Unity also saves PlayerPrefs when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, prefs.Select(p => (p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		static string dataPath = ".";
		/// <summary>
		/// The path is settable here and setting it reloads PlayerPrefs; in Unity it is read-only.
		/// </summary>
		public static string persistentDataPath { get { return dataPath; } set { dataPath = value; PlayerPrefs.Load(); } }
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Loads at once, Awake and Start included, whereas Unity finishes the load in the next
		/// frame.
		/// </summary>
		public static void LoadLevel(string name) { EngineLoop.Load(name); }
		public static void LoadLevelAsync(string name)
		{
			if (!EngineLoop.scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build");
			EngineLoop.pendingScene = name;
		}
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
		public static void CaptureScreenshot(string filename)
		{
			// The renderer is not rebuilt: a blank 1x1 PNG stands in for the screen.
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg=="));
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		internal static float time;
	}

	public static class Resources
	{
		/// <summary>
		/// Any matching file comes back as a TextAsset, whatever its kind, unlike Unity, which
		/// gives an object of the asset's type.
		/// </summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	/// <summary>
	/// The engine's part for a host: scenes registered by name, loading, frames, coroutines, Invoke and pause.
	/// </summary>
	public static class EngineLoop
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public string method; public float due; public int frame; }

		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static List<Routine> routines = new List<Routine>();
		internal static string pendingScene;
		static int frameCount;

		public static void Load(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build");
			objects.Clear();
			components.Clear();
			routines.Clear();
			pendingScene = null;
			Application.loadedLevelName = name;
			scenes[name]();
			// Awake reaches inactive objects and Start reaches disabled components here, where
			// Unity skips both.
			foreach (Component c in components.ToList()) Call(c, "Awake");
			foreach (Component c in components.ToList()) Call(c, "Start");
		}

		public static void Frame(float seconds = 1f / 30)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Component c in components.ToList()) {
				if (c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled)) Call(c, "Update");
			}
			List<Routine> due = routines.Where(r => r.frame < frameCount && Time.time >= r.due).ToList();
			routines = routines.Except(due).ToList();
			foreach (Routine r in due) {
				if (r.body != null) Resume(r);
				else Call(r.owner, r.method);
			}
			if (pendingScene != null) Load(pendingScene);
		}

		/// <summary>Runs the action on the next frame, as a service's answer comes back.</summary>
		internal static void Later(Action action)
		{
			Resume(new Routine { body = Once(action) });
		}

		static IEnumerator Once(Action action)
		{
			yield return null;
			action();
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += 1f / 30) Frame();
		}

		public static void Pause(bool paused)
		{
			foreach (Component c in components.ToList()) Call(c, "OnApplicationPause", paused);
		}

		internal static void Resume(Routine r)
		{
			try {
				if (!r.body.MoveNext()) return;
			} catch (Exception e) {
				Console.Error.WriteLine(e);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.due = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frameCount;
			routines.Add(r);
		}

		/// <summary>
		/// A Start that returns IEnumerator is invoked but not run as a coroutine, unlike Unity,
		/// which runs it as one.
		/// </summary>
		static void Call(Component c, string method, params object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length) return;
			try {
				m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				// As the engine does, an exception in a script is logged and the loop goes on.
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Font font;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only the namespace is used by the scripts.</summary>
	public static class SceneManager { }
}

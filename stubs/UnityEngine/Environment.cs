// Stand-in for Unity's engine (not Unity itself): time, input fed by the host, screen,
// application paths, logging, scenes, PlayerPrefs in a file, Resources from disk, immediate GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = 0;
			frameCount = 0;
			timeScale = 1;
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }

		public static int GetQualityLevel() { return level; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
		static Vector3 lastMouse;
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string typed = "";

		public static Vector3 mousePosition { get; internal set; }
		public static string inputString { get; private set; } = "";
		/// <summary>
		/// This is always 0 in this stub, unlike Unity, which reports the touches on the device.
		/// </summary>
		public static int touchCount { get { return 0; } }

		internal static void Reset()
		{
			held.Clear();
			previous.Clear();
			axes.Clear();
			typed = inputString = "";
			mousePosition = lastMouse = Vector3.zero;
			GUI.FocusControl("");
		}

		internal static void Set(KeyCode key, bool down)
		{
			if (down) held.Add(key);
			else held.Remove(key);
		}

		internal static void BeginFrame()
		{
			inputString = typed;
			typed = "";
		}

		internal static void EndFrame()
		{
			previous = new HashSet<KeyCode>(held);
			lastMouse = mousePosition;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && previous.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return held.Any(k => !previous.Contains(k)); } }

		/// <summary>Set axes win; else the mouse axes follow the pointer and the stick axes the arrow and WASD keys.</summary>
		public static float GetAxis(string axis)
		{
			if (axes.TryGetValue(axis, out float value)) return value;
			// In this stub an axis name that isn't set up gives 0, unlike Unity, which throws an
			// ArgumentException. Keys here also jump straight to ±1, without the smoothing that
			// Unity's GetAxis applies.
			switch (axis)
			{
				case "Mouse X": return (mousePosition.x - lastMouse.x) * 0.1f;
				case "Mouse Y": return (mousePosition.y - lastMouse.y) * 0.1f;
				case "Horizontal": return Pair(KeyCode.RightArrow, KeyCode.LeftArrow) + Pair(KeyCode.D, KeyCode.A);
				case "Vertical": return Pair(KeyCode.UpArrow, KeyCode.DownArrow) + Pair(KeyCode.W, KeyCode.S);
				default: return 0;
			}
		}

		static float Pair(KeyCode plus, KeyCode minus) { return (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0); }

		internal static Event GuiEvent()
		{
			foreach (KeyCode key in held)
			{
				if (key < KeyCode.Mouse0 && !previous.Contains(key)) return new Event { type = EventType.KeyDown, keyCode = key };
			}
			return new Event { type = EventType.Repaint };
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event Action quitting;

		/// <summary>
		/// This is fixed in this stub, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// This is fixed in this stub, unlike Unity, which returns the version set in the project's
		/// player settings.
		/// </summary>
		public static string version { get { return "1.0"; } }
		static NetworkReachability? reachability;

		/// <summary>As the host set it, else this machine's: a network interface up is a local area network.</summary>
		public static NetworkReachability internetReachability
		{
			get { return reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable); }
			internal set { reachability = value; }
		}

		static string Base { get { return AppContext.BaseDirectory.Replace('\\', '/').TrimEnd('/'); } }
		public static string dataPath { get { return Base + "/Data"; } }
		public static string streamingAssetsPath { get { return Folder(dataPath + "/StreamingAssets"); } }
		public static string persistentDataPath { get { return Folder(Base + "/Persistent"); } }

		static string Folder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}

		internal static void Reset()
		{
			reachability = null;
			logMessageReceived = null;
			quitting = null;
		}

		internal static void Log(string message, LogType type)
		{
			Console.WriteLine(message);
			logMessageReceived?.Invoke(message, "", type);
		}

		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

		/// <summary>
		/// This stub only logs and raises quitting, so the program keeps running, unlike a Unity
		/// player, which exits.
		/// </summary>
		public static void Quit()
		{
			Log("Application.Quit", LogType.Log);
			quitting?.Invoke();
		}

		/// <summary>Opens nothing: the address is logged so the host can see it.</summary>
		public static void OpenURL(string url) { Log("OpenURL " + url, LogType.Log); }
	}

	public static class Debug
	{
		public static void Log(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Log); }
		public static void LogException(Exception e) { Application.Log(e.ToString(), LogType.Exception); }

		/// <summary>Draws nothing: the stand-in renders nothing.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Kept as JSON in persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Application.persistentDataPath + "/PlayerPrefs.json"; } }

		internal static void Reload()
		{
			values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
		}

		static string Get(string key, string prefix)
		{
			if (values == null) Reload();
			return values.TryGetValue(key, out string v) && v.StartsWith(prefix) ? v.Substring(2) : null;
		}

		static void Set(string key, string value)
		{
			if (values == null) Reload();
			values[key] = value;
			Save();
		}

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }

		public static bool HasKey(string key)
		{
			if (values == null) Reload();
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, "f:"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	/// <summary>Files under dataPath/Resources: images load as Texture2D, anything else as TextAsset.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			string folder = Path.GetDirectoryName(Application.dataPath + "/Resources/" + path);
			if (!Directory.Exists(folder)) return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
			{
				byte[] bytes = File.ReadAllBytes(file);
				string ext = Path.GetExtension(file).ToLowerInvariant();
				Object asset;
				if (ext == ".png" || ext == ".jpg")
				{
					Texture2D texture = new Texture2D(2, 2);
					texture.LoadImage(bytes);
					asset = texture;
				}
				else asset = new TextAsset { bytes = bytes };
				asset.name = Path.GetFileName(path);
				if (type.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}
	}

	public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint, Layout, Used }

	public class Event
	{
		public static Event current;
		public EventType type;
		public KeyCode keyCode;

		public void Use() { type = EventType.Used; }
	}

	/// <summary>Immediate GUI without drawing: a focused text field takes the typed text and the key events.</summary>
	public static class GUI
	{
		static string nextName, focused = "";

		public static void SetNextControlName(string name) { nextName = name; }

		public static string GetNameOfFocusedControl() { return focused; }

		public static void FocusControl(string name) { focused = name; }

		public static void Label(Rect position, string text) { nextName = null; }

		public static string TextField(Rect position, string text)
		{
			bool hasFocus = nextName != null && nextName == focused;
			nextName = null;
			if (!hasFocus) return text;
			foreach (char c in Input.inputString)
			{
				if (c == '\b') text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
				else if (c != '\n' && c != '\r') text += c;
			}
			if (Event.current != null && Event.current.type == EventType.KeyDown) Event.current.Use();
			return text;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	/// <summary>Loads at the end of the frame: the old scene's objects go, then sceneLoaded lets the host build the new ones.</summary>
	public static class SceneManager
	{
		static Scene active;
		static AsyncOperation operation;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName)
		{
			UnityHost.pendingScene = sceneName;
			operation = new AsyncOperation();
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
			return operation;
		}

		internal static void Reset()
		{
			active = default(Scene);
			sceneLoaded = null;
		}

		internal static void Loaded(string sceneName)
		{
			active = new Scene { name = sceneName };
			operation.isDone = true;
			Debug.Log("Scene loaded: " + sceneName);
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}
	}
}

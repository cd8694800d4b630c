// Stand-in for Unity's runtime services: Time, Input, Debug, PlayerPrefs, Application, Screen, settings, attributes, scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledTime += seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = time = unscaledTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, Return }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static HashSet<string> s_Held = new HashSet<string>(), s_Prev = new HashSet<string>();
		static HashSet<string> s_Down = new HashSet<string>(), s_Up = new HashSet<string>();
		internal static Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		internal static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static bool multiTouchEnabled { get; set; }
		public static int touchCount => s_Touches.Length;
		public static Touch GetTouch(int index) => s_Touches[index];

		internal static void NewFrame()
		{
			s_Down = new HashSet<string>(s_Held); s_Down.ExceptWith(s_Prev);
			s_Up = new HashSet<string>(s_Prev); s_Up.ExceptWith(s_Held);
			s_Prev = new HashSet<string>(s_Held);
		}

		internal static void Reset()
		{
			s_Held.Clear(); s_Prev.Clear(); s_Down.Clear(); s_Up.Clear(); s_Axes.Clear();
			s_Touches = new Touch[0];
			mousePosition = acceleration = Vector3.zero;
		}

		/// <summary>
		/// Unknown key names map to KeyCode.None here, so they read as not held. Unity throws an
		/// ArgumentException for a key name it does not know.
		/// </summary>
		static string Key(string name) => "key:" + (Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None);
		public static bool GetKey(string name) => s_Held.Contains(Key(name));
		public static bool GetKeyDown(KeyCode key) => s_Down.Contains("key:" + key);
		public static bool GetMouseButton(int button) => s_Held.Contains("mouse:" + button);
		public static bool GetMouseButtonDown(int button) => s_Down.Contains("mouse:" + button);
		public static bool GetMouseButtonUp(int button) => s_Up.Contains("mouse:" + button);
		/// <summary>
		/// Buttons and axes that were never set read false and 0 here. Unity throws an
		/// ArgumentException for a button or axis not defined in its input settings.
		/// </summary>
		public static bool GetButton(string name) => s_Held.Contains("button:" + name);
		public static bool GetButtonDown(string name) => s_Down.Contains("button:" + name);
		public static float GetAxisRaw(string name) => s_Axes.TryGetValue(name, out float v) ? v : 0f;
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.Raise(text, type);
		}
		public static void Log(object message) => Write(message, LogType.Log);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogException(Exception e) => Write(e, LogType.Exception);
		/// <summary>
		/// This draws nothing, whereas Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary while the process runs, unlike Unity, which writes
		/// PlayerPrefs to persistent storage.
		/// </summary>
		static Dictionary<string, object> s_Prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => s_Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => s_Prefs[key] = value;
		public static float GetFloat(string key, float defaultValue = 0f) => s_Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetFloat(string key, float value) => s_Prefs[key] = value;
		public static string GetString(string key, string defaultValue = "") => s_Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => s_Prefs[key] = value;
		public static void DeleteAll() => s_Prefs.Clear();
	}

	public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// This always returns "Game", while Unity returns the product name from the Player
		/// settings.
		/// </summary>
		public static string productName => "Game";
		internal static void Raise(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);
		public static AsyncOperation LoadLevelAsync(string name) => new AsyncOperation(name);
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		public static int graphicsMemorySize { get; internal set; } = 2048;
	}

	public static class QualitySettings
	{
		static int s_Level;
		public static void SetQualityLevel(int index) => s_Level = index;
		public static int GetQualityLevel() => s_Level;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		static List<AsyncOperation> s_Ops = new List<AsyncOperation>();
		readonly string m_Scene;
		bool m_Loading;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal AsyncOperation(string scene) { m_Scene = scene; s_Ops.Add(this); }

		internal static void Tick()
		{
			foreach (AsyncOperation op in s_Ops.ToArray())
			{
				// Progress rises in fixed 0.3 steps per tick up to 0.9, and the next tick requests
				// the scene load. In Unity, progress follows the actual loading.
				if (op.progress >= 0.9f && !op.m_Loading) { op.m_Loading = true; SceneManagement.SceneManager.LoadScene(op.m_Scene); }
				else op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
			}
		}

		internal static void Loaded(string scene)
		{
			foreach (AsyncOperation op in s_Ops.FindAll(o => o.m_Loading && o.m_Scene == scene)) { op.progress = 1f; op.isDone = true; s_Ops.Remove(op); }
		}

		internal static void Reset() => s_Ops.Clear();
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene s_Active = new Scene { name = "" };
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() => s_Active;
		public static void LoadScene(string sceneName) => Engine.s_PendingScene = sceneName;

		internal static void Loaded(string name)
		{
			s_Active = new Scene { name = name };
			AsyncOperation.Loaded(name);
			sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
		}

		internal static void Reset() => s_Active = new Scene { name = "" };
	}
}

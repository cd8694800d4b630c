// Not a Unity type: the host's side of the engine stand-in (what Unity's player does): runs frames, resets, feeds input.
namespace UnityEngine
{
	public static class Host
	{
		public const float k_FrameTime = 1f / 60f;

		public static void Frame(float seconds = k_FrameTime) => Engine.Frame(seconds);

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1e-5f; t += k_FrameTime) Engine.Frame(k_FrameTime);
		}

		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			AsyncOperation.Reset();
			SceneManagement.SceneManager.Reset();
			AudioListener.volume = 1f;
			QualitySettings.SetQualityLevel(0);
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			SetScreen(1280, 720);
			SetPlatform(RuntimePlatform.LinuxPlayer);
			SetGraphicsMemory(2048);
		}

		public static void SetKey(KeyCode key, bool held) => Set("key:" + key, held);
		public static void SetMouseButton(int button, bool held) => Set("mouse:" + button, held);
		public static void SetButton(string name, bool held) => Set("button:" + name, held);
		public static void SetAxis(string name, float value) => Input.s_Axes[name] = value;
		public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;
		public static void SetAcceleration(Vector3 acceleration) => Input.acceleration = acceleration;
		public static void SetTouches(params Touch[] touches) => Input.s_Touches = touches;
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetPlatform(RuntimePlatform platform) => Application.platform = platform;
		public static void SetGraphicsMemory(int megabytes) => SystemInfo.graphicsMemorySize = megabytes;

		static void Set(string key, bool held)
		{
			if (held) Input.s_Held.Add(key); else Input.s_Held.Remove(key);
		}
	}
}

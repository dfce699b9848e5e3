// Stand-in for the Unity engine's runtime services: Application, Time, Input, Screen, PlayerPrefs (in memory),
// QualitySettings and the bundle identifier (read from the project's ProjectSettings/), Debug and Gizmos (log lines).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum RenderingPath { UsePlayerSettings, VertexLit }

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Mouse0, Mouse1,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
		Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";

		public static string bundleIdentifier
		{
			get
			{
				foreach (string line in ProjectSettingsLines("ProjectSettings.asset"))
					if (line.StartsWith("bundleIdentifier:")) return line.Substring(17).Trim();
				return "";
			}
		}

		public static void LoadLevel(string name) { EngineHost.RequestLoad(name); }
		public static void LoadLevel(int index) { EngineHost.RequestLoad(index); }

		public static void Quit()
		{
			// This only logs and sets the host's flag, and the program keeps running, where a
			// Unity player exits.
			Debug.Log("Application.Quit");
			EngineHost.quitting = true;
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		/// <summary>The trimmed lines of a settings file in the first ProjectSettings/ found going up from the current directory.</summary>
		internal static List<string> ProjectSettingsLines(string file)
		{
			List<string> lines = new List<string>();
			for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
			{
				string path = Path.Combine(dir.FullName, "ProjectSettings", file);
				if (!File.Exists(path)) continue;
				foreach (string line in File.ReadAllLines(path)) lines.Add(line.Trim());
				break;
			}
			return lines;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// This is true only in the frame the key was pressed, unlike Unity's GetKey, which stays
		/// true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static string[] GetJoystickNames() { return EngineHost.joysticks.ToArray(); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the run, where Unity saves them to disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { int v; ints.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class QualitySettings
	{
		/// <summary>
		/// The level starts at 0 rather than the project's default level, and SetQualityLevel
		/// ignores applyExpensiveChanges.
		/// </summary>
		static int level;

		public static string[] names
		{
			get
			{
				List<string> found = new List<string>();
				foreach (string line in Application.ProjectSettingsLines("QualitySettings.asset"))
					if (line.StartsWith("- name:")) found.Add(line.Substring(7).Trim());
				return found.ToArray();
			}
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			if (index >= 0 && index < names.Length) level = index;
		}

		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		public static bool fog = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { Debug.Log("Gizmos: sphere " + center + " r=" + radius + " " + color); }
		public static void DrawLine(Vector3 from, Vector3 to) { Debug.Log("Gizmos: line " + from + " to " + to + " " + color); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineHost.RequestLoad(sceneName); }
	}
}

// Stand-in for the Unity player's services (Time, Screen, Input, Event, Application, PlayerPrefs, Debug,
// Resources): what the game's scripts call, with the device's side settable by the host as a device would.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		/// <summary>What the screen shows, row by row from the bottom; null is a black screen.</summary>
		public static Color[] mPixels;
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> mKeys = new HashSet<KeyCode>();
		internal static List<Touch> mTouches = new List<Touch>();

		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return mKeys.Contains(key); }

		public static bool anyKeyDown { get { return mKeys.Count > 0; } }

		public static int touchCount { get { return mTouches.Count; } }

		public static Touch GetTouch(int index) { return mTouches[index]; }
	}

	public enum EventType { mouseDown = 0, mouseUp = 1, mouseDrag = 3, repaint = 7 }

	public class Event
	{
		public EventType type;

		public static Event current;
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName = string.Empty;
		internal static string mLevelToLoad;
		public static bool mQuit;
		/// <summary>The app's own storage folder; here one under the temp folder, which a host may point elsewhere.</summary>
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "Pulley");

		/// <summary>The level is loaded at the end of the frame: the objects of this one are destroyed.</summary>
		public static void LoadLevel(string name)
		{
			Console.WriteLine("[Application] LoadLevel(" + name + ")");
			mLevelToLoad = name;
		}

		public static void Quit()
		{
			Console.WriteLine("[Application] Quit()");
			mQuit = true;
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> mValues = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return mValues.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { mValues[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return mValues.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) { mValues[key] = value; }

		public static void Save() { }
	}

	public static class Debug
	{
		public static List<string> mLines = new List<string>();

		public static void Log(object message)
		{
			Console.WriteLine("[Log] " + message);
			mLines.Add("" + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[Error] " + message);
			mLines.Add("" + message);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>The folder that stands for the game's Resources folder.</summary>
		public static string mRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Loads a text file, "name.txt" under the root, as a TextAsset; null when absent.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(mRoot, path + ".txt");
			if (!File.Exists(file))
				return null;
			return new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	public class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}
}

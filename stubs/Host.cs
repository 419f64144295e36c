// Stand-in for the Unity player's loop, the host of the game's scripts: it runs frames (Start, Update,
// coroutines, OnGUI), delivers the device's key presses, touches and mouse, and the activity's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeAt;
			public int frame;
		}

		static List<Routine> mRoutines = new List<Routine>();
		static Event mEvent;
		public static int frameCount;

		/// <summary>An empty scene at time 0 on an 800x480 Android device with nothing saved.</summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in GameObject.mScene.ToArray())
				Object.Destroy(gameObject);
			mRoutines.Clear();
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Screen.width = 800;
			Screen.height = 480;
			Screen.mPixels = null;
			Application.platform = RuntimePlatform.Android;
			Application.loadedLevelName = string.Empty;
			Application.mLevelToLoad = null;
			Application.mQuit = false;
			PlayerPrefs.mValues.Clear();
			Input.mKeys.Clear();
			Input.mTouches.Clear();
			mEvent = null;
			Debug.mLines.Clear();
			GUI.mDrawn.Clear();
			Gizmos.mRays.Clear();
			AndroidJavaObject.mCalls.Clear();
			AndroidJavaObject.mAnswers.Clear();
			frameCount = 0;
		}

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float span = 0.02f)
		{
			frameCount++;
			Time.deltaTime = span * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> running = Running();
			foreach (MonoBehaviour behaviour in running)
				if (IsRunning(behaviour) && !behaviour.mStarted) {
					behaviour.mStarted = true;
					behaviour.Call("Start");
				}
			foreach (MonoBehaviour behaviour in running)
				if (IsRunning(behaviour))
					behaviour.Call("Update");
			foreach (Routine routine in mRoutines.ToArray())
				if (routine.owner == null)
					mRoutines.Remove(routine);
				else if (routine.frame < frameCount && Time.time >= routine.wakeAt)
					Step(routine);
			Event.current = mEvent ?? new Event { type = EventType.repaint };
			GUI.mDrawn.Clear();
			foreach (MonoBehaviour behaviour in Running())
				if (IsRunning(behaviour))
					behaviour.Call("OnGUI");
			Event.current = null;
			mEvent = null;
			Input.mKeys.Clear();
			Input.mTouches.Clear();
			if (Application.mLevelToLoad != null) {
				foreach (GameObject gameObject in GameObject.mScene.ToArray())
					Object.Destroy(gameObject);
				mRoutines.Clear();
				Application.loadedLevelName = Application.mLevelToLoad;
				Application.mLevelToLoad = null;
			}
		}

		/// <summary>Runs frames until the given seconds have passed.</summary>
		public static void Run(float seconds, float span = 0.02f)
		{
			for (int i = 0; i < Math.Round(seconds / span); i++)
				Frame(span);
		}

		/// <summary>A key pressed down in the next frame.</summary>
		public static void Key(KeyCode key) { Input.mKeys.Add(key); }

		/// <summary>A first finger on the screen in the next frame.</summary>
		public static void Touch(Vector2 position, TouchPhase phase)
		{
			Input.mTouches.Add(new Touch { position = position, phase = phase });
		}

		/// <summary>A mouse event at the position in the next frame's OnGUI.</summary>
		public static void Mouse(Vector3 position, EventType type)
		{
			Input.mousePosition = position;
			mEvent = new Event { type = type };
		}

		/// <summary>A message from the activity to a scene object, as UnitySendMessage delivers it.</summary>
		public static void SendMessage(string objectName, string methodName, string message)
		{
			Console.WriteLine("[Activity -> " + objectName + "] " + methodName + "(" + message + ")");
			GameObject.Find(objectName).SendMessage(methodName, message);
		}

		/// <summary>The application paused or resumed: OnApplicationPause reaches every script.</summary>
		public static void Pause(bool paused)
		{
			foreach (GameObject gameObject in GameObject.mScene.ToArray())
				gameObject.SendMessage("OnApplicationPause", paused);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			mRoutines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (!routine.body.MoveNext()) {
				mRoutines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wakeAt = Time.time + (wait == null ? 0 : wait.mSeconds);
			routine.frame = frameCount;
		}

		static List<MonoBehaviour> Running()
		{
			return GameObject.mScene.SelectMany(g => g.mComponents.OfType<MonoBehaviour>()).ToList();
		}

		static bool IsRunning(MonoBehaviour behaviour)
		{
			return behaviour != null && behaviour.gameObject.active && behaviour.enabled;
		}
	}
}

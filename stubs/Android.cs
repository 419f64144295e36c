// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the game's Android
// activity behind UnityPlayer.currentActivity: each call is printed and recorded. Nothing is shown, sold
// or sent: billing answers unpaid, and a call that asks for an answer gets false or null unless a test has
// set the answer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>Each call the activity got, as "method(arg, arg)".</summary>
		public static List<string> mCalls = new List<string>();
		/// <summary>What the activity answers to a method, set by a test.</summary>
		public static Dictionary<string, object> mAnswers = new Dictionary<string, object>();
		static AndroidJavaObject mActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
		string mClassName;

		public AndroidJavaObject(string className) { mClassName = className; }

		public void Call(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			Console.WriteLine("[Activity] " + call);
			mCalls.Add(call);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			object answer;
			return mAnswers.TryGetValue(methodName, out answer) ? (T)answer : default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (mClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)mActivity;
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

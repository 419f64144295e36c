/*
 * Returns the running Android activity from UnityPlayer's static currentActivity field; the other
 * controllers call Java methods on it.
 */
using UnityEngine;
using System;
[Serializable]
public class GameConnectEclipseCtl : MonoBehaviour {
	
	public static AndroidJavaObject GetAndroidActivity() {
        AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

        string name = "currentActivity";
        return jc.GetStatic<AndroidJavaObject>(name);
	}
}

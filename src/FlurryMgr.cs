/*
 * Reports store purchases, task completions, distance and score records and shares to the Android
 * activity by calling its Java methods of the same names with string arguments. Each call looks up
 * the current activity again, so these calls work only on an Android device.
 */
using System;
using UnityEngine;

[Serializable]
public class FlurryMgr : MonoBehaviour {
	
    public static void StoreUpgrade(int index) {
        // index selects an upgrade list entry; the index and the entry's level are sent as
        // strings, along with its description.
        UpgradeVO vo = (UpgradeVO) PlayerDataMgr.Instance().GetUpgradeList()[index];
        
        AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
        jo.Call("StoreUpgrade", string.Empty + index,"" + vo.level,vo.desc);
	}
	
	
	public static void StoreItem(int index) {
        GoodsVO vo = (GoodsVO) PlayerDataMgr.Instance().GetGoodsList()[index];
        
        AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
        jo.Call("StoreItem", string.Empty + index,vo.desc);
	}
	
	public static void TaskComp(string index,string name) {
        AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
        jo.Call("TaskComp", index, name);
	}
	
	public static void DisRecord(string dis) {
        AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
        jo.Call("DisRecord", dis);
	}
		
	public static void ScoreRecord(string score) {
        AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
        jo.Call("ScoreRecord", score);
	}
	
	public static void FBShare(string score,string dis) {
        AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
        jo.Call("FBShare", score,dis);
	}
}

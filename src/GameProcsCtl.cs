/*
 * Bridges the game lifecycle, purchases, ads and sharing to the Android activity. AwakeInit sets
 * the static screenshot paths and caches GameUICtl, so it must run before ViewScore,
 * TakeScreenShot or any pause handler uses them. Pause and focus events pause a running game, and
 * the remaining static methods are Java calls on the activity. ViewScore saves a scaled screenshot
 * and then asks Java to share it with the score.
 */
using System;
using UnityEngine;
using System.IO;

[Serializable]
public class GameProcsCtl : MonoBehaviour {
	
	private GameUICtl mGameUICtl;


	

    /// <summary>
    /// These are set in AwakeInit and shared by every instance and by the static sharing methods.
    /// </summary>
    [NonSerialized]
    static string filepath;

     [NonSerialized]
     static string filedir;

  
	public virtual void AwakeInit(){
		// The screenshot goes to the app's own storage, which is only known on the device.
		filedir = Application.persistentDataPath + "/xrunner/";
		filepath = filedir + "xrunner.png";

		mGameUICtl = (GameUICtl)GameObject.FindGameObjectWithTag("GameUICtl").GetComponent(typeof(GameUICtl));
	}

	//此方法由物理按钮调用
	public static void BuyCoinClick (int index) {

		AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
		jo.Call("buyItem",  string.Empty + index); 
 		
	}

	
	public virtual void OnApplicationPause () 
	{
		// A stored 0, the default, pauses and quits; a stored 1 only returns, and other values do
		// nothing.
		int pauseOrResume = PlayerPrefs.GetInt("onpause_or_onresume",0);
		if(pauseOrResume == 0){

			// Nothing happens before GameMgr exists and reports loaded; the Windows editor is
			// excluded, so pausing there does not quit.
			if(GameMgr.instance == null || !GameMgr.instance.loaded) return;
			if (Application.platform != RuntimePlatform.WindowsEditor) { 
				PauseGame();
			    GameMgr.instance.QuitGame();
			}
		}else if(pauseOrResume == 1){
			if(!GameMgr.instance.loaded) return;
		}
	}

	/// <summary>
	/// Pauses only a game that is Running or at Start; other states are left unchanged.
	/// </summary>
	void PauseGame(){
		if (GameMgr.instance.gameState == GameState.Running
		    || GameMgr.instance.gameState == GameState.Start) {
			mGameUICtl.GamePauseImmediately();

		}
	}


	/// <summary>
	/// Any string other than exactly "true" counts as losing focus and pauses the game.
	/// </summary>
	public virtual void onWindowFocusChanged (string focus)
	{
		if(focus.Equals("true")){
			GameMgr.instance.EnterGame();
			
			mGameUICtl.CheckOnFocusTrueRestart();
			

		}else{
			PauseGame();
		}
	}





	//in game初始化广告组件
	public static void GameStartInitAd(){
		AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
		jo.Call("InitAd");
	}
	//点击复活按钮时调用新建广告放在SurfaceView上
	public static void ShowAd(){
		AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
		jo.Call("ShowAd");
	}
	//点击取消复活时调用干掉广告
	public static void EndShowAd(){
		AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
		jo.Call("EndShowAd");
	}
	//游戏over时展示插屏


	public static void GameOverShowInterstitial(){
		AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
		jo.Call("ShowInterstitial");
	}


	public static void ShowMore(){
		AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
		jo.Call("ShowMore");
	}

	public static bool HasNewMore(){
		AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
		return jo.Call<bool>("HasNewMore");
	}

	public static void ViewScore() {
		AndroidJavaObject jo3 = GameConnectEclipseCtl.GetAndroidActivity();
		// The loading indicator is hidden here only if the screenshot throws; shareScore is called
		// either way with the same path.
		jo3.Call("showLoading");
		try {
			TakeScreenShot(filepath);
		}
		catch (Exception) {
			jo3.Call("hideLoading");
		}

		string score = GameMgr.instance.GetScore() + string.Empty;
		AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
 		// Path and score are joined with a ###### separator into the single argument that Java
 		// receives.
 		jo.Call("shareScore",filepath+"######"+score);
	}

	 public static void InviteFriends() {
		AndroidJavaObject jo = GameConnectEclipseCtl.GetAndroidActivity();
 		jo.Call("inviteFriends");
	}
	
	
	/// <summary>
	/// Reads the whole screen into an RGB texture, scales it so its longer side is 400 pixels, and
	/// writes it as a PNG, creating the folder if needed; for example, 1280x720 gives scale 0.3125
	/// and a 400x225 image.
	/// </summary>
	public static void TakeScreenShot(string path) {

		int width = Screen.width;
		int height = Screen.height;

		Texture2D mScreenTexture = new Texture2D(width,height,TextureFormat.RGB24,false);

		mScreenTexture.ReadPixels(new Rect(0,0,width,height),0,0,false);
		mScreenTexture.Apply();
		
		float scale = 400f / Mathf.Max((width*1f),(height*1f));
		mScreenTexture = TextureUtil.resizeTexture(mScreenTexture,(int)(width*scale),(int)(height*scale), 1);
		byte[] bytes =	mScreenTexture.EncodeToPNG();
		// Textures are not freed by garbage collection, so the texture is destroyed once its bytes
		// are encoded.
		GameObject.Destroy(mScreenTexture);

		if(!Directory.Exists(filedir))
			Directory.CreateDirectory(filedir);

		File.WriteAllBytes(path, bytes);	
		
	}
}

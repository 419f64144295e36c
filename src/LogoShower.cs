/*
 * Plays the opening logo animation with its music, then loads the Pulley scene. Awake scales every
 * logo image from a 480-pixel-wide layout and places it. Update advances a tick counter about
 * every 0.032 seconds and changes positions and alphas on set ticks. OnGUI draws everything from
 * that state on each pass. Pausing stops the ticks and remembers the music position so it can
 * resume from there.
 */
using UnityEngine;
using System;

/// <summary>
/// Logo shower.
/// </summary>
[Serializable]
public class LogoShower:MonoBehaviour
{

	/// <summary>
	/// 背景.
	/// </summary>
	public GUITexture mBg;
	/// <summary>
	/// logo.
	/// </summary>
	public GUITexture mLorraTia;
	/// <summary>
	/// 闪光带字母D的动画
	/// </summary>
	public GUITexture mLorraTiaD1;
	public GUITexture mLorraTiaD2;
	public GUITexture mLorraTiaD3;
	public GUITexture mLorraTiaD4;
	public GUITexture mLorraTiaD5;
	/// <summary>
	/// 字母D
	/// </summary>
	public GUITexture mLorraTiaDShine;
	/// <summary>
	/// 闪光.
	/// </summary>
	public GUITexture mLorraTiaShine;
	/// <summary>
	/// 跑酷logo.
	/// </summary>
	public GUITexture mGame;
	/// <summary>
	/// 跑酷闪光.
	/// </summary>
	public GUITexture mGameShine;
	/// <summary>
	/// 线.
	/// </summary>
	public GUITexture mLine;
	/// <summary>
	/// 背景glRect.
	/// </summary>
	Rect mBgRect;
	Rect mLineRect;
	/// <summary>
	/// 字母D rect
	/// </summary>
	Rect mDRect;
	/// <summary>
	/// 字母D 闪光 rect
	/// </summary>
	Rect mDShineRect;
	/// <summary>
	/// logo rect.
	/// </summary>
	Rect mLorraTiaRect;
	/// <summary>
	/// logo 闪光 rect
	/// </summary>
	Rect mLorraTiaShineRect;
	/// <summary>
	/// 跑酷 rect
	/// </summary>
	Rect mGameRect;
	/// <summary>
	/// 跑酷闪光.
	/// </summary>
	Rect mGameShineRect;
	/// <summary>
	/// 缩放比例.
	/// </summary>
	float mScale;
	/// <summary>
	/// 线X起始点.
	/// </summary>
	float mLineStartX;
	/// <summary>
	/// 线X结束点.
	/// </summary>
	float mLineEndX;
	/// <summary>
	/// 线X每帧移动量
	/// </summary>
	float mLineXEachFrameChange;
	/// <summary>
	/// 线的透明度.
	/// </summary>
	float mLineAlpha = 1f;
	/// <summary>
	/// logo大图透明度.
	/// </summary>
	float mLorratiaAlpha;
	/// <summary>
	/// 跑酷的透明度.
	/// </summary>
	float mGameAlpha;
	/// <summary>
	/// logo闪光透明度.
	/// </summary>
	float mLorraTiaShineAlpha;
	/// <summary>
	/// 用于判断开始帧.
	/// </summary>
	float mStartTime;
	/// <summary>
	/// 动画执行计数.
	/// </summary>
	int count;

	/// <summary>
	/// mLogoMusic.
	/// </summary>
	public AudioClip mLogoMusic;
	bool mIsLoadingNextScene = false;
	
	AudioSource mLogoAudioSource;
	/// <summary>
	/// Playing is set at tick 1 and cleared when the scene load starts; Finished keeps the audio
	/// from resuming after that.
	/// </summary>
	bool mIsLogoAudioPlaying = false;
	bool mIsLogoAudioFinished = false;
	#region PausedCode
	bool mIsPaused = false;
	float mLogoAudioCurrentTime;
	#endregion

	public virtual void Awake ()
	{
		// Save writes the preference to disk right away instead of waiting for shutdown.
		PlayerPrefs.SetInt("ExitUnityActivity",1);
		PlayerPrefs.Save();
		
		// Scales against a 480-pixel-wide layout, so a 960-pixel-wide screen gives 2 and doubles
		// every inset size.
		mScale =  Screen.width * 1f /480;
		mBgRect = new Rect(0,0,Screen.width,Screen.height);
		mLineRect = new Rect(0 - mLine.pixelInset.width * mScale,Screen.height * 0.35f - mLine.pixelInset.height * mScale / 2,mLine.pixelInset.width* mScale , mLine.pixelInset.height* mScale);
		// The line starts fully off the left edge and ends centered, moving in 8 equal steps; for
		// example, a 240-pixel line at scale 1 on a 480-wide screen moves from -240 to 120 by 45
		// per tick.
		mLineStartX = 0 - mLine.pixelInset.width * mScale;
		mLineEndX = (Screen.width - mLine.pixelInset.width * mScale) / 2;
		mLineXEachFrameChange = (mLineEndX - mLineStartX) /8;
		// Each image is centered horizontally at a fixed fraction of screen height, and each shine
		// rect is moved up by half of how much taller it is than its base image, so the two share
		// a center.
		mDRect = new Rect((Screen.width - mLorraTiaD1.pixelInset.width * mScale) / 2,Screen.height * 0.2f,mLorraTiaD1.pixelInset.width* mScale , mLorraTiaD1.pixelInset.height* mScale);
		mDShineRect = new Rect((Screen.width - mLorraTiaDShine.pixelInset.width * mScale) / 2,Screen.height * 0.2f- (mLorraTiaDShine.pixelInset.height* mScale -mLorraTiaD1.pixelInset.height * mScale) / 2,mLorraTiaDShine.pixelInset.width* mScale , mLorraTiaDShine.pixelInset.height* mScale);
		mLorraTiaRect = new Rect((Screen.width - mLorraTia.pixelInset.width * mScale) / 2,Screen.height * 0.58f,mLorraTia.pixelInset.width* mScale , mLorraTia.pixelInset.height* mScale);
		mLorraTiaShineRect = new Rect((Screen.width - mLorraTiaShine.pixelInset.width * mScale) / 2,Screen.height * 0.58f - (mLorraTiaShine.pixelInset.height* mScale -mLorraTia.pixelInset.height * mScale) / 2,mLorraTiaShine.pixelInset.width* mScale ,mLorraTiaShine.pixelInset.height* mScale);
		mGameRect = new Rect((Screen.width - mGame.pixelInset.width * mScale) / 2,Screen.height * 0.68f,mGame.pixelInset.width* mScale , mGame.pixelInset.height* mScale);
		mGameShineRect = new Rect((Screen.width - mGameShine.pixelInset.width * mScale) / 2,Screen.height * 0.68f- (mGameShine.pixelInset.height* mScale -mGame.pixelInset.height * mScale) / 2,mGameShine.pixelInset.width* mScale ,mGameShine.pixelInset.height* mScale);
		
		
		// The source is created here but only starts playing on the first tick.
		mLogoAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		mLogoAudioSource.clip = mLogoMusic;
		mLogoAudioSource.loop = false;
		mLogoAudioSource.volume = 1f;
		mIsLogoAudioPlaying = false;
		mIsLogoAudioFinished = false;


		
	}

	#region PausedCode
	public virtual void OnApplicationPause()
	{
		// Only a stored 0, the default, pauses the animation.
		int pauseOrResume = PlayerPrefs.GetInt("onpause_or_onresume",0);
		if(pauseOrResume == 0){
			PauseLogoAnim();
		}else if(pauseOrResume == 1){
			
		}
	}

	public virtual void PauseLogoAnim ()
	{
		mIsPaused=true;
		PauseLogoAudio();
	}
	
	public virtual void ResumeLogoAnim ()
	{
		mIsPaused=false;
		ResumeLogoAudio();
	}
	
	public virtual void PauseLogoAudio ()
	{
		// Stop rewinds playback, so the position is saved first for ResumeLogoAudio.
		if(mIsLogoAudioPlaying){
			mLogoAudioCurrentTime = mLogoAudioSource.time;
			mLogoAudioSource.Stop();
		}
	}
	
	public virtual void ResumeLogoAudio ()
	{
		if(mIsLogoAudioPlaying && !mIsLogoAudioFinished){
			mLogoAudioSource.time = mLogoAudioCurrentTime;
			mLogoAudioSource.Play();
		}
	}
	#endregion
	public virtual void Update ()
	{

		
		// The first Update sets the reference time; after that, mStartTime holds the time of the
		// last tick.
		if(mStartTime == 0)
		{
			mStartTime = Time. time;
			count = 0;
		}
		
		#region PausedCode
		// While paused, no ticks advance, but OnGUI still draws the current state.
		if(mIsPaused) return;
	
		#endregion
		
		// At most one tick happens per frame and ticks are at least 0.032 s apart, so the schedule
		// counts ticks, not frames or exact seconds.
		if(Time. time - mStartTime >= 0.032f)
		{
			
			mStartTime = Time. time;
			count++;
			
			if(count == 1){
				mLogoAudioSource.Play();
				mIsLogoAudioPlaying = true;
			}
			if(count >= 9 && count <= 14)
			{
				// Fades the line out over ticks 9–14: 0.8 at tick 9, 0 at tick 13 and -0.2 at tick
				// 14.
				mLineAlpha = 1 - (count - 8) * 0.2f;
			
			}
			if(count >= 2 && count <= 9)
			{
				mLineRect.x = mLineRect.x+mLineXEachFrameChange;
			
			}
			// The big logo fades in from tick 29; adding 0.03448276 per tick passes 1 after about
			// 29 ticks, and then the check stops it.
			if(count >= 29 && ! (mLorratiaAlpha > 1.0f) )
			{
				mLorratiaAlpha += 0.03448276f;
			}
			// The game logo starts at tick 46 and passes 1 after about 17 ticks.
			if(count >= 46 && ! (mGameAlpha > 1.0f) )
			{
				mGameAlpha += 0.05882353f;
			}
			
			// The shine fades in over ticks 62–78; tick 78 takes this branch, so fading out by
			// 0.111 per tick starts at 79 and stops once alpha drops below 0.
			if(count >=62 && count <= 78){
				if(!(mLorraTiaShineAlpha > 1.0f))
				mLorraTiaShineAlpha += 0.05882353f;
			}
			else if(count >=78 && !(mLorraTiaShineAlpha < 0) ){
				mLorraTiaShineAlpha -= 0.11111111f;
				
			}
			// At tick 125, at least about 4 seconds in, the audio is marked finished and the
			// Pulley scene is loaded once.
			if(count == 125){
				
				if(!mIsLoadingNextScene){
					mIsLogoAudioPlaying = false;
					mIsLogoAudioFinished = true;
						Application.LoadLevel("Pulley");
					
					mIsLoadingNextScene = true;
				}
			}
		}
	}
	
	public virtual void OnGUI ()
	{
		GUI.DrawTexture(mBgRect,mBg.texture);
		GUI.color = new Color(1, 1, 1, mLineAlpha);
		GUI.DrawTexture(mLineRect,mLine.texture);
		GUI.color = new Color(1, 1, 1, 1);
		// The letter D steps through four frames on ticks 12–15, then holds the fifth; GUI.color
		// is reset around each layer so alphas don't leak.
		if(count == 12)
			GUI.DrawTexture(mDRect,mLorraTiaD1.texture);
		else if(count == 13)
			GUI.DrawTexture(mDRect,mLorraTiaD2.texture);
		else if(count == 14)
			GUI.DrawTexture(mDRect,mLorraTiaD3.texture);
		else if(count == 15)
			GUI.DrawTexture(mDRect,mLorraTiaD4.texture);
		else if(count >= 16)
			GUI.DrawTexture(mDRect,mLorraTiaD5.texture);
   		GUI.color = new Color(1, 1, 1, mLorratiaAlpha);
		GUI.DrawTexture(mLorraTiaRect,mLorraTia.texture);
		GUI.color = new Color(1, 1, 1, 1);
		GUI.color = new Color(1, 1, 1, mGameAlpha);
		GUI.DrawTexture(mGameRect,mGame.texture);
		GUI.color = new Color(1, 1, 1, 1);
		GUI.color = new Color(1, 1, 1, mLorraTiaShineAlpha);
		GUI.DrawTexture(mDShineRect,mLorraTiaDShine.texture);
		GUI.DrawTexture(mLorraTiaShineRect,mLorraTiaShine.texture);
		GUI.DrawTexture(mGameShineRect,mGameShine.texture);
		GUI.color = new Color(1, 1, 1, 1);

	}
}

/*
 * Routes device input into the game. AwakeInit caches the UI controllers found by tag and the
 * GamePlayCtl on the same object, and it must run before any handler. OnTouch handles the back key
 * according to game state and forwards the first Android touch. OnTouchWindows does the same for
 * mouse events in the Windows editor. Both paths end in handleAInput, which converts the position
 * to top-left coordinates for GamePlayCtl.OnClick.
 */
using System;
using UnityEngine;
[Serializable]
public class GameInputHandler : MonoBehaviour {

	
	GameUICtl mGameUICtl ;
	GamePlayCtl mGamePlayCtl;
	UIStoreCtl mStoreUICtl;
    UIRankBoardCtl mRankUICtl;
	UIOverBoardCtl mOverBoard;
	UIShopCtl mShop;
	UIFacebookCtl mFbCtl;



	/// <summary>
	/// Each tagged object must exist and carry the named component; otherwise these lookups throw
	/// or leave a field null.
	/// </summary>
	public virtual void AwakeInit ()
	{
		mGameUICtl = (GameUICtl)GameObject.FindGameObjectWithTag("GameUICtl").GetComponent(typeof(GameUICtl));
		mGamePlayCtl = (GamePlayCtl) this.gameObject.GetComponent(typeof(GamePlayCtl));
		mStoreUICtl = (UIStoreCtl)GameObject.FindGameObjectWithTag("UIStoreCtl").GetComponent(typeof(UIStoreCtl));
		mRankUICtl = (UIRankBoardCtl)GameObject.FindGameObjectWithTag("UIRankCtl").GetComponent(typeof(UIRankBoardCtl));
		mOverBoard = (UIOverBoardCtl)GameObject.FindGameObjectWithTag("UIOverBoardCtl").GetComponent(typeof(UIOverBoardCtl));
		mShop = (UIShopCtl)GameObject.FindGameObjectWithTag("UIShopCtl").GetComponent(typeof(UIShopCtl));
		mFbCtl = (UIFacebookCtl)GameObject.FindGameObjectWithTag("UIFbCtl").GetComponent(typeof(UIFacebookCtl));
	}

	public virtual void OnTouch ()
	{
		HandleBackKeyPressed ();
		HandleAndroidTouchEvents ();
	}

	public virtual void HandleBackKeyPressed ()
	{
		// Back key: Paused resumes, Running and Start pause, and Cover and Dead close whatever the
		// current view shows.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameState state = GameMgr.instance.GetGameState();
			if(state == GameState.Paused){
				mGameUICtl.GameResume();
			}else  if(state == GameState.Running){
			    mGameUICtl.GamePause();
			}else if(state == GameState.Cover){
				HandleBackKeyPressedOnCover();
			}else if(state == GameState.Dead){
				HandleBackKeyPressedOnOver();
			}else if(state== GameState.Start){
				mGameUICtl.GamePause();
			}
		}
	}

	/// <summary>
	/// Dispatches on GameUICtl.mCoverView: the bare cover screen exits the app, and every other
	/// listed view closes its own panel or cancels a pending share.
	/// </summary>
	void HandleBackKeyPressedOnCover ()
	{
		UIView mIndex = GameUICtl.mCoverView;
		
		if(mIndex == UIView.CoverViewCover){
			OnGameQuit();
		}else if(mIndex == UIView.CoverViewStore){
			mStoreUICtl.PanelStoreEndShow();
		}else if(mIndex == UIView.CoverViewRank){
			mRankUICtl.PanelRankEndShow();
		}else if(mIndex == UIView.CoverViewReqCoin){
			mShop.PanelShopEndShow();
		}else if(mIndex == UIView.CoverViewFb){
			mFbCtl.PanelFacobookEndShow();
		}else if(mIndex == UIView.CoverViewFbLoading){
			mFbCtl.CancelShare();
		}
	}

	void OnGameQuit ()
	{
		AndroidJavaObject jo2 = GameConnectEclipseCtl.GetAndroidActivity();
		jo2.Call("FinishApp");
	}

	/// <summary>
	/// Dispatches on GameUICtl.mOverView; the info view returns to the main menu only while the
	/// over board is showing.
	/// </summary>
	void HandleBackKeyPressedOnOver ()
	{
		UIView mIndex = GameUICtl.mOverView;
		if(mIndex == UIView.OverViewIfo ){
			if(mOverBoard.isOverBoardInShow()){
				mGameUICtl.GotoMainMenu();
			}
		}else if(mIndex == UIView.OverViewStore){
			mStoreUICtl.PanelStoreEndShow();
		}else if(mIndex == UIView.OverViewRank){
			mRankUICtl.PanelRankEndShow();
		}else if(mIndex == UIView.OverViewFbLoading){
			mFbCtl.CancelShare();
		}else if(mIndex == UIView.OverViewFb){
			mFbCtl.PanelFacobookEndShow();
		}else if(mIndex == UIView.OverViewReqCoin){
			mShop.PanelShopEndShow();
		}
	}

	public virtual void HandleAndroidTouchEvents ()
	{
		// Only the first touch is used, and its TouchPhase is passed on as an int.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				handleAInput(touch.position, (int)touch.phase);
			}
		} 
	}
	
	/// <summary>
	/// Event.current is set only during OnGUI, so this must be called from an OnGUI pass.
	/// </summary>
	public virtual void HandleWindowsClickEvent ()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor)
		if (Event.current.type == EventType.mouseDown 
		    || Event.current.type == EventType.mouseUp
		    || Event.current.type == EventType.mouseDrag) {
			int phase = CommonFunctions.WindowsPhaseToTouchPhase(Event.current.type);
			handleAInput(Input.mousePosition, phase);
		}
	}
	/// <summary>
	/// Handles the A input.
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="touchPhase">Touch phase.</param>
	public virtual void handleAInput (Vector2 position, int touchPhase)
	{
		// Screen positions start at the bottom-left, so y is flipped for OnClick; for example, y
		// 100 on an 800-pixel-high screen becomes 700.
		Vector2 newPosition = new Vector2 ();
		newPosition.x = position.x;
		newPosition.y = Screen.height - position.y;
		  
		if (mGamePlayCtl.OnClick (newPosition, touchPhase)) {

		
			}

	}

	public virtual void OnTouchWindows ()
	{
		HandleWindowsClickEvent ();
	}
}//end of class

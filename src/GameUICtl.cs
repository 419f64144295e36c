using System;
using UnityEngine;
/// <summary>
/// The game's own panels: pause, the in-game goods bar, and the back key's view.
/// </summary>
[Serializable]
public class GameUICtl : MonoBehaviour {
	
	/// <summary>
	/// The view that has the back key; mOverView is the same value, under the name the over board's
	/// code reads it by.
	/// </summary>
	public static UIView mCoverView = UIView.CoverViewCover;
	public static UIView mOverView {
		get { return mCoverView; }
		set { mCoverView = value; }
	}
	
	public GameObject mPausePanel;
	public GameObject mGameToolUI;
	public UIOverBoardCtl mOverBoardCtl;
	
	/// <summary>
	/// A scene starts on the cover.
	/// </summary>
	public virtual void Awake(){
		mCoverView = UIView.CoverViewCover;
	}
	
	public virtual void GamePause(){
		GameSoundMgr.instance.PlayButtonSound();
		GamePauseImmediately();
	}
	
	public virtual void GamePauseImmediately(){
		GameState state = GameMgr.instance.gameState;
		if(state != GameState.Running && state != GameState.Start) return;
		GameMgr.instance.gameState = GameState.Paused;
		Time.timeScale = 0;
		mPausePanel.SetActiveRecursively(true);
	}
	
	public virtual void GameResume(){
		if(GameMgr.instance.gameState != GameState.Paused) return;
		GameMgr.instance.gameState = GameState.Running;
		Time.timeScale = 1;
		mPausePanel.SetActiveRecursively(false);
	}
	
	public virtual void CheckOnFocusTrueRestart(){
		if(GameMgr.instance.gameState == GameState.Paused){
			mPausePanel.SetActiveRecursively(true);
		}
	}
	
	public virtual void GotoMainMenu(){
		mOverBoardCtl.EndShowBoard(0);
		GameMgr.instance.gameState = GameState.Cover;
		mCoverView = UIView.CoverViewCover;
	}
	
	public virtual void EndShowGameToolUI(){
		mGameToolUI.SetActiveRecursively(false);
	}
}

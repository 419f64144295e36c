using System;
using UnityEngine;
/// <summary>
/// Runs the game scene's frame: input first, then the over board, and turns touches into play.
/// </summary>
[Serializable]
public class GamePlayCtl : MonoBehaviour {
	
	//上一帧的时长
	public static float GAME_LAST_SPAN_TIME = 0;
	
	GameInputHandler mInputHandler;
	UIOverBoardCtl mOverBoard;
	
	public virtual void AwakeInit(){
		mInputHandler = (GameInputHandler)this.gameObject.GetComponent(typeof(GameInputHandler));
		mOverBoard = (UIOverBoardCtl)GameObject.FindGameObjectWithTag("UIOverBoardCtl").GetComponent(typeof(UIOverBoardCtl));
	}
	
	public virtual void Update(){
		GAME_LAST_SPAN_TIME = Time.deltaTime;
		mInputHandler.OnTouch();
		mOverBoard.UpdateFrame();
	}
	
	public virtual void OnGUI(){
		mInputHandler.OnTouchWindows();
	}
	
	/// <summary>
	/// A touch that begins starts the run from Start, or jumps while running. Returns whether it was
	/// handled.
	/// </summary>
	public virtual bool OnClick(Vector2 position, int touchPhase){
		if(touchPhase != (int)TouchPhase.Began) return false;
		if(GameMgr.instance.gameState == GameState.Start){
			GameMgr.instance.gameState = GameState.Running;
			return true;
		}
		if(GameMgr.instance.gameState == GameState.Running){
			PlayerController.instance.ClickJump();
			return true;
		}
		return false;
	}
}

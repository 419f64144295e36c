using System;
using UnityEngine;
/// <summary>
/// The game's state and its run: the distance run, the score, boosts and bought coins.
/// </summary>
[Serializable]
public class GameMgr : MonoBehaviour {
	
	public static GameMgr instance;
	
	public GameState gameState = GameState.Cover;
	
	public bool loaded = false;
	
	//每秒跑的距离; a boost doubles it for mBoostTime seconds of running
	public float mRunSpeed = 10;
	public float mBoostTime = 3;
	
	private float mDistance = 0;
	private float mBoostTimeLeft = 0;
	
	//金币商店的商品和它们的金币数
	private static string[] COIN_PRODUCT_IDS = {"xrunner1" , "xrunner2" , "xrunner3" , "xrunner4" , "xrunner5"};
	private static int[] COIN_PRODUCT_NUMS = {1000 , 3000 , 8000 , 20000 , 50000};
	
	public virtual void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// In the editor no activity sends the focus message, so the game is entered here too.
	/// </summary>
	public virtual void Start(){
		EnterGame();
	}
	
	public virtual void Update(){
		if(gameState != GameState.Running) return;
		float speed = mRunSpeed;
		if(mBoostTimeLeft > 0){
			speed *= 2;
			mBoostTimeLeft -= Time.deltaTime;
		}
		mDistance += speed * Time.deltaTime;
	}
	
	public virtual GameState GetGameState(){
		return gameState;
	}
	
	/// <summary>
	/// The track unit pools are built on the first call only.
	/// </summary>
	public virtual void EnterGame(){
		if(loaded) return;
		UnitCacheMgr.Instance();
		loaded = true;
	}
	
	/// <summary>
	/// The distance run times the multiplier, finished objectives + 1.
	/// </summary>
	public virtual int GetScore(){
		return (int)mDistance * (PlayerDataMgr.Instance().GetFinishedObjectiveCount() + 1);
	}
	
	public virtual void BoostByGoods(string id){
		if(PlayerDataMgr.Instance().UseGoods(id)){
			mBoostTimeLeft = mBoostTime;
		}
	}
	
	/// <summary>
	/// Credits the coins of a coin-shop product, as the activity's purchase callback does.
	/// </summary>
	public virtual void BuyCoin(string productId){
		int index = Array.IndexOf(COIN_PRODUCT_IDS , productId);
		if(index >= 0){
			PlayerDataMgr.Instance().AddCoin(COIN_PRODUCT_NUMS[index]);
		}
	}
	
	public virtual void QuitGame(){
		Application.Quit();
	}
}

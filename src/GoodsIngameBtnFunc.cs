/*
 * Uses item id as a boost during play, hiding the tool UI first; clicks outside the Running state
 * do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class GoodsIngameBtnFunc : MonoBehaviour {
	
	
	public string id;
	
	public GameUICtl mGameUICtl;

	
	public virtual void OnGoodsIngameClick(){
		if(GameMgr.instance.gameState == GameState.Running){
			mGameUICtl.EndShowGameToolUI();
			GameMgr.instance.BoostByGoods(id);
		}
		
	}
}

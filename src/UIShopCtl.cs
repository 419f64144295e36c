using System;
using UnityEngine;
/// <summary>
/// The coin shop, opened over the store when the player lacks coins.
/// </summary>
[Serializable]
public class UIShopCtl : MonoBehaviour {
	
	public PanelMove mPanel;
	
	public virtual void PanelShopShow(){
		if(GameUICtl.mCoverView >= UIView.OverViewIfo){
			GameUICtl.mCoverView = UIView.OverViewReqCoin;
		}else{
			GameUICtl.mCoverView = UIView.CoverViewReqCoin;
		}
		mPanel.gameObject.SetActiveRecursively(true);
		mPanel.MoveForward(0);
	}
	
	/// <summary>
	/// Slides the shop out and gives the back key back to the store.
	/// </summary>
	public virtual void PanelShopEndShow(){
		mPanel.MoveBack(0);
		if(GameUICtl.mCoverView == UIView.OverViewReqCoin){
			GameUICtl.mCoverView = UIView.OverViewStore;
		}else{
			GameUICtl.mCoverView = UIView.CoverViewStore;
		}
	}
}

using System;
using UnityEngine;
/// <summary>
/// The store: the player's coins and the count of each goods.
/// </summary>
[Serializable]
public class UIStoreCtl : MonoBehaviour {
	
	public PanelMove mPanel;
	public UILabel mCoinLabel;
	//每个道具的数量, in the order of the goods list
	public UILabel[] mGoodsNumLabels;
	
	/// <summary>
	/// Slides the store out and gives the back key to the view it was opened over.
	/// </summary>
	public virtual void PanelStoreEndShow(){
		mPanel.MoveBack(0);
		if(GameUICtl.mCoverView == UIView.OverViewStore){
			GameUICtl.mCoverView = UIView.OverViewIfo;
		}else{
			GameUICtl.mCoverView = UIView.CoverViewCover;
		}
	}
	
	public virtual void UpdateCoin(){
		mCoinLabel.text = string.Empty + PlayerDataMgr.Instance().GetCoin();
	}
	
	public virtual void UpdateOneGood(int index){
		GoodsVO vo = (GoodsVO) PlayerDataMgr.Instance().GetGoodsList()[index];
		mGoodsNumLabels[index].text = string.Empty + vo.num;
	}
}

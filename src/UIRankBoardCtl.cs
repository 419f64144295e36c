using System;
using UnityEngine;
/// <summary>
/// The rank board with the achievements.
/// </summary>
[Serializable]
public class UIRankBoardCtl : MonoBehaviour {
	
	public PanelMove mPanel;
	//成就列表
	public AchivsBtnComp[] mAchivsList;
	
	public virtual void ShowRank(){
		mPanel.gameObject.SetActiveRecursively(true);
		mPanel.MoveForward(0);
	}
	
	public virtual void EndShowRank(){
		mPanel.MoveBack(0);
	}
	
	/// <summary>
	/// Slides the board out and gives the back key to the view it was opened over.
	/// </summary>
	public virtual void PanelRankEndShow(){
		EndShowRank();
		if(GameUICtl.mCoverView == UIView.OverViewRank){
			GameUICtl.mCoverView = UIView.OverViewIfo;
		}else{
			GameUICtl.mCoverView = UIView.CoverViewCover;
		}
	}
	
	/// <summary>
	/// Each achievement row shows done or not from the player's data.
	/// </summary>
	public virtual void InitAchivs(){
		for(int i = 0; i < mAchivsList.Length; i++){
			UISprite sprite = (UISprite) mAchivsList[i].GetComponent(typeof(UISprite));
			if(PlayerDataMgr.Instance().IsObjectiveFinished(mAchivsList[i].id)){
				sprite.spriteName = "achivs_comp";
			}else{
				sprite.spriteName = "achivs_uncomp";
			}
		}
	}
}

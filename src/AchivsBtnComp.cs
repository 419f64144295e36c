/*
 * Marks the achievement named by id as finished, then refreshes the rank board's achievement list
 * so it shows the new state.
 */
using System;
using UnityEngine;
//成就完成脚本
[Serializable]
public class AchivsBtnComp : MonoBehaviour {
	//成就名
	public string id;
	
	public UIRankBoardCtl mUiRankBoard;
	
	public virtual void compAchivs(){
		PlayerDataMgr.Instance().FinishObjective(id);
		mUiRankBoard.InitAchivs();
	}
}

/*
 * Runs the game-over board: sliding it in and out, an achievement cup, and a counter label that
 * pulses as it counts up. Init sets the cup and, when tasks were completed, shows a GainAchivs
 * badge. UpdateFrame, called each frame, waits more than 2 time units and then tweens the badge;
 * the tween's finish calls ShowAddMulti by name. ShowAddMulti raises the counter once per
 * completed task, each step a grow-and-shrink pulse. Start caches the board transform used by Init
 * and the cup methods, so it has to run before them.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;
[Serializable]
public class UIOverBoardCtl:  MonoBehaviour
{
	
	public PanelMove UIOverBoard;
	public UILabel UILabelRmulti;
	public GameObject[] BtnShadowOverList;
	private bool inGainAchivsShow = false;
	private float gainAchivsShowTimeTemp = 0;
	
	
	private Transform BoardTransform;
	/// <summary>
	/// Counter shown in UILabelRmulti: the finished objective count + 1 at game start, then raised
	/// by one per pulse.
	/// </summary>
	private int TaskCurNum = 0;
	private bool showAddMulti = false;
	/// <summary>
	/// Pulses still to play; Init sets it to the completed task count.
	/// </summary>
	private int AddNum = 0;
	private bool showBigger = false;
	/// <summary>
	/// Current label scale factor, from 1 to 1.5; the label is drawn at 32 times this.
	/// </summary>
	private float scaleTemp = 0;
	private float scaleSpeed = 0;
	
	public virtual void  Start()
	{          		
		BoardTransform = UIOverBoard.gameObject.transform;
	}
	
	public virtual void  Reset()
	{
		inGainAchivsShow = false;
	}
	
	/// <summary>
	/// compTaskNum = 0 shows the uncompleted cup. Any other value shows the completed cup and the
	/// badge with sprite "achivscomp_" plus the number, for example achivscomp_2, and queues that
	/// many pulses.
	/// </summary>
	public virtual void  Init(int compTaskNum)
	{
		// Removes a tween left from an earlier board so the badge starts from its reset position.
		InitCupShow();
		Transform AchivsShowObj = UIOverBoard.gameObject.transform.FindChild("board/AchivsShow");
		if (compTaskNum == 0)
		{//没完成
			((UISprite) ((UnityEngine.Component) BoardTransform.FindChild("board/AchivsShow/Button-Achivs-cup")).GetComponent(typeof(UISprite))).spriteName = "achivs_cup_uncomp";
		}
		else
		{
			((UISprite) ((UnityEngine.Component) BoardTransform.FindChild("board/AchivsShow/Button-Achivs-cup")).GetComponent(typeof(UISprite))).spriteName = "achivs_cup_comp";
			((UnityEngine.Component) BoardTransform.FindChild("GainAchivs")).gameObject.SetActiveRecursively(true);
			ResetCupShow();
			((UISprite) ((UnityEngine.Component) BoardTransform.FindChild("GainAchivs/UILabel")).GetComponent(typeof(UISprite))).spriteName = "achivscomp_" + compTaskNum;
			AddNum=compTaskNum;
		}
	}
	
	/// <summary>
	/// Places the badge at its start point, which is also the tween's from value, and starts the
	/// 2-unit wait.
	/// </summary>
	private void  ResetCupShow()
	{
		Vector3 tmpPos = BoardTransform.FindChild("GainAchivs").localPosition;
		tmpPos.x = 152.1484f;
		BoardTransform.FindChild("GainAchivs").localPosition = tmpPos;
		tmpPos = BoardTransform.FindChild("GainAchivs").localPosition;
		tmpPos.y = - 193.5566f;
		BoardTransform.FindChild("GainAchivs").localPosition = tmpPos;
		tmpPos = BoardTransform.FindChild("GainAchivs").localPosition;
		tmpPos.z = - 50;
		BoardTransform.FindChild("GainAchivs").localPosition = tmpPos;
		inGainAchivsShow = true;
		gainAchivsShowTimeTemp = 0;
	}
	
	/// <summary>
	/// After the wait, adds a TweenPosition moving the badge to (55.86, 16.30, -50) and names
	/// ShowAddMulti as the message sent to this object when it ends. The flag is cleared first so
	/// the tween is added only once.
	/// </summary>
	private void  UpdateGainAchivs()
	{
		if (!inGainAchivsShow){return;}
		gainAchivsShowTimeTemp = gainAchivsShowTimeTemp + GamePlayCtl.GAME_LAST_SPAN_TIME;
		if (gainAchivsShowTimeTemp > 2)
		{
			inGainAchivsShow = false;
			((UnityEngine.Component) BoardTransform.FindChild("GainAchivs")).gameObject.AddComponent(typeof(TweenPosition));
			((TweenPosition) ((UnityEngine.Component) BoardTransform.FindChild("GainAchivs")).gameObject.GetComponent(typeof(TweenPosition))).from = new Vector3(152.1484f, - 193.5566f, - 50);
			((TweenPosition) ((UnityEngine.Component) BoardTransform.FindChild("GainAchivs")).gameObject.GetComponent(typeof(TweenPosition))).to = new Vector3(55.85938f, 16.29785f, - 50);
			((TweenPosition) ((UnityEngine.Component) BoardTransform.FindChild("GainAchivs")).gameObject.GetComponent(typeof(TweenPosition))).eventReceiver = transform.gameObject;
			((TweenPosition) ((UnityEngine.Component) BoardTransform.FindChild("GainAchivs")).gameObject.GetComponent(typeof(TweenPosition))).callWhenFinished = "ShowAddMulti";
		}
	}
	
	public virtual void  startGameInitMulti()
	{                                    
		showAddMulti = false;
		AddNum = 0;
		TaskCurNum = PlayerDataMgr.Instance().GetFinishedObjectiveCount() + 1;
		UILabelRmulti.text = string.Empty + TaskCurNum;
		scaleTemp = 1;
	}
	
	private void  InitCupShow()
	{
		if ((TweenPosition) ((UnityEngine.Component) BoardTransform.FindChild("GainAchivs")).GetComponent(typeof(TweenPosition)) != null)
		{
			UnityEngine.Object.Destroy((TweenPosition) ((UnityEngine.Component) BoardTransform.FindChild("GainAchivs")).GetComponent(typeof(TweenPosition)));
		}
	}
	
	public virtual void  ResetPos()
	{
		UIOverBoard.ResetStartPos();
	}

	
	public virtual void  ShowBoard(float delay)
	{       
		((UnityEngine.Component) UIOverBoard).gameObject.SetActiveRecursively(true);
		InitOverBtnShadow();
		UIOverBoard.MoveForward(delay);				
	}
	
	
	/// <summary>
	/// Reports whether the board's root object is active.
	/// </summary>
	public virtual bool isOverBoardInShow()
	{
		return ((UnityEngine.Component) UIOverBoard).gameObject.active;
	}
	
	public virtual void  EndShowBoard(float delay)
	{
		UIOverBoard.MoveBack(delay);
	}
	
	private void  InitOverBtnShadow()
	{
		for(int i = 0; i < BtnShadowOverList.Length; i++)
		{
			BtnShadowOverList[i].SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Called by the tween's finish message: shows the first increment at once, starts its pulse at
	/// 2.5 scale units per time unit, and hides the badge.
	/// </summary>
	public virtual void  ShowAddMulti()
	{
		if (AddNum == 0){return;}
		showAddMulti = true;
		showBigger = true;
		scaleSpeed = 2.5f;
		addOneMultiShow();		
		((UnityEngine.Component) BoardTransform.FindChild("GainAchivs")).gameObject.SetActiveRecursively(false);
	}
	
	private void  addOneMultiShow()
	{
		TaskCurNum++;
		UILabelRmulti.text = string.Empty + TaskCurNum;
	}
	
	/// <summary>
	/// Each pulse grows the scale from 1 to 1.5 and back, 0.5 / 2.5 = 0.2 time units each way. With
	/// AddNum = 2, ShowAddMulti raises the counter to n + 1. The first pulse ends with AddNum 1 and
	/// raises it to n + 2; the second ends with AddNum 0 and stops.
	/// </summary>
	public virtual void  UpdateFrame()
	{
		UpdateGainAchivs();
		if (!showAddMulti){return;}
		if (showBigger)
		{
			scaleTemp = scaleTemp + scaleSpeed * GamePlayCtl.GAME_LAST_SPAN_TIME;
			if (scaleTemp > 1.5f)
			{
				scaleTemp = 1.5f;
				showBigger = false;
			}
		} 
		else
		{
			scaleTemp = scaleTemp - scaleSpeed * GamePlayCtl.GAME_LAST_SPAN_TIME;
			if (scaleTemp < 1)
			{
				scaleTemp = 1;
				AddNum--;
				if (AddNum == 0)
				{
					showAddMulti = false;
				}
				else
				{
					showBigger = true;
					addOneMultiShow();
				}
			}
		}
		Vector3 tmpScale = ((UnityEngine.Component) UILabelRmulti).gameObject.transform.localScale;
		// Scale 1 to 1.5 maps to 32 to 48 on x and y; z is left unchanged.
		tmpScale.x = 32 * scaleTemp;
		((UnityEngine.Component) UILabelRmulti).gameObject.transform.localScale = tmpScale;
		tmpScale = ((UnityEngine.Component) UILabelRmulti).gameObject.transform.localScale;
		tmpScale.y = 32 * scaleTemp;
		((UnityEngine.Component) UILabelRmulti).gameObject.transform.localScale = tmpScale;
	}
	
}

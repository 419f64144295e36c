/*
 * Runs a social leaderboard panel: a loading overlay while a score is submitted, then a paged list
 * of friends' scores and a row for the player. UpdateScoreList takes the reply, fills the player's
 * row, slides the panel in through PanelFacobookShow and fills the first page through InitFbArray.
 * AddFbItems fills each later page. The cancelSubmit flag (1 while loading, 2 once finished or
 * cancelled) makes late callbacks such as EndShowLoading, SubmitFail and CancelShare return early.
 * The static GameUICtl.mCoverView records the view on screen, moving from a loading state to a
 * panel state and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;
[Serializable]
public class UIFacebookCtl:  MonoBehaviour
{
	public GameUICtl mGameUICtl = null;
	
  public UnityEngine.GameObject UIFacobook;
	public PanelMove PanelFacobook;
	
	/// <summary>
	/// Row objects by rank index, 300 slots. Slots 0 and 1 are the two rows placed in the scene;
	/// later slots are cloned from mFbItemTemp on first use and reused after that.
	/// </summary>
	private GameObject[] mFbUIItems;
	public GameObject mFbGrid;
	public GameObject mFbItem0;
	public GameObject mFbItemTemp;
	public GameObject mFbMEItem;
	public GameObject mShowMoreItem;
	
	public UIOverBoardCtl mUIOverBoardCtl = null;
	
	public UIRankBoardCtl mRankBoardCtl = null;
	public GameObject[] mInvis;
	
	public GameObject submitObj;
	private float submitTimeTemp = 0;
	private bool isInSubmitLoading = false;
	/// <summary>
	/// 0 before any submit, 1 while the loading overlay is up, 2 once the result arrived or the
	/// user cancelled; several methods return early on 2.
	/// </summary>
	private int cancelSubmit = 0;
	/// <summary>
	/// Count of rows already filled; AddFbItems starts from here and moves it to the new end.
	/// </summary>
	private int curShowItemNum = 0;
	/// <summary>
	/// The "data" array of the last reply; each entry has user.name, user.id and score. It is set
	/// in UpdateScoreList before any row is filled.
	/// </summary>
	private JsonData leaderBoardData;
	
	public virtual void  ResetPos()
	{
		PanelFacobook.ResetStartPos();
	}
	
	public virtual void  SetActive(bool show)
	{
		UIFacobook.SetActiveRecursively(show);
	}
	
	public virtual void  ShowFacebook(float delay)
	{
		SetActive(true);
		InitInvisFacebookBtnShadow();
		PanelFacobook.MoveForward(delay);					
	}
	
	public virtual void  EndShowFacebook(float delay)
	{
		PanelFacobook.MoveBack(delay);
	}
	
	/// <summary>
	/// Acts only in one of the two loading views: it moves the board or rank panel out and slides
	/// this panel in with 0.4 as delay. In any other view, such as after a cancel has reset the
	/// view, it does nothing.
	/// </summary>
	public virtual void  PanelFacobookShow()
	{
		if (GameUICtl.mCoverView == UIView.OverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.OverViewFb;
			mUIOverBoardCtl.EndShowBoard(0);
			ShowFacebook(0.4f);
		}
		else if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.CoverViewFb;
			mRankBoardCtl.EndShowRank();
			ShowFacebook(0.4f);
		}
	}
	
	/// <summary>
	/// Reverses PanelFacobookShow, returning to the rank view or the game-over board depending on
	/// which panel state is current.
	/// </summary>
	public virtual void  PanelFacobookEndShow()
	{
		if (GameUICtl.mCoverView == UIView.CoverViewFb)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
			EndShowFacebook(0);
			mRankBoardCtl.ShowRank();
		}
		else if (GameUICtl.mCoverView == UIView.OverViewFb)
		{
			GameUICtl.mCoverView = UIView.OverViewIfo;
			EndShowFacebook(0);
			mUIOverBoardCtl.ShowBoard(0.4f);
		}
	}
	
	
	private void  InitInvisFacebookBtnShadow()
	{
		for(int i = 0; i < mInvis.Length; i++)
		{
			mInvis[i].SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Builds the row array on first use, then restarts paging from 0 so a new reply overwrites
	/// rows from the top.
	/// </summary>
	private void  InitFbArray()
	{
		if (mFbUIItems == null)
		{
			mFbUIItems = new GameObject[300];
			mFbUIItems[0] = mFbItem0;
			mFbUIItems[1] = mFbItemTemp;
		}
		curShowItemNum = 0;
		AddFbItems();
	}
	
	/// <summary>
	/// Fills the next page of up to 25 rows. With 60 entries, three calls fill 0-24, 25-49 and then
	/// 50-59, and the last of these hides the show-more row. Rows at or past the new end are
	/// hidden; rows before curShowItemNum are left as they are.
	/// </summary>
	public virtual void  AddFbItems()
	{
		int endIndex = curShowItemNum + 25;
		if (endIndex >= leaderBoardData.Count)
		{
			endIndex = leaderBoardData.Count;
			mShowMoreItem.SetActiveRecursively(false);
		}
		else
		{
			mShowMoreItem.SetActiveRecursively(true);
		}
		if (leaderBoardData.Count == 1)
		{
			mFbUIItems[1].SetActiveRecursively(false);
		}
		GameObject tmpItem = null;
		// Entries past index 299 are never shown, since the loop and the array both stop at 300.
		for(int i = curShowItemNum; i < 300; i++)
		{
			if (i < endIndex)
			{
				if (mFbUIItems[i] == null)
				{
					// A missing row is cloned from the template, named with a nine-digit index,
					// and given the template's local scale and position before UIGrid repositions
					// the grid.
					tmpItem = (GameObject)GameObject.Instantiate(mFbItemTemp);
					tmpItem.name = "ItemFB" + FixName(i + 1);
					tmpItem.transform.parent = mFbGrid.transform;
					tmpItem.transform.localScale = mFbItemTemp.transform.localScale;
					tmpItem.transform.localPosition = mFbItemTemp.transform.localPosition;
					mFbUIItems[i] = tmpItem;
				}
				mFbUIItems[i].SetActiveRecursively(true);
				UpdateOneItem(leaderBoardData[i], i);
			}
			else
			{
				if (mFbUIItems[i] != null)
				{
					mFbUIItems[i].SetActiveRecursively(false);
				}
			}
		}
		((UIGrid) mFbGrid.GetComponent(typeof(UIGrid))).Reposition();
		curShowItemNum = endIndex;
	}
	
	/// <summary>
	/// Fills row i from one entry. Ranks 1-3 get a score colour of (252, 208, 39)/255 and the rest
	/// (24, 209, 255)/255, keeping alpha. The index label shows i + 1 with a dot, for example "4."
	/// for i = 3.
	/// </summary>
	private void  UpdateOneItem(JsonData data, int i)
	{
		Color tmpColor;
		if (i < 3)
		{
			float tmpLabScale = 252 / 255f;
			tmpColor = ((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
			tmpColor.r = tmpLabScale;
			((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
			tmpLabScale = 208 / 255f;
			tmpColor = ((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
			tmpColor.g = tmpLabScale;
			((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
			tmpLabScale = 39 / 255f;
			tmpColor = ((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
			tmpColor.b = tmpLabScale;
			((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
		}
		else
		{
			float tmpLabScale = 24 / 255f;
			tmpColor = ((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
			tmpColor.r = tmpLabScale;
			((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
			tmpLabScale = 209 / 255f;
			tmpColor = ((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
			tmpColor.g = tmpLabScale;
			((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
			tmpLabScale = 1;
			tmpColor = ((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
			tmpColor.b = tmpLabScale;
			((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
		}
		((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-index")).GetComponent(typeof(UILabel))).text = i + 1 + ".";
		((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-name")).GetComponent(typeof(UILabel))).text = data["user"]["name"].ToString();
		((UILabel) ((UnityEngine.Component) mFbUIItems[i].transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).text = data["score"].ToString();
	}
	
	/// <summary>
	/// Left-pads index with zeros to nine digits. For example, 12 has two digits, so 9 - 2 = 7
	/// zeros give "000000012"; 0 counts as one digit.
	/// </summary>
	private string FixName(int index)
	{
		string tmpName = string.Empty;
		int digitCount = 0  ;
		int index_1 = index  ;
		if (index_1 == 0)
		{
			digitCount = 1;
		}
		else
		{
			while(index_1 != 0)
			{
				index_1 = index_1 / 10;
				digitCount++;
			}
		}
		digitCount = 9 - digitCount;
		while(digitCount != 0)
		{
			digitCount--;
			tmpName = tmpName + "0";
		}
		tmpName = tmpName + string.Empty + index;
		return tmpName;
	}
	
	/// <summary>
	/// Starts a submit: marks loading so UpdateScoreList will accept a reply, then shows the
	/// loading overlay.
	/// </summary>
	public virtual void  SubmitStartLoading()
	{
		cancelSubmit = 1;
		submitTimeTemp = 0;
		isInSubmitLoading = true;
		ShowLoading();			
	}
	
	/// <summary>
	/// Coroutine. After a finish or cancel (state 2) it does nothing; otherwise it restores the
	/// non-loading view and shows the failure child of submitObj for 0.8 seconds.
	/// </summary>
	public virtual IEnumerator SubmitFail()
	{
		if (cancelSubmit == 2)
		{
			yield break;
		}			
		if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
		}
		else if(GameUICtl.mCoverView == UIView.OverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.OverViewIfo;
		}
		// Clearing this makes UpdateScoreList ignore a later reply.
		isInSubmitLoading = false;
		// Deactivating the whole tree and then reactivating only the root leaves every child
		// hidden, so only the child switched on next appears.
		submitObj.SetActiveRecursively(false);						
		submitObj.active = true;
		((UnityEngine.Component) submitObj.transform.FindChild("sharefail")).gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.8f);
		submitObj.SetActiveRecursively(false);							
	}
	
	/// <summary>
	/// Setting state 2 makes late EndShowLoading and SubmitFail calls return at once.
	/// UpdateScoreList still runs, because it is guarded by isInSubmitLoading.
	/// </summary>
	public virtual void  CancelSubmit()
	{
		// Unlike CancelShare, this hides the overlay and resets the view even when the state is
		// already 2.
		cancelSubmit = 2;
		submitObj.SetActiveRecursively(false);
		if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
		}
		else if(GameUICtl.mCoverView == UIView.OverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.OverViewIfo;
		}		
	}
	
	/// <summary>
	/// Splits the reply on '#': JSON before it and the player's user id after it. It scans for the
	/// entry whose user.id matches and fills the ME row with that rank, the label ME and the score;
	/// if none matches, the ME row keeps its old text. It then hides the overlay, shows the panel
	/// and fills the first page.
	/// </summary>
	public virtual void  UpdateScoreList(string str)
	{
		if (!isInSubmitLoading){return;}
		isInSubmitLoading = false;
		string[] tmpStrs = str.Split("#"[0]);
		JsonData data = JsonMapper.ToObject(tmpStrs[0]);
		leaderBoardData = data["data"];
		// Marks the request finished so a later EndShowLoading, SubmitFail or CancelShare returns
		// early.
		cancelSubmit = 2;
		for(int i = 0; i < leaderBoardData.Count; i++)
		{
			if (leaderBoardData[i]["user"]["id"].ToString().Equals(tmpStrs[1]))
			{
				Color tmpColor;
				if (i < 3)
				{
					float tmpLabScale = 252 / 255f;
					tmpColor = ((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
					tmpColor.r = tmpLabScale;
					((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
					tmpLabScale = 208 / 255f;
					tmpColor = ((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
					tmpColor.g = tmpLabScale;
					((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
					tmpLabScale = 39 / 255f;
					tmpColor = ((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
					tmpColor.b = tmpLabScale;
					((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
				}
				else
				{
					float tmpLabScale = 24 / 255f;
					tmpColor = ((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
					tmpColor.r = tmpLabScale;
					((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
					tmpLabScale = 209 / 255f;
					tmpColor = ((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
					tmpColor.g = tmpLabScale;
					((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
					tmpLabScale = 1;
					tmpColor = ((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color;
					tmpColor.b = tmpLabScale;
					((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).color = tmpColor;
				}
				((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-index")).GetComponent(typeof(UILabel))).text = i + 1 + ".";
				((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-name")).GetComponent(typeof(UILabel))).text = "ME";
				((UILabel) ((UnityEngine.Component) mFbMEItem.transform.FindChild("UILabel-score")).GetComponent(typeof(UILabel))).text = leaderBoardData[i]["score"].ToString();
				break;
			}
		}
		submitObj.SetActiveRecursively(false);
		PanelFacobookShow();
		// Must come after leaderBoardData is assigned above, since paging reads its Count.
		InitFbArray();
	}
	
	public virtual void  InviteFriends()
	{
		GameProcsCtl.InviteFriends();
		
	}
	
	
	
	/// <summary>
	/// Shows only the loading child of submitObj and sets state 1.
	/// </summary>
	public virtual void  ShowLoading()
	{
		cancelSubmit = 1;
		submitObj.SetActiveRecursively(false);
		submitObj.active = true;
		((UnityEngine.Component) submitObj.transform.FindChild("loading")).gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// Coroutine that ends a load not already finished or cancelled, and restores the non-loading
	/// view. A null or empty desc hides the overlay at once; otherwise desc is shown in the failure
	/// child for 0.8 seconds first.
	/// </summary>
	public virtual IEnumerator EndShowLoading(string desc)
	{
		if (cancelSubmit == 2)
		{
		    UnityEngine.Debug.Log("EndShowLoading 1111");
			yield break;
		}	
		cancelSubmit = 2;
		if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
		}
		else if(GameUICtl.mCoverView == UIView.OverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.OverViewIfo;
		}	
		if(desc == null || desc.Equals(string.Empty))
		{
			submitObj.SetActiveRecursively(false);		
		}
		else
		{
			submitObj.SetActiveRecursively(false);
			submitObj.active = true;
			((UnityEngine.Component) submitObj.transform.FindChild("sharefail")).gameObject.SetActiveRecursively(true);	
	
			((UILabel) ((UnityEngine.Component) submitObj.transform.FindChild("sharefail/UILabel-desc")).GetComponent(typeof(UILabel))).text = string.Empty + desc;
	
			yield return new WaitForSeconds(0.8f);
			submitObj.SetActiveRecursively(false);			

		}
	}
	
	
	
	
	/// <summary>
	/// Like CancelSubmit, but returns at once when the request is already finished or cancelled,
	/// leaving the overlay and the view alone.
	/// </summary>
	public virtual void  CancelShare()
	{
		if (cancelSubmit == 2){return;}		
		cancelSubmit = 2;	
		submitObj.SetActiveRecursively(false);
		if (GameUICtl.mCoverView == UIView.CoverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.CoverViewRank;
		}
		else if(GameUICtl.mCoverView == UIView.OverViewFbLoading)
		{
			GameUICtl.mCoverView = UIView.OverViewIfo;
		}		
	}
	
}

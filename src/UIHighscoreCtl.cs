/*
 * Slides a high-score banner in, holds it, slides it out and hides it, timed by summing
 * GamePlayCtl's per-frame span in Update. PanelHighscoreShow starts step 0 with the panel at x =
 * -454 moving to 0. After more than 2 time units, Update moves it from 0 to 454 as step 1. After
 * more than 1 more unit, it puts the panel back at -454, hides it and stops.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;
[Serializable]
public class UIHighscoreCtl:  MonoBehaviour
{
	
	public GameObject HighscoreObj;
	
	public PanelMove PanelHighScore;
	
	/// <summary>
	/// While false, Update returns at once.
	/// </summary>
	private bool IfShowHighscore = false;
	private float HighScoreShowTimeTemp = 0;
	private int HighScoreShowStep = 0;
	
	public virtual void  Reset()
	{
		IfShowHighscore = false;
	}
	
	public virtual void  PanelHighscoreShow()
	{
		Vector3 tmpPos = ((UnityEngine.Component) PanelHighScore).gameObject.transform.localPosition;
		tmpPos.x = - 454;
		((UnityEngine.Component) PanelHighScore).gameObject.transform.localPosition = tmpPos;
		PanelHighScore.mStartPos = - 454;
		PanelHighScore.mEndPos = 0;
		HighscoreObj.SetActiveRecursively(true);
		PanelHighScore.MoveForward(0);
		HighScoreShowStep = 0;
		IfShowHighscore = true;
		HighScoreShowTimeTemp = 0;
	}
	
	public virtual void  Update()
	{
		if (!IfShowHighscore)
		{
			return;
		}
		HighScoreShowTimeTemp = HighScoreShowTimeTemp + GamePlayCtl.GAME_LAST_SPAN_TIME;
		int showStep = HighScoreShowStep;
		if (showStep == 0)
		{
			if (HighScoreShowTimeTemp > 2)
			{
				PanelHighScore.mStartPos = 0;
				PanelHighScore.mEndPos = 454;
				PanelHighScore.MoveForward(0);
				HighScoreShowStep = 1;
				HighScoreShowTimeTemp = 0;
			}
		}
		else if (showStep == 1)
		{
			if (HighScoreShowTimeTemp > 1)
			{
				Vector3 tmpPos = ((UnityEngine.Component) PanelHighScore).gameObject.transform.localPosition;
				tmpPos.x = - 454;
				((UnityEngine.Component) PanelHighScore).gameObject.transform.localPosition = tmpPos;
				HighscoreObj.SetActiveRecursively(false);
				Reset();
			}
		}
	}
	
}

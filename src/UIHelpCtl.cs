/*
 * Steps a help overlay through a tilt tutorial and then a touch tutorial by switching children of
 * mHelpObj, found by path under Anchor/Panel. ShowHelp turns the whole tree on, then hides both
 * direction arrows and the touch group. The left and right steps toggle arrows, icons and a phone
 * sprite inside the tilt group. ShowHelpJump swaps the tilt group for the touch group, and
 * EndShowHelpJump hides everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;
[Serializable]
public class UIHelpCtl:  MonoBehaviour
{
	
	public GameObject mHelpObj;
	
	public virtual void  SetActive(bool show)
	{
		mHelpObj.SetActiveRecursively(show);
	}
	
	public virtual void  ShowHelp()
	{
		// Activating the whole tree first turns every child on, so the lines below only hide what
		// this first step must not show.
		SetActive(true);
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-leftdir")).active = false;
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-rightdir")).active = false;
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/touch")).gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Coroutine that shows the left arrow and the title icon with both direction icons off, then
	/// turns the title icon off after one second.
	/// </summary>
	public virtual IEnumerator ShowHelpLeftDir()
	{
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-leftdir")).active = true;
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-leftdir-icon")).active = false;
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-title-icon")).active = true;
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-rightdir-icon")).active = false;
		yield return new WaitForSeconds(1);
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-title-icon")).active = false;
	}
	
	public virtual void  EndShowHelpLeftDir()
	{
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-leftdir")).active = false;
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-phone")).gameObject.SetActiveRecursively(false);
	}
	
	public virtual void  ShowHelpRightDir()
	{
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-phone")).gameObject.SetActiveRecursively(true);
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-rightdir")).active = true;
	}
	
	public virtual void  EndShowHelpRightDir()
	{
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-phone")).gameObject.SetActiveRecursively(false);		
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt/UISprite-rightdir")).active = false;		
	}
	
	public virtual void  ShowHelpJump()
	{
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/tilt")).gameObject.SetActiveRecursively(false);
		((UnityEngine.Component) mHelpObj.transform.FindChild("Anchor/Panel/touch")).gameObject.SetActiveRecursively(true);
	}
	
	public virtual void  EndShowHelpJump()
	{
		SetActive(false);
	}
	
}

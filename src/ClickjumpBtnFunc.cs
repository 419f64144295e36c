/*
 * Forwards a jump button press to the player controller's ClickJump.
 */
using System;
using UnityEngine;
[Serializable]
public class ClickjumpBtnFunc : MonoBehaviour {
	
	public virtual void OnJumpClick(){
		PlayerController.instance.ClickJump();
	}
}

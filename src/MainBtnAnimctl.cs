/*
 * Swaps between the animation object and the zi object, keeping exactly one of them active.
 */
using System;
using UnityEngine;
[Serializable]
public class MainBtnAnimctl : MonoBehaviour {
	
	public GameObject mAnim;
	public GameObject zi;
	public virtual void ShowBtnAnim(){
		mAnim.active = true;
		zi.active = false;
	}
	public virtual void EndShowBtnAnim(){
		
		mAnim.active = false;
		zi.active = true;
	}
}

using System;
using UnityEngine;
/// <summary>
/// The runner: a jump from the ground rises and falls under gravity until it lands again.
/// </summary>
[Serializable]
public class PlayerController : MonoBehaviour {
	
	public static PlayerController instance;
	
	public float mJumpSpeed = 8;
	public float mGravity = 20;
	
	private float mVelocity = 0;
	private float mGroundY = 0;
	private bool mInAir = false;
	
	public virtual void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// A jump in the air does nothing.
	/// </summary>
	public virtual void ClickJump(){
		if(mInAir) return;
		mInAir = true;
		mGroundY = transform.localPosition.y;
		mVelocity = mJumpSpeed;
	}
	
	public virtual void Update(){
		if(!mInAir) return;
		mVelocity -= mGravity * Time.deltaTime;
		Vector3 pos = transform.localPosition;
		pos.y += mVelocity * Time.deltaTime;
		if(pos.y <= mGroundY){
			pos.y = mGroundY;
			mInAir = false;
		}
		transform.localPosition = pos;
	}
}

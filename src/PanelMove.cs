using System;
using UnityEngine;
/// <summary>
/// Slides its object along x between mStartPos and mEndPos.
/// </summary>
[Serializable]
public class PanelMove : MonoBehaviour {
	
	public float mStartPos;
	public float mEndPos;
	//滑动时长(秒)
	public float mMoveTime = 0.25f;
	
	private float mFromPos;
	private float mToPos;
	private float mDelay;
	private float mMoved = 1;
	private bool mHideAtEnd;
	
	/// <summary>
	/// After the delay, slides from mStartPos to mEndPos.
	/// </summary>
	public virtual void MoveForward(float delay){
		Move(mStartPos , mEndPos , delay , false);
	}
	
	/// <summary>
	/// After the delay, slides back to mStartPos and then hides the object.
	/// </summary>
	public virtual void MoveBack(float delay){
		Move(mEndPos , mStartPos , delay , true);
	}
	
	public virtual void ResetStartPos(){
		mMoved = 1;
		SetX(mStartPos);
	}
	
	public virtual void Update(){
		if(mMoved >= 1) return;
		if(mDelay > 0){
			mDelay -= Time.deltaTime;
			return;
		}
		mMoved = Math.Min(1 , mMoved + Time.deltaTime / mMoveTime);
		SetX(mFromPos + (mToPos - mFromPos) * mMoved);
		if(mMoved >= 1 && mHideAtEnd){
			gameObject.SetActiveRecursively(false);
		}
	}
	
	private void Move(float fromPos , float toPos , float delay , bool hideAtEnd){
		mFromPos = fromPos;
		mToPos = toPos;
		mDelay = delay;
		mMoved = 0;
		mHideAtEnd = hideAtEnd;
	}
	
	private void SetX(float x){
		Vector3 pos = transform.localPosition;
		pos.x = x;
		transform.localPosition = pos;
	}
}

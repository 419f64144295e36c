using UnityEngine;

public class TestAnimation : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
		// Needs an Animation component on this object; Update replays "run" every frame.
		Debug.Log(this.animation.GetClipCount());
	}
	
	// Update is called once per frame
	public virtual void Update () {
		this.animation.Play("run");
	}
	
	public virtual void Main(){
		
	}
}

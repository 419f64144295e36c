using UnityEngine;

public class TestClick : MonoBehaviour {
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}

	/// <summary>
	/// Logs the name of the clicked object when an OnClick message reaches it.
	/// </summary>
	public virtual void OnClick(){
		Debug.Log("click :"+gameObject.name);
	}
	
	public virtual void Main(){
		
	}
}

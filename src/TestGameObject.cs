using UnityEngine;

/// <summary>
/// Plain serializable class, not a component, so Start and Update are never called by the engine.
/// </summary>
[System.Serializable]
public class TestGameObject {
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void Main(){
		
	}
}

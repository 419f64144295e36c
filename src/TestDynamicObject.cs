using UnityEngine;

public class TestDynamicObject : MonoBehaviour {
	// Use this for initialization
	public virtual void Start () {
		Debug.Log("create object");
		var obj = new GameObject();
		obj.name = "dy object";
		obj.SetActiveRecursively(true);
		// Puts the new object under the main camera's parent, or at the scene root when the camera
		// has none.
		obj.transform.parent = Camera.main.transform.parent;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void Main(){
		
	}
}

using UnityEngine;

/// <summary>
/// Inspector values override these field defaults on instances already saved in a scene.
/// </summary>
public class TestInitVariable : MonoBehaviour {
	
	public int index = 0;
	
	public float num0 = 0;
	
	public float num = 2.1f;
	
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void Main(){
		
	}
}

/*
 * Builds two cubes under a container at x = 10. One has a rigidbody that is kinematic,
 * gravity-free and excluded from collisions. Each key press moves that rigidbody cube between this
 * container and a second one at x = -10.
 */
using UnityEngine;

public class TestActiveWithCollider : MonoBehaviour {
 	private GameObject cube;
 	private GameObject cubeWithRigidbody;
	private bool isActive = true;
	/// <summary>
	/// Starts true to match the initial parent container1, so the first key press flips it and
	/// moves the cube to container2.
	/// </summary>
	private bool isParent1 = true;
	private GameObject container1;
	private GameObject container2;
	/// <summary>
	/// Holds Time.time of the latest key press.
	/// </summary>
	private float lastTime = 0.0f;
	
	// Use this for initialization
	public virtual void Start () {
		cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		cube.AddComponent(typeof(BoxCollider));
		
		cubeWithRigidbody = GameObject.CreatePrimitive(PrimitiveType.Cube);
		cubeWithRigidbody.AddComponent(typeof(BoxCollider));
		cubeWithRigidbody.AddComponent(typeof(Rigidbody));
		Rigidbody rig = cubeWithRigidbody.GetComponent(typeof(Rigidbody)) as Rigidbody;
		rig.useGravity = false;
		rig.isKinematic = true;
		rig.detectCollisions = false;

		container1 = new GameObject();
		container1.transform.position = new Vector3(10,0,0);
		
		container2 = new GameObject();
		container2.transform.position = new Vector3(-10,0,0);
		
		cube.transform.parent = container1.transform;
		cubeWithRigidbody.transform.parent = container1.transform;

		Test();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(Input.anyKeyDown){
			Test2(true);
			lastTime = Time.time;
		}
	}
	
	/// <summary>
	/// Toggles the plain cube and all its children active or inactive, logging the new state.
	/// </summary>
	private void Test1(){
		isActive = !isActive;
		Debug.Log("set active:" +isActive);
		cube.SetActiveRecursively(isActive);
	}
	
	private void Test2(bool withRigidbody){
		var obj = withRigidbody ?  cubeWithRigidbody : cube;
		isParent1 = !isParent1;
		Debug.Log("isParent1:" + isParent1);
		if(isParent1){
				obj.transform.parent = container1.transform;
				return;
		 }
		 obj.transform.parent = container2.transform;
	}
	
	/// <summary>
	/// Translates the cube by the offset from its current position to a random point whose
	/// coordinates each lie between 0 and 10.
	/// </summary>
	private void Test3(){
		var newPos = new Vector3( Random.value*10 , Random.value*10 ,Random.value*10 );
		Debug.Log("new pos:" + newPos.ToString());
		cube.transform.Translate (newPos - cube.transform.position);
	}
	
	private void Test(){
		var ua = GameObject.CreatePrimitive(PrimitiveType.Cube);
		Debug.Log(ua.transform.localScale.ToString());
		ua.transform.localScale.Set(0.5f , 0.5f ,0.5f);
		Debug.Log(ua.transform.localScale.ToString());
	}
	
	public virtual void Main(){
		
	}
}

/*
 * Logs each piece of a comma-split string, and draws a scene-view gizmo ray along +z starting at
 * (0, 0.5, 0).
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public static void TestHashtable(){
	}
	
	public static void TestString(){
        var input = "1,2,3,4,5";
		
		foreach(var item in input.Split(","[0])){
			Debug.Log(item);
		}
	}
	
	public virtual void Start(){
	}
	
	public virtual void OnDrawGizmos () {
		
	    Ray ray =  new Ray(new Vector3(0,0.5f,0),new Vector3(0,0,100));
	            Gizmos.DrawRay(ray.origin, ray.direction * 100);
	}
	
	public virtual void OnGUI(){
	}
}

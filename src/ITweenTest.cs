/*
 * Waits three seconds after start, then logs the name of each material on this object's renderer
 * and sets that material's alpha to zero.
 */
using UnityEngine;
using System.Collections;

public class ITweenTest : MonoBehaviour {
	public virtual IEnumerator Start () {
		Hashtable map = new Hashtable();
		map.Add("alpha" , 0);
		map.Add("time" , 2);
		
		yield return new WaitForSeconds(3);
		Material[] materials = this.renderer.materials;
		for(int i = 0 ; i < materials.Length;i++){
			Debug.Log(materials[i].name);
			Color color = materials[i].color;
			color.a = 0;
			materials[i].color = color;
		}
	}
	
	public virtual void Update () {
	}
	
	public virtual void Main(){
		
	}
}

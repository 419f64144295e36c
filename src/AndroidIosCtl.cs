/*
 * On Awake, adds the input and process controllers to the ComScriptTarget object and initializes
 * them along with its GamePlayCtl.
 */
using System;
using UnityEngine;
[Serializable]
public class AndroidIosCtl : MonoBehaviour {

	
	GameObject mComScriptTarget = null;

	public virtual void Awake(){
		
		this.mComScriptTarget = GameObject.Find("ComScriptTarget");
		((GameInputHandler)mComScriptTarget.AddComponent(typeof(GameInputHandler))).AwakeInit();
		((GameProcsCtl)mComScriptTarget.AddComponent(typeof(GameProcsCtl))).AwakeInit();
		((GamePlayCtl)mComScriptTarget.GetComponent(typeof(GamePlayCtl))).AwakeInit();
		
	}
}

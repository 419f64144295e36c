/*
 * Shows or hides the click_shadow object together with all of its children.
 */
using UnityEngine;
using System;
[Serializable]
public class BtnClickShow : MonoBehaviour {

	public GameObject click_shadow;
	 public virtual void ShowShadow(){
		click_shadow.SetActiveRecursively(true);
	}

	 public virtual void EndShowShadow(){
		click_shadow.SetActiveRecursively(false);
	}
}

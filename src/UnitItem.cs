/*
 * Pairs a unit's GameObject with the unit data it was built from.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UnitItem {
	public UnitItem(GameObject unitUI , UnitVO unitVO){
		this.unitUI = unitUI;
		this.unitVO = unitVO;
	}

	public GameObject unitUI;
	public UnitVO unitVO;

}

/*
 * Groups a run of unit items with the arc of directions they cover, plus style and unit data. Each
 * new group takes the next index from a static counter shared by all groups. IsInGroup tests
 * whether a direction falls within that arc.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class UnitGroup {
	[System.NonSerialized]
	public static int count;

	public Vector2 startDirection;
	public Vector2 endDirection;
	public Array unitItemList;
	public GameObject header;
	public int index;
	
	public string styleId;

	public UnitVO emptyUnitVO;
	public UnitVO unitVO;
	public Array coinUIList = new Array();
	public Array stoneUIList = new Array();
	public Array planeUIList = new Array();

	public UnitGroup(Array unitItemList ,Vector2 startDirection, Vector2 endDirection ,UnitVO unitVO ,UnitVO emptyUnitVO ,string styleId){
		this.unitItemList = unitItemList;
		this.startDirection = startDirection;
		this.endDirection = endDirection;
		this.emptyUnitVO = emptyUnitVO;
		this.unitVO = unitVO;
		this.styleId = styleId;
		// The counter is never reset here, so the first group gets index 1 and indices keep
		// rising.
		this.index = ++ count;
		this.angle2 = Vector2.Angle(startDirection , endDirection);
	}
	
	private float angle2;
	
	/// <summary>
	/// Compares the unsigned angle from startDirection with the group's span plus a 3 degree
	/// margin, so directions on either side of start count. With a 30 degree span, 32 passes and 34
	/// fails.
	/// </summary>
	public virtual bool IsInGroup (float x , float y){
		float angle = Vector2.Angle(startDirection , new Vector2(x,y));
		
		if(angle  < angle2 + 3){
			return true;
		}
		return false;
	}
	
	public virtual bool IsGrid(){
		return unitVO.type.Equals(UnitVO.TYPE_GRID);
	}

}

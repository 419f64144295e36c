/*
 * Holds one track unit's data: an id, a type code, barrier, grid and coin maps, and a quotiety
 * string that UnitCacheMgr maps to pool size.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class UnitVO {
	public UnitVO(string id , string type, Hashtable barrierMap , Hashtable gridMap , Hashtable coinsMap , string quotiety){
		this.id = id;
		this.type = type;
		this.barrierMap = barrierMap;
		this.gridMap = gridMap;
		this.coinsMap = coinsMap;
		this.quotiety = quotiety;
	}

	public string id;
	public string type;
	public Hashtable barrierMap;
	public Hashtable gridMap;
	public Hashtable coinsMap;
	public string quotiety;
	
	/// <summary>
	/// Type codes compared against type; UnitCacheMgr draws any value other than TYPE_ENTITY as
	/// grid.
	/// </summary>
	[System.NonSerialized]
	public static string TYPE_ENTITY = "1";
	[System.NonSerialized]
	public static string TYPE_GRID = "2";
	
	/// <summary>
	/// Lane keys used in gridMap.
	/// </summary>
	[System.NonSerialized]
	public static string L = "l";
	[System.NonSerialized]
	public static string R = "r";
	[System.NonSerialized]
	public static string M = "m";

}

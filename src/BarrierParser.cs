using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;
/// <summary>
/// Reads the track units from Resources/units: one unit a row, "id;type;quotiety;barriers;grid;coins".
/// Barrier and coin cells are "column,row,height" joined by "|"; grid lists the lanes l, m, r that have
/// a tile.
/// </summary>
[Serializable]
public class BarrierParser {
	
	[NonSerialized]
	private static BarrierParser instance;
	
	public Array unitVOList = new Array();
	
	public static BarrierParser Instance(){
		if(instance == null)
			instance = new BarrierParser();
		return instance;
	}
	
	public BarrierParser(){
		foreach(string[] row in ReadRows("units")){
			unitVOList.Add(new UnitVO(row[0] , row[1] , ParseCells(row[3]) , ParseLanes(row[4]) , ParseCells(row[5]) , row[2]));
		}
	}
	
	/// <summary>
	/// The rows of a data file in Resources, split on ";"; blank rows and "#" comments are skipped.
	/// </summary>
	public static ArrayList ReadRows(string name){
		TextAsset asset = (TextAsset) Resources.Load(name);
		ArrayList rows = new ArrayList();
		foreach(string line in asset.text.Split('\n')){
			string row = line.Trim();
			if(row.Length > 0 && !row.StartsWith("#")){
				rows.Add(row.Split(';'));
			}
		}
		return rows;
	}
	
	/// <summary>
	/// Cells are keyed as UnitCacheMgr looks them up: new Vector3(column,row,height).ToString().
	/// </summary>
	private Hashtable ParseCells(string cells){
		Hashtable map = new Hashtable();
		foreach(string cell in cells.Split(new char[]{'|'} , StringSplitOptions.RemoveEmptyEntries)){
			string[] n = cell.Split(',');
			map[new Vector3(int.Parse(n[0]) , int.Parse(n[1]) , int.Parse(n[2])).ToString()] = cell;
		}
		return map;
	}
	
	private Hashtable ParseLanes(string lanes){
		Hashtable map = new Hashtable();
		foreach(string lane in lanes.Split(new char[]{','} , StringSplitOptions.RemoveEmptyEntries)){
			map[lane] = lane;
		}
		return map;
	}
}

using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;
/// <summary>
/// Reads the track styles from Resources/styles: one style a row, "id;name".
/// </summary>
[Serializable]
public class StyleParser {
	
	[NonSerialized]
	private static StyleParser instance;
	
	public Array styleList = new Array();
	
	public static StyleParser Instance(){
		if(instance == null)
			instance = new StyleParser();
		return instance;
	}
	
	public virtual void Parse(){
		styleList.Clear();
		foreach(string[] row in BarrierParser.ReadRows("styles")){
			styleList.Add(new Style(row[0] , row[1]));
		}
	}
}

using System;
using UnityEngine;
/// <summary>
/// The track's prefabs of each style, held under this object by style id: "id/edge", "id/surface",
/// "id/grid" and "id/barrier".
/// </summary>
[Serializable]
public class ResMgr : MonoBehaviour {
	
	public static ResMgr instance;
	
	public virtual void Awake(){
		instance = this;
	}
	
	public virtual GameObject GetTrackEdge(Style style){
		return GetPrefab(style , "edge");
	}
	
	public virtual GameObject GetTrackSurface(Style style){
		return GetPrefab(style , "surface");
	}
	
	public virtual GameObject GetTrackGrid(Style style){
		return GetPrefab(style , "grid");
	}
	
	public virtual GameObject GetBarrier(Style style){
		return GetPrefab(style , "barrier");
	}
	
	private GameObject GetPrefab(Style style , string name){
		return transform.Find(style.id + "/" + name).gameObject;
	}
}

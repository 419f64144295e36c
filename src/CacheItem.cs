using System;
using UnityEngine;
/// <summary>
/// One pooled track unit and whether it can be handed out.
/// </summary>
[Serializable]
public class CacheItem {
	public GameObject gameObject;
	public bool isIdle;
	public CacheItem(GameObject gameObject){
		this.gameObject = gameObject;
	}
}

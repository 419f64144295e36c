/*
 * Deactivates, together with all their children, either the objects to hide on the cover screen or
 * those to hide at game start, depending on which method is called; an empty array does nothing.
 */
using System;
using UnityEngine;


[Serializable]
public class InitInvisObj : MonoBehaviour {
	
		public GameObject[] mInitCoverInvisObj;
		
		public GameObject[] mInitGameStartInvisObj;
		

		public virtual void InitCoverInvis()
		{
		     for(int i=0;i<mInitCoverInvisObj.Length;i++)
	    	 mInitCoverInvisObj[i].SetActiveRecursively(false);
	    	
		}
		
		public virtual void InitGameStartInvis()
		{
		     for(int i=0;i<mInitGameStartInvisObj.Length;i++)
	    	 mInitGameStartInvisObj[i].SetActiveRecursively(false);
	    	
		}
}

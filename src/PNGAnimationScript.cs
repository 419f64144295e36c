/*
 * Animates a sprite sheet by moving the renderer material's texture offset to a new cell each
 * frame, with the public fields giving the grid, start cell, cell count and speed.
 */
using UnityEngine;
using System;

[Serializable]
public class PNGAnimationScript : MonoBehaviour {
	
	public int colCount = 2;
	public int rowCount = 2;
	
	public int initRowNumber = 2 ; 
	public int initColNumber = 2;
	
	public int totalCells = 4;
	public int fps = 15;

	Vector2 mOffset ;
	
	public virtual void Update () {

		SetSpriteAnimation(colCount, rowCount, initRowNumber, initColNumber , totalCells, fps);
	}
	
	public virtual void SetSpriteAnimation(int colCount ,int rowCount ,int initRowNumber ,  int initColNumber ,int totalCells ,int fps ) {
		int index = (int)(Time.time * fps);
		// Repeat when exhausting all cells
		index = index % totalCells;
		
		// Size of every cell
		float sizeX = 1.0f / colCount;
		float sizeY = 1.0f / rowCount;
		Vector2 size = new Vector2(sizeX, sizeY);
		


		// Example: with 2x2 cells, start cell (0,0) and index 3, u is 1, v is 1 and the offset is
		// (0.5, 0); y is flipped because texture coordinates start at the bottom-left.
		int u = index % colCount + initColNumber;
		int v = index / colCount + initRowNumber;
		mOffset = new Vector2((u )*sizeX, 1.0f - sizeY - (v) * sizeY);
		
		renderer.material.SetTextureOffset("_MainTex", mOffset);
		renderer.material.SetTextureScale("_MainTex", size);
	}
}

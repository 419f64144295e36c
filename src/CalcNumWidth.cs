/*
 * Measures how wide a non-negative number draws by summing per-digit widths and scaling the total
 * to a font size.
 */
using System;
using UnityEngine;

[Serializable]
public class CalcNumWidth : MonoBehaviour {
	
	public int  charNormalSize;
	
	public int[] charWidth;
	
	public virtual int GetNumWidth (int num,int size){
		
		if(num == 0) return (int)FixAfterSizeScale(charWidth[0], size);
		int returnInt = 0;

		while(num!=0){
			returnInt+=charWidth[num%10];
			num/=10;
		}
		return (int)FixAfterSizeScale(returnInt, size);
	}
	
	/// <summary>
	/// Example: digit widths summing to 40 at size 30 with charNormalSize 20 give 40*30/20 = 60.
	/// </summary>
	private float FixAfterSizeScale(int width,int size) {
		float scale = charNormalSize;
		return (width * size / scale);
		}
}

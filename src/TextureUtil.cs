/*
 * Resamples a texture's pixels to a new size by bilinear interpolation and returns a new RGB24
 * texture without mipmaps.
 */
using System;
using UnityEngine;
/// <summary>
/// Texture helpers.
/// </summary>
[Serializable]
public class TextureUtil {
	
	/// <summary>
	/// A new texture of the given size resampled from the pixels. Mode 1, the one the screenshot uses,
	/// is bilinear.
	/// </summary>
	public static Texture2D resizeTexture(Texture2D source , int width , int height , int mode){
		Color[] pixels = source.GetPixels();
		Color[] resized = new Color[width * height];
		// The steps map the first and last output pixels onto the first and last source pixels;
		// e.g. width 5 to width 3 gives stepX 2, so x samples 0, 2 and 4. Max keeps a size of 1
		// from dividing by zero.
		float stepX = (source.width - 1f) / Mathf.Max(width - 1 , 1);
		float stepY = (source.height - 1f) / Mathf.Max(height - 1 , 1);
		for(int y = 0; y < height; y++){
			float fy = y * stepY;
			int y0 = (int)fy;
			// Clamped so that the last row reads itself instead of reading past the edge.
			int y1 = Math.Min(y0 + 1 , source.height - 1);
			for(int x = 0; x < width; x++){
				float fx = x * stepX;
				int x0 = (int)fx;
				int x1 = Math.Min(x0 + 1 , source.width - 1);
				// Blends across x on both rows, then blends those two results across y by the
				// fractional parts.
				Color bottom = Lerp(pixels[y0 * source.width + x0] , pixels[y0 * source.width + x1] , fx - x0);
				Color top = Lerp(pixels[y1 * source.width + x0] , pixels[y1 * source.width + x1] , fx - x0);
				resized[y * width + x] = Lerp(bottom , top , fy - y0);
			}
		}
		Texture2D texture = new Texture2D(width , height , TextureFormat.RGB24 , false);
		texture.SetPixels(resized);
		texture.Apply();
		return texture;
	}
	
	/// <summary>
	/// Interpolates each channel, alpha included, with t not clamped.
	/// </summary>
	private static Color Lerp(Color a , Color b , float t){
		return new Color(a.r + (b.r - a.r) * t , a.g + (b.g - a.g) * t , a.b + (b.b - a.b) * t , a.a + (b.a - a.a) * t);
	}
}

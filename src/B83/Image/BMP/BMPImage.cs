/*
 * Holds a decoded BMP's headers, channel masks, palette and pixels, and copies the pixels into a
 * Unity texture.
 */
using UnityEngine;
using System.Collections.Generic;

namespace B83.Image.BMP
{
	public class BMPImage
	{
		public BMPFileHeader header;
		public BitmapInfoHeader info;
		public uint rMask = 0x00FF0000;
		public uint gMask = 0x0000FF00;
		public uint bMask = 0x000000FF;
		public uint aMask = 0x00000000;
		public List<Color32> palette;
		public Color32[] imageData;

		public Texture2D ToTexture2D()
		{
			// Texture size comes from the absolute dimensions, so imageData must hold absWidth ×
			// absHeight colors, e.g. 12 for 4×3.
			var texture = new Texture2D(info.absWidth, info.absHeight);
			texture.SetPixels32(imageData);
			texture.Apply();
			return texture;
		}
	}
}

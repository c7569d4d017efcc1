/*
 * Plain record of the BMP info header fields, plus properties that give the image size without its
 * sign.
 */
using UnityEngine;

namespace B83.Image.BMP
{
	// Bitmap V3 info header
	// https://en.wikipedia.org/wiki/BMP_file_format
	public struct BitmapInfoHeader
	{
		public uint  size;
		public int   width;
		public int   height;
		public ushort nColorPlanes;
		public ushort nBitsPerPixel;
		public BMPComressionMode compressionMethod;
		public uint  rawImageSize;
		public int   xPPM;
		public int   yPPM;
		public uint  nPaletteColors;
		public uint  nImportantColors;


		public int absWidth { get { return Mathf.Abs(width); } }
		/// <summary>
		/// A height of -100 gives 100 here; the sign is still kept in height.
		/// </summary>
		public int absHeight { get { return Mathf.Abs(height); } }
	}
}

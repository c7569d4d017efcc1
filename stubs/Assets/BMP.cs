// Stand-in for the B83 BMP loader's types that the project's B83 files name; declared only.
namespace B83.Image.BMP
{
    public enum BMPComressionMode : int { BI_RGB = 0 }

    public struct BMPFileHeader { }
}

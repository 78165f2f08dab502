// Stand-in for the Unity engine: Texture2D. Not Unity's code. No pixels are kept (nothing is
// rendered here); LoadImage takes the size from the PNG header, as the layout depends on it.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void SetPixel(int x, int y, Color color)
        {
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Reads a PNG: width and height are the big-endian words at bytes 16 and 20 (the IHDR chunk).
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') { return false; }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }
}

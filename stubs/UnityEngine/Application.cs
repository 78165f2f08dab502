// Stand-in for the Unity engine: Application. Not Unity's code. LoadLevel only records the level
// asked for (the player loads it at the end of the frame); CaptureScreenshot writes a blank (black)
// PNG of the screen's size, as nothing is rendered here.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Level asked for by LoadLevel and not loaded yet, else null.
        /// </summary>
        public static string requestedLevel;

        public static void LoadLevel(string name)
        {
            requestedLevel = name;
        }

        public static void CaptureScreenshot(string filename)
        {
            // PNG: signature, IHDR (8-bit RGB), IDAT (zlib rows, each a 0 filter byte and black pixels), IEND.
            MemoryStream rows = new MemoryStream();
            using (ZLibStream z = new ZLibStream(rows, CompressionLevel.Optimal, true))
            {
                z.Write(new byte[(Screen.width * 3 + 1) * Screen.height]);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)Screen.width);
            BigEndian(header, 4, (uint)Screen.height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", rows.ToArray());
            Chunk(png, "IEND", new byte[0]);
            File.WriteAllBytes(filename, png.ToArray());
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) { body[i] = (byte)type[i]; }
            data.CopyTo(body, 4);
            byte[] word = new byte[4];
            BigEndian(word, 0, (uint)data.Length);
            png.Write(word);
            png.Write(body);
            BigEndian(word, 0, Crc(body));
            png.Write(word);
        }

        static uint Crc(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) { c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
            }
            return ~c;
        }

        static void BigEndian(byte[] into, int at, uint value)
        {
            into[at] = (byte)(value >> 24);
            into[at + 1] = (byte)(value >> 16);
            into[at + 2] = (byte)(value >> 8);
            into[at + 3] = (byte)value;
        }
    }
}

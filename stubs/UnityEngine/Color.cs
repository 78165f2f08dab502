// Stand-in for the Unity engine: Color. Not Unity's code; only what this project calls.
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }

        /// <summary>
        /// "r,g,b,a" with two decimals, as the player's show prints it.
        /// </summary>
        public override string ToString()
        {
            return string.Join(",", new float[] { r, g, b, a }.Select(v => v.ToString("0.00", CultureInfo.InvariantCulture)));
        }
    }
}

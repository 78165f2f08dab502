// Stand-in for the Unity engine: Rect. Not Unity's code; only what this project calls.
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        /// <summary>
        /// "x,y wxh", as the player's show prints it.
        /// </summary>
        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return x.ToString("0.##", c) + "," + y.ToString("0.##", c) + " " + width.ToString("0.##", c) + "x" + height.ToString("0.##", c);
        }
    }
}

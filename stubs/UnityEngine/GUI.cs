// Stand-in for the Unity engine: GUI (immediate-mode drawing). Not Unity's code. Nothing is rendered:
// each call is kept as a line in drawn, which the player clears every frame and prints for show.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>
        /// Order of the scripts' OnGUI: lower depth draws later, on top.
        /// </summary>
        public static int depth;
        /// <summary>
        /// Tooltip of the control under the mouse, "" when none.
        /// </summary>
        public static string tooltip = string.Empty;
        /// <summary>
        /// Tint of what is drawn next.
        /// </summary>
        public static Color color = Color.white;
        /// <summary>
        /// What this frame drew, a line an item.
        /// </summary>
        public static List<string> drawn = new List<string>();

        public static void DrawTexture(Rect position, Texture image)
        {
            string tint = color.Equals(Color.white) ? string.Empty : " color " + color;
            drawn.Add("texture " + Name(image) + " " + position + tint);
        }

        /// <summary>
        /// A label drawn again in the same text and colour (the outline copies) is kept once.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            string line = "label \"" + text + "\" color " + style.normal.textColor;
            if (drawn.Count == 0 || drawn[drawn.Count - 1] != line) { drawn.Add(line); }
        }

        /// <summary>
        /// True on the frame the left button is released over the button, as Unity's click.
        /// </summary>
        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            bool over = position.Contains(Input.pointer);
            if (over) { tooltip = content.tooltip; }
            if (content.image != null) { drawn.Add("button " + Name(content.image) + " " + position); }
            else { drawn.Add("button \"" + content.text + "\" " + position + " color " + style.normal.textColor); }
            return over && Input.GetMouseButtonUp(0);
        }

        static string Name(Texture image)
        {
            return image.name == string.Empty ? "-" : image.name;
        }
    }
}

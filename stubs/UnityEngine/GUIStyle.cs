// Stand-in for the Unity engine: GUIStyle. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
        public bool richText;
        public Font font;
        public bool wordWrap;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }
}

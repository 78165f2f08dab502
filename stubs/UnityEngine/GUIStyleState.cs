// Stand-in for the Unity engine: GUIStyleState. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }
}

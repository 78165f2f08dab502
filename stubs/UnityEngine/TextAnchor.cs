// Stand-in for the Unity engine: TextAnchor. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        MiddleCenter
    }
}

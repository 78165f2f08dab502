// Stand-in for the Unity engine: KeyCode. Not Unity's code; the keys this project reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Return,
        KeypadEnter,
        Escape,
        UpArrow,
        DownArrow,
        LeftControl,
        RightControl,
        A,
        C,
        K,
        L,
        S,
        F1,
        F2
    }
}

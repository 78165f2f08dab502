// Stand-in for the Unity engine: Font. Not Unity's code; nothing is rendered here.
namespace UnityEngine
{
    public class Font : Object
    {
    }
}

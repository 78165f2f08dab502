// Stand-in for the Unity engine: Texture. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
}

// Stand-in for the Unity engine: Resolution. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
    }
}

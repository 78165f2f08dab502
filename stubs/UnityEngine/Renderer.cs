// Stand-in for the Unity engine: Renderer. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }
}

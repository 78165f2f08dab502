// Stand-in for the Unity engine: Transform. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
    }
}

// Stand-in for the Unity engine: Behaviour. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class Behaviour : Component
    {
    }
}

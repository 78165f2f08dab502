// Stand-in for the Unity engine: Time. Not Unity's code; the player advances it every frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float realtimeSinceStartup;
    }
}

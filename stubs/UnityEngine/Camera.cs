// Stand-in for the Unity engine: Camera. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize;

        /// <summary>
        /// The scene's camera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }
    }
}

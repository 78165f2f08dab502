// Stand-in for the Unity engine: Component. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class Component : Object
    {
        /// <summary>
        /// The object that holds this component; GameObject.AddComponent sets it.
        /// </summary>
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }
}

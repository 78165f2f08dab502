// Stand-in for the Unity engine: UnityEngine.Object. Not Unity's code; only what this project calls.
// As in Unity, a destroyed object compares equal to null.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name = string.Empty;
        bool destroyed;

        /// <summary>
        /// Takes a game object out of the scene; it and its components then compare equal to null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                GameObject.live.Remove(go);
                foreach (Component c in go.components) { c.destroyed = true; }
            }
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Every live game object or component of type T, in the order they were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.live)
            {
                if (go is T) { found.Add(go as T); }
                foreach (Component c in go.components)
                {
                    if (c is T) { found.Add(c as T); }
                }
            }
            return found.ToArray();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool anull = ReferenceEquals(a, null) || a.destroyed;
            bool bnull = ReferenceEquals(b, null) || b.destroyed;
            if (anull || bnull) { return anull && bnull; }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

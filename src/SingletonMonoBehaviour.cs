using UnityEngine;

/// <summary>
/// Base of a component that a scene holds once. Instance finds it the first time it is asked for;
/// once that scene is gone the old one compares equal to null, and the new scene's is found.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null) { instance = FindObjectOfType<T>(); }
            return instance;
        }
    }
}

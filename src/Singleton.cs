using UnityEngine;

/// <summary>
/// One shared instance: the one in the scene, or a new one on a GameObject of its own.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                T[] found = FindObjectsOfType<T>();
                _instance = found.Length > 0 ? found[0] : new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }
}

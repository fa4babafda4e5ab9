using UnityEngine;

/// <summary>
/// Gives the live instance of T in the scene: the cached one, or the one found again once that is
/// gone.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}

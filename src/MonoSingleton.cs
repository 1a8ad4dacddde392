using UnityEngine;

/// <summary>
/// A scene manager kept as one live instance that survives scene loads.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    public static bool AppIsClosing { get; private set; }

    public static T Instance
    {
        get
        {
            // Asked before its own Awake (or after it was destroyed), it is looked up in the loaded scenes.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    protected bool InstanceCheck()
    {
        if (Instance != this)
        {
            Destroy(gameObject);
            return false;
        }
        DontDestroyOnLoad(gameObject);
        return true;
    }

    private void OnApplicationQuit()
    {
        AppIsClosing = true;
    }
}

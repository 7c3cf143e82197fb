using UnityEngine;

public class _Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public bool Enable_Destroy;

    public static T _Instance;

    /// <summary>
    /// Keeps the first live instance in _Instance and destroys a later one; with Enable_Destroy set
    /// it is not carried across scene loads.
    /// </summary>
    protected virtual void Awake()
    {
        if (_Instance != null) { Destroy(gameObject); return; }

        _Instance = this as T;

        if (Enable_Destroy) return;

        DontDestroyOnLoad(gameObject);
    }
}

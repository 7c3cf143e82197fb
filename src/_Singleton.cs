using UnityEngine;

public class _Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public bool Enable_Destroy;

    public static T _Instance;

    /// <summary>
    /// Keeps the latest instance in _Instance; with Enable_Destroy set it is not carried across
    /// scene loads.
    /// </summary>
    protected virtual void Awake()
    {
        if (_Instance != null) Destroy(gameObject);

        _Instance = this as T;

        if (Enable_Destroy) return;

        DontDestroyOnLoad(gameObject);
    }
}

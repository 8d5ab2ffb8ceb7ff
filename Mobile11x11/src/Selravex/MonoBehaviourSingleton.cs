// The maker's component singleton: Instance finds the component in the scene or creates an object
// for it (kept across scene loads when the subclass says so); Delete drops the static so the next
// access finds or builds anew.
using UnityEngine;

public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    private readonly bool _dontDestroyOnLoad;

    protected MonoBehaviourSingleton() : this(true)
    {
    }

    /// <summary>
    /// dontDestroyOnLoad: whether an object Instance creates outlives scene loads.
    /// </summary>
    protected MonoBehaviourSingleton(bool dontDestroyOnLoad)
    {
        _dontDestroyOnLoad = dontDestroyOnLoad;
    }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    _instance = go.AddComponent<T>();
                    if ((_instance as MonoBehaviourSingleton<T>)._dontDestroyOnLoad)
                    {
                        DontDestroyOnLoad(go);
                    }
                }
            }
            return _instance;
        }
    }

    public static void Delete()
    {
        _instance = null;
    }
}

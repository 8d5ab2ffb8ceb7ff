// The maker's base of the asset-server provider: a component created on demand that holds the
// server's URL.
using UnityEngine;

public class ServerProviderBase : MonoBehaviour
{
    public string serverURL;

    public static T Init<T>() where T : ServerProviderBase
    {
        var go = new GameObject(typeof(T).Name);
        DontDestroyOnLoad(go);
        T provider = go.AddComponent<T>();
        provider.Init();
        return provider;
    }

    protected virtual void Init()
    {
    }
}

// The maker's base of the web payment API: a component created on demand whose order results are
// handed to OnSuccessOrder / OnFailOrder.
using UnityEngine;

public class WebApi : MonoBehaviour
{
    public static T Init<T>() where T : WebApi
    {
        var go = new GameObject(typeof(T).Name);
        DontDestroyOnLoad(go);
        T api = go.AddComponent<T>();
        api.Init();
        return api;
    }

    protected virtual void Init()
    {
    }

    protected virtual void OnSuccessOrder(string orderId)
    {
    }

    protected virtual void OnFailOrder(int errorCode)
    {
    }
}

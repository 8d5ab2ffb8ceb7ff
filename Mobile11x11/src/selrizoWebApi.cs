/*
 * Payment callback endpoint: a lazily created singleton whose order callbacks log the result and
 * raise SFS_COMPLETE_PAYMENT, with false on failure and true on success.
 */
using Mobile11x11;
using UnityEngine;

public class selrizoWebApi : WebApi
{
    private static selrizoWebApi _instance;

    public static selrizoWebApi Instance
    {
        get
        {
            // Creates the instance through WebApi.Init on first access, or whenever the stored one
            // tests false.
            if (!_instance)
            {
                _instance = WebApi.Init<selrizoWebApi>();
            }

            return _instance;
        }
    }

    protected override void Init()
    {
    }

    protected override void OnFailOrder(int errorCode)
    {
        Debug.Log("onOrderFail callback. Error code = " + errorCode);
        EventManager.Instance.callEvent(InGameEvent.SFS_COMPLETE_PAYMENT, false);
    }

    protected override void OnSuccessOrder(string orderId)
    {
        Debug.Log("onOrderSuccess callback. orderId = " + orderId);
        EventManager.Instance.callEvent(InGameEvent.SFS_COMPLETE_PAYMENT, true);
    }
}

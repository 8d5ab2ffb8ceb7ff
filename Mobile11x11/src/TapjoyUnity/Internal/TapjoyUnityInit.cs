using UnityEngine;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        void Awake()
        {
            // Early install of Tapjoy Android API bindings
            ApiBindingAndroid.Install();
        }
    }
}

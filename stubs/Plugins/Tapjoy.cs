// Stand-in for the Tapjoy ads plugin (TapjoyUnity). It connects, and no placement ever has content:
// each request succeeds with no offer available. Answers come on a later frame, as the plugin's do.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;

        public static bool IsConnected { get; private set; }

        public static void Connect()
        {
            PluginCallbacks.Post("TapjoyUnity", () =>
            {
                IsConnected = true;
                OnConnectSuccess?.Invoke();
            });
        }

        public static void SetUserID(string userId) { }
    }

    public class TJPlacement
    {
        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;

        private readonly string _name;

        private TJPlacement(string name)
        {
            _name = name;
        }

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement(placementName);
        }

        public string GetName() { return _name; }
        public bool IsContentReady() { return false; }
        public bool IsContentAvailable() { return false; }

        public void RequestContent()
        {
            PluginCallbacks.Post("TapjoyUnity", () => OnRequestSuccess?.Invoke(this));
        }

        /// <summary>There is never content to show.</summary>
        public void ShowContent() { }
    }

    /// <summary>Base of the app's callbacks that the plugin asks for ids.</summary>
    public abstract class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId() { return string.Empty; }
    }
}

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static void Install() { }
    }
}

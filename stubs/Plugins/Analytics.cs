// Stand-ins for the analytics plugins: the Facebook SDK (Facebook.Unity) and AppsFlyer. Events are
// accepted and go nowhere; no install attribution (conversion data) ever arrives.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp() { }
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }
        public static void LogPurchase(float logPurchase, string currency) { }
    }

    public static class AppEventParameterName
    {
        public const string ContentType = "fb_content_type";
    }
}

public static class AppsFlyer
{
    public static void init(string devKey) { }
    public static void setAppID(string appId) { }
    public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod) { }
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) { }
}

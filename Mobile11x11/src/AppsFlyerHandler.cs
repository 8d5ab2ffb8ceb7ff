/*
 * Initializes the AppsFlyer SDK in Start and keeps this object alive across scene loads.
 * GetConversionData asks the SDK for conversion data. A successful result is forwarded to the
 * SFSllxll instance, and an error is only logged.
 */
using UnityEngine;

public class AppsFlyerHandler : MonoBehaviour {
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID(Application.bundleIdentifier);
    }

    public static void GetConversionData () {
        // The callbacks are named by string here, so these names must match the two public methods
        // below exactly.
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
    }
    public void didReceiveConversionData(string conversionData) {
        Debug.Log("AppsFlyerTrackerCallbacks:: got conversion data = " + conversionData);
        SFSllxll.Instance.SendAppsFlyerData(conversionData);
    }
    public void didReceiveConversionDataWithError(string error) {
        Debug.Log("AppsFlyerTrackerCallbacks:: got conversion data error = " + error);
    }
}

// Stand-in for Prime31's Google Play in-app billing plugin (GoogleIAB, GoogleIABManager and their
// types) and its JSON decoder. It answers as a device with no Google account: billing is not
// supported and every purchase fails, unpaid. Only a test's own call may set testPurchase, the one
// purchase the store then answers as paid. Answers come on a later frame, as the plugin's do.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Prime31
{
    public static class GoogleIAB
    {
        /// <summary>Set only by a test: billing is then supported and a purchase answers with it.</summary>
        public static GooglePurchase testPurchase;

        private static void Post(Action callback)
        {
            PluginCallbacks.Post("prime[31]", callback);
        }

        public static void init(string publicKey)
        {
            if (testPurchase == null)
                Post(() => GoogleIABManager.billingNotSupportedEvent?.Invoke("Billing service unavailable: no Google account on the device"));
            else
                Post(() => GoogleIABManager.billingSupportedEvent?.Invoke());
        }

        public static void queryInventory(string[] skus)
        {
            Post(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            GooglePurchase paid = testPurchase;
            if (paid == null)
                Post(() => GoogleIABManager.purchaseFailedEvent?.Invoke("Billing service unavailable: no Google account on the device", 3));
            else
                Post(() => GoogleIABManager.purchaseSucceededEvent?.Invoke(paid));
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase paid = testPurchase;
            if (paid != null && paid.productId == sku)
                Post(() => GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(paid));
            else
                Post(() => GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku));
        }
    }

    public static class GoogleIABManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static Action<GooglePurchase> purchaseSucceededEvent;
        public static Action<string, int> purchaseFailedEvent;
        public static Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public class GooglePurchase
    {
        public enum GooglePurchaseState { Purchased, Canceled, Refunded }

        public string productId;
        public string orderId;
        public string purchaseToken;
        public string originalJson;
        public string signature;
        public GooglePurchaseState purchaseState;

        public override string ToString()
        {
            return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, purchaseState: {2}", productId, orderId, purchaseState);
        }
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public long priceAmountMicros;
        public string priceCurrencyCode;
    }

    public static class Json
    {
        /// <summary>
        /// Decodes JSON into plain values: objects as Dictionary&lt;string, object&gt;, arrays as
        /// List&lt;object&gt;, numbers as long or double, strings, booleans and null.
        /// </summary>
        public static T decode<T>(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return (T)Plain(doc.RootElement);
        }

        private static object Plain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> obj = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        obj[p.Name] = Plain(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        list.Add(Plain(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}

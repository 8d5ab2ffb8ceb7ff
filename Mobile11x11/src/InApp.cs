/*
 * Runs Google Play in-app billing and checks each purchase with a server in two steps before the
 * game server is asked to credit it. Start subscribes to the billing plugin's events, and
 * InitBiling starts billing. When billing is supported, inventory is queried to fill local prices
 * and to re-verify an owned purchase. Each purchase becomes a verification request queued in
 * RequestHolder, which Request posts. A success leads to a confirmReceipt call, then to consuming
 * the product and calling SFSllxll.CompletePayment. Update retries pending requests every few
 * seconds and shows a reconnect dialog if the game server does not answer in time.
 */
using Prime31;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Mobile11x11;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class InApp : MonoBehaviour
{
    const string GOOGLE_API_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    const string VERIFACATION_PROJECT_NAME = "fm";
    /// <summary>
    /// A queued request is dropped after this many failed answers; see RequestHolder.Failed.
    /// </summary>
    const int MAX_RETRY_COUNT = 3;
    /// <summary>
    /// Minimum seconds between retries of pending requests in Update, measured from
    /// _lastRequestTime.
    /// </summary>
    const int SECONDS_BETWEEN_TRYS = 5;
    /// <summary>
    /// Seconds to wait for SFS_COMPLETE_PAYMENT after CompletePayment before the reconnect dialog
    /// is shown.
    /// </summary>
    const int SECONDS_BETWEEN_TRYS_TO_SFS = 10;
    const string VERIFACATION_URL = "https://payments.example";

    /// <summary>
    /// Time CompletePayment was sent, compared in Update against SECONDS_BETWEEN_TRYS_TO_SFS.
    /// </summary>
    static float _lastSFSRequestTime;
    
    public static bool NeedInitGC = true;
    /// <summary>
    /// Per-install identifier set by InitGuid and kept in PlayerPrefs; on iPhone it is also
    /// mirrored to the keychain.
    /// </summary>
    public static string GUID { get; private set; }
    public static bool PaymentInProcess { get; private set; }
    /// <summary>
    /// False only while a CompletePayment call awaits the game server's answer.
    /// OnSFSPaymentComplete or the Update timeout sets it back to true.
    /// </summary>
    public static bool SFSVerificationTimeUp { get; private set; }

    /// <summary>
    /// Selects the stage. False means the pending request is a verifyReceipt call; true means the
    /// receipt passed verification and the pending request is a confirmReceipt call. Update and the
    /// log text in Request both branch on it.
    /// </summary>
    private static bool receiptVerified = false;

    private static InApp _instance;
    /// <summary>
    /// Lazily creates a persistent GameObject holding the component, so static calls that go
    /// through Instance work before any scene places one.
    /// </summary>
    public static InApp Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = new GameObject("_inApp").AddComponent<InApp>();
                GameObject.DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Unhooks the current instance's billing handlers, empties the in-memory request queue and
    /// forgets the instance. OnDestroy calls it, so the next Instance access builds a fresh object.
    /// </summary>
    public static void Delete()
    {
        if (_instance)
        {
            GoogleIABManager.billingSupportedEvent -= _instance.OnGoogleBillingSupported;
            GoogleIABManager.billingNotSupportedEvent -= _instance.OnGoogleBillingNotSupported;
            GoogleIABManager.queryInventorySucceededEvent -= _instance.OnGoogleQueryInventorySucceeded;
            GoogleIABManager.queryInventoryFailedEvent -= _instance.OnGoogleQueryInventoryFailed;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= _instance.OnGooglePurchaseCompleteAwaitingVerification;
            GoogleIABManager.purchaseSucceededEvent -= _instance.OnGooglePurchaseSucceeded;
            GoogleIABManager.purchaseFailedEvent -= _instance.OnGooglePurchaseFailed;
            GoogleIABManager.consumePurchaseSucceededEvent -= _instance.OnGoogleConsumePurchaseSucceeded;
            GoogleIABManager.consumePurchaseFailedEvent -= _instance.OnGoogleConsumePurchaseFailed;

            RequestHolder.Clear();
        }

        _instance = null;
    }


    void Start()
    {
        // A second component destroys itself, so only one set of billing handlers stays
        // subscribed.
        if (_instance && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        
        // At start no server completion is awaited and no purchase flow is open.
        SFSVerificationTimeUp = true;
        PaymentInProcess = false;

        GoogleIABManager.billingSupportedEvent += OnGoogleBillingSupported;
        GoogleIABManager.billingNotSupportedEvent += OnGoogleBillingNotSupported;
        GoogleIABManager.queryInventorySucceededEvent += OnGoogleQueryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent += OnGoogleQueryInventoryFailed;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += OnGooglePurchaseCompleteAwaitingVerification;
        GoogleIABManager.purchaseSucceededEvent += OnGooglePurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += OnGooglePurchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent += OnGoogleConsumePurchaseSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent += OnGoogleConsumePurchaseFailed;
    }

    /// <summary>
    /// Billing is available, so the configured SKUs are queried; the answer arrives in
    /// OnGoogleQueryInventorySucceeded.
    /// </summary>
    void OnGoogleBillingSupported()
    {
        Debug.LogWarning("billingSupportedEvent");
        _billingSupported = true;
        GoogleIAB.queryInventory(Singleton<Globals>.Instance.Parms.Products.Skus);
    }

    void OnGoogleBillingNotSupported(string error)
    {
        Debug.LogWarning("billingNotSupportedEvent");
        _billingSupported = false;
    }

    /// <summary>
    /// Copies local prices into the matching verification packs, then resumes verification for the
    /// first purchased item whose pack info resolves.
    /// </summary>
    void OnGoogleQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> infos)
    {
        Debug.LogWarning("queryInventorySucceededEvent");
        foreach (GoogleSkuInfo info in infos)
        {
            Debug.Log(info + ", priceAmountMicros: " + info.priceAmountMicros);
            VerificationPack verificationPack = Singleton<Globals>.Instance.Parms.Products.GetVerificationPack(info.productId);
            if (verificationPack != null)
            {
                // Prices come in micros: 4990000 becomes 4.99.
                verificationPack.LocalPrice = (float)info.priceAmountMicros / 1000000;
                verificationPack.CurrencyCode = info.priceCurrencyCode;
            }
            else
            {
                Debug.LogError("Verification pack with productId = " + info.productId + " not found");
            }
        }

        foreach (GooglePurchase googlePurchase in purchases)
        {
            Debug.LogWarning("Inventory purchase: " + googlePurchase);
            if (googlePurchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                VerificationPack verificationPack = Singleton<Globals>.Instance.Parms.Products.GetVerificationPack(googlePurchase.productId);
                if (verificationPack != null)
                {
                    Singleton<Globals>.Instance.PaymentManager.currentPackInfo = verificationPack.PackInfo;
                    if (Singleton<Globals>.Instance.PaymentManager.currentPackInfo != null)
                    {
                        GoogleVerificationRequest(googlePurchase, OnVerificationComplete);
                        // Stops after the first purchase sent, so the shared currentPackInfo
                        // refers to that purchase only.
                        break;
                    }
                    else
                    {
                        Debug.LogError("Pack info with ID = " + verificationPack.ID + " not found");
                    }
                }
                else
                {
                    Debug.LogError("Verification pack with productId = " + googlePurchase.productId + " not found");
                }
            }
        }
    }

    void OnGoogleQueryInventoryFailed(string error)
    {
        Debug.LogWarning("queryInventoryFailedEvent " + error);
    }

    void OnGooglePurchaseCompleteAwaitingVerification(string purchaseData, string signature)
    {
        Debug.LogWarning("purchaseCompleteAwaitingVerificationEvent");
    }

    void OnGooglePurchaseSucceeded(GooglePurchase purchase)
    {
        Debug.LogWarning(purchase);

        // A completed purchase goes straight to server verification. The product is consumed
        // later, after confirmation or a final failure.
        GoogleVerificationRequest(purchase, OnVerificationComplete);
        PaymentInProcess = false;
    }

    void OnGooglePurchaseFailed(string error, int response)
    {
        // Closes the loading overlay, since no verification follows a failed purchase.
        Preloader.Instance.Hide();
        Debug.LogWarning("purchase fails with code: " + response + " details: " + error);
        PaymentInProcess = false;
    }

    void OnGoogleConsumePurchaseSucceeded(GooglePurchase purchase)
    {
        Debug.LogWarning("consumePurchaseSucceededEvent " + purchase);
    }

    void OnGoogleConsumePurchaseFailed(string error)
    {
        Debug.LogWarning("consumePurchaseFailedEvent " + error);
    }
    #region BILLING

    bool _billingInited;
    [SerializeField]
    bool _billingSupported;

    public static bool BillingSupported
    {
        // Reads the instance field directly, so an instance must already exist.
        get { return _instance._billingSupported; }
    }

    void OnDestroy()
    {
        Delete();
    }

    void Update()
    {
        // Retries only after billing init, while requests are pending, and once
        // SECONDS_BETWEEN_TRYS have passed. Each response also resets the timer, so retries are
        // spaced from the last answer.
        if (_billingInited && RequestHolder.HasRequests && _lastRequestTime + SECONDS_BETWEEN_TRYS < Time.time)
        {
            _lastRequestTime = Time.time;
            Debug.Log("receiptVerified = " + receiptVerified);
            // After a successful verification the head of the queue is a confirmReceipt payload;
            // otherwise it is a verifyReceipt payload.
            if (receiptVerified)
            {
                ConfirmReceiptRequest(RequestHolder.GetRequest(), delegate (VerificationResponse response)
                {
                    Debug.LogWarning("ConfirmReceiptRequest:" + response.done + ":" + response.ProductID);
                    OnConfirmReceiptComplete(response);
                    Debug.Log("After  onFinish(response);");
                });
            }
            else
            {
                VerificationRequest(RequestHolder.GetRequest(), delegate (VerificationResponse response)
                {
                    Debug.LogWarning("VerificationRequest:" + response.done + ":" + response.ProductID);
                    OnVerificationComplete(response);
                });
            }
        }

        // Suppose CompletePayment was sent at 100 s and still has no answer at 110.1 s. The
        // reconnect dialog is shown once, and the flag stops further checks.
        if (!SFSVerificationTimeUp && _lastSFSRequestTime + SECONDS_BETWEEN_TRYS_TO_SFS < Time.time)
        {
            SFSVerificationTimeUp = true;
            Debug.LogWarning("SFSVerificationTimeUp = true");
            ReconnectDialog.Show(ReconnectDialog.ReconnectReason.ERROR);
        }
    }

    public void Init()
    {
        InitGuid();
        // Play Games is activated only when it is enabled in settings and the profile choice is
        // not PRIMERY.
        if (Singleton<Settings>.Instance.EnableGPG && Singleton<Globals>.Instance.State.ProfileRoster.GetCurrentChoose() != SFSRoster.eProfileChooseState.PRIMERY)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
        }
    }

    public void Auth()
    {
        if (Singleton<Globals>.Instance.State.ProfileRoster.GetCurrentChoose() != SFSRoster.eProfileChooseState.PRIMERY)
        {
            // EnableGPG follows the platform's actual authenticated state, not the callback's
            // flag, and listeners of PROFILE_PLATFORM_AUTHENTICATED get the same value.
            Social.localUser.Authenticate(delegate (bool done)
            {
                bool enableGPG = GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
                Singleton<Settings>.Instance.EnableGPG = enableGPG;
                EventManager.Instance.callEvent(InGameEvent.PROFILE_PLATFORM_AUTHENTICATED, enableGPG);
            });
        }
        else
        {
            Singleton<Settings>.Instance.EnableGPG = false;
            EventManager.Instance.callEvent(InGameEvent.PROFILE_PLATFORM_AUTHENTICATED, false);
        }
    }

    /// <summary>
    /// Must run before Update will retry queued requests; support is reported later through the
    /// billing events.
    /// </summary>
    public void InitBiling()
    {
        GoogleIAB.init(GOOGLE_API_KEY);
        _billingInited = true;
    }

    public void Purchase(VerificationPack product)
    {
        // Stays true until the purchase succeeded or failed event clears it.
        PaymentInProcess = true;
        GoogleIAB.purchaseProduct(product.ProductID, "consume");
    }

    public void RestorePurchases()
    {
    }
    #endregion

    #region INTERNAL

    static void InitGuid()
    {
        // The GUID is created only once per install. On iPhone an existing keychain value is
        // reused; otherwise a new Guid is made and, on iPhone, written to the keychain.
        if (!PlayerPrefs.HasKey("iApGUID"))
        {
            string guid = (Application.platform == RuntimePlatform.IPhonePlayer) ? ReadGuidFromKeyChain() : string.Empty;
            if (string.IsNullOrEmpty(guid))
            {
                guid = System.Guid.NewGuid().ToString();

                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    WriteGuidToChain(guid);
                }
            }
            PlayerPrefs.SetString("iApGUID", guid);
        }

        GUID = PlayerPrefs.GetString("iApGUID");
    }

    static void WriteGuidToChain(string guidFromChain)
    {
        KeyChainBinding.SetKeyChainData(Application.bundleIdentifier, guidFromChain);
    }

    /// <summary>
    /// Returns only the value; the key read with it is not checked here.
    /// </summary>
    static string ReadGuidFromKeyChain()
    {
        string key_chain_key;
        string key_chain_value;

        KeyChainBinding.GetKeyChainData(out key_chain_key, out key_chain_value);

        return key_chain_value;
    }

    /// <summary>
    /// Builds the JSON payload by replacing placeholders. Double quotes in the purchase's original
    /// JSON are escaped so it nests as a string value.
    /// </summary>
    static void GoogleVerificationRequest(GooglePurchase purchase, Action<VerificationResponse> onFinish)
    {
        if (Instance)
        {
            _lastRequestTime = Time.time;
        }
        string request_template = "{\"device_id\":\"%DEVICEID\",\"pack_id\":\"%PACK\",\"receipt\":\"%RECEIPT\",\"signature\":\"%SIG\"}";

        string request = request_template.
            Replace("%DEVICEID", SFSConnection.Instance.UserData.Auth.DeviceID).
            Replace("%PACK", purchase.productId).
            Replace("%RECEIPT", purchase.originalJson.Replace("\"", "\\\"")).
            Replace("%SIG", purchase.signature);

        // The order ID names the receipt, with the purchase token used when the order ID is empty.
        // An identical payload already queued for the product is not added twice.
        RequestHolder.NewRequest(request, purchase.productId, string.IsNullOrEmpty(purchase.orderId) ? purchase.purchaseToken : purchase.orderId);

        // Sends the head of the queue, which may be an older pending request rather than the one
        // just queued.
        VerificationRequest(RequestHolder.GetRequest(), onFinish);
    }

    /// <summary>
    /// Queues a confirmReceipt payload that carries only the receipt ID, then sends the head of the
    /// queue through the string overload.
    /// </summary>
    static void ConfirmReceiptRequest(string productId, string receiptId, Action<VerificationResponse> onFinish)
    {
        if (Instance)
        {
            _lastRequestTime = Time.time;
        }

        string request_template = "{\"receiptId\":\"%RECEIPTID\"}";

        string request = request_template.
            Replace("%RECEIPTID", receiptId);
        
        RequestHolder.NewRequest(request, productId, receiptId);

        ConfirmReceiptRequest(RequestHolder.GetRequest(), onFinish);
    }

    /// <summary>
    /// Posts a verifyReceipt form with project, platform and payload fields; the Request coroutine
    /// passes the parsed answer to onFinish.
    /// </summary>
    static void VerificationRequest(string request, Action<VerificationResponse> onFinish)
    {
        if (Instance)
        {
            _lastRequestTime = Time.time;
        }

        WWWForm form = new WWWForm();
        form.AddField("project", VERIFACATION_PROJECT_NAME);

        string platform = string.Empty;
        platform = "Android";
        form.AddField("platform", platform);

        form.AddField("cmd", "verifyReceipt");
        form.AddField("data", request);

        Debug.LogWarning("project = fm");
        Debug.LogWarning("platform = " + platform);
        Debug.LogWarning("cmd = verifyReceipt");
        Debug.LogWarning("data = " + request);
        Instance.StartCoroutine(_instance.Request(form, onFinish));
    }


    /// <summary>
    /// Works like VerificationRequest but with the confirmReceipt command and no project field.
    /// </summary>
    static void ConfirmReceiptRequest(string request, Action<VerificationResponse> onFinish)
    {
        WWWForm form = new WWWForm();

        string platform = string.Empty;
        platform = "Android";
        form.AddField("platform", platform);

        form.AddField("cmd", "confirmReceipt");
        form.AddField("data", request);

        Debug.LogWarning("platform = " + platform);
        Debug.LogWarning("cmd = confirmReceipt");
        Debug.LogWarning("data = " + request);
        Instance.StartCoroutine(_instance.Request(form, onFinish));
    }

    /// <summary>
    /// Sends the form, resets the retry timer and settles the head of the queue. Success removes it
    /// and stamps its product and receipt IDs on the response; a failure counts a try against it.
    /// </summary>
    IEnumerator Request(WWWForm form, Action<VerificationResponse> onFinish)
    {
        WWW www = new WWW(VERIFACATION_URL, form);
        yield return www;

        _lastRequestTime = Time.time;
        if (string.IsNullOrEmpty(www.error))
        {
            VerificationResponse response = new VerificationResponse(www.text);

            Debug.LogWarning((receiptVerified ? "Confirm receipt response = " : "Verification response = ") + www.text);
            if (!response.done)
            {
                // A receipt the server reports as ALREADY_CONFIRMED is dropped at once and its
                // product consumed; onFinish is not called then.
                if (!string.IsNullOrEmpty(response.error) && response.error.IndexOf("ALREADY_CONFIRMED") != -1)
                {
                    Debug.LogWarning("Verification FAILED: receipt ALREADY_CONFIRMED");
                    GoogleIAB.consumeProduct(RequestHolder.Failed(true));
                    yield break;
                }
                else
                {
                    Debug.LogWarning(receiptVerified ? "Confirm receipt FAILED" : "Verification FAILED");
                    // A request leaves the queue once its tries reach MAX_RETRY_COUNT, e.g. on the
                    // third failure. With the queue then empty, the completion handlers end the
                    // flow.
                    response.SetProductId(RequestHolder.Failed());
                }
            }
            else
            {
                Debug.LogWarning(receiptVerified ? "Confirm receipt DONE" : "Verification DONE");
                // Read before Done removes the head entry.
                string receiptId = RequestHolder.GetReceiptID();
                response.SetProductId(RequestHolder.Done());
                response.ReceiptID = receiptId;
            }

            Debug.Log("Pre  onFinish(response);");
            onFinish.Invoke(response);
        }
        else
        {
            Debug.LogWarning((receiptVerified ? "Confirm receipt ERROR = " : "Verification ERROR = ") + www.error);
            // A network error leaves the queue as it is, so Update retries the same request later.
            // The response carries the error text, status 1 and no product ID.
            onFinish.Invoke(new VerificationResponse(www.error, true));
        }
    }

	static float _lastRequestTime;
    /// <summary>
    /// Parsed server reply. Status 0 means done; any other status, or a reply that cannot be
    /// parsed, is a failure.
    /// </summary>
    public class VerificationResponse
    {
        public VerificationResponse(string serverResponce, bool wwwError = false)
        {
            status = 1;
            error = wwwError ? serverResponce : String.Empty;
            if (string.IsNullOrEmpty(serverResponce) || wwwError)
            {
                data = DataContent.Empty;
                return;
            }
            try
            {
                Dictionary<string, object> dic = Prime31.Json.decode<Dictionary<string, object>>(serverResponce);
                if (dic.ContainsKey("status"))
                {
                    // Status may arrive as a number or a string, so it is turned into text and
                    // parsed as an int.
                    status = int.Parse(string.Empty + dic["status"]);
                }
                if (dic.ContainsKey("error"))
                {
                    error = string.Empty + dic["error"];
                }
                if (dic.ContainsKey("data"))
                {
                    data = new DataContent((Dictionary<string, object>)dic["data"]);
                }
                else
                {
                    data = DataContent.Empty;
                }
            }
            catch (Exception)
            {
                // Any JSON, cast or number error turns the whole reply into a failure whose error
                // is the raw reply text.
                status = 1;
                error = serverResponce;
                data = DataContent.Empty;
            }
        }

        public int status { get; private set; }
        public string error { get; private set; }
        public DataContent data { get; private set; }
        public string ProductID { get; private set; }
        public string ReceiptID { get; set; }

        public bool done
        {
            get
            {
                // The default status 1 makes replies without a status count as failures.
                return (status == 0);
            }
        }

        public void SetProductId(string productId)
        {
            ProductID = productId;
        }

        /// <summary>
        /// Optional data block of the reply. Missing keys leave the purchase date at 0 and the pack
        /// ID empty.
        /// </summary>
        public class DataContent
        {
            public DataContent(Dictionary<string, object> data = null)
            {
                receiptPurchaseDate = 0;
                receiptPackId = string.Empty;

                if (data == null)
                {
                    return;
                }

                if (data.ContainsKey("receiptPurchaseDate"))
                {
                    receiptPurchaseDate = long.Parse(string.Empty + data["receiptPurchaseDate"]);
                }

                if (data.ContainsKey("receiptPackId"))
                {
                    receiptPackId = string.Empty + data["receiptPackId"];
                }
            }

            public long receiptPurchaseDate { get; private set; }
            public string receiptPackId { get; private set; }


            public static DataContent Empty
            {
                get
                {
                    return new DataContent(null);
                }
            }
        }

    }

    /// <summary>
    /// Pending server requests grouped by product ID and worked strictly from the head. The first
    /// entry of the first list in dictionary enumeration order is the one sent, and Done or Failed
    /// apply to that same entry.
    /// </summary>
    private class RequestHolder
    {
        public static Dictionary<string, List<RequestHolder>> Requests { get; private set; }

        public static bool HasRequests
        {
            get
            {
                foreach (List<RequestHolder> rl in Requests.Values)
                {
                    if (rl.Count > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Reloads pending requests from the keychain when its key matches the bundle's
        /// stored-payments name. Each line is product ID, tries, payload and receipt ID separated
        /// by bars; lines without exactly four parts or with a bad count are skipped.
        /// </summary>
        static RequestHolder()
        {
            Requests = new Dictionary<string, List<RequestHolder>>();

            string key;
            string data;

            KeyChainBinding.GetKeyChainData(out key, out data);

            if (key.Equals(Application.bundleIdentifier + ".storedPayments"))
            {
                string[] dataArray = data.Split('\n');
                foreach (string s in dataArray)
                {
                    if (!String.IsNullOrEmpty(s))
                    {
                        string[] parsedHolderData = s.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parsedHolderData.Length == 4)
                        {
                            try
                            {
                                RequestHolder holder = new RequestHolder();
                                holder.ProductID = parsedHolderData[0];
                                holder.TrysCount = int.Parse(parsedHolderData[1]);
                                holder.Request = parsedHolderData[2];
                                holder.ReceiptID = parsedHolderData[3];

                                if (!Requests.ContainsKey(holder.ProductID))
                                {
                                    Requests.Add(holder.ProductID, new List<RequestHolder>());
                                }
                                Requests[holder.ProductID].Add(holder);
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                                continue;
                            }
                        }
                    }
                }
            }
        }

        public static void NewRequest(string request, string productId, string receiptId)
        {
            RequestHolder holder = new RequestHolder();
            holder.ProductID = productId;
            holder.TrysCount = 0;
            holder.Request = request;
            holder.ReceiptID = receiptId;
            if (!Requests.ContainsKey(holder.ProductID))
            {
                Requests.Add(holder.ProductID, new List<RequestHolder>());
            }
            foreach (RequestHolder rh in Requests[holder.ProductID])
            {
                // An exact duplicate payload for the same product is ignored, so a purchase
                // delivered again is not queued twice.
                if (rh.Request.Equals(holder.Request))
                {
                    return;
                }
            }
            Requests[holder.ProductID].Add(holder);
            InApp.RequestHolder.Save();
        }

        /// <summary>
        /// Counts a try on the head entry and removes it when fatal or when its count reaches
        /// MAX_RETRY_COUNT, dropping the product key if its list empties. Returns that product ID,
        /// or an empty string when nothing is pending.
        /// </summary>
        public static string Failed(bool fatal = false)
        {
            foreach (List<RequestHolder> rl in Requests.Values)
            {
                foreach (RequestHolder rh in rl)
                {
                    rh.TrysCount++;
                    if (fatal || rh.TrysCount >= MAX_RETRY_COUNT)
                    {
                        rl.Remove(rh);
                        if (rl.Count == 0)
                        {
                            Requests.Remove(rh.ProductID);
                        }
                    }
                    InApp.RequestHolder.Save();
                    // Returning straight after any Remove keeps the enumeration from continuing
                    // over the changed list.
                    return rh.ProductID;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Removes the head entry whatever its try count and returns its product ID, or an empty
        /// string when nothing is pending.
        /// </summary>
        public static string Done()
        {
            foreach (List<RequestHolder> rl in Requests.Values)
            {
                foreach (RequestHolder rh in rl)
                {
                    rl.Remove(rh);
                    if (rl.Count == 0)
                    {
                        Requests.Remove(rh.ProductID);
                    }
                    InApp.RequestHolder.Save();
                    return rh.ProductID;
                }
            }
            return string.Empty;
        }

        private static void Save()
        {
        }

        /// <summary>
        /// Returns the head payload, or an empty string when nothing is pending.
        /// </summary>
        public static string GetRequest()
        {
            foreach (List<RequestHolder> rl in Requests.Values)
            {
                foreach (RequestHolder rh in rl)
                {
                    return rh.Request;
                }
            }
            return string.Empty;
        }

        public static string GetReceiptID()
        {
            foreach (List<RequestHolder> rl in Requests.Values)
            {
                foreach (RequestHolder rh in rl)
                {
                    return rh.ReceiptID;
                }
            }
            return string.Empty;
        }

        public static void Clear()
        {
            // Replaces the dictionary, dropping all pending requests held in memory.
            Requests = new Dictionary<string, List<RequestHolder>>();
        }

        public string Request { get; private set; }
        public int TrysCount { get; private set; }
        public string ProductID { get; private set; }
        public string ReceiptID { get; private set; }
    }
    #endregion

    #region COMPLETE PAYMENT

    /// <summary>
    /// A verified receipt switches the stage to confirmation and records the last receipt and
    /// product in Settings before confirmReceipt is sent. A failure ends the flow only when no
    /// request is left to retry: the product is then consumed and SFS_COMPLETE_PAYMENT reports
    /// false.
    /// </summary>
    static void OnVerificationComplete(VerificationResponse response)
    {
        Debug.LogWarning("[OnVerificationComplete] RequestHolder.HasRequests = " + RequestHolder.HasRequests + "    response.done = " + response.done);
        if (response.done)
        {
            Settings.Instance.ShowPaymentResult = true;
            receiptVerified = true;
            Settings.Instance.LastReceiptID = response.ReceiptID;
            Settings.Instance.LastProductID = response.ProductID;

            ConfirmReceiptRequest(response.ProductID, response.ReceiptID, OnConfirmReceiptComplete);
        }
        else if (!InApp.RequestHolder.HasRequests)
        {
            GoogleIAB.consumeProduct(response.ProductID);

            EventManager.Instance.callEvent(InGameEvent.SFS_COMPLETE_PAYMENT, false);
        }
    }

    /// <summary>
    /// Once confirmed, the stage is reset, the product consumed and the game server asked to
    /// complete the payment. A listener and the Update timer then wait for its SFS_COMPLETE_PAYMENT
    /// reply.
    /// </summary>
    static void OnConfirmReceiptComplete(VerificationResponse response)
    {
        Debug.LogWarning("[OnConfirmReceiptComplete] RequestHolder.HasRequests = " + RequestHolder.HasRequests + "    response.done = " + response.done);
        if (response.done)
        {
            receiptVerified = false;
            SFSVerificationTimeUp = false;
            // Starts the SECONDS_BETWEEN_TRYS_TO_SFS countdown checked in Update.
            _lastSFSRequestTime = Time.time;

            GoogleIAB.consumeProduct(response.ProductID);
            EventManager.Instance.addEventListener(InGameEvent.SFS_COMPLETE_PAYMENT, OnSFSPaymentComplete);

            Debug.LogWarning("SFSllxll.Instance.CompletePayment " + response.ReceiptID);
            SFSllxll.Instance.CompletePayment(response.ReceiptID);
        }
        else if (!InApp.RequestHolder.HasRequests)
        {
            // A final confirmation failure also resets the stage, so the next purchase starts with
            // verification.
            receiptVerified = false;
            GoogleIAB.consumeProduct(response.ProductID);
            EventManager.Instance.callEvent(InGameEvent.SFS_COMPLETE_PAYMENT, false);
        }
    }

    static void OnSFSPaymentComplete(ExtentionBehaviour.CallEventArgs arg)
    {
        // One-shot listener: it removes itself and ends the server wait, which stops the Update
        // timeout.
        EventManager.Instance.removeEventListener(InGameEvent.SFS_COMPLETE_PAYMENT, OnSFSPaymentComplete);
        SFSVerificationTimeUp = true;
    }
    #endregion
}

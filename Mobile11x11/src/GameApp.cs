/*
 * Drives app startup and global input for the game. Start subscribes to permission callbacks and
 * walks the pending permission list one entry at a time. When the list empties, the callbacks are
 * detached and LoadApp starts a once-per-second reachability poll, keeps a single persistent
 * instance, and initialises game state and notification control. Each frame, Update forwards a
 * pending level-loaded flag to GameManager, advances the game state, and routes Escape to the top
 * dialog or the current scene, throttled by a cooldown flag. OnApplicationPause records when the
 * app went to the background and loads ReinitScene on return if too much time has passed or the
 * connection dropped.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using Mobile11x11;
using Selravex;
using Selravex.Utils;
using Viewer.UI;
using Object = UnityEngine.Object;


public class GameApp : MonoBehaviour
{
	/// <summary>
	/// Set by OnLevelWasLoaded and consumed once in the next Update, so level-load handling runs
	/// inside the regular Update loop.
	/// </summary>
	private bool levelLoaded = false;
	private bool _inBackground;
	/// <summary>
	/// Copies _inBackground when pausing, and stays as it was for five seconds after a resume,
	/// until ResetBackgroundFlag clears it.
	/// </summary>
	public bool InBackgroundDelay;
	/// <summary>
	/// Wall-clock time of the last mobile pause, compared against _timeToReinit on resume.
	/// </summary>
	private DateTime _backgroundTime;
	private Coroutine _checkInternet;
	/// <summary>
	/// True while Escape presses are ignored; CheckEscapeCooldown clears it after its delay.
	/// </summary>
	private bool _escapeChecked;
	/// <summary>
	/// Handle of the running cooldown, kept so that a level load can stop it before starting a new
	/// one.
	/// </summary>
	private Coroutine _escapeCooldown;
	public bool ErrorShown;
	/// <summary>
	/// Seconds away before a resume forces a reinit; every mobile pause resets it to 10 during a
	/// tournament and to 30 otherwise.
	/// </summary>
	private long _timeToReinit = 30;

	/// <summary>
	/// Set by the first GameApp whose LoadApp gets past the reachability check; later ones destroy
	/// their own GameObject there.
	/// </summary>
	protected static GameApp _instance = null;

	public static GameApp Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Clears the static reference so that a later GameApp's LoadApp claims it instead of
	/// destroying itself.
	/// </summary>
	public static void Delete()
	{
		_instance = null;
	}

	public void StartCoroutineInstance(ICoroutineInstance obj)
	{
		Debug.Log("StartCoroutineInstance");
		StartCoroutine(obj.CoroutineCheck());
	}
    

    
    /// <summary>
    /// Permissions still to check. Every handler removes its entry before continuing, and
    /// CheckNextPermission always takes index 0, so the list is processed in order.
    /// </summary>
    private List<string> _permissionsToAsk = new List<string>()
						  {
							  "android.permission.GET_ACCOUNTS",
							  "android.permission.READ_PHONE_STATE"
						  };

    /// <summary>
    /// Maps each pending permission to the localization key of its explanation; CheckPermission
    /// indexes it directly when showing a request.
    /// </summary>
    private Dictionary<string, string> _permissionsLocalization = new Dictionary<string, string>()
		                                                          {
			                                                          {"android.permission.GET_ACCOUNTS", "permission_explanation_get_accounts"},
			                                                          {"android.permission.READ_PHONE_STATE", "permission_explanation_read_phone_state"}
		                                                          };

    /// <summary>
    /// A granted permission goes straight to OnGrantedPermission. Otherwise a request is shown only
    /// when the stored show_&lt;permission&gt;_request flag is still 1 (the default) and
    /// PermissionsManager says a rationale should be shown; every other case is handled as a
    /// denial. The result of a request comes back through the callbacks subscribed in Start.
    /// </summary>
    private void CheckPermission(string permission)
    {
	    Debug.Log(string.Format("CheckPermission: {0}", permission));
	    if (!PermissionsManager.Current.CheckPermission(permission))
	    {
		    bool showRequest = PlayerPrefs.GetInt(("show_" + permission + "_request"), 1) == 1;
		    if (showRequest && PermissionsManager.Current.IsShouldShowRequestPermissionRationale(permission))
		    {
			    Debug.Log(string.Format("Requesting Permission: {0}", permission));
			    PermissionsManager.Current.RequestPermishen(permission, (string) Localization.Get("attention"), (string)Localization.Get(_permissionsLocalization[permission]), (string)Localization.Get("ok"), (string) Localization.Get("cancel"));
		    }
		    else
		    {
			    OnDeniedPermission(permission);
		    }
	    }
	    else
	    {
		    OnGrantedPermission(permission);
	    }
    }

    /// <summary>
    /// Re-entered from each handler, so the list is consumed step by step. Once it is empty, the
    /// callbacks are unsubscribed before LoadApp so that later permission events no longer reach
    /// this object.
    /// </summary>
    private void CheckNextPermission()
    {
	    if (_permissionsToAsk.Count > 0)
	    {
		    CheckPermission(_permissionsToAsk[0]);
	    }
	    else
	    {
		    PermissionsManager.Current.OnGrantedCallBack -= OnGrantedPermission;
		    PermissionsManager.Current.OnDeniedCallBack -= OnDeniedPermission;
		    PermissionsManager.Current.OnUserSkipCallBack -= OnSkipPermission;
		    LoadApp();
	    }
    }

    private void OnGrantedPermission(string permission)
    {
	    Debug.Log(string.Format("Permission {0} granted", permission));
	    // Removing the entry is what advances CheckNextPermission; otherwise index 0 would be
	    // checked again.
	    _permissionsToAsk.Remove(permission);
	    CheckNextPermission();
    }

    private void OnDeniedPermission(string permission)
    {
	    Debug.Log(string.Format("Permission {0} denied", permission));
	    _permissionsToAsk.Remove(permission);
	    // GET_ACCOUNTS is required: a denial shows an error dialog whose close action quits the
	    // app, and the remaining permissions are not checked.
	    if(permission == "android.permission.GET_ACCOUNTS")
	    {
		    Utils.ShowNativeMessageDialog("error", "permission_get_accounts_denied", "close", OnCloseConfirmCallback);
	    }
	    else
	    {
		    CheckNextPermission();
	    }
    }

    private void OnSkipPermission(string permission)
    {
	    Debug.Log(string.Format("Permission {0} canceled", permission));
	    _permissionsToAsk.Remove(permission);
	    // Storing 0 suppresses future requests for this permission, so on later launches
	    // CheckPermission goes straight to OnDeniedPermission.
	    PlayerPrefs.SetInt(("show_" + permission + "_request"), 0);
	    PlayerPrefs.Save();
	    
	    if (permission == "android.permission.GET_ACCOUNTS")
	    {
		    Utils.ShowNativeMessageDialog("error", "permission_get_accounts_denied", "close", OnCloseConfirmCallback);
	    }
	    else
	    {
		    CheckNextPermission();
	    }
    }

    private void OnCloseConfirmCallback()
    {
	    Application.Quit();
    }

    private void LoadApp()
    {
	    // The poll starts before the reachability check, so with no network it still raises the
	    // retry dialog even though the rest of startup is skipped.
	    _checkInternet = StartCoroutine(CheckInternet());

	    if (Application.internetReachability == NetworkReachability.NotReachable)
	    {
			return;
		}
	    Application.targetFrameRate = 60;
        // The invariant culture makes number and date formatting independent of the device locale.
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

        // A second GameApp destroys its own GameObject and leaves the existing instance in place.
        if (_instance)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            _instance = this;
            StartApp();
        }

        SetupReporter();
    }
    
    /// <summary>
    /// Polls every second until StopInternetCheck ends it. An unreachable tick starts
    /// ShowServerErrorCoroutine, which stops this poll, so a single outage leads to one dialog.
    /// </summary>
    private IEnumerator CheckInternet()
    {
        while (true)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                StartCoroutine(ShowServerErrorCoroutine());
            }
            
	        yield return new WaitForSeconds(1f);
        }
    }

	private IEnumerator ShowServerErrorCoroutine()
	{
		yield return null;
		ShowServerError();
	}

	private void ShowServerError()
	{
		Debug.Log("ShowServerError");
		StopInternetCheck();
		PlatformDialog.SetButtonLabel(Localization.Get("retry").String, null);
		// CheckReinit is the button callback. The Retry label is set before Show so that the
		// dialog uses it.
		PlatformDialog.Show(Localization.Get("error").String, Localization.Get("server_error").String, PlatformDialog.Type.SimpleDialog, CheckReinit, null);
		ErrorShown = true;
	}

	/// <summary>
	/// Retry handler: if the device is still offline, the dialog is shown again; once it is
	/// reachable, ReinitScene is loaded. The poll is not restarted here.
	/// </summary>
	private void CheckReinit()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			StartCoroutine(ShowServerErrorCoroutine());
		}
		else
		{
			SceneManager.LoadScene("ReinitScene");
		}
	}

    public void StopInternetCheck()
    {
	    StopCoroutine(_checkInternet);
    }

    /// <summary>
    /// The callbacks must be subscribed before the first check, because CheckPermission can end in
    /// a request whose result arrives through them.
    /// </summary>
    void Start()
    {
        Debug.logger.logEnabled = true;
        PermissionsManager.Current.OnGrantedCallBack += OnGrantedPermission;
        PermissionsManager.Current.OnDeniedCallBack += OnDeniedPermission;
        PermissionsManager.Current.OnUserSkipCallBack += OnSkipPermission;
        CheckNextPermission();
    }
            
    void StartApp()
    {
        GameManager.Instance.SetState(eGameState.E_START);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Each obscured value type gets a fresh crypto key from one generator at startup, narrowed
        // to that type's key type.
        SelravexRandom random = new SelravexRandom();

        ObscuredBool.SetNewCryptoKey((byte)random.getRandom());
        ObscuredByte.SetNewCryptoKey((byte)random.getRandom());
        ObscuredDecimal.SetNewCryptoKey(random.getRandom());
        ObscuredDouble.SetNewCryptoKey((int)random.getRandom());
        ObscuredFloat.SetNewCryptoKey((int)random.getRandom());
        ObscuredInt.SetNewCryptoKey((int)random.getRandom());
        ObscuredLong.SetNewCryptoKey(random.getRandom());
        ObscuredSByte.SetNewCryptoKey((sbyte)random.getRandom());
        ObscuredShort.SetNewCryptoKey((short)random.getRandom());
        ObscuredUInt.SetNewCryptoKey((UInt32)random.getRandom());
        ObscuredULong.SetNewCryptoKey(random.getRandom());
        ObscuredUShort.SetNewCryptoKey((ushort)random.getRandom());

	    Singleton<LocalNotificationController>.Instance.Init();
    }

    /// <summary>
    /// After this call, OnTimerTick advances the shared state by the current time speed on each
    /// tick, but only while the server connection is up.
    /// </summary>
    public void StartUpdateTimer()
    {
        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
    }

    void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        if(SFSllxll.Instance.IsConnected)
            Globals.Instance.State.Update(Globals.Instance.TimeInfo.TimeSpeed);
    }

	void OnLevelWasLoaded(int level)
	{
		levelLoaded = true;
	}

	private float _showRemove = 0;
	private Vector2 _mouseHit;
	
	void Update()
	{
		// Level-load handling also restarts the Escape cooldown with one second, so Escape is
		// ignored for the first second of the new level.
		if (levelLoaded)
		{
			GameManager.Instance.OnLevelWasLoaded();
			if (_escapeCooldown != null)
			{
				StopCoroutine(_escapeCooldown);
			}

			_escapeChecked = true;
			_escapeCooldown = StartCoroutine(CheckEscapeCooldown(1f));

			levelLoaded = false;
		}
		GameManager.Instance.UpdateState();

		if (Input.GetMouseButtonDown(1))
		{
			if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
			{
				// Shift plus right-click stores a deadline three seconds past the current level
				// time along with the mouse position; for example, at timeSinceLevelLoad 12.0 the
				// deadline is 15.0.
				_showRemove = Time.timeSinceLevelLoad + 3f;
				_mouseHit = Input.mousePosition;
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// not handle if tutorial in progress
			if (MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain() == null)
			{
				// not handle if input too often
				if (!_escapeChecked)
				{
					var dialogs = SelravexUIRoot.Instance.GetModulesComponent<BaseDialog>();
					if (dialogs.Count > 0)
					{
						// DialogsSortFunc orders dialogs by descending DialogPanelDepth, so only
						// the dialog with the highest depth goes back.
						dialogs.Sort(DialogsSortFunc);
						dialogs[0].GoBack();
					}
					else if (SceneManager.GetActiveScene().name == "main_gui")
					{
						// In main_gui, Escape first clears a building selection; the quit dialog
						// opens only when nothing is selected.
						if(CenterMenu.Instance.SelectedBuilding != null)
						{
							CenterMenu.Instance.unselectBuilding();
						}
						else
						{
							Utils.ShowQuitGameDialog();
						}
					}
					else if (SceneManager.GetActiveScene().name == "Viewer")
					{
						var topPanelController = FindObjectOfType(typeof(TopPanelModuleController)) as TopPanelModuleController;
						if (topPanelController != null)
						{
							topPanelController.HideMessages();
						}
					}

					// Every press accepted here starts a half-second lock, even if no branch
					// matched, so Escape acts at most about twice a second.
					_escapeChecked = true;
					_escapeCooldown = StartCoroutine(CheckEscapeCooldown(.5f));
				}
			}
		}
		
	}

	private int DialogsSortFunc(BaseDialog a, BaseDialog b)
	{
		// Reverse comparison: depths 3 and 7 sort as 7, 3.
		return b.DialogPanelDepth.CompareTo(a.DialogPanelDepth);
	}

	IEnumerator CheckEscapeCooldown(float time)
	{
		yield return new WaitForSeconds(time);
		_escapeChecked = false;
	}

	/// <summary>
	/// A resume cancels pending local notifications; a pause schedules, fires and saves them.
	/// </summary>
	protected void OnApplicationPause(bool pause)
    {
	    if (!pause)
	    {
			Singleton<LocalNotificationController>.Instance.CancelAllNotifications();
		    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		    {
			    if (_inBackground)
			    {
				    // Reinit when the app was away longer than _timeToReinit (for example 31 s
				    // against 30), when the elapsed time is negative because the device clock
				    // moved backwards, or when the server connection is lost.
				    if (DateTime.Now.Subtract(_backgroundTime).TotalSeconds > _timeToReinit ||
				        DateTime.Now.Subtract(_backgroundTime).TotalSeconds < 0 ||
				        !SFSllxll.Instance.IsConnected)
				    {
					    Debug.Log("ReInit when restore backgrounding app");
					    SceneManager.LoadScene("ReinitScene");
				    }
			    }

			    _inBackground = false;
		        // InBackgroundDelay keeps its pause-time value for five seconds, until
		        // ResetBackgroundFlag clears it.
		        StartCoroutine(ResetBackgroundFlag());
			    Debug.Log("reinit out " + InBackgroundDelay + " " + DateTime.Now + " " +
			              (DateTime.Now.Subtract(_backgroundTime).TotalSeconds + " " + _timeToReinit));
		    }
	    }
	    else
	    {
		    Singleton<LocalNotificationController>.Instance.SetNotifications();
		    Singleton<LocalNotificationController>.Instance.FireNotifications();
		    Debug.Log("Calling LocalNotificationController.Instance.SavePreferences();");
		    Singleton<LocalNotificationController>.Instance.SavePreferences();
		    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		    {
			    _inBackground = true;
			    // Tournament play gets a shorter window: 10 seconds instead of 30.
			    _timeToReinit = Globals.Instance.State.PvPTournamentManager.IsInTournament ? 10 : 30;
			    // dont reinit if making payment
			    if (InApp.PaymentInProcess ||
			        MonoBehaviourSingleton<AdsController>.Instance.fullScreeenContentShowing ||
			        SFSllxll.Instance.UserData.UserID == -1)
			    {
				    // Clearing the flag makes the resume branch skip the elapsed-time check
				    // entirely, however long the absence. A UserID of -1 is treated the same way.
				    _inBackground = false;
			    }

			    InBackgroundDelay = _inBackground;
			    _backgroundTime = DateTime.Now;
				Debug.Log("reinit in " + _inBackground + " " + _backgroundTime + " " + _timeToReinit);
		    }
	    }
    }

	private IEnumerator ResetBackgroundFlag()
	{
		yield return new WaitForSeconds(5f);
		InBackgroundDelay = false;
	}

	void SetupReporter()
	{
   }
}

/*
 * Drives the Tapjoy offerwall for the game. It subscribes to the SDK's static connect and
 * placement events, creates the named placements, and shows the offerwall behind a preloader when
 * asked. If the SDK is not connected yet, the offerwall placement is parked in
 * _afterConnectPlacement. It is requested only after the connection succeeds and the server
 * profile supplies a user id. While the offerwall is on screen, music and sound effects are muted
 * and fullScreeenContentShowing is true. Any failure or empty response for the offerwall hides the
 * preloader and shows a not-available dialog.
 */
using UnityEngine;
using TapjoyUnity;

public class AdsController : MonoBehaviourSingleton<AdsController>
{
	/// <summary>
	/// Set to true when the offerwall content is shown and back to false when it is dismissed; only
	/// the offerwall placement changes it.
	/// </summary>
	public bool fullScreeenContentShowing = false;
    
    private TJPlacement _appLaunchPlacement;
    private TJPlacement _stageFailedPlacement;
    private TJPlacement _insufficientCurrencyPlacement;
    private TJPlacement _offerwallPlacement;
    
    /// <summary>
    /// Placement to request once Tapjoy connects. ShowTapjoyOfferwall sets it when there is no
    /// connection, and RequestDelayedPlacement clears it after its single request.
    /// </summary>
    private TJPlacement _afterConnectPlacement;
	
	public AdsController() : base(false)
	{
    }
    
    // Use this for initialization
    private void Start ()
    {
        Init();
        // Keeps this object, and with it the event subscriptions made in Init, alive across scene
        // loads.
        DontDestroyOnLoad(gameObject);
	}
    
    void OnDestroy ()
    {
        // The Tapjoy and TJPlacement events are static, so the handlers must be removed here or
        // the SDK would keep calling into a destroyed object.
        Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        Tapjoy.OnConnectFailure -= HandleConnectFailure;
        TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
        TJPlacement.OnContentReady -= HandlePlacementContentReady;
        TJPlacement.OnContentShow -= HandlePlacementContentShow;
        TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
    }
    
    // INIT
    
    public void Init ()
    {
        Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        Tapjoy.OnConnectFailure += HandleConnectFailure;
        
        InitPlacements();
    }
    
    // PLACEMENT
    
    private void InitPlacements ()
    {
        TJPlacement.OnRequestSuccess    += HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure    += HandlePlacementRequestFailure;
        TJPlacement.OnContentReady      += HandlePlacementContentReady;
        TJPlacement.OnContentShow       += HandlePlacementContentShow;
        TJPlacement.OnContentDismiss    += HandlePlacementContentDismiss;
        
        _appLaunchPlacement = TJPlacement.CreatePlacement ( "AppLaunch");
        _stageFailedPlacement = TJPlacement.CreatePlacement ( "StageFailed");
        _insufficientCurrencyPlacement = TJPlacement.CreatePlacement ( "InsufficientCurrency" );
        _offerwallPlacement = TJPlacement.CreatePlacement ( "Offerwall" );
    }

    public void HandleConnectSuccess ()
    {
    	// A negative UserID means the server profile has not arrived yet. The handler then waits
    	// for SFS_PROFILE_SETTED, so SetUserID never runs with that value.
    	if(SFSConnection.Instance.UserData.UserID < 0)
		{
			EventManager.Instance.addEventListener(InGameEvent.SFS_PROFILE_SETTED, ProfileRecieved); 
			return;
		}	
        SetUserID ();
    }
	
	private void ProfileRecieved(ExtentionBehaviour.CallEventArgs obj)
	{
		// Unsubscribes first so this listener runs for one profile event only.
		EventManager.Instance.removeEventListener(InGameEvent.SFS_PROFILE_SETTED, ProfileRecieved); 
		SetUserID ();
	}
	
	private void SetUserID ()
	{
        string platformPrefix = string.Empty;

		platformPrefix = "Android";
        
		Debug.Log("AdsController: Tapjoy.SetUserID ( " + platformPrefix + " , " + SFSConnection.Instance.UserData.UserID);
        // The Tapjoy user id joins a fixed prefix, the platform and the server UserID with
        // semicolons. The delayed placement is requested only after this call.
        Tapjoy.SetUserID ( "fm;" + platformPrefix + ";" + SFSConnection.Instance.UserData.UserID );

        RequestDelayedPlacement ();
    }
    
    private void RequestDelayedPlacement ()
    {
        if(_afterConnectPlacement != null)
        {
            _afterConnectPlacement.RequestContent ();
            _afterConnectPlacement = null;
        }
    }
    
    public void HandleConnectFailure()
    {
        Debug.Log("Tapjoy connect failure");
    }

    public void HandlePlacementRequestSuccess (TJPlacement placement)
    {
        Debug.Log("Tapjoy request success " + placement.GetName() + " ready " + placement.IsContentReady() + " available " + placement.IsContentAvailable());
        
        // A request can succeed yet return no offerwall content. That case is handled like a
        // failure, so the preloader does not stay on screen.
        if(placement.GetName() == _offerwallPlacement.GetName() && !_offerwallPlacement.IsContentAvailable() )
        {
            Debug.LogError("HandlePlacementRequestSuccess !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            TapjoyOfferwallNotAvailable();
        }
    }

    public void HandlePlacementRequestFailure (TJPlacement placement, string error)
    {
        Debug.Log("Tapjoy request failure " + placement.GetName() + " " + error);
        if(placement.GetName() == _offerwallPlacement.GetName())
        {
            Debug.LogError("HandlePlacementRequestFailure !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            TapjoyOfferwallNotAvailable();
        }
    }

    public void HandlePlacementContentReady (TJPlacement placement)
    {
        Debug.Log("Tapjoy request success " + placement.GetName() + " ready " + placement.IsContentReady() + " available " + placement.IsContentAvailable());
        
        if(placement.GetName() == _offerwallPlacement.GetName())
        {
        	// Audio is muted before ShowContent and restored in HandlePlacementContentDismiss.
        	if(placement.IsContentAvailable())
            {
            	fullScreeenContentShowing = true;
            	
            	SoundManager.Instance.MuteMusic = true;
                SoundManager.Instance.MuteSFX = true;
                
            	Preloader.Instance.Hide();
                placement.ShowContent();
            }
            else
            {
            	Debug.LogError("HandlePlacementContentReady !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            	TapjoyOfferwallNotAvailable();
            }
        }
    }

    public void HandlePlacementContentShow (TJPlacement placement)
    {
        
    }

    public void HandlePlacementContentDismiss (TJPlacement placement)
    {
        if(placement.GetName() == _offerwallPlacement.GetName())
        {
            fullScreeenContentShowing = false;
            
            // Each channel is unmuted only if the player has not muted it in Settings, so
            // dismissing the offerwall never overrides those choices.
            if(!Settings.Instance.MuteMusic)
            {
                SoundManager.Instance.MuteMusic = false;
            }
            if(!Settings.Instance.MuteSound)
            {
                SoundManager.Instance.MuteSFX = false;
            }
            return;
        }
    }
    
    // EXTERNAL
    
    public void ShowTapjoyOfferwall ()
    {
        // Both paths end in HandlePlacementContentReady or in one of the failure handlers, and
        // those are what hide the preloader shown below.
        if(!Tapjoy.IsConnected)
        {
            _afterConnectPlacement = _offerwallPlacement;
            Tapjoy.Connect ();
        }
        else
        {
            _offerwallPlacement.RequestContent ();
        }
        
        Preloader.Instance.Show(string.Empty);
    }

    private void TapjoyOfferwallNotAvailable()
    {
        Preloader.Instance.Hide();
        Utils.ShowMessageDialog("attention", "offerwall_not_available", true);
    }
}

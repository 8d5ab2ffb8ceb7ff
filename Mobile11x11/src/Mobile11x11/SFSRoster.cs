/*
 * Picks which of two linked accounts, primary or secondary, the logged-in user plays with, and
 * applies that profile to the game's global state. Init subscribes ProfileRecieved and
 * ProfileChoosen to the event manager. When a profile arrives, ProfileRecieved reads the
 * remembered choice from PlayerPrefs and then raises SFS_PROFILE_CHOSEN, shows a choice dialog, or
 * asks the server to link accounts or create a profile. ProfileChoosen then copies the chosen
 * profile's id, login notifications, permissions and tutorial, time and state data into the
 * singletons and raises SFS_PROFILE_SETTED. The choice persists across runs under one PlayerPrefs
 * key, and selrizoProfileInfo supplies the availability checks behind the branching.
 */
using UnityEngine;

using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using selrizo;

namespace Mobile11x11
{
/// <summary>
/// Операторт выбора аккаунтов. Находится в Лоби.
/// </summary>
public class SFSRoster
{
	/// <summary>
	/// Stored in PlayerPrefs as its int value (NONE 0, PRIMERY 1, SECONDERY 2), so reordering the
	/// members would change what saved choices mean.
	/// </summary>
	public enum eProfileChooseState
	{
		NONE,
		PRIMERY,
		SECONDERY
	}
	
	/// <summary>
	/// PlayerPrefs key for the remembered choice; it survives restarts, so the choice made on one
	/// login steers the next.
	/// </summary>
	private const string CHOOSE_KEY = "current_profile_choose";

	/// <summary>
	/// Set only at the end of ProfileChoosen, after the global state has been initialised from the
	/// profile; nothing in this class clears it, Reset included.
	/// </summary>
	protected bool _profileChoosen;
	
	protected LoginNotifications _loginNotifications;

	public SFSRoster()
	{ }
	public bool ProfileWasChoosen
	{
		get { return _profileChoosen; }
	}
	/// <summary>
	/// Reads and writes go straight to _loginNotifications; without them (before a profile is
	/// chosen, or when the profile has none) it reads false and a write is dropped.
	/// </summary>
	public bool TransferUpdate
	{
		get { return _loginNotifications != null && _loginNotifications.transfers_updated; }
		set { if (_loginNotifications != null) _loginNotifications.transfers_updated = value; }
	}
	/// <summary>
	/// Добавляем листнер на получение сообщения об сохранении выбора профиля во время логина.
	/// </summary>
	public void Init()
	{
		// ProfileRecieved raises SFS_PROFILE_CHOSEN in several branches, so that event reaches
		// ProfileChoosen only while both listeners are registered.
		EventManager.Instance.addEventListener(InGameEvent.SFS_PROFILE_CHOSEN, ProfileChoosen);
		EventManager.Instance.addEventListener(InGameEvent.SFS_PROFILE_RECIEVED, ProfileRecieved);

	}
	/// <summary>
	/// Сброс и удаление листнера, использованного в Init
	/// </summary>
	public void Reset()
	{
		// The stored PlayerPrefs choice and _profileChoosen are left as they are.
		EventManager.Instance.removeEventListener(InGameEvent.SFS_PROFILE_CHOSEN, ProfileChoosen);
		EventManager.Instance.removeEventListener(InGameEvent.SFS_PROFILE_RECIEVED, ProfileRecieved);
	}

	private void ProfileChoosen(CallEventArgs callEventArgs)
	{
		// The payload is cast to the account pair, and the stored choice selects which half
		// becomes pubProfile.
		Profile profile = callEventArgs.Content as Profile;
		
		PublicProfile pubProfile = null;
		
		// The ProfileInfo.PrimaryProfile flag is set only in the two explicit branches; the NONE
		// fallback takes the primary half and leaves the flag unchanged.
		if (GetCurrentChoose() == eProfileChooseState.PRIMERY)
		{
			pubProfile = profile.primary_profile;
            SFSllxll.Instance.ProfileInfo.PrimaryProfile = true;
		}
		else if (GetCurrentChoose() == eProfileChooseState.SECONDERY)
		{
			pubProfile = profile.secondary_profile;
            SFSllxll.Instance.ProfileInfo.PrimaryProfile = false;
		}
		else
		{
			Debug.LogWarning("None of the profiles is not selected or null! Selecting primary!");
			pubProfile = profile.primary_profile;
		}
		
		Debug.Log("Get Profile: Succesfull");
		
		// The chosen half's profile id becomes the session user id, and everything below reads
		// from this same pubProfile.
		SFSllxll.Instance.UserData.UserID = pubProfile.short_profile.profile_id;
		SFSllxll.Instance.UserData.ProfileExists = true;

        Debug.Log(string.Format("USER ID: {0}", SFSllxll.Instance.UserData.UserID));
        Debug.Log(string.Format("DEVICE ID: {0}", SFSllxll.Instance.UserData.Auth.DeviceID));

        // Promo offers are updated only when both login_notifications and its promo_notification
        // are present.
        if (pubProfile.detailed_profile.login_notifications != null)
        {
            if (pubProfile.detailed_profile.login_notifications.promo_notification != null)
            {
                Globals.Instance.State.PromoManager.UpdatePromoOffers(pubProfile.detailed_profile.login_notifications.promo_notification);
            }
        }
        else
        {
            Debug.Log("get login_notifications is null");
        }

		DetailedProfile detailedProfile = pubProfile.detailed_profile;

		// Stored for CheckLoginNotifications and TransferUpdate; it may be null, as the block above
		// allows.
		_loginNotifications = detailedProfile.login_notifications;

        if (_loginNotifications != null)
        {
            // With no notifications the restore match id keeps whatever value it already had.
            Globals.Instance.State.MatchRestore.RestoreMatchID = _loginNotifications.pvp_match_id_to_restore;
            Debug.Log("<color=red> restore match id = " + _loginNotifications.pvp_match_id_to_restore + "</color>");
        }

        // Conversion data is requested unless the server has confirmed it; null notifications
        // count as unconfirmed and also trigger the request.
        if (_loginNotifications != null && _loginNotifications.apps_flyer_confirm == true)
        {
            Debug.Log("Apps Flyer no need to get conversion data");
        }
        else
        {
            Debug.Log("Apps Flyer GetConversionData()");
            AppsFlyerHandler.GetConversionData();
        }

		// Permissions is a bit set: if VIEW_LOGS's bit were 4 and permissions were 6 (binary 110),
		// 4 & 6 = 4 > 0 keeps logging on. Debug builds keep logging on whatever the permissions.
		if (((int)Permissions.VIEW_LOGS & detailedProfile.permissions) > 0 || Debug.isDebugBuild)
		{
			// Switching log depending on profile configuration
			Debug.logger.logEnabled = true;
		}
		else
		{
			// Logged before logEnabled is cleared, because Debug output is suppressed afterwards.
			Debug.Log("Disabling logs");
			Debug.logger.logEnabled = false;
		}

		// These initialisers run before _profileChoosen is set and SFS_PROFILE_SETTED is raised,
		// so listeners of that event see tutorial, time and state data already set up.
		TutorialController.Instance.InitFromProfile(detailedProfile);
		Singleton<Globals>.Instance.TimeInfo.InitFromProfile(pubProfile.detailed_profile);
		Singleton<Globals>.Instance.State.InitFromProfile(pubProfile);
		_profileChoosen = true;

        // The payload is the full account pair from ProfileInfo, not the chosen pubProfile.
        EventManager.Instance.callEvent(InGameEvent.SFS_PROFILE_SETTED, SFSllxll.Instance.ProfileInfo.Profile);
	}

	private void ProfileRecieved(CallEventArgs callEventArgs)
	{
		Debug.Log("SFSRoster: ProfileRecieved");
		
        // Each received profile starts with the primary flag set and promo settings reset;
        // ProfileChoosen sets the flag again from the stored choice.
        SFSllxll.Instance.ProfileInfo.PrimaryProfile = true;
        Singleton<Globals>.Instance.State.PromoManager.ResetPromoSettings();

        // These checks only log which of the four halves arrived; the decisions below use the
        // availability properties, which need both the account and the profile of a half.
        if (SFSllxll.Instance.ProfileInfo.Profile.secondary_account != null)
        {
            Debug.Log("Secondary_account : not null. Login: " + SFSllxll.Instance.ProfileInfo.Profile.secondary_account.login);
        }
        else
        {
            Debug.Log("Secondary_account : is null");
        }

        if (SFSllxll.Instance.ProfileInfo.Profile.secondary_profile != null)
        {
            Debug.Log("secondary_profile : not null");
        }
        else
        {   
            Debug.Log("secondary_profile : is null");
        }

        if (SFSllxll.Instance.ProfileInfo.Profile.primary_account != null)
        {
            Debug.Log("primary_account : not null. Login: " + SFSllxll.Instance.ProfileInfo.Profile.primary_account.login);
        }
        else
        {
            Debug.Log("Primary_account : is null");
        }

        if (SFSllxll.Instance.ProfileInfo.Profile.primary_profile != null)
        {
            Debug.Log("primary_profile : not null");
        }
        else
        {
            Debug.Log("primary_profile : is null");
        }
        
        Debug.Log("Current choose:" + GetCurrentChoose().ToString());
        Debug.Log("profile rail: Primary:" + SFSllxll.Instance.ProfileInfo.IsPrimaryProfileAvailable + " Secondary:" + SFSllxll.Instance.ProfileInfo.IsSecondProfileAvailable);

        // Runs before any branch, so the primary account's auth data is set even when a dialog is
        // shown or a link request is sent.
        StoreDeviceID();
			
		// With no stored choice, the available halves decide. Example: primary only and
		// UseAuthLogin false gives PRIMERY and SFS_PROFILE_CHOSEN at once; with UseAuthLogin true
		// it gives SECONDERY and a link request. If neither half is available, no branch matches.
		if (GetCurrentChoose() == eProfileChooseState.NONE)
		{
			if (SFSllxll.Instance.ProfileInfo.IsPrimaryProfileAvailable && !SFSllxll.Instance.ProfileInfo.IsSecondProfileAvailable)
            {
                //Если пользователь вошел по девайс ид и есть только основной аккаунт - создаем привязанный к девайс ид профиль. При успешном создании входим в созданный аккаунт.
                if (SFSllxll.Instance.UserData.Auth.UseAuthLogin)
                {
                    SetCurrentChoose(eProfileChooseState.SECONDERY);
                    SFSllxll.Instance.RequestLinkAccounts();
                }
                else
                {
                    SetCurrentChoose(eProfileChooseState.PRIMERY);
                    EventManager.Instance.callEvent(InGameEvent.SFS_PROFILE_CHOSEN, SFSllxll.Instance.ProfileInfo.Profile);
                }
			}
			else if (!SFSllxll.Instance.ProfileInfo.IsPrimaryProfileAvailable && SFSllxll.Instance.ProfileInfo.IsSecondProfileAvailable)
			{
                ChooseProfileDialog.Show();
			}
			else if (SFSllxll.Instance.ProfileInfo.IsPrimaryProfileAvailable && SFSllxll.Instance.ProfileInfo.IsSecondProfileAvailable)
			{
				if (SFSllxll.Instance.ProfileInfo.Profile.primary_profile.short_profile.profile_id == SFSllxll.Instance.ProfileInfo.Profile.secondary_profile.short_profile.profile_id)
				{
					// Если в обоих аккаунтах один и тот же профиль, то сразу подключаем второй
					SetCurrentChoose(eProfileChooseState.SECONDERY);
					
					EventManager.Instance.callEvent(InGameEvent.SFS_PROFILE_CHOSEN , SFSllxll.Instance.ProfileInfo.Profile);
				}
				else
				{
					// Differing ids are logged before the dialog lets the user pick.
					Debug.Log("Primary ID:" + SFSllxll.Instance.ProfileInfo.Profile.primary_profile.short_profile.profile_id.ToString() 
					          + " Secondary ID:" + SFSllxll.Instance.ProfileInfo.Profile.secondary_profile.short_profile.profile_id.ToString());
                    ChooseProfileDialog.Show();
                }
			}
		}
		else if (CheckProfileChoice())
		{
			// A stored choice whose half is still available is reused without asking.
			EventManager.Instance.callEvent(InGameEvent.SFS_PROFILE_CHOSEN, SFSllxll.Instance.ProfileInfo.Profile);
		}
		else
		{
			// A stored SECONDERY choice that is no longer available falls back to primary. It
			// raises SFS_PROFILE_CHOSEN at once when primary is available; otherwise it stores
			// PRIMERY and requests profile creation from the server.
			if (GetCurrentChoose() == eProfileChooseState.SECONDERY)
			{
				if (SFSllxll.Instance.ProfileInfo.IsPrimaryProfileAvailable)
				{
					SetCurrentChoose(eProfileChooseState.PRIMERY);
					EventManager.Instance.callEvent(InGameEvent.SFS_PROFILE_CHOSEN, SFSllxll.Instance.ProfileInfo.Profile);
				}
				else
				{
					SetCurrentChoose(eProfileChooseState.PRIMERY);
					SFSllxll.Instance.RequestProfileCreation();
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only after ProfileChoosen has stored _loginNotifications; before that it only logs. The
	/// season change and the tournament result are checked independently, so both can fire on one
	/// login.
	/// </summary>
	public void CheckLoginNotifications()
	{
		Debug.Log("CheckLoginNotifications");
		if(_loginNotifications!=null)
		{
			Debug.Log("_loginNotifications != null");
			if (_loginNotifications.season_change)
			{
				Debug.Log("LoginNotification: Season Change");
				Globals.Instance.State.LeagueManager.SetChangeSeason(null, true);
			}
			// A negative tournament_id means no tournament, so only ids of 0 or more open the
			// results dialog.
			if (_loginNotifications.tournament_notification != null && _loginNotifications.tournament_notification.tournament_id >= 0)
			{
				Debug.Log("<color=cyan>tournament_notification stage:" 
				          + _loginNotifications.tournament_notification.stage + 
				          "    tournament_id:" + 
				          _loginNotifications.tournament_notification.tournament_id + 
				          "    Reward: points:" + 
				          _loginNotifications.tournament_notification.points + "</color>");
				
                
                WTResultsDialog.Show(_loginNotifications.tournament_notification);

				
			}
		}
		
	}
	
	
	/// <summary>
	/// Signs out of Google Play Games and turns off the EnableGPG setting.
	/// </summary>
	public void DisableGPS()
	{
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
		Singleton<Settings>.Instance.EnableGPG = false;
	}

	/// <summary>
	/// Returns NONE when the key was never written.
	/// </summary>
	public eProfileChooseState GetCurrentChoose()
	{
		return (eProfileChooseState)PlayerPrefs.GetInt(CHOOSE_KEY, (int)eProfileChooseState.NONE);
	}
	
	public void SetCurrentChoose(eProfileChooseState state)
	{
		Debug.Log("SFSRoster: SetCurrentChoose = " + state.ToString());
		// Save flushes the choice to disk at once instead of waiting for a normal application
		// quit.
		PlayerPrefs.SetInt(CHOOSE_KEY, (int)state);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Stores PRIMERY only when a primary account exists. It selects no profile itself;
	/// ProfileRecieved and ProfileChoosen read the stored choice later.
	/// </summary>
	public void InitFromPrimaryProfile()
	{
		if (SFSllxll.Instance.ProfileInfo.Profile.primary_account != null)
		{
			SetCurrentChoose(eProfileChooseState.PRIMERY);
			Debug.Log("primary login" + SFSllxll.Instance.ProfileInfo.Profile.primary_account.login);
		}
		else
		{
			Debug.Log("SFSRoster: InitFromPrimaryProfile primary_account = null");
		}
	}

	/// <summary>
	/// Mirrors InitFromPrimaryProfile for the secondary account, storing SECONDERY only when that
	/// account exists.
	/// </summary>
	public void InitFromSecondaryProfile()
	{
		if (SFSllxll.Instance.ProfileInfo.Profile.secondary_account != null)
		{
			SetCurrentChoose(eProfileChooseState.SECONDERY);
			Debug.Log("secondary login" + SFSllxll.Instance.ProfileInfo.Profile.secondary_account.login);
		}
		else
		{
			Debug.Log("SFSRoster: InitFromSecondaryProfile secondary_account = null");
		}
	}

    /// <summary>
    /// Only the primary account is passed to Auth.InitFromProfile, so auth data follows the primary
    /// account whichever half is chosen.
    /// </summary>
    private void StoreDeviceID()
    {
        if (SFSllxll.Instance.ProfileInfo.Profile.primary_account != null)
        {
            Debug.Log(string.Format("DEVICE ID Current: {0}, chenged: {1} ", SFSllxll.Instance.UserData.Auth.DeviceID, SFSllxll.Instance.ProfileInfo.Profile.primary_account.login));
            SFSllxll.Instance.UserData.Auth.InitFromProfile(SFSllxll.Instance.ProfileInfo.Profile.primary_account);
        }
        else
        {
            Debug.Log("Primary account is null. Can`t store ID");
        }
    }
	
	/// <summary>
	/// Проверяем, соответсвует ли текущей выбор, тому, какой аккаунт был выбран в Профиле при успешном логине.
	/// </summary>
	/// <returns></returns> Returns true в случае успешного Recieve.
	private bool CheckProfileChoice()
	{
		// A stored choice is valid only when its half has both account and profile; NONE logs and
		// returns false.
		switch (GetCurrentChoose())
		{
			case eProfileChooseState.PRIMERY:
			
				
				return SFSllxll.Instance.ProfileInfo.IsPrimaryProfileAvailable;
			
				
			case eProfileChooseState.SECONDERY:
				
			
				return SFSllxll.Instance.ProfileInfo.IsSecondProfileAvailable;
				
			default:
				Debug.Log("SFSRoster: CheckProfileChoice() called before choice made!");
				break;
		}
		return false;
	}


}

}


/// <summary>
/// Holds the server's account pair and answers which halves are usable; a null profile makes each
/// availability check false.
/// </summary>
public class selrizoProfileInfo
{
	protected selrizo.Profile _profile;
	
	public selrizoProfileInfo()
	{
		
	}
	
	/// <summary>
	/// Looser than IsSecondProfileAvailable: it checks only secondary_profile and ignores
	/// secondary_account.
	/// </summary>
	public bool SecondProfileAvailable
	{
		get
		{
            return _profile != null? (_profile.secondary_profile != null): false;
        }
	}
	
	public selrizo.Profile Profile
	{
		get
		{
			return _profile;
		}
	}
	/// <summary>
	/// Set by SFSRoster to record which half is in use; ProfileRecieved resets it to true on each
	/// received profile.
	/// </summary>
	public bool PrimaryProfile { get; set; }

	/// <summary>
	/// The availability properties read the held pair on each access, so replacing it here changes
	/// their answers at once.
	/// </summary>
	public void Init(selrizo.Profile profile)
	{
		_profile = profile;
	}
	
	/// <summary>
	/// A half is available only when both its account and its profile are non-null; for example, an
	/// account with no profile yet is unavailable.
	/// </summary>
	public bool IsPrimaryProfileAvailable
	{
		get
		{
            return _profile != null? (_profile.primary_account != null && _profile.primary_profile != null): false;
        }   
	}
	public bool IsSecondProfileAvailable
	{
		get
		{
            return _profile != null ? (_profile.secondary_account != null && _profile.secondary_profile != null) : false;
		}   
	}
}

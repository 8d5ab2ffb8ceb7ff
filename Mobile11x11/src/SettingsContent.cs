/*
 * Fills the settings panel and keeps it in step with sound, music, Google Play Games sign-in and
 * language. Start lays out the player ID labels, builds the toggle and link buttons, and reads
 * current state from SoundManager and PlayGamesPlatform. Click handlers flip that state, repaint
 * the button and store the result in Settings. Dlg must be assigned before Start runs, because
 * Start and the sign-in handlers write to it. OnDestroy sends the chosen language to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingsContent : MonoBehaviour 
{
    /// <summary>
    /// Gap in pixels kept between the ID caption and the ID value once Start has spread them apart.
    /// </summary>
    private const int idTextPad = 130;
	[SerializeField]
	private DialogButtonCreator soundBtnCreator;
	[SerializeField]
	private DialogButtonCreator musicBtnCreator;
	[SerializeField]
	private DialogButtonCreator supportBtnCreator;
	[SerializeField]
	private DialogButtonCreator communityBtnCreator;
	[SerializeField]
	private DialogButtonCreator gpgBtnCreator;
    [SerializeField]
    private Selravex.UI.SelravexUILabel _gpgLabel;
	[SerializeField]
	private Flag flag;
	[SerializeField]
	private Selravex.UI.SelravexUILabel idTextLabel;
	[SerializeField]
	private Selravex.UI.SelravexUILabel idValueLabel;
	[SerializeField]
	private Selravex.UI.SelravexUILabel googlePlayInfo;

	private DialogButton _soundButton;
	private DialogButton _musicButton;
	private DialogButton _supportButton;
	private DialogButton _communityButton;
	private DialogButton _gpgButton;

    public List<SystemLanguage> Languges;
    public List<int> CountryID;
    [System.NonSerialized]
    public SettingsDialog Dlg;

    private int idx = 0;
    private int idTextWidth = 0;
    
    /// <summary>
    /// Runs after SettingsDialog.Awake has set Dlg, since the Google Play block below writes
    /// Dlg.AchievementsButtonEnabled.
    /// </summary>
    private void Start()
    {
		idValueLabel.text = SFSConnection.Instance.UserData.UserID.ToString();
        // Refreshes the caption text first so its width is current before the offsets below are
        // measured from it.
        idTextLabel.OnLanguageSwitch();
        // Example: caption 300 wide and value 100 wide gives delta 100, so the value moves right
        // 100. Then delta becomes (100+130)/2 = 115, and the caption moves 115 left while the
        // value moves 115 right. If the value is wider, the caption moves left by half the
        // difference instead, and the second step uses the caption width.
        float delta = Mathf.Abs((float)(idTextLabel.width - idValueLabel.width) / 2);
        if (idTextLabel.width > idValueLabel.width)
        {
            idValueLabel.transform.localPosition += Vector3.right * delta;
            delta = (idValueLabel.width + idTextPad) / 2f;
        }
        else
        {
            idTextLabel.transform.localPosition += Vector3.left * delta;
            delta = (idTextLabel.width + idTextPad) / 2f;
        }
        idTextLabel.transform.localPosition += Vector3.left * delta;
        idValueLabel.transform.localPosition += Vector3.right * delta;
        // Stored so OnLanguageSwitch can shift the value by half of any later change in caption
        // width.
        idTextWidth = idTextLabel.width;
        
        // Pads CountryID with zeros so that every entry in Languges has a matching country ID for
        // SetFlag.
        for (int i = CountryID.Count; i < Languges.Count; ++i)
        {
            CountryID.Add(0);
        }
        // Gives -1 when the current language is not listed; SetFlag then falls back to index 1.
        idx = Languges.IndexOf(Localization.Language);
 
		_soundButton = soundBtnCreator.CreateButton();
		EventDelegate.Add(_soundButton.Button.onClick, OnSoundClick);
		SetButton(_soundButton, MonoBehaviourSingleton<SoundManager>.Instance.MuteSFX);
		
		_musicButton = musicBtnCreator.CreateButton();
		EventDelegate.Add(_musicButton.Button.onClick, OnMusicClick);
		SetButton(_musicButton, MonoBehaviourSingleton<SoundManager>.Instance.MuteMusic);
		
		_supportButton = supportBtnCreator.CreateButton();
		EventDelegate.Add(_supportButton.Button.onClick, OnSupportClick);
		
		_communityButton = communityBtnCreator.CreateButton();
		EventDelegate.Add(_communityButton.Button.onClick, OnCommunityClick);

		_gpgButton = gpgBtnCreator.CreateButton();
		EventDelegate.Add(_gpgButton.Button.onClick, OnGpgClick);
		
		// SetButton treats true as "off", so a player who is not signed in sees a red "off"
		// button. The achievements button and the sign-in hint follow the same authentication
		// flag.
		bool enabled =  GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
		SetButton(_gpgButton, !enabled);
		Dlg.AchievementsButtonEnabled = enabled;
		googlePlayInfo.gameObject.SetActive(!enabled);
      
        SetFlag();

        // Outside the main screen, the Google Play, support and community controls are hidden. The
        // Dlg setter above already ignores the value there.
        if (GameManager.Instance.CurrentState.state != eGameState.E_MAIN_SCREEN)
        {
			_gpgButton.gameObject.SetActive(false);
		    _gpgLabel.gameObject.SetActive(false); 
			googlePlayInfo.gameObject.SetActive(false);
            _supportButton.gameObject.SetActive(false);
			_communityButton.gameObject.SetActive(false);
        }
    }

    public void OnLanguageSwitch()
    {
        // Keeps the value beside the caption after a language change. The width difference is
        // halved in integer math before the cast, so a change from 200 to 251 moves the value 25.
        idValueLabel.transform.localPosition += Vector3.right * (float)((idTextLabel.width - idTextWidth) / 2);
        idTextWidth = idTextLabel.width;
    }
    
    private void OnSupportClick()
    {
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("https://support.example/a/11x11/?p=android"); 		
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("https://support.example/a/11x11/?p=ios"); 		
		}
		else 
		{
			Application.OpenURL("https://support.example/a/11x11/?p=web"); 
		}
        
    }

    private void OnCommunityClick()
    {
        Application.OpenURL("https://www.facebook.com/11x11mobile/");
    }
    
	/// <summary>
	/// Toggles the SoundManager flag, then copies that same flag into Settings, so the two always
	/// match after a click.
	/// </summary>
	void OnSoundClick()
	{
		MonoBehaviourSingleton<SoundManager>.Instance.MuteSFX = !MonoBehaviourSingleton<SoundManager>.Instance.MuteSFX;
		SetButton(_soundButton, MonoBehaviourSingleton<SoundManager>.Instance.MuteSFX);
		Singleton<Settings>.Instance.MuteSound = MonoBehaviourSingleton<SoundManager>.Instance.MuteSFX;  
	}
	
	void OnMusicClick()
	{
		MonoBehaviourSingleton<SoundManager>.Instance.MuteMusic = !MonoBehaviourSingleton<SoundManager>.Instance.MuteMusic;
		SetButton(_musicButton, MonoBehaviourSingleton<SoundManager>.Instance.MuteMusic);
		Singleton<Settings>.Instance.MuteMusic = MonoBehaviourSingleton<SoundManager>.Instance.MuteMusic; 
	}

	/// <summary>
	/// Signs out when already signed in, otherwise starts sign-in.
	/// </summary>
	void OnGpgClick()
	{
		if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
		{
			DisableGPG();			
		}
		else
		{
			EnableGPG();
		}
	}

	/// <summary>
	/// Builds a default client configuration, activates the Play Games platform and starts
	/// authentication.
	/// </summary>
	void EnableGPG()
	{
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config =
            new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();

        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();

        // The callback ignores its completed argument and reads IsAuthenticated again, so button,
        // achievements button and Settings all follow the real state. A successful sign-in loads
        // ReinitScene.
        Social.localUser.Authenticate((bool completed) => 
		{
			Singleton<Mobile11x11.Globals>.Instance.State.ProfileRoster.SetCurrentChoose(Mobile11x11.SFSRoster.eProfileChooseState.NONE);
			bool enabled =  GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
			SetButton(_gpgButton, !enabled);
			Dlg.AchievementsButtonEnabled = enabled;
			Singleton<Mobile11x11.Globals>.Instance.State.Quests.UpdateGooglePlayAchievements();
			Singleton<Settings>.Instance.EnableGPG = enabled;

			if (enabled)
				UnityEngine.SceneManagement.SceneManager.LoadScene("ReinitScene");
		});   
	}

	/// <summary>
	/// Switches the roster back to the primary profile before signing out, then refreshes the
	/// controls. It calls Dlg.UpdateSize because showing the sign-in hint changes the content size.
	/// </summary>
	void DisableGPG()
	{ 	
		Singleton<Mobile11x11.Globals>.Instance.State.ProfileRoster.InitFromPrimaryProfile();
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
		SetButton(_gpgButton, !GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated());
		bool enabled =  GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
		Dlg.AchievementsButtonEnabled = enabled;
		Singleton<Settings>.Instance.EnableGPG = enabled;		
		googlePlayInfo.gameObject.SetActive(!enabled);
		Dlg.UpdateSize();	
	}

	/// <summary>
	/// true maps to red with alias "off", false to green with "on". The sign-in button passes the
	/// negated authentication flag.
	/// </summary>
	void SetButton(DialogButton btn, bool mute)
	{
		if (mute)
		{
			btn.Type = ButtonType.DialogRed;
		    btn.Label.Alias = "off";
		}
		else
		{
			btn.Type = ButtonType.DialogGreen;
	        btn.Label.Alias = "on";
		}
	}

    void SetFlag()
    {
        if (idx < 0)
        {
            Debug.LogWarning("SettingsContent: Current Language is not setup. Set to 1");
            idx = 1;
        }
        // idx must index CountryID; the padding in Start makes this hold for every index of
        // Languges.
        flag.CountryID = CountryID[idx];
    }

    public void OnFlagClick()
    {
		ChooseLanguageDialog.Show(OnLanguageSelected);
	}

    /// <summary>
    /// Maps the chosen language to its position in Languges, then switches the localization
    /// language and the flag picture.
    /// </summary>
    void OnLanguageSelected(SystemLanguage lang)
    {
        idx = Languges.IndexOf(lang);
        Localization.SetTargetLanguage(Languges[idx]);
        SetFlag();

		MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
    }

    private void OnDestroy()
    {
        Debug.Log("----------------------Save Settings---------------------");
        // Sends the team kit shirt and the name of the language at idx to the server when the
        // panel is destroyed.
        SFSllxll.Instance.SetCommonInfoRequest(null, Singleton<Mobile11x11.Globals>.Instance.State.Team.Kit.GetRequestShirt(), -1, Languges[idx].ToString());
    }
}

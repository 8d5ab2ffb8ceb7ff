/*
 * Builds the settings dialog around a SettingsContent and holds the extra buttons along its
 * bottom. Awake creates the content and gives it a back reference. It then adds a debug toggle
 * when debugging is on and an achievements button on the main screen. Language switches are
 * handled a frame late, so the content can realign its ID labels before the dialog resizes.
 */
using System.Collections.Generic;
using selrizo;
using Mobile11x11;
using UnityEngine;

public class SettingsDialog : MainDialog
{
    private SettingsContent settingsContent;
    private DialogButton debugButton;
    
    public static void Show()
    {
        SelravexUIRoot.Instance.Mount<SettingsDialog>("settings_dialog");
    }
    
    protected override void Awake()
    {
        base.Awake();
        CreateDialog();
        
        Title = "settings_dialog_title";

        settingsContent = AddContent<SettingsContent>(GlobalVars.SettingsContentPath);
        // SettingsContent.Start reads this reference, so it is set right after the content is
        // added.
        settingsContent.Dlg = this;
        
        SetContentPad(60, 60, 60, 60);

        openSound = GlobalVars.SoundButtonClick;
        
        DialogButton[] btns = null;
        
        if (Singleton<Globals>.Instance.State.DebugOn)
        {
            debugButton = Utils.CreateDialogButton();
            debugButton.Type = ButtonType.DialogGreen;
            debugButton.Height = 120;
            debugButton.Width = 180;
            debugButton.Label.Type = Selravex.UI.SelravexUILabel.Types.SINGLE;
            debugButton.CloseDialogOnClick = false;
            EventDelegate.Add(debugButton.Button.onClick, OnDebugClick);
            
            btns = new[] {debugButton};
            UpdateDebugButton();
        }
        
        // On the main screen the achievements button is placed first. AchievementsButtonEnabled
        // relies on that, reading buttons[0] only in this state.
        if (GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN)
        {
            var gpgAchievementsButton = Utils.CreateDialogButton();
            gpgAchievementsButton.Type = ButtonType.DialogBlue;
            gpgAchievementsButton.Height = 120;
            gpgAchievementsButton.Label.Alias = "google_achievements";
            gpgAchievementsButton.Label.Format("achievement_icon");
            gpgAchievementsButton.CloseDialogOnClick = false;
            EventDelegate.Add(gpgAchievementsButton.Button.onClick, OpenGoogleAchievements);
        
            if (Singleton<Globals>.Instance.State.DebugOn)
            {
                btns = new[] {gpgAchievementsButton, debugButton};
            }
            else
            {
                btns = new[] {gpgAchievementsButton};
            }
        }
        
        if (btns != null)
        {
            AddButtons(btns);
        }
        
        // This static event is unsubscribed in OnDestroy, so a destroyed dialog is not called.
        Localization.LanguageSwitched += OnLanguageSwitch;
    }
    
    private void OnLanguageSwitch()
    {
        StartCoroutine(OnLanguageSwitchCor());
    }
    
    private System.Collections.IEnumerator OnLanguageSwitchCor()
    {
        // Waits one frame, so the content realignment and UpdateSize run after the switch event,
        // not inside it.
        yield return null;
        settingsContent.OnLanguageSwitch();
        UpdateSize();
    }
    
    private void OnDebugClick()
    {
        // Flips the global debug flag and shows or hides the first UI module named "Debug" to
        // match.
        Singleton<Globals>.Instance.IsDebug = !Singleton<Globals>.Instance.IsDebug;
        List<SelravexUIModule> modules = SelravexUIRoot.Instance.GetModules();
        for (int i = 0; i < modules.Count - 1; i++)
        {
            if (modules[i].ModuleName == "Debug")
            {
                modules[i].gameObject.SetActive(Singleton<Globals>.Instance.IsDebug);
                break;
            }
        }
        UpdateDebugButton();
    }
    
    private void UpdateDebugButton()
    {
        if (Singleton<Globals>.Instance.IsDebug)
        {
            debugButton.Type = ButtonType.DialogGreen;
            debugButton.Label.text = "Dbg on";
        }
        else
        {
            debugButton.Type = ButtonType.DialogRed;
            debugButton.Label.text = "Dbg off";
        }
    }
    
	private void OpenGoogleAchievements()
	{
		GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	/// <summary>
	/// Off the main screen, buttons[0] may be the debug button or may not exist, so reads return
	/// false and writes are dropped.
	/// </summary>
	public bool AchievementsButtonEnabled
	{
		get
		{
			if (GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN)
				return buttons[0].ButtonEnabled;

			return false;
		}
		set
		{
			if (GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN)
				buttons[0].ButtonEnabled = value;
		}
	}

    protected override void OnDestroy()
    {
        Localization.LanguageSwitched -= OnLanguageSwitch;
        base.OnDestroy();
    }
}

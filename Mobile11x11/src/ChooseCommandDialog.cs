/*
 * Shows a welcome dialog that holds ChooseCommandContent and a Save button, with no close button
 * and no close on Back. Save stores the chosen name and country on the team state, shows the
 * preloader and requests team generation from the server. The dialog stays open until
 * SFS_TEAM_GENERATED arrives. That event hides the preloader, destroys the dialog and fires the
 * MAIN_GUI tutorial trigger. An empty name only shows an error.
 */
using System.Collections.Generic;
using Facebook.Unity;
using Mobile11x11;
using UnityEngine;

public class ChooseCommandDialog : MainDialog
{
	private ChooseCommandContent _chooseCommandContent;

	public static void Show()
	{
		SelravexUIRoot.Instance.Mount("choose_command_dialog");
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "welcome";
		dialogScript.CloseBtn.gameObject.SetActive(value: false);
		CloseOnBack = false;
		_chooseCommandContent = AddContent<ChooseCommandContent>(GlobalVars.ChooseCommandContentPath);
		// TeamGenerated removes this listener, so it handles one generation event.
		EventManager.Instance.addEventListener(InGameEvent.SFS_TEAM_GENERATED, TeamGenerated);
		SetContentPad(50, 50, 120, 80);
		DialogButton dialogButton = Utils.CreateDialogButton();
		dialogButton.Type = ButtonType.DialogGreen;
		dialogButton.Label.Alias = "save";
		// The dialog must stay open after Save until TeamGenerated destroys it.
		dialogButton.CloseDialogOnClick = false;
		EventDelegate.Add(dialogButton.Button.onClick, OnSaveClick);
		DialogButton[] buttons = new DialogButton[1]
		{
			dialogButton
		};
		AddButtons(buttons);
		ButtonsDepthAdjustment = -10;
	}

	private void TeamGenerated(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		Debug.Log("TeamGenerated");
		EventManager.Instance.removeEventListener(InGameEvent.SFS_TEAM_GENERATED, TeamGenerated);
		Preloader.Instance.Hide();
		DestroyDialog();
		MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.MAIN_GUI);
	}

	private void OnSaveClick()
	{
		string commandName = _chooseCommandContent.GetCommandName();
		if (!string.IsNullOrEmpty(commandName))
		{
			int currentCountryID = _chooseCommandContent.CurrentCountryID;
			Singleton<Globals>.Instance.State.Team.RealName = commandName;
			// The entered name goes to RealName, while Name gets the placeholder.
			Singleton<Globals>.Instance.State.Team.Name = Parameters.PLACEHOLDER_FOR_PLAYER_NAME;
			Singleton<Globals>.Instance.State.Team.CountryID = currentCountryID;
			Preloader.Instance.Show();
			SFSllxll.Instance.RequestTeamGeneration();
			SFSllxll.Instance.SetCommonInfoRequest(commandName, null, currentCountryID, null);
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			// The entered team name is sent as the registration-method parameter of the app event.
			dictionary["fb_registration_method"] = commandName;
			Dictionary<string, object> parameters = dictionary;
			FB.LogAppEvent("fb_mobile_complete_registration", null, parameters);
		}
		else
		{
			Utils.ShowMessageDialog("error", "command_name_empty");
		}
	}

	protected override void Update()
	{
		base.Update();
	}
}

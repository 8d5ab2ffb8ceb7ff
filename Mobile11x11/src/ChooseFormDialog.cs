/*
 * Opens the kit and rename dialog, except while the player is in a PvP tournament. Awake builds
 * both tab contents, links the kit tab back to this dialog and adds one shared green button whose
 * label and enabled state SelectTab sets for each tab. OnSave acts on the selected tab. A kit save
 * writes the state, sends it to the server and closes the dialog at once. A rename sends a request
 * and waits for SFS_CHANGE_NAME_OK, which OnChangeName handles by updating the local team and
 * closing the dialog.
 */
using Mobile11x11;
using UnityEngine;

/// <summary>
/// Two tabs: tab 0 edits the kit, tab 1 renames the team. The single button serves both tabs.
/// </summary>
public class ChooseFormDialog : MainTabsDialog
{
	private ChooseFormContent chooseFormContent;

	private ChangeNameContent changeNameContent;

	public static void Show()
	{
		if (Singleton<Globals>.Instance.State.PvPTournamentManager.IsInTournament)
		{
			Utils.ShowMessageDialog("attention", "you_in_tournament");
		}
		else
		{
			SelravexUIRoot.Instance.Mount("choose_form_dialog");
		}
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		TabButtonWidth = 600;
		ButtonsDepthAdjustment = 0;
		chooseFormContent = AddTabsContent<ChooseFormContent>(GlobalVars.ChooseFormContentPath, "choose_form_dialog_title");
		// Dlg must be set here, because ChooseFormContent.UpdateButtonState writes
		// Dlg.ButtonsEnable whenever a shirt is centred.
		chooseFormContent.Dlg = this;
		changeNameContent = AddTabsContent<ChangeNameContent>(GlobalVars.ChangeNameContentPath, "change_name_dialog_title");
		changeNameContent.Init();
		// Removed again in OnDestroy, so a destroyed dialog gets no rename confirmations.
		EventManager.Instance.addEventListener(InGameEvent.SFS_CHANGE_NAME_OK, OnChangeName);
		if (MonoBehaviourSingleton<TutorialController>.Instance.IsChooseForm())
		{
			// During the form tutorial the rename tab cannot be opened.
			tabButtons[1].Button.enabled = false;
		}
		SetContentPad(0, 0, 56, 15);
		SetFixedTabContentPad(left: false, right: false, bottom: true, top: true);
		DialogButton dialogButton = Utils.CreateDialogButton();
		dialogButton.tag = "TutorialSave";
		dialogButton.Type = ButtonType.DialogGreen;
		// The dialog stays open after a click so OnSave can decide when to close: at once for the
		// kit, after server confirmation for a rename, and not at all when validation fails.
		dialogButton.CloseDialogOnClick = false;
		EventDelegate.Add(dialogButton.Button.onClick, OnSave);
		DialogButton[] buttons = new DialogButton[1]
		{
			dialogButton
		};
		AddButtons(buttons);
	}

	public override void SelectTab(int index)
	{
		base.SelectTab(index);
		// Tab 0 reapplies the VIP lock for the centred shirt. Tab 1 re-enables the button, because
		// that lock does not apply to renaming.
		if (index == 0)
		{
			buttons[0].Label.Alias = "save";
			chooseFormContent.UpdateButtonState();
		}
		else
		{
			ButtonsEnable = true;
			UpdateChangeNameButton();
		}
	}

	private void OnChangeName(ExtentionBehaviour.CallEventArgs obj)
	{
		// The local count and name are updated only after the server confirms, so the next rename
		// is shown as paid.
		Singleton<Globals>.Instance.State.CountNicknameUpdate++;
		Singleton<Globals>.Instance.State.Team.RealName = changeNameContent.chooseCommandContent.GetCommandName();
		Singleton<Globals>.Instance.State.Team.CountryID = changeNameContent.chooseCommandContent.CurrentCountryID;
		Utils.ShowMessageDialog("congratulations", "change_name_message_ok", true, true, true, "continue", null);
		DestroyDialog();
	}

	private void UpdateChangeNameButton()
	{
		// The first rename is free. Each later one costs 300 boosts, the same amount checked in
		// OnSave.
		if (Singleton<Globals>.Instance.State.CountNicknameUpdate > 0)
		{
			buttons[0].Label.Alias = "image_value58";
			buttons[0].Label.Format("booster_icon_big", 300);
		}
		else
		{
			buttons[0].Label.Alias = "change_free";
		}
	}

	private void OnSave()
	{
		if (selectedTabIndex == 0)
		{
			Singleton<Globals>.Instance.State.Team.Kit.Type = chooseFormContent.KitType;
			Singleton<Globals>.Instance.State.Team.Kit.PrimaryColor = chooseFormContent.PrimaryColor;
			Singleton<Globals>.Instance.State.Team.Kit.SecondaryColor = chooseFormContent.SecondaryColor;
			Singleton<Globals>.Instance.State.Team.Kit.ThirdColor = chooseFormContent.ThirdColor;
			// Runs after all four kit fields are written into state, before the kit is sent to the
			// server.
			Singleton<Globals>.Instance.State.Team.UpdateGuestKit();
			SFSllxll.Instance.SaveKit(Singleton<Globals>.Instance.State.Team.Kit);
			EventManager.Instance.callEvent(InGameEvent.FORM_CHANGED, null);
			DestroyDialog();
			return;
		}
		Debug.Log(changeNameContent.chooseCommandContent.GetCommandName() + "    " + changeNameContent.chooseCommandContent.CurrentCountryID);
		// A blank or whitespace-only name stops here, since GetCommandName returns null for it.
		if (string.IsNullOrEmpty(changeNameContent.chooseCommandContent.GetCommandName()))
		{
			Utils.ShowMessageDialog("error", "command_name_empty");
			return;
		}
		eShopProblems problem = eShopProblems.E_NONE;
		// problem is filled only when the boost check runs; the free first rename skips it.
		if (Singleton<Globals>.Instance.State.CountNicknameUpdate > 0 && !Singleton<Globals>.Instance.CkBuyAvailability(300, eCurrency.E_BOOST, out problem))
		{
			Utils.ShowProblemDialog(problem, 300f);
			return;
		}
		SFSllxll.Instance.ChangeNameAndCountry(changeNameContent.chooseCommandContent.GetCommandName(), changeNameContent.chooseCommandContent.CurrentCountryID);
		// Disabled to stop repeated requests while waiting for SFS_CHANGE_NAME_OK.
		buttons[0].ButtonEnabled = false;
	}

	protected override void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.SFS_CHANGE_NAME_OK, OnChangeName);
		base.OnDestroy();
		// The tutorial is told the dialog closed on every destroy, whichever tab or path closed
		// it.
		MonoBehaviourSingleton<TutorialController>.Instance.ChooseFormClosed();
	}
}

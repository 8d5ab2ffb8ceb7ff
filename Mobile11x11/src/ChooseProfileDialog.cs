using Mobile11x11;

/// <summary>
/// Asked at login when the secondary account's profile is not the primary account's: the user
/// goes on with one of them (or has a profile made on the primary account, which has none). The
/// choice is stored, and the login goes on as SFSRoster does for a stored choice; the secondary
/// account's profile is taken by linking the login's account to it (its answer is that choice's).
/// </summary>
public class ChooseProfileDialog : MainDialog
{
	private ChooseProfileContent _content;

	public static ChooseProfileDialog Show()
	{
		ChooseProfileDialog dialog = SelravexUIRoot.Instance.Mount<ChooseProfileDialog>("choose_profile_dialog");
		if (dialog != null)
		{
			dialog._content.Init(SFSllxll.Instance.ProfileInfo);
		}
		return dialog;
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "choose_profile";
		// The login waits for the choice, so the dialog cannot be closed without one.
		ShowCloseButton(false);
		CloseOnBack = false;
		_content = AddContent<ChooseProfileContent>(GlobalVars.ChooseProfileContentPath);
		_content.OnPrimaryClick = OnPrimaryClick;
		_content.OnSecondaryClick = OnSecondaryClick;
		SetContentPad(60, 60, 60, 60);
	}

	private void OnPrimaryClick()
	{
		SFSRoster roster = Singleton<Globals>.Instance.State.ProfileRoster;
		if (SFSllxll.Instance.ProfileInfo.IsPrimaryProfileAvailable)
		{
			roster.InitFromPrimaryProfile();
			EventManager.Instance.callEvent(InGameEvent.SFS_PROFILE_CHOSEN, SFSllxll.Instance.ProfileInfo.Profile);
		}
		else
		{
			// As SFSRoster does: primary is stored before the creation request, and the Profile that
			// answers it is checked against the primary account.
			roster.SetCurrentChoose(SFSRoster.eProfileChooseState.PRIMERY);
			SFSllxll.Instance.RequestProfileCreation();
		}
		DestroyDialog();
	}

	private void OnSecondaryClick()
	{
		Singleton<Globals>.Instance.State.ProfileRoster.InitFromSecondaryProfile();
		SFSllxll.Instance.RequestLinkAccounts();
		DestroyDialog();
	}
}

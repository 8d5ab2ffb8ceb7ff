/*
 * Mounts the promotion dialog by name. Awake builds it with a congratulation title, creates and
 * initializes the promotion content at once, and adds one green "continue" button that closes the
 * dialog. A refresh is passed on to that content.
 */
using Selravex.UI;

public class LeagueUpDialog : MainDialog
{
	public static void Show()
	{
		SelravexUIRoot.Instance.Mount<LeagueUpDialog>("league_up_dialog");
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		base.Title = "league_congratulation";
		LeagueUpContent content = AddContent<LeagueUpContent>(GlobalVars.LeagueUpContentPath);
		content.Init();
		SetContentPad(60, 200, 60, 30);
		DialogButton dialogButton = Utils.CreateDialogButton();
		dialogButton.CloseDialogOnClick = true;
		dialogButton.Type = ButtonType.DialogGreen;
		dialogButton.Label.Alias = "continue";
		AddButtons(dialogButton);
	}

	protected override void OnRefresh()
	{
		base.OnRefresh();
		GetComponentInChildren<LeagueUpContent>().OnRefresh();
	}
}

using selrizo.pvp;

/// <summary>
/// Shown when the PvP season's reward arrives (already credited by LeagueManager), with a single
/// Continue button that closes it.
/// </summary>
public class LeagueFinishDialog : MainDialog
{
	private LeagueFinishContent _content;

	public static LeagueFinishDialog Show(SeasonReward reward)
	{
		LeagueFinishDialog dialog = SelravexUIRoot.Instance.Mount<LeagueFinishDialog>("league_finish_dialog");
		if (dialog != null)
		{
			dialog._content.Init(reward);
		}
		return dialog;
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "league_season_finished";
		_content = AddContent<LeagueFinishContent>(GlobalVars.LeagueFinishContentPath);
		SetContentPad(60, 60, 60, 30);
		DialogButton dialogButton = Utils.CreateDialogButton();
		dialogButton.Type = ButtonType.DialogGreen;
		dialogButton.Label.Alias = "continue";
		AddButtons(dialogButton);
	}
}

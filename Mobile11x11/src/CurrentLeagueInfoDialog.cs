using Selravex.UI;

/// <summary>
/// The user's own league: the league stages with the present one lit, and the points each of its
/// divisions needs (LeagueInfoContent with its division block).
/// </summary>
public class CurrentLeagueInfoDialog : MainDialog
{
	public static CurrentLeagueInfoDialog Show()
	{
		return SelravexUIRoot.Instance.Mount<CurrentLeagueInfoDialog>("current_league_info_dialog");
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "current_league";
		// The content's Awake reads league state as soon as it is added.
		AddContent<LeagueInfoContent>(GlobalVars.CurrentLeagueInfoContentPath);
		SetContentPad(20, 20, 30, 30);
	}
}

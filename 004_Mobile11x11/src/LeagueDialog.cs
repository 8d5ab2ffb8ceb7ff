using Mobile11x11;

/// <summary>
/// The PvP league: the user's league table with its play button, and the alliance rating.
/// </summary>
public class LeagueDialog : MainTabsDialog
{
	public static LeagueDialog Show()
	{
		return SelravexUIRoot.Instance.Mount<LeagueDialog>("league_dialog");
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		TabButtonWidth = 530;
		MyLeagueListContent myLeague = AddTabsContent<MyLeagueListContent>(GlobalVars.MyLeagueListContentPath, "my_league");
		AddTabsContent(GlobalVars.LeagueRatingContentPath, "rating");
		// Without a league yet the content shows its "not in a league" part instead of the table.
		if (Singleton<Globals>.Instance.State.LeagueManager.IsInitialized)
		{
			myLeague.InitLeagueInfo();
		}
		SetContentPad(30, 30, 30, 30);
	}
}

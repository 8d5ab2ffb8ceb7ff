using Mobile11x11;

/// <summary>
/// The PvP league: the user's league table with its play button, and the alliance rating.
/// </summary>
public class LeagueDialog : MainTabsDialog
{
	private MyLeagueListContent _myLeague;

	public static LeagueDialog Show()
	{
		return SelravexUIRoot.Instance.Mount<LeagueDialog>("league_dialog");
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		TabButtonWidth = 530;
		_myLeague = AddTabsContent<MyLeagueListContent>(GlobalVars.MyLeagueListContentPath, "my_league");
		AddTabsContent(GlobalVars.LeagueRatingContentPath, "rating");
		// The table's members come with the league the server answers (UpdateLeague raises the update).
		EventManager.Instance.addEventListener(InGameEvent.UI_LEAGUE_DIALOG_UPDATE, OnLeagueUpdate);
		SFSllxll.Instance.RequestPvpLeague();
		// The rating tab shows the last alliance list fetched, here the alliances by their points.
		SFSllxll.Instance.GetAllianceRatingList();
		// The league's pending dialogs (league change, season reward) show over it, as over the tournament dialogs.
		GameApp.Instance.StartCoroutineInstance(Singleton<Globals>.Instance.State.LeagueManager);
		SetContentPad(30, 30, 30, 30);
	}

	protected override void OnShow()
	{
		base.OnShow();
		TutorialController.Instance.OnTrigger(eTutorTrigger.LEAGUE);
	}

	protected override void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.UI_LEAGUE_DIALOG_UPDATE, OnLeagueUpdate);
		base.OnDestroy();
	}

	private void OnLeagueUpdate(ExtentionBehaviour.CallEventArgs args)
	{
		_myLeague.SelectContent();
		// Without a league (a season just ended) the content shows its "not in a league" part instead of the table.
		if (Singleton<Globals>.Instance.State.LeagueManager.IsInitialized)
		{
			_myLeague.InitLeagueInfo();
		}
	}
}

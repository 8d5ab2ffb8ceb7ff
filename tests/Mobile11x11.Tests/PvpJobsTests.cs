using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using Mobile11x11;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static JobSteps;

// From the program's start against the game server stand-in: a PvP league match, the league's
// ranking and seasons, the PvP tournaments.
[Collection("Engine")]
public class PvpJobsTests : IDisposable
{
    private readonly GameServerHost _server;

    public PvpJobsTests()
    {
        Host.Reset();
        Host.AssetsRoot = Program.FindAssets();
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.PvpJobsTests");
        if (Directory.Exists(Host.DataRoot))
        {
            Directory.Delete(Host.DataRoot, true);
        }
        PlayerPrefs.DeleteAll();
        _server = GameServerHost.Start(0, 0, Host.AssetsRoot);
        GlobalPaths.ServerPort = _server.HttpPort;
        // A new club names its team; the club reaches manager level 6, and the program is started again.
        Start();
        Until(() => Dialog<ChooseCommandDialog>() != null);
        Dialog<ChooseCommandDialog>().GetComponentInChildren<Selravex.UI.SelravexUIInput>().value = "Dynamo";
        Click(Dialog<ChooseCommandDialog>(), "save");
        Until(() => Globals.Instance.State.Team.TeamList.Count > 0);
        Account.Club.manager_level = 6;
        Tick(1);
        Host.Reset();
        Start();
        Until(() => CenterMenu.Instance != null && Globals.Instance.State.ManagerLevel == 6);
        Tick(1);
    }

    private static void Start()
    {
        Program.RegisterScenes();
        SceneManager.LoadScene("ReinitScene");
    }

    public void Dispose()
    {
        SceneManager.LoadScene("ReinitScene");
        Tick(0.2f);
        Host.Reset();
        _server.Stop();
    }

    private Account Account { get { return _server.Game.Find(SFSllxll.Instance.UserData.Auth.DeviceID); } }

    [Fact]
    public void LeagueMatchIsFoundPlayedAndChangesTheLeaguePoints()
    {
        int points = Account.Detailed.pvp_league.points;
        LeagueDialog.Show();
        Until(() => Dialog<MyLeagueListContent>() != null);
        UICamera.Click(Dialog<MyLeagueListContent>().playBtn.gameObject);
        Until(() => Dialog<BuilderDialog>() != null);
        Tick(0.5f);
        // The builder's bottom offers the auto line-up and the search; once an opponent is found, the auto line-up and the line-up's countdown.
        Assert.Equal(new[] { "auto", "search" }, BottomButtons().Select(b => b.Label.Alias));
        Click(Dialog<BuilderDialog>(), "search");
        Until(() => Dialog<BuilderDialog>().GetComponentsInChildren<DialogButton>().Any(b => b.Label.Alias == "timer"));
        Tick(0.5f);
        Assert.Equal(new[] { "auto", "timer" }, BottomButtons().Select(b => b.Label.Alias));
        Assert.Matches(@"\d+ s", BottomButtons()[1].Label.text);
        // The opponent's tab names the club found, and on it the two teams' tables have room for the players' names.
        BuilderContent builder = Dialog<BuilderDialog>().GetComponentInChildren<BuilderContent>();
        Assert.EndsWith(" " + Globals.Instance.State.CurrentMatch.Opponent.UIName, builder.transform.Find("Tabs/btnOpponent/label").GetComponent<UILabel>().text);
        UICamera.Click(builder.transform.Find("Tabs/btnOpponent").gameObject);
        Tick(0.2f);
        PlayerNameCell[] names = builder.GetComponentsInChildren<PlayerNameCell>();
        Assert.Equal(Globals.Instance.State.Team.TeamList.Count + Globals.Instance.State.CurrentMatch.Opponent.TeamList.Count, names.Length);
        Assert.All(names, c => Assert.Equal(c.Name.text, c.Name.processedText));
        UICamera.Click(builder.transform.Find("Tabs/btnScheme").gameObject);
        Click(Dialog<BuilderDialog>(), "timer");
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
        int[] score = PlayToTheEnd();
        Click(Dialog<MatchStatisticDialog>(), "continue");
        Until(() => SceneManager.GetActiveScene().name == "main_gui");

        // A win or a draw brings points, a loss none; the server paid the points, money and XP the client added.
        Assert.Equal(score[0] >= score[1], Account.Detailed.pvp_league.points > points);
        Assert.Equal(Account.Detailed.pvp_league.points, Globals.Instance.State.LeagueManager.CurrentPoints);
        Assert.Equal(Account.Club.money, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(Account.Club.xp, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_XP));
        Assert.Equal(0, Account.Detailed.login_notifications.pvp_match_id_to_restore);
    }

    [Fact]
    public void RestartDuringALeagueMatchRestoresItAndItIsPlayedToTheEnd()
    {
        LeagueDialog.Show();
        Until(() => Dialog<MyLeagueListContent>() != null);
        UICamera.Click(Dialog<MyLeagueListContent>().playBtn.gameObject);
        Until(() => Dialog<BuilderDialog>() != null);
        Tick(0.5f);
        Click(Dialog<BuilderDialog>(), "search");
        Until(() => Dialog<BuilderDialog>().GetComponentsInChildren<DialogButton>().Any(b => b.Label.Alias == "timer"));
        Tick(0.5f);
        Click(Dialog<BuilderDialog>(), "timer");
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
        long match = Account.Detailed.login_notifications.pvp_match_id_to_restore;

        Host.Reset();
        Start();
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
        Assert.Equal(match, Account.Detailed.login_notifications.pvp_match_id_to_restore);
        PlayRestoredMatchToTheEnd();
    }

    [Fact]
    public void RestartAtALeagueMatchsLineUpReopensItsBuilderAndItIsPlayedToTheEnd()
    {
        FindLeagueOpponent();
        string opponent = Globals.Instance.State.CurrentMatch.Opponent.Name;
        long start = Globals.Instance.TimeInfo.PvPStartTime;

        // Restarted at the line-up, the program opens the match's builder on the main screen, its opponent and countdown kept.
        Host.Reset();
        Start();
        Until(() => Dialog<BuilderDialog>() != null);
        Tick(0.5f);
        Assert.Equal("main_gui", SceneManager.GetActiveScene().name);
        Assert.Contains(Dialog<BuilderDialog>().GetComponentsInChildren<DialogButton>(), b => b.Label.Alias == "timer");
        Assert.Equal(eGameState.E_PVP_LEAGUE, Dialog<BuilderDialog>().BuilderType);
        Assert.Equal(opponent, Globals.Instance.State.CurrentMatch.Opponent.Name);
        Assert.InRange(Globals.Instance.TimeInfo.PvPStartTime, start - 1, start);
        Click(Dialog<BuilderDialog>(), "timer");
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
        PlayRestoredMatchToTheEnd();
    }

    [Fact]
    public void RestartAfterALeagueMatchsLineUpTimeFindsItsFirstHalfAndItIsPlayedToTheEnd()
    {
        FindLeagueOpponent();

        // Restarted once the line-up's time has run out, the program finds the first half under way, at the minute the server's half has reached, and plays it on.
        long halfStart = Globals.Instance.TimeInfo.PvPStartTime;
        _server.Game.TimeOffset += (GameService.LineUpSeconds + 30) * 1000;
        Host.Reset();
        Start();
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
        Assert.InRange(Viewer.TimeController.Instance.Time - (Globals.Instance.GetSelravexTime() - halfStart), -2, 2);
        PlayRestoredMatchToTheEnd();
    }

    /// <summary>A restored match played to its end and its statistics closed: the server holds no match to restore.</summary>
    private void PlayRestoredMatchToTheEnd()
    {
        PlayToTheEnd();
        Click(Dialog<MatchStatisticDialog>(), "continue");
        Until(() => SceneManager.GetActiveScene().name == "main_gui");
        Assert.Equal(0, Account.Detailed.login_notifications.pvp_match_id_to_restore);
    }

    [Fact]
    public void SeasonEndedWhileAwayPaysItsRewardAndStartsTheNextSeason()
    {
        Account.Detailed.pvp_league.points = 40;
        Account.Profile.season_end_date = 1;
        long money = Account.Club.money;
        Host.Reset();
        Start();
        Until(() => Dialog<LeagueFinishDialog>() != null);

        Assert.True(Account.Club.money > money);
        Assert.True(Account.Profile.season_end_date > 1);
        Assert.Equal(Account.Detailed.pvp_league.points, Globals.Instance.State.LeagueManager.CurrentPoints);
        Assert.Equal(Account.Profile.season_end_date, Globals.Instance.State.LeagueManager.EndDate);
        // The main screen's league panel shows the new season's league and points.
        Assert.Equal(Account.Detailed.pvp_league.league_level.ToString(), TopMenu.Instance.transform.Find("pvp/cupLbl").GetComponent<UILabel>().text);
        Assert.StartsWith(Account.Detailed.pvp_league.points + "/", TopMenu.Instance.transform.Find("pvp/barLbl").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TournamentIsJoinedScheduledPlayedAndItsResultsShown()
    {
        Account.Club.boosters = 100;
        // The rookie tournament is joined for its price while its section takes entries; it starts at once.
        PVPTournamentGridCell rookie = OpenRookieTournament();
        UICamera.Click(rookie.Button.Button.gameObject);
        Until(() => Dialog<PVPTournamentDialog>() != null);
        Assert.Equal(90, Account.Club.boosters);
        Assert.Equal(90, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        Assert.Equal(8, Globals.Instance.State.PvPTournamentManager.TournamentData.ParticipantCount);
        // The schedule's current stage is its first, the quarter-finals, with the user's pair.
        Assert.Equal(eTourStage.E_QUATER, Globals.Instance.State.PvPTournamentManager.TournamentData.CurrentStage);
        Assert.True(Globals.Instance.State.PvPTournamentManager.TournamentData.PlayerPod.HasPlayer);

        // Restarted once the first match is ordered, the program resumes it: its countdown runs on, the match centre's button opens its schedule.
        Until(() => Globals.Instance.State.PvPTournamentManager.matchCountDown > 0);
        // The grass, built meanwhile, adds its bonuses to the matches' rewards.
        Account.Detailed.buildings.Add(new selrizo.Building { id = 101, level = 1 });
        Host.Reset();
        Start();
        Until(() => CenterMenu.Instance != null && Globals.Instance.State.PvPTournamentManager.HasOpponent && Globals.Instance.State.PvPTournamentManager.matchCountDown > 0);
        Tick(1);
        UICamera.Click(BottomRightMenu.Instance.Matches.gameObject);
        Until(() => Dialog<PVPTournamentDialog>() != null);

        // Each of the user's matches is ordered and played until the user loses or wins the final.
        int matches = 0;
        while (StartNextTournamentMatch())
        {
            PlayToTheEnd();
            matches++;
            Click(Dialog<MatchStatisticDialog>(), "continue_timer");
            Until(() => SceneManager.GetActiveScene().name == "main_gui" && Dialog<PVPTournamentDialog>() != null);
            // The players injured in the match are offered healing.
            Tick(1);
            while (Dialog<HealPlayerDialog>() != null)
                Click(Dialog<HealPlayerDialog>(), "cancel");
        }
        selrizo.PvPTournaments state = Account.Detailed.pvp_tournaments;
        Assert.Equal(selrizo.PvPTournaments.PvPTournamentState.NONE, state.state);
        Assert.Equal(Globals.Instance.State.PvPTournamentManager.TournamentData.UserFinishedState.isUserLose ? 0 : 1, state.won_tournaments.Count);
        Assert.Equal(matches, (int)Globals.Instance.State.PvPTournamentManager.TournamentData.UserFinishedState.userStage - (int)eTourStage.E_EIGHTS);
        Assert.True(state.cooldowns.Single(c => c.id == 1).end_time > 0);
        Tick(0.5f);
        // The server paid each match's rewards as the client added them.
        Assert.Equal(Account.Club.money, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(Account.Club.xp, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_XP));
        Click(Dialog<WTResultsDialog>(), "continue");
        Until(() => Dialog<WTResultsDialog>() == null);
        Assert.Equal(Account.Detailed.pvp_league.points, Globals.Instance.State.LeagueManager.CurrentPoints);

        // Restarted before leaving the schedule, the program shows the results again once, from the login's backlog.
        int points = Account.Detailed.login_notifications.tournament_notification.points;
        Host.Reset();
        Start();
        Until(() => Dialog<WTResultsDialog>() != null);
        Tick(0.5f);
        Assert.Equal(points, Dialog<WTResultsDialog>().Content.Pvp_Notification.points);
        Click(Dialog<WTResultsDialog>(), "continue");
        Until(() => Account.Detailed.login_notifications.tournament_notification == null);
    }

    [Fact]
    public void TournamentWonByTechnicalWinsIsShownWonAndNotAsLostAtTheNextStart()
    {
        Account.Club.boosters = 100;
        PVPTournamentGridCell rookie = OpenRookieTournament();
        UICamera.Click(rookie.Button.Button.gameObject);
        Until(() => Dialog<PVPTournamentDialog>() != null);
        // Each match's opponent leaves it once it is on: a technical win, until the cup is won; the final is restored after a restart.
        while (StartNextTournamentMatch())
        {
            if (Globals.Instance.State.PvPTournamentManager.TournamentData.CurrentStage == eTourStage.E_FINAL)
            {
                Host.Reset();
                Start();
                Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
            }
            Assert.True(_server.Game.PvpOpponentLeaves(Account.Login));
            Until(() => Dialog<TechIssueDialog>() != null);
            Click(Dialog<TechIssueDialog>(), "continue_timer");
            Until(() => SceneManager.GetActiveScene().name == "main_gui");
        }
        Assert.Single(Account.Detailed.pvp_tournaments.won_tournaments);
        // The cup's cooldown is the server's.
        long cooldown = (Account.Detailed.pvp_tournaments.cooldowns.Single().end_time - _server.Game.Now) / 1000;
        Assert.InRange(Globals.Instance.State.PvPTournamentManager.GetCooldownById(1), cooldown - 2, cooldown + 1);
        Assert.Contains(Dialog<WTResultsDialog>().GetComponentsInChildren<Selravex.UI.SelravexUILabel>(), l => l.Alias == "wt_you_won_gold");
        Tick(0.5f);
        Assert.Equal(Account.Club.boosters, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        Assert.Equal(Account.Detailed.pvp_league.points, Globals.Instance.State.LeagueManager.CurrentPoints);
        Click(Dialog<WTResultsDialog>(), "continue");

        // The next start shows no notice that the user is out of the cup.
        Host.Reset();
        Start();
        Until(() => CenterMenu.Instance != null);
        Tick(1);
        Assert.Null(Dialog<WTResultsDialog>());
    }

    [Fact]
    public void TournamentCooldownIsSkippedForBoostersFromItsTile()
    {
        // The tournaments, looked at late one evening, show their badge at the next morning's first opening.
        _server.Game.TimeOffset = (long)(DateTime.Today.AddDays(1).AddHours(23) - DateTime.Now).TotalMilliseconds;
        Host.Reset();
        Start();
        Until(() => CenterMenu.Instance != null);
        Tick(1);
        OpenRookieTournament();
        // The program is closed, its prefs saved as the engine does at quit, and started the next morning.
        PlayerPrefs.Save();
        _server.Game.TimeOffset = (long)(DateTime.Today.AddDays(2).AddHours(6).AddSeconds(2) - DateTime.Now).TotalMilliseconds;
        Host.Reset();
        Start();
        Until(() => CenterMenu.Instance != null && BottomRightMenu.Instance.Matches.GetComponentInChildren<NotificationCntr>().Back.gameObject.activeSelf);

        // The rookie tournament was played a minute ago: an hour's cooldown is left.
        Account.Detailed.pvp_tournaments.cooldowns.Add(new selrizo.Cooldown { id = 1, end_time = _server.Game.Now + 3540000 });
        Account.Club.boosters = 100;
        Host.Reset();
        Start();
        Until(() => CenterMenu.Instance != null);
        Tick(1);
        PVPTournamentGridCell rookie = OpenRookieTournament();
        Assert.Equal("string_image_value58", rookie.Button.Label.Alias);

        UICamera.Click(rookie.Button.Button.gameObject);
        Until(() => rookie.Button.Label.Alias == "image_value58");
        Assert.Equal(100 - 24, Account.Club.boosters);
        Assert.Equal(100 - 24, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        Assert.True(Account.Detailed.pvp_tournaments.cooldowns.Single().end_time <= _server.Game.Now);
    }

    [Fact]
    public void LeagueTableListsTheServersLeagueWithTheUsersRowMarked()
    {
        LeagueDialog.Show();
        Until(() => Dialog<MyLeagueUserCell>() != null);
        MyLeagueListContent table = Dialog<MyLeagueListContent>();
        MyLeagueUserCell[] rows = table.GetComponentsInChildren<MyLeagueUserCell>();

        // The user and the six clubs the server plays, by points.
        Assert.Equal(7, rows.Length);
        Assert.Equal(rows.Select(r => int.Parse(r.cupsCountLbl.text)).OrderByDescending(p => p), rows.Select(r => int.Parse(r.cupsCountLbl.text)));
        Assert.Equal(table.selectColor, rows.Single(r => r.nameLbl.text == "Dynamo").GetComponent<UISprite>().color);

        // The rating tab, once the dialog shows (its first tab selected) and the alliances by their points have come: the server's alliances.
        Until(() => Globals.Instance.State.Alliance.LastListAlliances.Count > 0 && Dialog<LeagueDialog>().GetComponentsInChildren<TabButton>(true)[0].Selected);
        UICamera.Click(Dialog<LeagueDialog>().GetComponentsInChildren<TabButton>(true)[1].Button.gameObject);
        Until(() => Dialog<RatingCell>() != null);
        Assert.Equal(_server.Game.Alliances.Count, Dialog<LeagueRatingContent>().GetComponentsInChildren<RatingCell>().Length);
    }

    [Fact]
    public void OpponentLeavingTheMatchLosesItTechnicallyAndTheWinRaisesTheUserALeague()
    {
        Account.Detailed.pvp_league.points = 99;
        StartLeagueMatch();
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
        Assert.True(_server.Game.PvpOpponentLeaves(Account.Login));
        Until(() => Dialog<TechIssueDialog>() != null);
        Assert.Equal("technical_win", Dialog<TechIssueDialog>().Title);
        Click(Dialog<TechIssueDialog>(), "continue");
        Until(() => Dialog<MatchCentreDialog>() != null);
        Tick(0.5f);

        // 100 points make the second league: the league shows its league-up dialog.
        LeagueDialog.Show();
        Until(() => Dialog<LeagueUpContent>() != null);
        Assert.Equal(2, Globals.Instance.State.LeagueManager.CurrentLeague);
        Assert.Equal(0, Account.Detailed.login_notifications.pvp_match_id_to_restore);
        Tick(0.5f);
        Click(Dialog<LeagueUpDialog>(), "continue");
        Until(() => Dialog<LeagueUpDialog>() == null);
        Tick(0.5f);

        // The user's league info: the second league lit among the seven, its divisions' points, the user's first one (3) marked.
        UICamera.Click(Dialog<MyLeagueListContent>().currentLeagueInfoIcon.gameObject);
        Until(() => Dialog<CurrentLeagueInfoDialog>() != null);
        Transform info = Dialog<CurrentLeagueInfoDialog>().GetComponentInChildren<LeagueInfoContent>().transform;
        Assert.Equal(1f, info.Find("Stages/2/Select").GetComponent<UISprite>().alpha);
        Assert.True(info.Find("Divisions/3/Background").gameObject.activeSelf);
        Assert.Equal("100", info.Find("Divisions/3/Value").GetComponent<UILabel>().text);
        Tick(0.5f);
        // All the leagues, each with its first division's points.
        UICamera.Click(Dialog<MyLeagueListContent>().leagueInfoIcon.gameObject);
        Until(() => Dialog<LeagueInfoDialog>() != null);
        Assert.Equal("2750", Dialog<LeagueInfoDialog>().GetComponentInChildren<LeagueInfoContent>().transform.Find("Stages/7/Cups").GetComponent<Selravex.UI.SelravexUILabel>().text);
    }

    [Fact]
    public void SearchWithNoOpponentStopsAtItsTimeoutAndLeavesTheServersSearch()
    {
        _server.Game.PvpClubsPlay = false;
        long id = SFSllxll.Instance.UserData.UserID;
        SearchLeagueOpponent();
        Until(() => _server.Game.PvpSearches.Contains(id));
        // While the search runs, the opponent's tab (its pressed look under the find button) has no caption to fill.
        Assert.DoesNotContain(Dialog<BuilderDialog>().GetComponentsInChildren<UILabel>(), l => l.text.Contains("{"));
        Tick(Globals.Instance.Parms.TimeToStopSearchPvPOpponent);
        Until(() => Dialog<MessageDialog>() != null && !_server.Game.PvpSearches.Contains(id));
        Assert.Equal("pvp_search_cancel_title", Dialog<MessageDialog>().Title);
    }

    [Fact]
    public void QuickMessageInAMatchGoesToTheOpponentAndItsAnswerShows()
    {
        StartLeagueMatch();
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
        Transform panel = UnityEngine.Object.FindObjectOfType<Viewer.UI.TopPanelModuleController>().transform;
        UICamera.Click(panel.Find("Speaker").gameObject);
        UICamera.Click(panel.Find("PvpMessages/Message2").gameObject);

        // The club the server plays answers with the same message, in the opponent's bubble.
        Until(() => panel.Find("OpponentMessage").gameObject.activeSelf);
        Assert.Equal("pvp_message_good_game", panel.Find("OpponentMessage/Label").GetComponent<Selravex.UI.SelravexUILabel>().Alias);
        Assert.Equal("pvp_message_good_game", panel.Find("PlayerMessage/Label").GetComponent<Selravex.UI.SelravexUILabel>().Alias);
    }

    /// <summary>From the league's table to the builder, where the search for an opponent is started.</summary>
    private static void SearchLeagueOpponent()
    {
        LeagueDialog.Show();
        Until(() => Dialog<MyLeagueListContent>() != null);
        UICamera.Click(Dialog<MyLeagueListContent>().playBtn.gameObject);
        Until(() => Dialog<BuilderDialog>() != null);
        Tick(0.5f);
        Click(Dialog<BuilderDialog>(), "search");
    }

    /// <summary>From the league's table to the builder, where the search finds an opponent and the line-up's countdown runs.</summary>
    private static void FindLeagueOpponent()
    {
        SearchLeagueOpponent();
        Until(() => Dialog<BuilderDialog>().GetComponentsInChildren<DialogButton>().Any(b => b.Label.Alias == "timer"));
    }

    /// <summary>From the league's table to the match: the search finds an opponent, and the line-up is ready.</summary>
    private static void StartLeagueMatch()
    {
        FindLeagueOpponent();
        Tick(0.5f);
        Click(Dialog<BuilderDialog>(), "timer");
    }

    /// <summary>Skips each period of the match in the viewer; at half time the builder's ready goes on. Returns the user's and the opponent's goals.</summary>
    /// <summary>Waits for the tournament's next match to be ordered and starts it in the viewer; false once the results show.</summary>
    private static bool StartNextTournamentMatch()
    {
        Until(() => Dialog<WTResultsDialog>() != null || Dialog<PVPTournamentDialog>() != null && Dialog<PVPTournamentDialog>().GetComponentsInChildren<DialogButton>().Any(b => b.Label.Alias == "play")
            && Globals.Instance.State.PvPTournamentManager.matchCountDown > 0);
        if (Dialog<WTResultsDialog>() != null)
            return false;
        Click(Dialog<PVPTournamentDialog>(), "play");
        Until(() => Dialog<BuilderDialog>() != null);
        Tick(0.5f);
        // The line-up is filled again without the players injured before; tired players play all the same.
        Click(Dialog<BuilderDialog>(), "auto");
        Click(Dialog<BuilderDialog>(), "timer");
        if (Dialog<MessageDialog>() != null)
            Click(Dialog<MessageDialog>(), "play");
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
        return true;
    }

    private static int[] PlayToTheEnd()
    {
        UICamera.Click(UnityEngine.Object.FindObjectOfType<Viewer.UI.MediaPlayerModuleController>().transform.Find("Skip").gameObject);
        Until(() => Dialog<MatchStatisticDialog>() != null);
        while (MatchRecordController.Instance.needGenerateAditionTimes)
        {
            int periods = Viewer.DataController.Instance.gameFrames.Count;
            Click(Dialog<MatchStatisticDialog>(), "continue_timer");
            Until(() => Dialog<BuilderDialog>() != null);
            // The break's line-up is confirmed on its countdown; a team a player short (one sent off) has no confirm, and the countdown's end sends it.
            if (BottomButtons().Any(b => b.Label.Alias == "timer"))
                Click(Dialog<BuilderDialog>(), "timer");
            else
                Until(() => Selravex.Utils.GlobalTimer.GetTime >= Globals.Instance.TimeInfo.PvPStartTime);
            // The half plays once the opponent is ready to view it too.
            Until(() => Dialog<MatchStatisticDialog>() == null && Viewer.DataController.Instance.gameFrames.Count > periods && !Preloader.Instance.Active);
            UICamera.Click(UnityEngine.Object.FindObjectOfType<Viewer.UI.MediaPlayerModuleController>().transform.Find("Skip").gameObject);
            Until(() => Dialog<MatchStatisticDialog>() != null);
        }
        // The statistics are shown (laid out the frame after they are mounted) before they are read.
        Tick(0.5f);
        Viewer.DataController data = Viewer.DataController.Instance;
        int home = data.GetTotalHomeScore(), guest = data.GetTotalGuestScore();
        return data.LocalTeamIsHome ? new[] { home, guest } : new[] { guest, home };
    }

    /// <summary>The match centre's PvP tournaments: the rookie tournament's tile, once its section takes entries for a while.</summary>
    private static PVPTournamentGridCell OpenRookieTournament()
    {
        UICamera.Click(BottomRightMenu.Instance.Matches.gameObject);
        Until(() => Dialog<MatchCentreDialog>() != null);
        Tick(0.5f);
        UICamera.Click(Dialog<MatchCentreDialog>().GetComponentsInChildren<ImageItem>().First(i => i.MatchType == eMatchType.PVP_TOURNAMENT).gameObject);
        Until(() => Dialog<PVPTournamentGridCell>() != null);
        PVPTournamentGridCell rookie = Dialog<PVPTournamentListDialog>().GetComponentsInChildren<PVPTournamentGridCell>().First(c => c.Tour.id == 1);
        Until(() => rookie.Button.gameObject.activeInHierarchy && Globals.Instance.Parms.PvPTournamentParams.GetSectionParams(ePvPTournSection.CLASSIC).GetOpenTime() > 2);
        return rookie;
    }

    /// <summary>The buttons the builder shows at its bottom.</summary>
    private static DialogButton[] BottomButtons()
    {
        return Dialog<BuilderDialog>().GetComponentInChildren<BuilderBotButtonCntr>().GetComponentsInChildren<DialogButton>();
    }

    private static T Dialog<T>() where T : Component
    {
        return SelravexUIRoot.Instance == null ? null : SelravexUIRoot.Instance.GetModules().Select(m => m.GetComponentInChildren<T>()).LastOrDefault(c => c != null);
    }

    private static void Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; (i < 1500 || clock.Elapsed.TotalSeconds < 60) && !done(); i++)
        {
            Host.Tick(0.05f);
            Thread.Sleep(2);
        }
        Assert.True(done());
    }
}

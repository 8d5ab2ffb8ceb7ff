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

// From the program's start against the game server stand-in: the match centre, the
// championship, the world tour, the match viewer and the replays. Each match is generated on the device
// and played in the viewer; what the viewer, the statistics and the replay show is checked against it.
[Collection("Engine")]
public class MatchJobsTests : IDisposable
{
    private readonly GameServerHost _server;
    private int _seed = 11;

    public MatchJobsTests()
    {
        Host.Reset();
        Host.AssetsRoot = Program.FindAssets();
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.MatchJobsTests." + Environment.ProcessId);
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
        // The game's own restart (ReinitScene) drops what an earlier run in this process left, then loads InitScene.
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
    public void WorldTourCupIsPlayedThroughItsStagesWithTheViewersScores()
    {
        OpenMatchCentre();
        UICamera.Click(Tile(eMatchType.WORLD_TOUR));
        Tick(0.5f);
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<WTZoneBtn>().First(z => z.Type == eWTZones.E_OCEANIA).gameObject);
        Tick(0.5f);
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<WTCountryBtn>().First(c => c.Country.CountryId == 2).gameObject);
        // The cup's draw takes the engine's random numbers too. With this seed the engine injures a player of ours and books two others.
        _seed = 15;
        UnityEngine.Random.InitState(_seed);
        Assert.Single(Dialog<WTCountriesDialog>().GetComponentsInChildren<DialogButton>(), b => b.Label.Alias == "play");
        Click(Dialog<WTCountriesDialog>(), "play");
        WTTournamentData cup = Globals.Instance.State.WorldTour.CurrentTournament;
        Assert.Single(Dialog<WTTournamentDialog>().GetComponentsInChildren<DialogButton>(), b => b.Label.Alias == "play");

        long money = Account.Club.money, boosters = Account.Club.boosters;
        Score first = PlayMatch(() => PressPlay(Dialog<WTTournamentDialog>()));
        Assert.Equal(eMatchType.WORLD_TOUR, first.Type);
        // complete_wt_stage is sent as the match ends; the server's thread may not have had it yet.
        Until(() => Dialog<WTTournamentDialog>() != null && Account.Detailed.world_tour?.tournament != null);
        // With this seed the semi-final is won and the final is next; the prizes wait for the cup's end.
        Assert.True(first.Player > first.Opponent);
        selrizo.Tournament played = Account.Detailed.world_tour.tournament;
        Assert.Equal(cup.Country.Stages.Count - 1, played.stage);
        Assert.Equal(cup.Country.Stages[0], cup.CompletedStage);
        Assert.Equal(money, Account.Club.money);
        Assert.Equal(eTourStage.E_FINAL, cup.CurrentStage);
        // The players the engine injured in the match, not those it only booked: a heal dialog each, as the cup's screen shows again.
        Assert.NotEmpty(first.Injured);
        Assert.NotEmpty(first.BookedOnly);
        Assert.Equal(first.Injured, Globals.Instance.State.Team.TeamList.Where(p => p.HasInjury).Select(p => p.Number).OrderBy(n => n));
        Assert.Equal(first.Injured.Length, CloseHealDialogs());

        Score final = PlayMatch(() => PressPlay(Dialog<WTTournamentDialog>()));
        Until(() => Dialog<WTResultsDialog>() != null && Account.Detailed.world_tour.tournament.finished);
        bool won = final.Player > final.Opponent;
        Assert.Equal(won ? eMedal.E_MEDAL_GOLD : eMedal.E_MEDAL_SILVER, Globals.Instance.State.WorldTour.GetMedal(cup.Country));
        Assert.Equal((int)Globals.Instance.State.WorldTour.GetMedal(cup.Country), Account.Detailed.world_tour.zones.Single().country_progress.Single().stage);
        Assert.Equal(money + cup.Country.Stages.Where(s => s <= cup.LastPlayerWon).Sum(s => cup.Country.GetStagePrize(s)), Account.Club.money);
        Assert.Equal(boosters + (won ? cup.Country.Boosters : 0), Account.Club.boosters);
        Assert.Equal(Account.Club.money, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(Account.Club.boosters, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        // Each match won paid the client its XP, and the server the same.
        Assert.Equal(Account.Club.xp, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_XP));
        // The results show the medal and what the server paid for the cup.
        WTResultsContent results = Dialog<WTResultsDialog>().Content;
        Assert.Equal((string)Localization.Get(won ? "wt_you_won_gold" : "wt_you_won_silver"), Label(results, "_labelMessage"));
        Assert.Equal(new[] { Account.Club.money - money, Account.Club.boosters - boosters }.Where(v => v > 0).Select(v => v.ToString()),
            Label(results, "_labelReward").Split(' ', StringSplitOptions.RemoveEmptyEntries));
        Click(Dialog<WTResultsDialog>(), "continue");
        CloseHealDialogs();
        Assert.Null(Globals.Instance.State.WorldTour.CurrentTournament);
    }

    [Fact]
    public void ACountrysBestMedalStaysWhenALaterCupThereEndsWithNone()
    {
        var tour = new WorldTour();
        WTParmCountry country = Globals.Instance.Parms.WorldTourParms.GetCountry(2);
        tour.SetMedal(country, eMedal.E_MEDAL_SILVER);
        tour.SetMedal(country, eMedal.E_MEDAL_GOLD);
        // A later cup lost at its first stage, then one lost in the final.
        tour.SetMedal(country, eMedal.E_MEDAL_NONE);
        tour.SetMedal(country, eMedal.E_MEDAL_SILVER);
        Assert.Equal(eMedal.E_MEDAL_GOLD, tour.GetMedal(country));
        Assert.Equal(eTourStage.E_FINAL, tour.GetLastPassedStage(country));
        Assert.Equal(1, tour.GoldMedalsCount);
    }

    [Fact]
    public void AWorldTourRosterPlayerTakesHisTemplateFromTheWorldTour()
    {
        // The world tour's section, its first roster player naming a template, read into parameters with no championship yet.
        string text = GlobalLoad.GetText(GlobalPaths.GetPath("WorldTourParms"), string.Empty).Replace("{Player: GK, Number: 1,", "{Player: GK, Template: GK, Number: 1,");
        var parms = new Parameters();
        typeof(Parameters).GetMethod("InitWorldTourFromText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(parms, new object[] { text });
        Assert.NotNull(parms.WorldTourParms.GetPlayer("GK"));
        Assert.Same(parms.WorldTourParms.GetPlayer("GK"), parms.WorldTourParms.Teams[0].Roster[0].PlayerParam);
    }

    [Fact]
    public void ChampionshipToursArePlayedWithTheViewersScoresAndAWaitIsSkippedForBoosters()
    {
        OpenMatchCentre();
        UICamera.Click(Tile(eMatchType.CHAMPIONSHIP));
        Until(() => Dialog<ChampionshipDialog>() != null);
        selrizo.Championship season = Account.Detailed.championship;
        Assert.Equal(season.participants.Select(p => p.name), Division.Participants.Select(p => p.Name));
        string opponent = Globals.Instance.State.Championship.OpponentTeam.Name;
        long money = Account.Club.money, xp = Account.Club.xp;

        // With this seed the first half has a second yellow card.
        _seed = 3;
        Score first = PlayMatch(() => Click(Dialog<ChampionshipDialog>(), "play"));
        Assert.Equal(eMatchType.CHAMPIONSHIP, first.Type);
        Until(() => Dialog<ChampionshipDialog>() != null && Division.CurrentTour == 2);
        // The server paid the tour the money and XP its result screen showed.
        Assert.Equal(new[] { money + first.Reward[0], xp + first.Reward[1] }, new[] { Account.Club.money, Account.Club.xp });
        selrizo.Match mine = season.schedule[0].match.Find(m => m.team0 == opponent || m.team1 == opponent);
        Assert.Equal(mine.team1 == opponent ? new[] { first.Player, first.Opponent } : new[] { first.Opponent, first.Player }, new[] { mine.team0_score, mine.team1_score });
        ChampionshipParticipant me = Division.Participants.Find(p => p.IsPlayer);
        Assert.Equal(1, me.GamesPlayed);
        Assert.Equal(first.Player, me.ScoredGoals);
        Assert.Equal(season.participants.Find(p => p.is_player).score, me.Score);
        Assert.NotEqual(opponent, Globals.Instance.State.Championship.OpponentTeam.Name);

        // The next match waits; Play offers to skip the wait for boosters.
        long boosters = Account.Club.boosters;
        Action skip = () =>
        {
            Click(Dialog<ChampionshipDialog>(), "image_value47");
            Click(Dialog<ConfirmResourceUseDialog>(), "skip_championship");
            Until(() => Account.Detailed.championship.bought_match && Division.NextMatchTimeLeft <= 0);
            Assert.Equal(Account.Club.boosters, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        };
        skip();
        Assert.True(Account.Club.boosters < boosters);
        Score second = PlayMatch(() => Click(Dialog<ChampionshipDialog>(), "play"));
        Until(() => Dialog<ChampionshipDialog>() != null && Division.CurrentTour == 3);
        Assert.Equal(2, Division.Participants.Find(p => p.IsPlayer).GamesPlayed);
        Assert.Equal(first.Player + second.Player, Division.Participants.Find(p => p.IsPlayer).ScoredGoals);
        Assert.Equal(new[] { money + first.Reward[0] + second.Reward[0], xp + first.Reward[1] + second.Reward[1] }, new[] { Account.Club.money, Account.Club.xp });

        // The season's other tours, each once its wait has passed but tour 4, bought; the last one ends the season.
        Assert.Equal(8, season.participants.Count);
        Score last = second;
        long[] before = null;
        for (int tour = 3; tour < season.participants.Count; tour++)
        {
            if (tour != 4)
                PassTheWait();
            else
            {
                // The wait before tour 3 ran out, which set the client's count of bought matches back to 0:
                // skipping this wait costs the first price again, on the server too.
                boosters = Account.Club.boosters;
                skip();
                Assert.Equal(Globals.Instance.Parms.ChampionshipParms.RefreshPrice.GetNextPrice(0), boosters - Account.Club.boosters);
            }
            before = new[] { Account.Club.xp, Account.Club.money, Account.Club.boosters };
            last = PlayMatch(() => Click(Dialog<ChampionshipDialog>(), "play"));
            Until(() => Dialog<ChampionshipDialog>() != null && Division.CurrentTour == tour + 1);
        }
        // The season's end shows the place, the division of the next season and the place's prize, which
        // the last tour's reply paid (after the manager experience: XP, money, boosters).
        Until(() => Dialog<ChampionshipFinishedDialog>() != null);
        Assert.True(season.finished && Division.IsFinished);
        ChampionshipFinishedContent end = Dialog<ChampionshipFinishedDialog>().GetComponentInChildren<ChampionshipFinishedContent>();
        Assert.StartsWith(string.Format(Localization.Get("championship_finished_place").String, Division.GetPlayerPosition()), Label(end, "_positionLabel"));
        long[] prize = { Account.Club.xp - before[0] - last.Reward[1], Account.Club.money - before[1] - last.Reward[0], Account.Club.boosters - before[2] };
        Assert.Equal(prize.Where(v => v > 0).Select(v => v.ToString()), Label(end, "_rewardValueLabel").Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1));
        string next = Label(end, "_divisionValue");
        Click(Dialog<ChampionshipFinishedDialog>(), "continue");
        // Continue starts the next season in the division the screen told, the server's too.
        Click(Dialog<ChampionshipDialog>(), "continue");
        Until(() => !Division.IsFinished);
        Assert.Equal(next, Division.Number.ToString());
        Assert.Equal(Account.Detailed.championship.current_division_number, Division.Number);
        Assert.Equal(Account.Detailed.championship.participants.Select(p => p.name), Division.Participants.Select(p => p.Name));
        // The client credited each tour's reply, so its money and experience are the server's.
        Assert.Equal(new[] { Account.Club.money, Account.Club.xp, Account.Club.manager_xp, Account.Club.manager_level },
            new[] { eCurrency.E_MONEY, eCurrency.E_XP, eCurrency.E_MANAGER_XP }.Select(c => Globals.Instance.State.Resources.GetResourceCount(c)).Append(Globals.Instance.State.ManagerLevel));
    }

    /// <summary>
    /// Lets the championship's wait pass on both sides, ten seconds a frame, each frame's ping answered
    /// (the client's clock follows the server's) before the next.
    /// </summary>
    private void PassTheWait()
    {
        int pings = 0;
        Action<ExtentionBehaviour.CallEventArgs> answered = e => pings++;
        EventManager.Instance.addEventListener(InGameEvent.PING_RECIEVED, answered);
        while (Division.NextMatchTimeLeft > 0 || Account.Detailed.championship.next_match_time > _server.Game.Now)
        {
            _server.Game.TimeOffset += 10000;
            int sent = pings;
            Host.Tick(10);
            for (int i = 0; i < 200 && pings == sent; i++)
            {
                Thread.Sleep(5);
                Host.Tick(0);
            }
        }
        EventManager.Instance.removeEventListener(InGameEvent.PING_RECIEVED, answered);
    }

    [Fact]
    public void ReplayOfAPlayedMatchShowsItsScoreAndEvents()
    {
        // With this state the match has a penalty, which the events tab does not list.
        _seed = 1;
        OpenMatchCentre();
        UICamera.Click(Tile(eMatchType.CHAMPIONSHIP));
        Until(() => Dialog<ChampionshipDialog>() != null);
        Score played = PlayMatch(() => Click(Dialog<ChampionshipDialog>(), "play"));
        // The championship's back button leads to the match centre it was opened from, and there to the replays.
        Until(() => Dialog<ChampionshipDialog>() != null);
        UICamera.Click(Dialog<ChampionshipDialog>().GetComponentInChildren<FullscreenDialogScript>().BackBtn.gameObject);
        Until(() => Dialog<MatchCentreDialog>() != null && Dialog<ChampionshipDialog>() == null);
        Click(Dialog<MatchCentreDialog>(), "replays");
        Until(() => Dialog<ReplaysDialog>() != null);
        Tick(0.5f);
        Assert.Single(Globals.Instance.State.ReplayController.Replays);
        Click(Dialog<ReplaysDialog>(), "play");
        Until(() => SceneManager.GetActiveScene().name == "ReplayViewer" && ViewerReplay.ReplayTimeController.Instance.Frame > 0);
        // The replay plays on at x1 from the progress slider dragged to just before the first card, which the referee hands to the booked player's shirt.
        var exceptions = new System.Collections.Generic.List<string>();
        Application.LogCallback logged = (text, stack, type) => { if (type == LogType.Exception) exceptions.Add(text + stack); };
        Application.logMessageReceived += logged;
        int card = ViewerReplay.ReplayDataController.Instance.GetAllVisibleGameEvents().First(e => e.gEvent.EventType == Library11x11.GameEventType.YellowCard).frame;
        DragProgress((card - 10f) / ViewerReplay.ReplayTimeController.Instance.TottalCountGameFrame);
        Tick(3);
        Application.logMessageReceived -= logged;
        Assert.Empty(exceptions);
        Until(() =>
        {
            if (Dialog<MatchStatisticDialog>() != null)
            {
                return true;
            }
            UICamera.Click(UnityEngine.Object.FindObjectOfType<ViewerReplay.ReplayMediaPlayerModuleController>().transform.Find("Skip").gameObject);
            return false;
        });
        Tick(0.2f);
        Assert.Equal(played.Player + ":" + played.Opponent, Label(Dialog<MatchStatisticDialog>().GetComponentInChildren<MatchResultContent>(true), "_scoreLbl"));
        Assert.Equal(played.Events, Events());
    }

    [Fact]
    public void InjuredPlayersLeaveTheirPlacesAndAReserveDraggedOnPlaysTheSecondHalf()
    {
        OpenMatchCentre();
        UICamera.Click(Tile(eMatchType.CHAMPIONSHIP));
        Until(() => Dialog<ChampionshipDialog>() != null);
        // With this state the first half injures one of ours and one of theirs heavily; our substitute comes on, they have none.
        _seed = 113;
        Player[] injured = PlayToTheBreak(Library11x11.GameEventType.HeavyInjury);
        Assert.Equal(new[] { Library11x11.TeamType.HOME, Library11x11.TeamType.GUEST }, injured.Select(p => p.TeamType));
        // Ours has left his place to the substitute: the builder counts eleven, and Ready goes on.
        Assert.Equal(Library11x11.Positions.SUBSTITUTE, injured[0].CurrentPositionOnField);
        Assert.Equal(11, FieldInScheme.ValidPlayersCount);
        Click(Dialog<BuilderDialog>(), "ready");
        // Neither plays the second half: eleven of ours, ten of theirs.
        Assert.Empty(PlaySecondHalf(11, 10).Intersect(injured));

        // The next match, its wait skipped for boosters; with this state the first half sends one of ours off and injures another lightly.
        Action skip = () =>
        {
            Until(() => Dialog<ChampionshipDialog>() != null);
            Tick(0.5f);
            Click(Dialog<ChampionshipDialog>(), "image_value47");
            Click(Dialog<ConfirmResourceUseDialog>(), "skip_championship");
            Until(() => Account.Detailed.championship.bought_match && Division.NextMatchTimeLeft <= 0);
        };
        Until(() => Dialog<ChampionshipDialog>() != null && Division.CurrentTour == 2);
        skip();
        _seed = 1135;
        Player light = Assert.Single(PlayToTheBreak(Library11x11.GameEventType.LightInjury));
        Player sentOff = (Player)Viewer.DataController.Instance.GetAllGameEvents().Single(e => e.EventType == Library11x11.GameEventType.RedCard).FirstFootballer;
        // The one sent off has left his place for good, the injured one's is free, "9/10": a reserve dragged into it makes ten;
        // Cancel takes the reserve off and leaves the place free, and dragged on again, Ready plays him in the second half.
        Assert.Contains("9/10", Dialog<BuilderDialog>().GetComponentsInChildren<DialogButton>().Select(b => b.Label.text));
        DragReserveInto(light);
        Click(Dialog<BuilderDialog>(), "cancel");
        Tick(3);
        Assert.Contains("9/10", Dialog<BuilderDialog>().GetComponentsInChildren<DialogButton>().Select(b => b.Label.text));
        Player reserve = DragReserveInto(light);
        Click(Dialog<BuilderDialog>(), "ready");
        Library11x11.Footballer[] played = PlaySecondHalf(10, 11);
        Assert.Contains(reserve, played);
        Assert.Empty(played.Intersect(new[] { light, sentOff }));

        // A cup's semi-final (in a country whose matches can end level), three substitutions made at half time; with this state the second half
        // injures one of ours lightly and ends level.
        // At the extra-time break none is left ("3/3"): he has gone off, a reserve dragged into his place goes back, and Ready plays on with ten.
        Until(() => Dialog<ChampionshipDialog>() != null && Division.CurrentTour == 3);
        UICamera.Click(Dialog<ChampionshipDialog>().GetComponentInChildren<FullscreenDialogScript>().BackBtn.gameObject);
        Until(() => Dialog<MatchCentreDialog>() != null && Dialog<ChampionshipDialog>() == null);
        UICamera.Click(Tile(eMatchType.WORLD_TOUR));
        Tick(0.5f);
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<WTZoneBtn>().First(z => z.Type == eWTZones.E_OCEANIA).gameObject);
        Tick(0.5f);
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<WTCountryBtn>().First(c => c.Country.CountryId == 220).gameObject);
        Click(Dialog<WTCountriesDialog>(), "play");
        _seed = 10;
        Assert.DoesNotContain(PlayToTheBreak(Library11x11.GameEventType.LightInjury, () => PressPlay(Dialog<WTTournamentDialog>())), p => p.TeamType == Library11x11.TeamType.HOME);
        foreach (Player on in Globals.Instance.State.Team.TeamList.Where(p => p.CurrentPositionOnField != Library11x11.Positions.NONE && p.Position != Library11x11.Positions.GK).Take(3).ToList())
            DragReserveInto(on);
        Click(Dialog<BuilderDialog>(), "ready");
        Until(() => Dialog<MatchStatisticDialog>() == null);
        SkipToTheEnd();
        Click(Dialog<MatchStatisticDialog>(), "continue");
        Until(() => Dialog<BuilderDialog>() != null);
        light = Assert.Single(Injured(Library11x11.TimeNumber.SECOND_TIME, Library11x11.GameEventType.LightInjury), p => p.TeamType == Library11x11.TeamType.HOME);
        DragReserveInto(light);
        Assert.Equal("3/3", Label(Dialog<BuilderDialog>().GetComponentInChildren<SubstStat>(), "_stat"));
        Assert.Equal(10, Dialog<BuilderDialog>().GetComponentInChildren<FieldInScheme>().CountPlayers);
        Click(Dialog<BuilderDialog>(), "ready");
        Assert.DoesNotContain(light, PlaySecondHalf(10, 11, Library11x11.TimeNumber.EXTRA_TIME));

        // On the server the players rest and the fit field players beyond ten are heavily injured, read at a new login; with this state
        // the next match's first half injures one of ours lightly and sends another off with a second yellow, who is not put back on (a double
        // tap leaves him off): with no reserve to take the injured one's place, Ready plays on with nine, as after two red cards.
        Account.Detailed.kickers.ForEach(k => k.stamina = 100);
        foreach (selrizo.Kicker k in Account.Detailed.kickers.Where(k => k.injury == selrizo.InjuryType.NONE && k.position != selrizo.Position.GK).Skip(10))
            (k.injury, k.injury_update_time) = (selrizo.InjuryType.HEAVY, _server.Game.Now + 86400000);
        Host.Reset();
        Start();
        Until(() => CenterMenu.Instance != null && Globals.Instance.State.ManagerLevel == 6);
        Tick(1);
        OpenMatchCentre();
        UICamera.Click(Tile(eMatchType.CHAMPIONSHIP));
        skip();
        _seed = 3616;
        light = Assert.Single(PlayToTheBreak(Library11x11.GameEventType.LightInjury));
        sentOff = (Player)Viewer.DataController.Instance.GetAllGameEvents().Single(e => e.EventType == Library11x11.GameEventType.SecondYellowCard).FirstFootballer;
        Assert.False(sentOff.CanBeOnField());
        // The half was dragged past his second yellow card: his shirt shows the red card of the sending off.
        var shirt = ((System.Collections.Generic.Dictionary<Library11x11.Footballer, Transform>)typeof(Viewer.MasterPuppeteer).GetField("_players", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Viewer.MasterPuppeteer.Instance))[sentOff];
        Assert.True(((GameObject)typeof(Viewer.FootballerPuppet).GetField("_redCardObj", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(shirt.GetComponent<Viewer.FootballerPuppet>())).activeSelf);
        GameObject card = Dialog<BuilderDialog>().GetComponentsInChildren<PlayersGridSmallCell>().Single(c => c.Player == sentOff).gameObject;
        UICamera.Click(card);
        UICamera.Click(card);
        Tick(0.5f);
        Assert.Equal(Library11x11.Positions.NONE, sentOff.CurrentPositionOnField);
        Assert.Equal(9, FieldInScheme.ValidPlayersCount);
        Click(Dialog<BuilderDialog>(), "ready");
        Assert.Empty(PlaySecondHalf(9, 11).Intersect(new[] { light, sentOff }));
    }

    /// <summary>Starts a match (a championship's unless <paramref name="start"/> is told) and plays its first half, its last seconds at x1 from the progress slider dragged near its end, to the break's builder; the players of both sides the half injured with <paramref name="injury"/>.</summary>
    private Player[] PlayToTheBreak(Library11x11.GameEventType injury, Action start = null)
    {
        StartMatch(start ?? (() => Click(Dialog<ChampionshipDialog>(), "play")));
        DragProgress(0.99f);
        Until(() => Dialog<MatchStatisticDialog>() != null);
        Click(Dialog<MatchStatisticDialog>(), "continue");
        Until(() => Dialog<BuilderDialog>() != null);
        return Injured(Library11x11.TimeNumber.FIRST, injury);
    }

    /// <summary>The players of both sides that <paramref name="period"/> injured with <paramref name="injury"/>.</summary>
    private static Player[] Injured(Library11x11.TimeNumber period, Library11x11.GameEventType injury)
    {
        return Viewer.DataController.Instance.gameFrames[period].SelectMany(f => f.GameEvents).OfType<Library11x11.GameEvent>()
            .Where(e => e.EventType == injury).Select(e => (Player)e.FirstFootballer).ToArray();
    }

    /// <summary>At the break's builder, a reserve who can play (not one taken off) dragged into the place <paramref name="injured"/> left free, or onto him on the field; the reserve.</summary>
    private static Player DragReserveInto(Player injured)
    {
        Player reserve = Globals.Instance.State.Team.TeamList.First(p => p.CurrentPositionOnField == Library11x11.Positions.NONE && p.CanBeOnField() && p.Position != Library11x11.Positions.GK && SubstitutesHistory.Instance.GetSubstType(p) == PlayerAvatar.eSubstType.NONE);
        UICamera.Press(Dialog<BuilderDialog>().GetComponentsInChildren<PlayersGridSmallCell>().Single(c => c.Player == reserve).gameObject);
        Tick(0.5f);
        UICamera.Release(injured.CurrentPositionOnField != Library11x11.Positions.NONE ? Dialog<BuilderDialog>().GetComponentsInChildren<BuilderShirt>().Single(s => s.Player == injured).gameObject
            : Dialog<BuilderDialog>().GetComponentInChildren<FieldInScheme>().GetZone(injured.DefaultPosition).gameObject);
        Tick(0.5f);
        return reserve;
    }

    /// <summary>Plays the second half (or the <paramref name="period"/> told) on from the break's Ready to the match's end, each side as many in every frame as told; who played it.</summary>
    private static Library11x11.Footballer[] PlaySecondHalf(int ours, int theirs, Library11x11.TimeNumber period = Library11x11.TimeNumber.SECOND_TIME)
    {
        Until(() => Dialog<MatchStatisticDialog>() == null && Viewer.DataController.Instance.gameFrames.ContainsKey(period));
        // The break went by in well under 3 s: the second half plays on at x1, its end not called 3 s after the first half's banner.
        Tick(4);
        Assert.Null(Dialog<MatchStatisticDialog>());
        var frames = Viewer.DataController.Instance.gameFrames[period];
        Assert.Equal(new[] { (ours, theirs) }, frames.Select(f => (f.FootballersCoords.Keys.Count(p => p.TeamType == Library11x11.TeamType.HOME), f.FootballersCoords.Keys.Count(p => p.TeamType == Library11x11.TeamType.GUEST))).Distinct());
        Library11x11.Footballer[] played = frames.SelectMany(f => f.FootballersCoords.Keys).Distinct().ToArray();
        // Each of our substitutions, at the break or the engine's in play, is taken once off those allowed.
        int substitutions = Viewer.DataController.Instance.gameFrames.Values.SelectMany(f => f).SelectMany(f => f.GameEvents).OfType<Library11x11.GameEvent>()
            .Count(e => e.EventType == Library11x11.GameEventType.Substitution && e.InitiatorTeam == Library11x11.TeamType.HOME);
        Assert.Equal(Globals.Instance.Parms.MaxSubstCount - substitutions, Viewer.DataController.Instance.MatchStatistic.SubstitutionsRemains.Home);
        // A cup's match level after extra time goes on to penalties, through the break's builder as it stands.
        for (SkipToTheEnd(); MatchRecordController.Instance.needGenerateAditionTimes; SkipToTheEnd())
        {
            Click(Dialog<MatchStatisticDialog>(), "continue");
            Until(() => Dialog<BuilderDialog>() != null);
            Click(Dialog<BuilderDialog>(), "ready");
            Until(() => Dialog<MatchStatisticDialog>() == null);
        }
        Tick(0.2f);
        Click(Dialog<MatchStatisticDialog>(), "continue");
        Until(() => SceneManager.GetActiveScene().name == "main_gui");
        CloseHealDialogs();
        return played;
    }

    private static DivisionData Division { get { return Globals.Instance.State.Championship.CurrentDivision; } }

    [Fact]
    public void MatchCentreLeadsToTheReplaysAndTheChampionship()
    {
        OpenMatchCentre();
        Assert.Equal(new[] { eMatchType.WORLD_TOUR, eMatchType.PVP_LEAGUE, eMatchType.CHAMPIONSHIP, eMatchType.PVP_TOURNAMENT },
            Dialog<MatchCentreDialog>().GetComponentsInChildren<ImageItem>().Select(i => i.MatchType));
        Click(Dialog<MatchCentreDialog>(), "replays");
        Until(() => Dialog<ReplaysDialog>() != null);
        Assert.False(Assert.Single(Dialog<ReplaysDialog>().GetComponentsInChildren<DialogButton>(), b => b.Label.Alias == "play").ButtonEnabled);
        UICamera.Click(Tile(eMatchType.CHAMPIONSHIP));
        Until(() => Dialog<ChampionshipDialog>() != null);
        Assert.Equal(Account.Detailed.championship.participants.Count, Division.Participants.Count);
    }

    /// <summary>The events tab of the statistics: each row's minute and player.</summary>
    private static string[] Events()
    {
        return Dialog<MatchStatisticDialog>().GetComponentsInChildren<EventRow>(true)
            .Select(r => Label(r, "time") + " " + Label(r, "playerName")).ToArray();
    }

    private struct Score
    {
        public eMatchType Type;
        public int Player, Opponent;
        public string[] Events;
        /// <summary>The money and XP the result screen showed (0 for a hidden row).</summary>
        public long[] Reward;
        /// <summary>The shirt numbers of the player's side the engine's events injured, and those they only booked.</summary>
        public int[] Injured, BookedOnly;
    }

    /// <summary>
    /// Starts a match with <paramref name="start"/>, goes through the builder to the viewer, plays both
    /// halves (changing speed and pausing in the first), and at the end checks that the top panel, the
    /// statistics and the match's result all hold the score the engine generated.
    /// </summary>
    private Score PlayMatch(Action start)
    {
        StartMatch(start);
        var player = UnityEngine.Object.FindObjectOfType<Viewer.UI.MediaPlayerModuleController>();
        UICamera.Click(player.transform.Find("Speed").gameObject);
        Assert.Equal(Viewer.eMatchTimeSpeed.x2, Viewer.TimeController.Instance.TimeSpeed);
        UICamera.Click(player.transform.Find("PlayPause").gameObject);
        int paused = Viewer.TimeController.Instance.Frame;
        Tick(1);
        Assert.Equal(paused, Viewer.TimeController.Instance.Frame);
        UICamera.Click(player.transform.Find("PlayPause").gameObject);
        Tick(1);
        Assert.True(Viewer.TimeController.Instance.Frame > paused);

        // Each period to its end; between periods the statistics, then the builder for substitutions.
        SkipToTheEnd();
        while (MatchRecordController.Instance.needGenerateAditionTimes)
        {
            int periods = Viewer.DataController.Instance.gameFrames.Count;
            // No rewards are shown at the break.
            Assert.False(Dialog<MatchStatisticDialog>().GetComponentInChildren<MatchResultContent>(true).transform.Find("Rewards").gameObject.activeSelf);
            Click(Dialog<MatchStatisticDialog>(), "continue");
            Until(() => Dialog<BuilderDialog>() != null);
            // Each of ours the half injured lightly has left his place free ("10/11"): a reserve dragged into it makes eleven, and Ready goes on.
            foreach (Player light in Injured(Viewer.DataController.Instance.gameFrames.Keys.Max(), Library11x11.GameEventType.LightInjury).Where(p => Globals.Instance.State.Team.TeamList.Contains(p)))
                DragReserveInto(light);
            Click(Dialog<BuilderDialog>(), "ready");
            Until(() => Dialog<MatchStatisticDialog>() == null && Viewer.DataController.Instance.gameFrames.Count > periods);
            SkipToTheEnd();
        }

        Viewer.DataController data = Viewer.DataController.Instance;
        bool home = data.LocalTeamIsHome;
        Score score = new Score
        {
            Type = Globals.Instance.State.CurrentMatch.Type,
            Player = home ? data.GetTotalHomeScore() : data.GetTotalGuestScore(),
            Opponent = home ? data.GetTotalGuestScore() : data.GetTotalHomeScore(),
        };
        Tick(0.2f);
        string shown = score.Player + " : " + score.Opponent;
        Assert.Equal(score.Player, Globals.Instance.State.CurrentMatch.ScorePlayer);
        Assert.Equal(score.Opponent, Globals.Instance.State.CurrentMatch.ScoreOpponent);
        Assert.Equal(shown, Label(UnityEngine.Object.FindObjectOfType<Viewer.UI.TopPanelModuleController>(), "_scoreLbl"));
        MatchResultContent result = Dialog<MatchStatisticDialog>().GetComponentInChildren<MatchResultContent>(true);
        Assert.Equal(score.Player + ":" + score.Opponent, Label(result, "_scoreLbl"));
        score.Reward = new[] { "_moneyLbl", "_xpLbl" }.Select(f => (UILabel)typeof(MatchResultContent).GetField(f, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(result))
            .Select(l => l.parent.gameObject.activeSelf ? long.Parse(l.text) : 0).ToArray();
        // Each reward shown stands under its caption.
        Assert.All(result.transform.Find("Rewards").GetComponentsInChildren<Selravex.UI.SelravexUILabel>().Where(l => l.name == "Label"),
            l => Assert.Equal((string)Localization.Get("match_reward_" + l.transform.parent.name.ToLower()), l.transform.parent.Find("Caption").GetComponent<UILabel>().text));
        Library11x11.GameEvent[] ours = data.GetAllGameEvents().Where(e => e.InitiatorTeam == (home ? Library11x11.TeamType.HOME : Library11x11.TeamType.GUEST) && e.FirstFootballer != null).ToArray();
        score.Injured = ours.Where(e => e.EventType == Library11x11.GameEventType.LightInjury || e.EventType == Library11x11.GameEventType.HeavyInjury).Select(e => e.FirstFootballer.Number).Distinct().OrderBy(n => n).ToArray();
        score.BookedOnly = ours.Where(e => e.EventType == Library11x11.GameEventType.YellowCard).Select(e => e.FirstFootballer.Number).Except(score.Injured).ToArray();
        // The events tab lists each event the engine generated to be shown.
        score.Events = Events();
        Assert.Equal(data.GetAllGameEvents().Count(e => e.ShowEvent), score.Events.Length);
        // The line-ups tab: a row for each player, the sent-off players' with their second yellow card.
        UICamera.Click(Dialog<MatchStatisticDialog>().GetComponentsInChildren<TabButton>(true).First(t => t.Label.Alias == "lineup").Button.gameObject);
        Tick(0.2f);
        RowLineup[] rows = Dialog<MatchStatisticDialog>().GetComponentsInChildren<RowLineup>(true);
        Assert.Equal(data.GetAllGameEvents().Count(e => e.EventType == Library11x11.GameEventType.SecondYellowCard),
            rows.Count(r => r.SecondYellowCardContainer.activeInHierarchy));
        Click(Dialog<MatchStatisticDialog>(), "continue");
        Until(() => SceneManager.GetActiveScene().name == "main_gui");
        Tick(1);
        return score;
    }

    /// <summary>Starts a match with <paramref name="start"/>, through the builder to the viewer.</summary>
    private void StartMatch(Action start)
    {
        // The device draws the match's seed from the engine's random numbers: a fixed state makes the match repeatable.
        UnityEngine.Random.InitState(_seed++);
        start();
        Until(() => Dialog<BuilderDialog>() != null);
        // The line-up is filled automatically (an injured player's place too), then the match starts.
        Click(Dialog<BuilderDialog>(), "auto");
        Click(Dialog<BuilderDialog>(), "start");
        // After an earlier match (an injured player replaced, tired players) the warnings' buttons go on.
        foreach (string next in new[] { "continue", "play" })
        {
            if (Dialog<MessageDialog>() != null)
            {
                Click(Dialog<MessageDialog>(), next);
            }
        }
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Viewer.TimeController.Instance.Frame > 0);
    }

    /// <summary>The media player's skip, until the period's statistics offer to go on.</summary>
    private static void SkipToTheEnd()
    {
        Until(() =>
        {
            MatchStatisticDialog statistics = Dialog<MatchStatisticDialog>();
            if (statistics != null)
            {
                return statistics.GetComponentsInChildren<DialogButton>().Any(b => b.Label.Alias == "continue");
            }
            UICamera.Click(UnityEngine.Object.FindObjectOfType<Viewer.UI.MediaPlayerModuleController>().transform.Find("Skip").gameObject);
            return false;
        });
    }

    /// <summary>The media player's progress slider dragged to <paramref name="value"/>, the share of the match played.</summary>
    private static void DragProgress(float value)
    {
        UISlider progress = UnityEngine.Object.FindObjectOfType<Viewer.UI.MediaPlayerModuleController>().GetComponentInChildren<UISlider>();
        UICamera.Press(progress.thumb.gameObject);
        progress.value = value;
        UICamera.Release(progress.thumb.gameObject);
    }

    /// <summary>The heal dialogs shown after a match, one for each player it injured, each closed with cancel; how many.</summary>
    private static int CloseHealDialogs()
    {
        Tick(1);
        int shown = 0;
        for (; Dialog<HealPlayerDialog>() != null; shown++)
        {
            Click(Dialog<HealPlayerDialog>(), "cancel");
            Tick(0.5f);
        }
        return shown;
    }

    private void OpenMatchCentre()
    {
        UICamera.Click(BottomRightMenu.Instance.Matches.gameObject);
        Until(() => Dialog<MatchCentreDialog>() != null);
        Tick(0.5f);
    }

    private static GameObject Tile(eMatchType type)
    {
        return Dialog<MatchCentreDialog>().GetComponentsInChildren<ImageItem>().First(i => i.MatchType == type).gameObject;
    }

    /// <summary>
    /// Play on a cup's screen. Against a hard opponent the first Play shows the tutorial's warning,
    /// whose Play goes on.
    /// </summary>
    private static void PressPlay(Component dialog)
    {
        Click(dialog, "play");
        if (Dialog<BuilderDialog>() == null)
        {
            Click((Component)Dialog<TutorialDialog>() ?? dialog, "play");
        }
    }

    private static string Label(Component owner, string field)
    {
        var label = (UILabel)owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
        return label.text;
    }

    private static T Dialog<T>() where T : Component
    {
        return SelravexUIRoot.Instance == null ? null : SelravexUIRoot.Instance.GetModules().Select(m => m.GetComponent<T>()).LastOrDefault(c => c != null);
    }

    /// <summary>Runs the game until <paramref name="done"/> holds, the server and the replay's saving thread answering meanwhile (3000 frames, and 60 s at least under load).</summary>
    private static void Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; (i < 3000 || clock.Elapsed.TotalSeconds < 60) && !done(); i++)
        {
            Host.Tick(0.02f);
            Thread.Sleep(1);
        }
        Assert.True(done());
    }
}

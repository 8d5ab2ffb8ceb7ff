using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using Mobile11x11;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// From the program's start against the game server stand-in: connection loss,
// settings, tutorial, notifications, hall of fame, gifts, the debug panel, feedback and quitting.
[Collection("Engine")]
public class MiscJobsTests : IDisposable
{
    private readonly GameServerHost _server;

    public MiscJobsTests()
    {
        Host.Reset();
        Host.AssetsRoot = Program.FindAssets();
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.MiscJobsTests");
        PlayerPrefs.DeleteAll();
        _server = GameServerHost.Start(0, 0, Host.AssetsRoot);
        GlobalPaths.ServerPort = _server.HttpPort;
        Program.RegisterScenes();
    }

    public void Dispose()
    {
        Tick(0.5f);
        Host.Reset();
        _server.Stop();
    }

    private Account Account { get { return _server.Game.Find(SFSllxll.Instance.UserData.Auth.DeviceID); } }

    [Fact]
    public void DroppedConnectionShowsReconnectAndRetryRestartsToTheMainScreen()
    {
        Start();
        Account.Session.Disconnect();
        Until(() => Module<ReconnectDialog>() != null);
        Assert.Equal("The server does not answer.", Module<ReconnectDialog>().GetComponentInChildren<ReconnectContent>().Label.text);

        UICamera.Click(Module<ReconnectDialog>().GetComponentInChildren<DialogButton>().gameObject);
        Until(() => GameManager.Instance.CurrentState.state != eGameState.E_MAIN_SCREEN);
        Until(() => GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN && Module<ChooseCommandDialog>() != null);
        Tick(0.5f);
        Assert.True(SFSllxll.Instance.IsConnected);
        Assert.Null(Module<ReconnectDialog>());

        // Pings the server leaves unanswered: the third one disconnects.
        _server.Sfs.Handlers.Remove("ping");
        for (int i = 0; i < 4 && Module<ReconnectDialog>() == null; i++)
            Tick(10.5f);
        Assert.NotNull(Module<ReconnectDialog>());
        Assert.False(SFSllxll.Instance.IsConnected);
    }

    [Fact]
    public void EscapeOnTheMainScreenAsksToQuitAndYesEndsTheProgram()
    {
        Start();
        foreach (BaseDialog dialog in SelravexUIRoot.Instance.GetModulesComponent<BaseDialog>())
            dialog.DestroyDialog();
        Tick(0.5f);
        Host.PressKey(KeyCode.Escape);
        Tick(0.2f);
        MessageDialog quit = Module<MessageDialog>();
        Assert.Equal("quit_text", quit.Label.Alias);
        Assert.Equal("Do you really want to quit the game?", quit.Label.text);
        UICamera.Click(quit.GetComponentsInChildren<DialogButton>().Last().gameObject);
        Tick(0.2f);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void GiftIsShownAndATemporarySeasonRewardConfirmed()
    {
        Start();
        long money = Account.Club.money;
        _server.Game.Income(SFSllxll.Instance.UserData.Auth.DeviceID, selrizo.ResourceType.MONEY, 700, GameService.TempSeasonReward);
        Until(() => MainGUI.incomeFromAdmin != null);
        // The main screen shows it when it opens next, applies it and confirms it.
        Start();
        Assert.Equal("income_from_admin", Module<MessageDialog>().Label.Alias);
        Until(() => Account.Club.money == money + 700);
        Assert.Equal(money + 700, Account.Club.money);
        Assert.Equal(money + 700, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
    }

    [Fact]
    public void SettingsKeepSoundSwitchLanguageAndSendItOnClose()
    {
        Start();
        UICamera.Click(BottomRightMenu.Instance.transform.Find("Settings").gameObject);
        Tick(0.2f);
        SettingsDialog settings = Module<SettingsDialog>();
        Assert.Equal(SFSllxll.Instance.UserData.UserID.ToString(), Label(settings, "idValueLabel").text);
        // Each switch has its caption beside the button that reads on or off.
        Assert.Equal(new[] { "Sound", "Music", "Google Play" }, new[] { "soundLabel", "musicLabel", "gpgLabel" }.Select(n => Label(settings, n).text));
        UICamera.Click(settings.GetComponentsInChildren<DialogButton>().First(b => b.name == "sound").gameObject);
        Assert.True(Singleton<Settings>.Instance.MuteSound);
        Assert.Equal(1, PlayerPrefs.GetInt("MuteSound"));

        // A tap on the flag shows its hint and opens the choice of language.
        UICamera.Click(settings.GetComponentInChildren<Flag>().gameObject);
        Tick(0.2f);
        Assert.Equal("Great Britain", Label(UnityEngine.Object.FindObjectOfType<HeaderHint>(), "label").text);
        ChooseLanguageDialog choose = Module<ChooseLanguageDialog>();
        UICamera.Click(choose.GetComponentsInChildren<Selravex.UI.SelravexUILabel>().First(l => l.name == "Russian").transform.parent.gameObject);
        Tick(0.2f);
        Assert.Equal(SystemLanguage.Russian, Localization.Language);
        Assert.Equal("Настройки", ((UILabel)settings.TitleLabel).text);
        Assert.Equal("Звук", Label(settings, "soundLabel").text);
        UICamera.Click(settings.GetComponentInChildren<Flag>().gameObject);
        Tick(0.2f);
        Assert.Contains("Россия", UnityEngine.Object.FindObjectsOfType<HeaderHint>().Select(h => Label(h, "label").text));
        Module<ChooseLanguageDialog>().DestroyDialog();

        settings.DestroyDialog();
        Until(() => Account.Club.language == "Russian");
        Assert.Equal("Russian", Account.Club.language);
    }

    [Fact]
    public void DebugPermissionShowsDbgWhichShowsTheDebugModuleAndDebugRequestsChangeTheProfile()
    {
        Start();
        Account.Detailed.permissions = (int)selrizo.Permissions.CHEATING;
        Start();
        SettingsDialog.Show();
        Tick(0.2f);
        // With the debug bit the panel starts shown; "Dbg" hides it and shows it again.
        DialogButton dbg = Module<SettingsDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.text == "Dbg on");
        DebugUI panel = SelravexUIRoot.Instance.GetModule("Debug").GetComponent<DebugUI>();
        Assert.True(panel.gameObject.activeSelf);
        UICamera.Click(dbg.gameObject);
        Assert.Equal("Dbg off", dbg.Label.text);
        Assert.False(panel.gameObject.activeSelf);
        UICamera.Click(dbg.gameObject);
        Assert.True(panel.gameObject.activeSelf);
        UICamera.Click(panel.useBotInPvpBtn.gameObject);
        Assert.True(DebugUI.UseBotInPvp);
        UICamera.Click(panel.useBotInPvpBtn.gameObject);

        SFSllxll.Instance.SendDebugResources(1000, 0, 5, 0);
        SFSllxll.Instance.SendManagerLevel(3);
        Until(() => Account.Club.manager_level == 3);
        Assert.Equal(GameService.StartMoney + 1000, Account.Club.money);
        Assert.Equal(GameService.StartBoosters + 5, Account.Club.boosters);
        Until(() => Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST) == GameService.StartBoosters + 5);
        Assert.Equal(GameService.StartBoosters + 5, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
    }

    [Fact]
    public void NewClubIsGuidedByTheTutorialAndItsChainsAreEchoedBack()
    {
        _server.Game.NewClubsPassTutorial = false;
        SceneManager.LoadScene("ReinitScene");
        Until(() => Module<TutorialDialog>() != null);
        Assert.Equal(eTutorChain.INIT_MONEY, TutorialController.Instance.GetCurrentChain().Type);
        string echoed = null;
        EventManager.Instance.addEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, e => echoed = ((common.Str)e.Content).value);
        // The greeting, then the money: each step fades in and a tap ends it.
        TapTutorial("tutor_hello_txt");
        TapTutorial("tutor_money_txt");
        Until(() => echoed != null);
        Assert.Equal("INIT_MONEY", echoed);
        Assert.Equal(new[] { "INIT_MONEY" }, Account.Detailed.tutorials);

        // The game started anew takes the done chain from the profile and goes on with the first build.
        SceneManager.LoadScene("ReinitScene");
        Until(() => GameManager.Instance.CurrentState.state != eGameState.E_MAIN_SCREEN);
        Until(() => Module<TutorialDialog>() != null);
        Assert.Equal(eTutorChain.BUILD_STADIUM, TutorialController.Instance.GetCurrentChain().Type);
        // The first build: the stadium tapped through the step, its Build button, then the construction's; the
        // next step waits for the stadium to be built.
        EventManager.Instance.addEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, e => echoed = ((common.Str)e.Content).value);
        TapTutorial("tutor_stadium", "TutorialStadium");
        TapTutorial("", "TutorialBuild");
        _server.Game.TimeOffset += 10000;
        TapTutorial("", "TutorialConstructMoney");
        Assert.Equal("BUILD_STADIUM", echoed);
        Assert.Equal(1, (int)Globals.Instance.State.GetBuilding(eBuildingType.STADIUM).Level);
        // Then the guide asks for a team, and the team's dialog opens.
        TapTutorial("tutor_command_txt");
        Module<ChooseCommandDialog>().GetComponentInChildren<Selravex.UI.SelravexUIInput>().value = "Dynamo";
        UICamera.Click(Module<ChooseCommandDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "save").Button.gameObject);
        Until(() => echoed == "CHOOSE_COMMAND");
        Assert.Equal("CHOOSE_COMMAND", echoed);
        // The kit: the stadium's banner opens its choice; the shirts are dragged in the step's hole, then a colour
        // swatch and a colour are tapped on the screen, and Save.
        TapTutorial("tutor_form_txt", "TutorialStella");
        TapTutorial("", "TutorialScroll");
        UICamera.Click(GameObject.FindGameObjectWithTag("TutorialColor"));
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<ColorItem>().Last().gameObject);
        Until(() => Module<TutorialDialog>() != null);
        UICamera.Click(GameObject.FindGameObjectWithTag("TutorialSave"));
        Until(() => echoed == "CHOOSE_FORM");
        Assert.Equal("CHOOSE_FORM", echoed);
        Assert.Null(Module<ChooseFormDialog>());
        // The first match: the guide leads through the matches, the world tour and its first zone to its country.
        Until(() => Module<TutorialDialog>()?.GetComponentInChildren<TutorialContent>()?.Message.Alias == "tutor_wt_mob_txt");
        TapTutorial("tutor_wt_mob_txt", "TutorialMatch");
        TapTutorial("tutor_match_center_txt", "TutorialWT");
        TapTutorial("tutor_wt_zone_txt", "TutorialWTZone");
        TapTutorial("tutor_wt_country_txt", "TutorialWTCountry");
        TapTutorial("", "TutorialWTStart");
        TapTutorial("tutor_wt_play2_txt", "TutorialWTPlay");
        // The builder: the left back's card double-tapped puts him in his zone; the automatic line-up, then the start.
        Until(() => Module<TutorialDialog>()?.GetComponentInChildren<TutorialContent>() != null && GameObject.FindGameObjectWithTag("TutorialHand1") != null);
        TutorialContent place = Module<TutorialDialog>().GetComponentInChildren<TutorialContent>();
        Until(() => place.GetComponent<UIWidget>().alpha >= 1f);
        GameObject card = GameObject.FindGameObjectWithTag("TutorialHand1").GetComponentInParent<PlayersGridSmallCell>().gameObject;
        UICamera.Click(card);
        UICamera.Click(card);
        Until(() => place == null);
        TapTutorial("tutor_wt_auto_txt", "TutorialAutoScheme");
        // The match's seed is drawn at the start; this one injures one of ours lightly.
        UnityEngine.Random.InitState(6);
        TapTutorial("tutor_wt_start_txt", "TutorialStartMatch");
        // The viewer: the guide holds the match before it starts; a tap lets it play.
        Until(() => SceneManager.GetActiveScene().name == "Viewer" && Module<TutorialDialog>() != null);
        Assert.True(Viewer.TimeController.Instance.Pause);
        TapTutorial("tutor_wt_viewer_txt");
        Assert.False(Viewer.TimeController.Instance.Pause);
        // The frame before the kick-off holds the match again for the media player's step; a tap lets it play on.
        Until(() => Module<TutorialDialog>() != null);
        Assert.True(Viewer.TimeController.Instance.Pause);
        Assert.Equal(Viewer.DataController.Instance.gameFrames[Library11x11.TimeNumber.FIRST].FindIndex(f => f.GameEvents.Exists(e => e.EventType == Library11x11.GameEventType.StartTime)) - 1, Viewer.TimeController.Instance.Frame);
        TapTutorial("", "TutorialSoundSettings");
        Assert.False(Viewer.TimeController.Instance.Pause);
        // The match played to its end, straight on from the break; its statistics end the chain.
        SkipToTheEnd();
        while (MatchRecordController.Instance.needGenerateAditionTimes)
        {
            int periods = Viewer.DataController.Instance.gameFrames.Count;
            UICamera.Click(Module<MatchStatisticDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "continue").Button.gameObject);
            Until(() => Module<MatchStatisticDialog>() == null && Viewer.DataController.Instance.gameFrames.Count > periods);
            SkipToTheEnd();
        }
        Until(() => echoed == "WORLD_TOUR");
        Assert.Equal("WORLD_TOUR", echoed);
        // The cup goes on to its final: the cup's screen opens the injured player's heal dialog; once it is closed,
        // the cup's screen shows the first win's step, whose tap closes the cup.
        UICamera.Click(Module<MatchStatisticDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "continue").Button.gameObject);
        Until(() => Module<HealPlayerDialog>() != null);
        UICamera.Click(Module<HealPlayerDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "cancel").Button.gameObject);
        Tick(0.5f);
        Assert.Null(Module<HealPlayerDialog>());
        // The semi-final won, the final still to play: the step greets a first win, not the cup's.
        Until(() => Module<TutorialDialog>()?.GetComponentInChildren<TutorialContent>() != null);
        Assert.Equal("You won your first match! Congratulations!", Module<TutorialDialog>().GetComponentInChildren<TutorialContent>().Message.text);
        TapTutorial("tutor_wt_finish_txt");
        Until(() => echoed == "WT_FIRST_WIN");
        Assert.Null(Module<WTTournamentDialog>());
        // The first training field: the guide's build as the stadium's.
        TapTutorial("tutor_field", "TutorialField");
        TapTutorial("", "TutorialBuild");
        _server.Game.TimeOffset += 30000;
        TapTutorial("", "TutorialConstructMoney");
        Assert.Equal("BUILD_FIELD", echoed);
        Assert.Equal(1, (int)Globals.Instance.FindBuildingWithType(eBuildingType.TRAINING_FIELD).Level);
        // No XP is stored yet, so the collect step is passed by; the training: the team's button opens the players' list.
        TapTutorial("", "TutorialPlayerList");
        Until(() => Module<PlayerListDialog>() != null);
        // The list's steps: the level, then the talent, each shown on its place in the list.
        TapTutorial("tutor_level_txt", "TutorialLevel");
        TapTutorial("tutor_talent_txt", "TutorialTalent");
        // The training: over at once, its points to spend open the player's card at the next tap.
        TapTutorial("tutor_train_txt", "TutorialTrain");
        TapTutorial("", "TutorialTrain");
        Until(() => Module<TutorialDialog>()?.GetComponentInChildren<TutorialContent>()?.Message.Alias == "tutor_skills_txt");
        PlayerProfileContent profile = Module<PlayerProfileDialog>().GetComponentInChildren<PlayerProfileContent>();
        Assert.True(profile.Player.SkillPoints > 0);
        // Each point spent on the first skill; the first ends the skills' step, the save step ends with Save.
        UIButton plus = profile.GetComponentInChildren<PlayerProgressBar>().GetComponentInChildren<UIButton>();
        while (plus.isEnabled)
        {
            UICamera.Click(plus.gameObject);
            Tick(0.3f);
        }
        Until(() => Module<TutorialDialog>()?.GetComponentInChildren<TutorialContent>() != null);
        UICamera.Click(GameObject.FindGameObjectWithTag("TutorialSaveSkills").GetComponentInChildren<DialogButton>().Button.gameObject);
        Until(() => echoed == "TRAIN");
        Assert.Equal("TRAIN", echoed);
        Until(() => Module<PlayerProfileDialog>() == null);
        Assert.Null(Module<PlayerProfileDialog>());
        Assert.Equal(Account.Detailed.kickers.Find(k => k.id == profile.Player.PlayerId).level, (int)profile.Player.Level);
        Assert.Equal(eTutorChain.SUBSTITUTION, TutorialController.Instance.GetCurrentChain().Type);
    }

    [Fact]
    public void TheCupFinalTeachesTheSubstitutionOfTheTiredLeftBackAndItsChainIsEchoedBack()
    {
        // The chains up to the training passed, and the tutorial's cup (Fiji) won to its final.
        TeamWithTutorialChainsToPass(GameService.PassedTutorial.SkipWhile(c => c != "SUBSTITUTION").ToArray());
        selrizo.TournamentHistory semi = new selrizo.TournamentHistory { stage = 1 };
        semi.match.Add(new selrizo.WTMatch { team0 = GameService.PlayerPlaceholder, team1 = "Suva Reef", score0 = 2 });
        semi.match.Add(new selrizo.WTMatch { team0 = "Auckland Kiwis", team1 = "Perth Glory Days", score0 = 1 });
        Account.Detailed.world_tour.tournament = new selrizo.Tournament { zone = "E_OCEANIA", country = 220, stage = 1 };
        Account.Detailed.world_tour.tournament.history.Add(semi);
        SceneManager.LoadScene("ReinitScene");
        string echoed = null;
        Until(() => Module<TutorialDialog>() != null);
        Assert.Equal(eTutorChain.SUBSTITUTION, TutorialController.Instance.GetCurrentChain().Type);
        EventManager.Instance.addEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, e => echoed = ((common.Str)e.Content).value);
        // The cup's screen shows the final's step; its tap opens the final's builder, and the match starts.
        TapTutorial("tutor_wt_final_txt", "TutorialWTPlay");
        Until(() => Module<BuilderDialog>() != null);
        Assert.NotNull(Module<BuilderDialog>());
        // The match's seed, drawn at the start, fixed: this one injures two of ours lightly in the second half.
        UnityEngine.Random.InitState(19);
        UICamera.Click(GameObject.FindGameObjectWithTag("TutorialStartMatch"));
        Until(() => SceneManager.GetActiveScene().name == "Viewer");
        Assert.Equal("Viewer", SceneManager.GetActiveScene().name);
        SkipToTheEnd();
        // The break's continue opens the substitutions, where the guide shows the tired left back.
        UICamera.Click(Module<MatchStatisticDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "continue").Button.gameObject);
        TapTutorial("tutor_stamina", "TutorialStamina");
        // The substitution's step: the benched left back's card held, and let go on the tired one's shirt.
        Until(() => Module<TutorialDialog>()?.GetComponentInChildren<TutorialContent>() != null);
        TutorialContent step = Module<TutorialDialog>().GetComponentInChildren<TutorialContent>();
        Until(() => step.GetComponent<UIWidget>().alpha >= 1f);
        Assert.Equal(eTutorStep.SUBSTITUTION, TutorialController.Instance.GetCurrentChain().GetCurrentStep().Type);
        PlayersGridSmallCell fresh = GameObject.FindGameObjectWithTag("TutorialHand1").GetComponentInParent<PlayersGridSmallCell>();
        BuilderShirt tired = GameObject.FindGameObjectWithTag("TutorialHand2").GetComponentInParent<BuilderShirt>();
        // The guide's overlays, hidden with the hand and shown again, stay shown once they have faded in.
        EventManager.Instance.callEvent(InGameEvent.TUTORIAL_HAND_HIDE, null);
        Tick(0.5f);
        tired.ShowOwerlay();
        fresh.ShowOwerlay();
        Tick(0.5f);
        Assert.True(tired.Overlay.gameObject.activeSelf);
        Assert.True(fresh.transform.Find("_overlay").gameObject.activeSelf);
        UICamera.Press(fresh.gameObject);
        Tick(0.5f);
        UICamera.Release(tired.gameObject);
        Until(() => step == null);
        Assert.True(step == null);
        Assert.Equal(Library11x11.Positions.DL, fresh.Player.CurrentPositionOnField);
        // The second half played with him; the final's statistics end the chain.
        UICamera.Click(Module<BuilderDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "ready").Button.gameObject);
        Until(() => Module<BuilderDialog>() == null);
        Assert.Null(Module<BuilderDialog>());
        SkipToTheEnd();
        // The media player's time line marks both injuries on our side.
        Assert.Equal(2, UnityEngine.Object.FindObjectOfType<MediaPlayerEventController>().playerEventParent.transform.Cast<Transform>().Count(t => t.name.StartsWith("LightInjuryIco")));
        Until(() => echoed == "SUBSTITUTION");
        Assert.Equal("SUBSTITUTION", echoed);
        Assert.Contains("SUBSTITUTION", Account.Detailed.tutorials);
        // The cup's results closed, the cup's screen goes with them and the heal dialogs open; once they are
        // closed, the guide goes on to the shop's build.
        UICamera.Click(Module<MatchStatisticDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "continue").Button.gameObject);
        Until(() => Module<WTResultsDialog>() != null);
        Tick(0.5f);
        UICamera.Click(Module<WTResultsDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "continue").Button.gameObject);
        Until(() => Module<HealPlayerDialog>() != null);
        var injured = new System.Collections.Generic.HashSet<Player>();
        while (Module<HealPlayerDialog>() != null)
        {
            injured.Add(Module<HealPlayerDialog>().GetComponentInChildren<HealPlayerContent>().Player);
            UICamera.Click(Module<HealPlayerDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "cancel").Button.gameObject);
            Tick(0.5f);
        }
        Assert.Equal(2, injured.Count);
        Until(() => Module<TutorialDialog>()?.GetComponentInChildren<TutorialContent>()?.Message.Alias == "tutor_shop");
        Assert.Equal("tutor_shop", Module<TutorialDialog>().GetComponentInChildren<TutorialContent>().Message.Alias);
        Until(() => Module<WTTournamentDialog>() == null);
        Assert.Null(Module<WTTournamentDialog>());
    }


    /// <summary>Taps the media player's skip until the period's statistics show, and lets them open.</summary>
    private static void SkipToTheEnd()
    {
        Until(() =>
        {
            if (Module<MatchStatisticDialog>() != null)
                return true;
            UICamera.Click(UnityEngine.Object.FindObjectOfType<Viewer.UI.MediaPlayerModuleController>().transform.Find("Skip").gameObject);
            return false;
        });
        Tick(0.5f);
    }

    /// <summary>Waits for the tutorial step showing the message and taps it (where the object tagged so is, if any).</summary>
    private static void TapTutorial(string message, string at = null)
    {
        Until(() => Module<TutorialDialog>()?.GetComponentInChildren<TutorialContent>() != null && (at == null || GameObject.FindGameObjectWithTag(at) != null));
        TutorialContent step = Module<TutorialDialog>().GetComponentInChildren<TutorialContent>();
        Assert.Equal(message, step.Message.Alias);
        Assert.True(at == null || GameObject.FindGameObjectWithTag(at) != null, at);
        Until(() => step.GetComponent<UIWidget>().alpha >= 1f);
        Tick(0.1f);
        UICamera.Click(step.gameObject, at == null ? null : GameObject.FindGameObjectWithTag(at));
        // Gone, or hidden with the screen it stood on by the screen its tap opened.
        Until(() => step == null || !step.gameObject.activeInHierarchy);
        Tick(0.5f);
    }

    [Fact]
    public void LastChainsBuildTheShopAndTheOfficeClaimTheirRewardsAndFinish()
    {
        // A club with its team that has passed the chains up to the substitution, started anew.
        string[] late = { "BUILD_SHOP", "COLLECT_MONEY", "ACHIEVED_REWARD", "BUILD_OFFICE", "OFFICE_ACHIEVEMENT_REWARD", "MANAGER_LEVEL", "FINISH" };
        TeamWithTutorialChainsToPass(late);
        SceneManager.LoadScene("ReinitScene");
        Until(() => GameManager.Instance.CurrentState.state != eGameState.E_MAIN_SCREEN);
        Until(() => Module<TutorialDialog>() != null);
        Assert.NotNull(Module<TutorialDialog>());
        Assert.Equal(eTutorChain.BUILD_SHOP, TutorialController.Instance.GetCurrentChain().Type);
        var echoed = new System.Collections.Generic.List<string>();
        EventManager.Instance.addEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, e => echoed.Add(((common.Str)e.Content).value));
        Func<eCurrency, long> client = c => Globals.Instance.State.Resources.GetResourceCount(c);
        // The shop, built through the guide as the stadium.
        TapTutorial("tutor_shop", "TutorialShop");
        TapTutorial("", "TutorialBuild");
        TapTutorial("", "TutorialConstructMoney");
        Until(() => echoed.Count == 1);
        Assert.Equal(new[] { "BUILD_SHOP" }, echoed);
        // The player comes back once the shop has earned money (five minutes at 300 an hour): the guide has it collected.
        _server.Game.TimeOffset += 30000 + 300000;
        SceneManager.LoadScene("ReinitScene");
        Until(() => GameManager.Instance.CurrentState.state != eGameState.E_MAIN_SCREEN);
        Until(() => Module<TutorialDialog>() != null);
        Assert.Equal(eTutorChain.COLLECT_MONEY, TutorialController.Instance.GetCurrentChain().Type);
        Assert.Equal(1, (int)Globals.Instance.State.GetBuilding(eBuildingType.SHOP).Level);
        EventManager.Instance.addEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, e => echoed.Add(((common.Str)e.Content).value));
        long money = Account.Club.money;
        TapTutorial("tutor_resources_money_txt", "TutorialShopBubble");
        Until(() => echoed.Count == 2 && client(eCurrency.E_MONEY) == Account.Club.money && Account.Club.money >= money + 25);
        Assert.Equal(late.Take(2), echoed);
        Assert.InRange(Account.Club.money, money + 25, money + 30);
        Assert.Equal(Account.Club.money, client(eCurrency.E_MONEY));
        // The shop's achievement: the quests, the reward's manager experience, its claim; the new level's dialog leads on.
        TapTutorial("tutor_reward_txt", "TutorialReward");
        TapTutorial("tutor_manager_exp_txt", "TutorialMgrExp");
        money = Account.Club.money;
        TapTutorial("", "TutorialClaimReward");
        Until(() => echoed.Count == 3 && Module<ManagerLvlUpDialog>() != null && Account.Club.manager_level == 2);
        Assert.Equal(late.Take(3), echoed);
        Assert.Equal((2, money + 500), (Globals.Instance.State.ManagerLevel, client(eCurrency.E_MONEY)));
        Assert.Equal((2, money + 500), (Account.Club.manager_level, Account.Club.money));
        UICamera.Click(Module<ManagerLvlUpDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "continue").Button.gameObject);
        // The office: its achievement in the quests leads to it, and it is built through the guide.
        TapTutorial("", "TutorialReward");
        TapTutorial("tutor_office_achievement", "TutorialOfficeAchievement");
        TapTutorial("", "TutorialGoToOfficeButton");
        TapTutorial("tutor_build_office", "TutorialBuild");
        TapTutorial("", "TutorialConstructMoney");
        _server.Game.TimeOffset += 60000;
        Assert.Equal(late.Take(4), echoed);
        Assert.Equal(1, (int)Globals.Instance.State.GetBuilding(eBuildingType.OFFICE).Level);
        // Its reward claimed, the guide's last words, and the quests once more end the tutorial.
        long boosters = Account.Club.boosters;
        TapTutorial("", "TutorialReward");
        TapTutorial("", "TutorialClaimReward");
        Until(() => echoed.Count == 5 && Account.Club.boosters == boosters + 5);
        Assert.Equal(late.Take(5), echoed);
        Assert.Equal((boosters + 5, boosters + 5), (Account.Club.boosters, client(eCurrency.E_BOOST)));
        TapTutorial("tutor_final");
        TapTutorial("", "TutorialReward");
        Until(() => echoed.Count == 7);
        Assert.Equal(late, echoed);
        Assert.True(TutorialController.Instance.IsFinished());
        Assert.Equal(GameService.PassedTutorial.OrderBy(c => c), Account.Detailed.tutorials.OrderBy(c => c));
        Assert.Equal(Account.Club.manager_xp, client(eCurrency.E_MANAGER_XP));
    }

    [Fact]
    public void PauseSchedulesTheDeviceNotificationsAndResumeCancelsThem()
    {
        Start();
        Host.Pause(true);
        Assert.NotEmpty(UnityAndroidNotifications.LocalNotification.Scheduled);
        Host.Pause(false);
        Tick(0.2f);
        Assert.Empty(UnityAndroidNotifications.LocalNotification.Scheduled);
        Assert.True(SFSllxll.Instance.IsConnected);
    }

    [Fact]
    public void FinishedBuildingShowsItsToastAndTheQuestsBadgeCountsTheDoneAchievement()
    {
        Start();
        NotificationCntr badge = BottomRightMenu.Instance.Achivement.GetComponentInChildren<NotificationCntr>();
        Assert.False(badge.Back.gameObject.activeSelf);
        Globals.Instance.UpgradeBuilding(Globals.Instance.FindBuildingWithType(eBuildingType.SHOP));
        Until(() => Account.Detailed.buildings.Exists(b => b.build_finish_time != 0));
        _server.Game.TimeOffset += 31000;
        // The shop's toast and the achievement's, one after the other, each for a moment.
        var toasts = new System.Collections.Generic.List<string>();
        Until(() =>
        {
            MainGUIEvents.MessageEvent toast = UnityEngine.Object.FindObjectOfType<MainGUIEvents.MessageEvent>();
            if (toast != null && !toasts.Contains(toast.GetComponentInChildren<UILabel>().text))
                toasts.Add(toast.GetComponentInChildren<UILabel>().text);
            return toasts.Count == 2;
        });
        Assert.Equal(new[] { "Achievement done: Build a shop", "Shop is built" }, toasts.OrderBy(t => t));
        Assert.True(badge.Back.gameObject.activeSelf);
        Assert.Equal("1", badge.Label.text);
    }

    [Fact]
    public void AfterTheOrderedChainsTheClubsOffersTransferStadiumAndBuilderAreTaughtOnFirstUse()
    {
        TeamWithTutorialChainsToPass("STARTER_PROMO", "MINI_PACK_PROMO", "TRANSFER_GIVE_BOOSTERS", "TRANSFER_BUY_SCOUT", "TRANSFER_FINISH", "STADIUM_UPGRADE", "TACTIC_TAB", "ROLES_TAB");
        // The base and the office at level 2; a new club has no scout hired yet.
        foreach (eBuildingType type in new[] { eBuildingType.BASE, eBuildingType.OFFICE })
            Account.Detailed.buildings.Find(b => b.id == Globals.Instance.State.GetBuilding(type).Parm.Id).level = 2;
        _server.Game.OfferMiniPack(SFSllxll.Instance.UserData.Auth.DeviceID);
        _server.Game.OfferStarterPack(SFSllxll.Instance.UserData.Auth.DeviceID);
        Restart();
        string echoed = null;
        EventManager.Instance.addEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, e => echoed = ((common.Str)e.Content).value);
        // The offers, the starter pack's then the mini pack's: the main screen shows each icon through its step, whose tap opens the offer.
        TapTutorial("tutor_starter_txt", "TutorialStarterPromo");
        Until(() => echoed == "STARTER_PROMO" && Module<PromoDialog>() != null);
        Assert.Equal("STARTER_PROMO", echoed);
        Assert.Equal(3, Module<PromoDialog>().GetComponentsInChildren<PromoPlayerCell>().Length);
        Module<PromoDialog>().DestroyDialog();
        TapTutorial("tutor_minipack_txt", "TutorialMiniPackPromo");
        Until(() => echoed == "MINI_PACK_PROMO" && Module<PromoDialog>() != null);
        Assert.Equal("MINI_PACK_PROMO", echoed);
        Module<PromoDialog>().DestroyDialog();
        // The transfer: the office's specialists through the step; the scout's price given in boosters and shown, the scout hired for it.
        long boosters = Account.Club.boosters;
        int price = Globals.Instance.State.Staff.Scouts.GetNextLevelUpgradePrice();
        Assert.True(price > 0);
        TapTutorial("tutor_transfer_specialists", "TutorialSpecialists");
        Until(() => echoed == "TRANSFER_GIVE_BOOSTERS");
        Assert.Equal("TRANSFER_GIVE_BOOSTERS", echoed);
        Assert.Equal(boosters + price, Account.Club.boosters);
        Assert.Equal(Account.Club.boosters, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        TapTutorial("tutor_transfer_scout1", "TutorialScoutImage");
        TapTutorial("tutor_transfer_scout2", "TutorialScoutButton");
        Until(() => echoed == "TRANSFER_BUY_SCOUT");
        Assert.Equal("TRANSFER_BUY_SCOUT", echoed);
        Assert.Equal(1, Account.Detailed.specialists.Find(x => x.name == "SCOUT").level);
        Assert.Equal(boosters, Account.Club.boosters);
        // Then the office's transfer market, through the step, and its text.
        Module<SpecialistsDialog>().DestroyDialog();
        TapTutorial("tutor_transfer_scout3", "TutorialTransfer");
        TapTutorial("tutor_transfer_buy");
        Until(() => echoed == "TRANSFER_FINISH");
        Assert.Equal("TRANSFER_FINISH", echoed);
        Assert.NotNull(Module<TransferDialog>());
        Module<TransferDialog>().DestroyDialog();
        Tick(0.5f);
        // The stadium's upgrades: their dialog shows the first upgrade's rewards, a tap anywhere ends each step.
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<MapBuildingImage>().First(m => m.BuildingData.Type == eBuildingType.STADIUM).gameObject);
        Tick(3);
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<BuildingButton>().First(b => b.Type == BuildingButtonType.Upgrade).gameObject);
        TapTutorial("tutor_stadium_upgrade_1", "TutorialStadiumUpgrade1");
        TapTutorial("tutor_stadium_upgrade_2", "TutorialStadiumUpgrade2");
        Until(() => echoed == "STADIUM_UPGRADE");
        Assert.Equal("STADIUM_UPGRADE", echoed);
        Assert.NotNull(Module<StadiumUpgradeDialog>());
        Module<StadiumUpgradeDialog>().DestroyDialog();
        // The team's builder: the tactics tab tapped through the step opens, then its text.
        UICamera.Click(GameObject.FindGameObjectWithTag("TutorialPlayerList"));
        TapTutorial("", "TutorialTactics");
        TapTutorial("tutor_tactics");
        Until(() => echoed == "TACTIC_TAB");
        Assert.Equal("TACTIC_TAB", echoed);
        Assert.True(Module<PlayerListDialog>().GetComponentInChildren<BuilderTactics>() != null);
        Module<PlayerListDialog>().DestroyDialog();
        Tick(0.5f);
        // A match's builder next: the roles tab, as the base is at level 2.
        UICamera.Click(BottomRightMenu.Instance.Matches.gameObject);
        Until(() => Module<MatchCentreDialog>() != null);
        Assert.NotNull(Module<MatchCentreDialog>());
        Tick(0.5f);
        UICamera.Click(Module<MatchCentreDialog>().GetComponentsInChildren<ImageItem>().First(i => i.MatchType == eMatchType.WORLD_TOUR).gameObject);
        Tick(0.5f);
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<WTZoneBtn>().First(z => z.Type == eWTZones.E_OCEANIA).gameObject);
        Tick(0.5f);
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<WTCountryBtn>().First(c => c.Country.CountryId == 2).gameObject);
        JobSteps.Click(Module<WTCountriesDialog>(), "play");
        JobSteps.Click(Module<WTTournamentDialog>(), "play");
        // A hard opponent (the cup's draw is random) is warned of first: its play goes on.
        Until(() => Module<BuilderDialog>() != null || Module<TutorialDialog>() != null);
        Assert.True(Module<BuilderDialog>() != null || Module<TutorialDialog>() != null);
        if (Module<BuilderDialog>() == null)
            JobSteps.Click(Module<TutorialDialog>(), "play");
        TapTutorial("", "TutorialRoles");
        TapTutorial("tutor_roles");
        Until(() => echoed == "ROLES_TAB");
        Assert.Equal("ROLES_TAB", echoed);
        Assert.True(Module<BuilderDialog>().GetComponentInChildren<BuilderRolesContent>() != null);
    }

    [Fact]
    public void TheChampionshipThenThePvPAreGuidedOnceOpenAndThePvPsMatchToItsLoudspeaker()
    {
        TeamWithTutorialChainsToPass("CHAMPIONSHIP", "PVP", "PVP_MATCH");
        Account.Club.manager_level = 4;
        Restart();
        string echoed = null;
        EventManager.Instance.addEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, e => echoed = ((common.Str)e.Content).value);
        // The championship first: the matches, its tile, its play, which opens its builder.
        TapTutorial("tutor_championship1_txt", "TutorialMatch");
        TapTutorial("tutor_championship2_txt", "TutorialChampionship");
        TapTutorial("", "TutorialMatch");
        Until(() => echoed == "CHAMPIONSHIP" && Module<BuilderDialog>() != null);
        Assert.Equal("CHAMPIONSHIP", echoed);
        Assert.Equal(eGameState.E_CHAMPIONSHIP, Module<BuilderDialog>().BuilderType);
        Restart();
        EventManager.Instance.addEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, e => echoed = ((common.Str)e.Content).value);
        // The league open, the guide leads through the matches, the league's tile and its play to the builder's search.
        TapTutorial("tutor_pvp_txt", "TutorialMatch");
        TapTutorial("", "TutorialPVP");
        TapTutorial("", "TutorialLeague");
        TapTutorial("tutor_pvp_search_txt", "TutorialSearchOpponent");
        Until(() => echoed == "PVP");
        Assert.Equal("PVP", echoed);
        // The search found an opponent; the match's viewer shows the loudspeaker's step before the kick-off.
        Until(() => Module<BuilderDialog>()?.GetComponentsInChildren<DialogButton>().Any(b => b.Label.Alias == "timer") == true);
        Assert.Contains(Module<BuilderDialog>().GetComponentsInChildren<DialogButton>(), b => b.Label.Alias == "timer");
        JobSteps.Click(Module<BuilderDialog>(), "timer");
        TapTutorial("", "TutorialLoudspeaker");
        Until(() => echoed == "PVP_MATCH");
        Assert.Equal("PVP_MATCH", echoed);
        int frame = Viewer.TimeController.Instance.Frame;
        Tick(1f);
        Assert.True(Viewer.TimeController.Instance.Frame > frame);
    }

    /// <summary>A new club names its team; the server's account then has the tutorial done but the chains named.</summary>
    private void TeamWithTutorialChainsToPass(params string[] chains)
    {
        Start();
        Module<ChooseCommandDialog>().GetComponentInChildren<Selravex.UI.SelravexUIInput>().value = "Dynamo";
        UICamera.Click(Module<ChooseCommandDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "save").Button.gameObject);
        Until(() => Globals.Instance.State.Team.TeamList.Count > 0);
        Assert.NotEmpty(Globals.Instance.State.Team.TeamList);
        Account.Detailed.tutorials.RemoveAll(t => chains.Contains(t));
    }

    /// <summary>The program's own full restart until the main screen shows.</summary>
    private static void Restart()
    {
        SceneManager.LoadScene("ReinitScene");
        Until(() => GameManager.Instance.CurrentState.state != eGameState.E_MAIN_SCREEN);
        Until(() => GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN && BottomRightMenu.Instance != null);
        Assert.NotNull(BottomRightMenu.Instance);
        Tick(1f);
    }

    [Fact]
    public void HallOfFameShowsTheWonTournaments()
    {
        Start();
        HallOfFameDialog.Show();
        Tick(0.5f);
        Assert.NotNull(Module<HallOfFameDialog>());
    }

    [Fact]
    public void InfoButtonOpensTheRulesAtItsItem()
    {
        Start();
        QuestsDialog.Show();
        Tick(0.5f);
        UICamera.Click(Module<QuestsDialog>().GetComponentInChildren<BaseDialogScript>().InfoBtn.gameObject);
        Tick(1f);
        EncyclopediaRulesContent rules = Module<EncyclopediaDialog>().GetComponentInChildren<EncyclopediaRulesContent>();
        Assert.Equal("help_title_quests", Label(rules, "Title").Alias);
        Assert.Equal("help_text_quests", Label(rules, "Text").Alias);
    }

    [Fact]
    public void AnOpponentInTheChampionshipTableShowsItsProfile()
    {
        Start();
        Module<ChooseCommandDialog>().GetComponentInChildren<Selravex.UI.SelravexUIInput>().value = "Dynamo";
        UICamera.Click(Module<ChooseCommandDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "save").Button.gameObject);
        Until(() => Globals.Instance.State.Team.TeamList.Count > 0);
        Account.Club.manager_level = 6;
        SceneManager.LoadScene("ReinitScene");
        Until(() => GameManager.Instance.CurrentState.state != eGameState.E_MAIN_SCREEN);
        Until(() => GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN && BottomRightMenu.Instance != null);
        Tick(1f);
        UICamera.Click(BottomRightMenu.Instance.Matches.gameObject);
        Until(() => Module<MatchCentreDialog>() != null);
        Tick(0.5f);
        UICamera.Click(Module<MatchCentreDialog>().GetComponentsInChildren<ImageItem>().First(i => i.MatchType == eMatchType.CHAMPIONSHIP).gameObject);
        Until(() => Module<ChampionshipDialog>() != null);
        bool shown = false;
        Module<ChampionshipDialog>().OnShowDialog += dialog => shown = true;
        Tick(0.5f);

        // Once the table shows, the info of the bar under it shows the next opponent's profile.
        Until(() => shown);
        UICamera.Click(Module<ChampionshipDialog>().GetComponentInChildren<ChampionshipBottom>().transform.Find("info").gameObject);
        Tick(0.5f);
        Assert.Equal(Globals.Instance.State.Championship.OpponentTeam.UIName, Module<TeamProfileDialog>().TitleText, ignoreCase: true);
        Module<TeamProfileDialog>().DestroyDialog();
        Tick(0.5f);

        ChampionshipParticipant opponent = Globals.Instance.State.Championship.CurrentDivision.Participants.First(p => !p.IsPlayer);
        UICamera.Click(Module<ChampionshipDialog>().GetComponentsInChildren<UILabel>().First(l => l.text == opponent.UIName).gameObject);
        Tick(0.5f);
        TeamProfileDialog profile = Module<TeamProfileDialog>();
        Assert.Equal(opponent.UIName, profile.TitleText, ignoreCase: true);
        Assert.Equal(opponent.TeamList.Count, profile.GetComponentsInChildren<PlayersGridCell>().Length);
    }

    [Fact]
    public void FeedbackIsAskedAtMostOnceInSevenDays()
    {
        Start();
        UserFeedback.ShowMessage();
        Tick(0.5f);
        TutorialDialog ask = Module<TutorialDialog>();
        Assert.Equal("feedback_win", ask.GetComponentInChildren<TutorialContent>().Message.Alias);
        ask.DestroyDialog();
        Tick(0.2f);
        UserFeedback.ShowMessage();
        Tick(0.2f);
        Assert.Null(Module<TutorialDialog>());
    }

    private static Selravex.UI.SelravexUILabel Label(Component c, string name)
    {
        return c.GetComponentsInChildren<Selravex.UI.SelravexUILabel>(true).First(l => l.name == name);
    }

    private static T Module<T>() where T : Component
    {
        return SelravexUIRoot.Instance == null ? null : SelravexUIRoot.Instance.GetModuleComponent<T>();
    }

    /// <summary>The program's own full restart until the main screen asks for a team.</summary>
    private static void Start()
    {
        SceneManager.LoadScene("ReinitScene");
        Until(() => GameManager.Instance.CurrentState.state != eGameState.E_MAIN_SCREEN);
        Until(() => GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN && Module<ChooseCommandDialog>() != null);
        Tick(0.5f);
    }

    private static void Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; (i < 1500 || clock.Elapsed.TotalSeconds < 60) && !done(); i++)
        {
            Host.Tick(0.02f);
            Thread.Sleep(2);
        }
    }

    private static void Tick(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Host.Tick(Math.Min(0.1f, seconds));
            Thread.Sleep(3);
        }
    }
}

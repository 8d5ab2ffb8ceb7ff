/*
 * Runs the game's own start, from InitScene to the main screen, inside the test process against a
 * game server started in this process, by ticking the engine host until a given dialog appears.
 * The constructor clears the state an earlier fact left: the host, saved prefs and singletons. It
 * then points the client at the new server's HTTP port. Dispose lets pending frames finish, then
 * resets the host and stops the server. Each fact compares what the client shows (labels, dialogs,
 * game state) with the server's account data. The "Engine" collection keeps these facts from
 * running alongside others that share the static host.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start as the program runs it: its scenes from InitScene to the main screen, against the game
// server stand-in in this process.
[Collection("Engine")]
public class StartTests : IDisposable
{
    /// <summary>
    /// A new server per fact, since xUnit builds a new instance for each one; it is stopped in
    /// Dispose.
    /// </summary>
    private readonly GameServerHost _server;
    /// <summary>
    /// Takes the host's log so a fact can check that no exception was written; Dispose restores
    /// Console.Out.
    /// </summary>
    private readonly StringWriter _log = new StringWriter();

    public StartTests()
    {
        // The game's restart clean-up (ReinitGame) drops the singletons an earlier run in this
        // process left, so the program starts as a new one.
        new GameObject("ReinitGame").AddComponent<ReinitGame>();
        Host.Reset();
        Host.AssetsRoot = Program.FindAssets();
        // A fixed folder, the same for every fact, so files one fact writes there are still there
        // for the next.
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.StartTests");
        // Clears any profile choice a previous fact saved, so the start begins as on a fresh
        // install.
        PlayerPrefs.DeleteAll();
        Host.LogWriter = _log;
        _server = GameServerHost.Start(0, 0, Host.AssetsRoot);
        // Set only after the server has started, because the port is read from it.
        GlobalPaths.ServerPort = _server.HttpPort;
    }

    public void Dispose()
    {
        // Two frames first, so that what waits for the next frame (a blocked mount) is done.
        Host.Tick(0.02f);
        Host.Tick(0.02f);
        Host.Reset();
        Host.LogWriter = Console.Out;
        _server.Stop();
    }

    [Fact]
    public void StartReachesTheMainScreenShowingTheProfileAndAsksForATeam()
    {
        RunToMainScreen();
        // The top menu's counters count up to the profile's values.
        Host.Tick(1.5f);

        Assert.Equal(eGameState.E_MAIN_SCREEN, GameManager.Instance.CurrentState.state);
        Assert.Equal("main_gui", SceneManager.GetActiveScene().name);
        // The account is found by the device ID the client logged in with, so the expected values
        // come from the server's data rather than constants.
        selrizo.ClubInfo club = _server.Game.Find(SFSllxll.Instance.UserData.Auth.DeviceID).Club;
        Assert.Equal("$" + Utils.FormatNumber(club.money, 1000000), Label("moneyLbl"));
        Assert.Equal(Utils.FormatNumber(club.xp, 1000000), Label("xpLbl"));
        Assert.Equal(club.boosters.ToString(), Label("boosterLbl"));
        Assert.Equal(club.manager_level.ToString(), Label("managerLvlLbl"));
        Assert.Empty(Globals.Instance.State.Team.TeamList);
        Assert.NotNull(SelravexUIRoot.Instance.GetModuleComponent<ChooseCommandDialog>());
        Assert.DoesNotContain("Exception", _log.ToString());
    }

    [Fact]
    public void ReplayIndexLeftEmptyByACutOffWriteDoesNotStopTheStart()
    {
        Directory.CreateDirectory(GlobalPaths.ExternalPath + "/Replays");
        // An empty index, as a write cut off before any content would leave.
        File.WriteAllText(GlobalPaths.ExternalPath + "/Replays/data.xml", string.Empty);
        RunToMainScreen();
        // Deleted before the asserts, so a failing assert cannot leave the empty file for later
        // facts.
        File.Delete(GlobalPaths.ExternalPath + "/Replays/data.xml");

        Assert.Equal(eGameState.E_MAIN_SCREEN, GameManager.Instance.CurrentState.state);
        Assert.Empty(Globals.Instance.State.ReplayController.Replays);
    }

    [Fact]
    public void LoginRefusedForItsPasswordShowsThePasswordsMessage()
    {
        // The server now expects a different password from the one the client sends, so the login
        // is refused.
        _server.Sfs.Password = "another";
        Program.RegisterScenes();
        SceneManager.LoadScene("InitScene");
        // The null-conditional is needed because the UI root does not exist until a scene has
        // created it.
        Run(() => SelravexUIRoot.Instance?.GetModuleComponent<MessageDialog>() != null);
        // Half a second so the dialog can set its label before it is read.
        Host.Tick(0.5f);

        MessageDialog dialog = SelravexUIRoot.Instance.GetModuleComponent<MessageDialog>();
        Assert.Equal("pass_error", dialog.Label.Alias);
        Assert.Equal("Wrong password.", dialog.Label.text);
        Assert.False(SFSllxll.Instance.IsLoggedIn);
    }

    [Fact]
    public void TwoProfilesOfTheDeviceAreOfferedAndTheChosenOnesClubOpens()
    {
        RunToMainScreen();
        var account = _server.Game.Find(SFSllxll.Instance.UserData.Auth.DeviceID);
        account.Detailed.display_name = "Dynamo";
        Assert.True(_server.Game.GiveSecondProfile(account.Login));
        selrizo.PublicProfile second = account.SecondProfile;
        second.detailed_profile.display_name = "Rovers";
        second.detailed_profile.club_info.money = 7000;

        // The game installed anew on the device: no profile is chosen on it yet.
        PlayerPrefs.DeleteAll();
        // Reruns the start in the same process, without the test's constructor clean-up.
        SceneManager.LoadScene("ReinitScene");
        Run(() => SelravexUIRoot.Instance?.GetModuleComponent<ChooseProfileDialog>() != null);
        ChooseProfileDialog chooser = SelravexUIRoot.Instance.GetModuleComponent<ChooseProfileDialog>();
        Assert.Equal("Dynamo", Name(chooser, "primary"));
        Assert.Equal("Rovers", Name(chooser, "secondary"));

        UICamera.Click(chooser.GetComponentsInChildren<UIButton>().First(b => b.name == "secondary").gameObject);
        Run(() => SelravexUIRoot.Instance?.GetModuleComponent<ChooseCommandDialog>() != null && GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN);
        Host.Tick(1.5f);

        Assert.Equal(second.short_profile.profile_id, SFSllxll.Instance.UserData.UserID);
        // The server's account now has the chosen profile as its active one.
        Assert.Same(second, account.Profile);
        Assert.Equal("$" + Utils.FormatNumber(7000, 1000000), Label("moneyLbl"));
    }

    [Fact]
    public void KickPushedByTheServerShowsTheReconnectDialog()
    {
        RunToMainScreen();
        _server.Kick(SFSllxll.Instance.UserData.Auth.DeviceID, common.KickReason.ANOTHER_SESSION_LOGIN);
        Run(() => SelravexUIRoot.Instance.GetModuleComponent<ReconnectDialog>() != null);

        Assert.NotNull(SelravexUIRoot.Instance.GetModuleComponent<ReconnectDialog>());
        Assert.False(SFSllxll.Instance.IsConnected);
    }

    /// <summary>
    /// The program's scenes from InitScene until the main screen asks for a team.
    /// </summary>
    private static void RunToMainScreen()
    {
        Program.RegisterScenes();
        SceneManager.LoadScene("InitScene");
        Run(() => SelravexUIRoot.Instance?.GetModuleComponent<ChooseCommandDialog>() != null);
    }

    private static void Run(Func<bool> until)
    {
        // At most 1500 ticks of 0.02 s, which is 30 s of game time. It returns without failing
        // when the limit is reached, so the asserts that follow report a start that never arrived.
        for (int i = 0; i < 1500 && !until(); i++)
        {
            Host.Tick(0.02f);
            // Gives work outside the frame loop, such as the server's replies, real time to arrive
            // between ticks.
            Thread.Sleep(2);
        }
    }

    private static string Name(Component chooser, string button)
    {
        // First throws if no button has that name, which fails the fact.
        return chooser.GetComponentsInChildren<UIButton>().First(b => b.name == button).GetComponentInChildren<SelravexUILabel>().text;
    }

    private static string Label(string name)
    {
        return TopMenu.Instance.Elements.Get<SelravexUILabel>(name).text;
    }
}

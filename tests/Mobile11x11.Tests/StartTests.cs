using System;
using System.IO;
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
    private readonly GameServerHost _server;

    public StartTests()
    {
        Host.Reset();
        Host.AssetsRoot = Program.FindAssets();
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.StartTests");
        PlayerPrefs.DeleteAll();
        _server = GameServerHost.Start(0, 0, Host.AssetsRoot);
        GlobalPaths.ServerPort = _server.HttpPort;
    }

    public void Dispose()
    {
        Host.Reset();
        _server.Stop();
    }

    [Fact]
    public void StartReachesTheMainScreenShowingTheProfileAndAsksForATeam()
    {
        Program.RegisterScenes();
        SceneManager.LoadScene("InitScene");
        for (int i = 0; i < 1500 && SelravexUIRoot.Instance?.GetModuleComponent<ChooseCommandDialog>() == null; i++)
        {
            Host.Tick(0.02f);
            Thread.Sleep(2);
        }

        Assert.Equal(eGameState.E_MAIN_SCREEN, GameManager.Instance.CurrentState.state);
        Assert.Equal("main_gui", SceneManager.GetActiveScene().name);
        selrizo.ClubInfo club = _server.Game.Find(SFSllxll.Instance.UserData.Auth.DeviceID).Club;
        Assert.Equal("$" + Utils.FormatNumber(club.money, 1000000), Label("moneyLbl"));
        Assert.Equal(Utils.FormatNumber(club.xp, 1000000), Label("xpLbl"));
        Assert.Equal(club.boosters.ToString(), Label("boosterLbl"));
        Assert.Equal(club.manager_level.ToString(), Label("managerLvlLbl"));
        Assert.Empty(Globals.Instance.State.Team.TeamList);
        Assert.NotNull(SelravexUIRoot.Instance.GetModuleComponent<ChooseCommandDialog>());
    }

    private static string Label(string name)
    {
        return TopMenu.Instance.Elements.Get<SelravexUILabel>(name).text;
    }
}

using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using Mobile11x11;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// From the program's start against the game server stand-in: building and upgrading
// buildings, collecting what they produce, upgrading the stadium's parts.
[Collection("Engine")]
public class BuildingJobsTests : IDisposable
{
    private readonly GameServerHost _server;

    public BuildingJobsTests()
    {
        Host.Reset();
        Host.AssetsRoot = Program.FindAssets();
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.BuildingJobsTests");
        PlayerPrefs.DeleteAll();
        _server = GameServerHost.Start(0, 0, Host.AssetsRoot);
        GlobalPaths.ServerPort = _server.HttpPort;
        Program.RegisterScenes();
        // The program's own full restart: it clears what an earlier run in this process left, then loads InitScene.
        SceneManager.LoadScene("ReinitScene");
        for (int i = 0; i < 1500 && CenterMenu.Instance == null; i++)
        {
            Tick(0.02f);
        }
        Tick(1);
        Answers = Pings = 0;
        EventManager.Instance.addEventListener(new[] { InGameEvent.SFS_BUILD_RESPONSE, InGameEvent.SFS_BUILD_FAILED }, e => Answers++);
        EventManager.Instance.addEventListener(InGameEvent.PING_RECIEVED, e => Pings++);
    }

    /// <summary>The server's answers to build requests, and to pings, so far.</summary>
    private static int Answers, Pings;

    public void Dispose()
    {
        // A few frames first, so that what waits for the next frame (a blocked mount) is done.
        Tick(0.5f);
        Host.Reset();
        // The program's full restart clears its singletons for what runs next in this process.
        SceneManager.LoadScene("ReinitScene");
        Host.Tick(0);
        Host.Reset();
        _server.Stop();
    }

    private selrizo.ClubInfo Club { get { return Account.Club; } }

    private Account Account { get { return _server.Game.Find(SFSllxll.Instance.UserData.Auth.DeviceID); } }

    private static IResourceManager Resources { get { return Globals.Instance.State.Resources; } }

    [Fact]
    public void BuildingsAreBuiltFinishedWithBoostersAndRefusedForWantOfMoney()
    {
        MapBuildingImage shop = Building(eBuildingType.SHOP);
        // The club base's next level lists the buildings it opens after the list's heading, which stands where the
        // list's first line starts (its lines start at its left).
        Open(Building(eBuildingType.BASE), BuildingButtonType.Upgrade);
        Transform opens = UnityEngine.Object.FindObjectsOfType<ConstructionDialog>().Last().GetComponentInChildren<ConstructionContent>().transform.Find("opportunities/newBuildingsLabel");
        Assert.Equal("New buildings:", opens.Find("icon").GetComponent<UILabel>().text);
        Assert.Matches(@"^ {15}Training field$", opens.GetComponent<UILabel>().text);
        Assert.Equal(0f, opens.GetComponent<UILabel>().pivotOffset.x);
        Assert.Equal(opens.GetComponent<UILabel>().worldCorners[1], opens.Find("icon").GetComponent<UILabel>().worldCorners[1]);
        Click(UnityEngine.Object.FindObjectsOfType<ConstructionDialog>().Last().GetComponentInChildren<BaseDialogScript>().CloseBtn.gameObject);
        Tick(1);
        // The restaurant waits for the shop: its dialog's note says so, and a tap on the note shows the shop.
        Open(Building(eBuildingType.RESTAURANT), BuildingButtonType.Build);
        ConstructionContent restaurant = UnityEngine.Object.FindObjectsOfType<ConstructionDialog>().Last().GetComponentInChildren<ConstructionContent>();
        GameObject dependency = restaurant.GetComponentsInChildren<UIButton>().First(b => b.name == "dependency").gameObject;
        Assert.Equal("Needs Shop of level 1", dependency.GetComponentInChildren<UILabel>().text);
        Assert.Equal("Time: 10 min 0 s", restaurant.transform.Find("time/label").GetComponent<UILabel>().text);
        Click(dependency);
        Tick(3);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<ConstructionDialog>());
        Assert.Same(shop, CenterMenu.Instance.SelectedBuilding);
        Click(Button(BuildingButtonType.Build).gameObject);
        Tick(1.5f);
        Confirm();

        Assert.Equal(4500, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(4500, Club.money);
        Assert.Equal(eBuildProcessType.E_UPGRADING, shop.BuildingData.Process);
        Assert.Equal(Account.Detailed.buildings.Find(b => b.id == 4).build_finish_time / 1000, (long)shop.BuildingData.EndTime);
        Pass(29);
        for (int i = 0; i < 30 && shop.BuildingData.Level == 0; i++)
        {
            Pass(0.1f);
        }
        Assert.Equal(1, (int)shop.BuildingData.Level);
        Assert.Equal("Shop is built", UnityEngine.Object.FindObjectOfType<MainGUIEvents.MessageEvent>().GetComponentInChildren<UILabel>().text);
        Pass(1);

        MapBuildingImage office = Building(eBuildingType.OFFICE);
        Open(office, BuildingButtonType.Build);
        Confirm();
        Tick(2);
        Click(Button(BuildingButtonType.FinishNow).gameObject);
        Until(() => Account.Detailed.buildings.Find(b => b.id == 3).level == 1);
        Assert.Equal(1, (int)office.BuildingData.Level);
        Assert.Equal(1, Account.Detailed.buildings.Find(b => b.id == 3).level);
        Assert.True(Club.boosters < 50);
        Assert.Equal(Club.boosters, Resources.GetResourceCount(eCurrency.E_BOOST));

        // The club has spent its money elsewhere: the server refuses and the client says why.
        Club.money = 100;
        Open(Building(eBuildingType.TRAINING_FIELD), BuildingButtonType.Build);
        Confirm();
        Until(() => UnityEngine.Object.FindObjectOfType<MessageDialog>() != null);
        Assert.Equal("Not enough money.", UnityEngine.Object.FindObjectOfType<MessageDialog>().Label.text);
        Assert.Equal(0, Account.Detailed.buildings.Find(b => b.id == 5).level);
    }

    [Fact]
    public void CollectingAGeneratorAddsWhatTheServerCounted()
    {
        MapBuildingImage shop = Building(eBuildingType.SHOP), field = Building(eBuildingType.TRAINING_FIELD);
        foreach (MapBuildingImage building in new[] { shop, field })
        {
            Open(building, BuildingButtonType.Build);
            Confirm();
            Tick(2);
            Click(Button(BuildingButtonType.FinishNow).gameObject);
            Until(() => Account.Detailed.buildings.Find(b => b.id == building.BuildingData.Parm.Id).level == 1);
        }
        Pass(180);

        long money = Resources.GetResourceCount(eCurrency.E_MONEY), serverMoney = Club.money;
        Click(shop.ResBubble._background.gameObject);
        Until(() => Resources.GetResourceCount(eCurrency.E_MONEY) != money);
        Assert.True(Club.money > serverMoney);
        Assert.Equal(money + Club.money - serverMoney, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(0, (int)((ResourceGenerator)shop.BuildingData).UsedCapacityMoney);
        Tick(2);
        Assert.Equal("$" + Utils.FormatNumber(Club.money, 1000000), TopMenu.Instance.Elements.Get<Selravex.UI.SelravexUILabel>("moneyLbl").text);

        // The field is still selected: the bottom menu offers to collect its experience.
        long xp = Resources.GetResourceCount(eCurrency.E_XP), serverXp = Club.xp;
        Click(Button(BuildingButtonType.CollectExp).gameObject);
        Until(() => Resources.GetResourceCount(eCurrency.E_XP) != xp);
        Assert.True(Club.xp > serverXp);
        Assert.Equal(xp + Club.xp - serverXp, Resources.GetResourceCount(eCurrency.E_XP));
    }

    [Fact]
    public void StadiumPartIsUpgradedAndItsFansAndMoneyBonusFollow()
    {
        Open(Building(eBuildingType.STADIUM), BuildingButtonType.Upgrade);
        StadiumUpgradePanel[] panels = UnityEngine.Object.FindObjectsOfType<StadiumUpgradePanel>();
        StadiumUpgradePanel grass = panels.Single(p => p.Upgrade.Parm.BuildingId == 101);
        // The seats wait for manager level 2.
        Assert.False(panels.Single(p => p.Upgrade.Parm.BuildingId == 102).GetComponentInChildren<DialogButton>().ButtonEnabled);
        // A part's bonuses show where they are above zero: the grass gives experience and money, no PvP points.
        Func<string, bool> shown = name => grass.GetComponentsInChildren<Selravex.UI.SelravexUILabel>(true).Single(l => l.name == name).gameObject.activeSelf;
        Assert.True(shown("_expLabel") && shown("_moneyLabel"));
        Assert.False(shown("_pvpPointsLabel"));
        // The stadium's own upgrade opens its construction dialog, which tells what its next level waits for.
        Click(UnityEngine.Object.FindObjectOfType<StadiumUpgradeContent>().GetComponentsInChildren<UIButton>().First(b => b.name == "_upgrade").gameObject);
        Tick(0.5f);
        ConstructionContent stadium = UnityEngine.Object.FindObjectsOfType<ConstructionDialog>().Last().GetComponentInChildren<ConstructionContent>();
        Assert.Equal(eBuildingType.STADIUM, stadium.Building.Type);
        Assert.Equal("Needs Club base of level 2", stadium.GetComponentsInChildren<UIButton>().First(b => b.name == "dependency").GetComponentInChildren<UILabel>().text);
        Click(stadium.GetComponentInParent<MainDialog>().GetComponentInChildren<BaseDialogScript>().CloseBtn.gameObject);
        Tick(0.5f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<ConstructionDialog>());

        Click(grass.GetComponentInChildren<DialogButton>().gameObject);
        Tick(0.5f);
        Confirm();
        Assert.Equal(3000, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(3000, Club.money);
        Assert.Equal(Account.Detailed.buildings.Find(b => b.id == 101).build_finish_time / 1000, (long)grass.Upgrade.EndTime);

        Pass(601);
        Assert.Equal(1, (int)grass.Upgrade.Level);
        Assert.Equal(50, Resources.GetResourceCount(eCurrency.E_FANS));
        Assert.Equal(50, Club.fans);
        Assert.Equal(1, Globals.Instance.State.StadiumUpgrades.MoneyBonus);

        // The stadium's info: its level, the club's fans and the bonuses its parts give.
        Click(UnityEngine.Object.FindObjectOfType<StadiumUpgradeContent>().GetComponentsInChildren<UIButton>().First(b => b.name == "_info").gameObject);
        Tick(0.5f);
        Func<string, string> info = name => UnityEngine.Object.FindObjectOfType<StadiumInfoContent>().GetComponentsInChildren<Selravex.UI.SelravexUILabel>().Single(l => l.name == name).text.Trim();
        Assert.Equal(new[] { "1", "50", "+1", "+1%", "+0%" }, new[] { "level", "fans", "money", "exp", "pvpPoints" }.Select(info));
    }

    private static MapBuildingImage Building(eBuildingType type)
    {
        return UnityEngine.Object.FindObjectsOfType<MapBuildingImage>().First(m => m.BuildingData.Type == type);
    }

    private static BuildingButton Button(BuildingButtonType type)
    {
        return UnityEngine.Object.FindObjectsOfType<BuildingButton>().First(b => b.Type == type);
    }

    /// <summary>Taps the building, then its bottom-menu button.</summary>
    private static void Open(MapBuildingImage building, BuildingButtonType button)
    {
        Click(building.gameObject);
        Tick(3);
        Click(Button(button).gameObject);
        Tick(1.5f);
    }

    /// <summary>Taps the green button of the construction dialog; the server's answer comes back.</summary>
    private static void Confirm()
    {
        Click(UnityEngine.Object.FindObjectsOfType<ConstructionDialog>().Last().GetComponentInChildren<DialogButton>().gameObject);
        int answers = Answers;
        Until(() => Answers > answers);
    }

    private static void Click(GameObject go)
    {
        UICamera.Click(go);
    }

    /// <summary>
    /// Lets game time pass on both sides, ten seconds a frame: the client pings once in each, and its
    /// answer comes back before time goes on.
    /// </summary>
    private void Pass(float seconds)
    {
        _server.Game.TimeOffset += (long)(seconds * 1000);
        for (float left = seconds; left > 0; left -= 10)
        {
            int pings = Pings;
            Host.Tick(Math.Min(left, 10));
            for (int i = 0; i < 200 && Pings == pings && left >= 10; i++)
            {
                Thread.Sleep(5);
                Host.Tick(0);
            }
        }
    }

    /// <summary>Frames of a tenth of a second until the condition holds (at most 5 s of real time).</summary>
    private static void Until(Func<bool> condition)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; (i < 500 || clock.Elapsed.TotalSeconds < 60) && !condition(); i++)
        {
            Tick(0.1f);
            Thread.Sleep(7);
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

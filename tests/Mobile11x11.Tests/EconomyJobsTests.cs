using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameServer;
using Mobile11x11;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 24-28 from the program's start against the game server stand-in: quests, VIP ranks,
// payments (the billing stand-in answers unpaid), the offerwall and the exchange of boosters.
[Collection("Engine")]
public class EconomyJobsTests : IDisposable
{
    private readonly GameServerHost _server;

    public EconomyJobsTests()
    {
        Host.Reset();
        // A run that stopped in the frame a dialog was mounted leaves the mount block's reset waiting on a root now gone.
        typeof(UIRoot11x11).GetField("mountCheckCoroutine", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UIRoot11x11.MountingInProcess = false;
        Host.AssetsRoot = Program.FindAssets();
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.EconomyJobsTests");
        PlayerPrefs.DeleteAll();
        _server = GameServerHost.Start(0, 0, Host.AssetsRoot);
        GlobalPaths.ServerPort = _server.HttpPort;
        Program.RegisterScenes();
        // The game's own restart (ReinitScene) drops what an earlier run in this process left, then loads InitScene.
        SceneManager.LoadScene("ReinitScene");
        for (int i = 0; i < 1500 && UnityEngine.Object.FindObjectOfType<CenterMenu>() == null; i++)
        {
            Tick(0.02f);
        }
        Tick(1);
    }

    public void Dispose()
    {
        Host.Reset();
        _server.Stop();
    }

    private Account Account { get { return _server.Game.Find(SFSllxll.Instance.UserData.Auth.DeviceID); } }

    private selrizo.ClubInfo Club { get { return Account.Club; } }

    private static IResourceManager Resources { get { return Globals.Instance.State.Resources; } }

    [Fact]
    public void Job24QuestProgressesWithTheUserClaimsItsRewardAndADailyQuestIsBought()
    {
        Globals.Instance.UpgradeBuilding(Globals.Instance.FindBuildingWithType(eBuildingType.SHOP));
        Pass(31);
        Until(() => Globals.Instance.State.Quests.ActiveAchievementQuests.Exists(q => q.Id == 1 && q.Completed));
        BottomRightMenu.Instance.ShowQuests();
        Tick(1);

        QuestRow shop = Row(1);
        Assert.True(shop.Quest.Completed);
        long money = Resources.GetResourceCount(eCurrency.E_MONEY);
        Click(shop.transform.Find("claim").gameObject);
        Until(() => Club.money == money + 500);
        Assert.Equal(money + 500, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(Club.money, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.DoesNotContain(Globals.Instance.State.Quests.ActiveAchievementQuests, q => q.Id == 1);

        QuestsContent content = UnityEngine.Object.FindObjectOfType<QuestsContent>();
        Click(content.transform.Find("buyQuest/button").gameObject);
        Tick(0.5f);
        MessageDialog warning = UnityEngine.Object.FindObjectsOfType<MessageDialog>().Last();
        Assert.Equal("quest_purchase_warning", warning.Label.Alias);
        Click(warning.GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "buy").gameObject);
        Until(() => Row(GameService.PaidQuestId) != null);
        Assert.Contains(Globals.Instance.State.Quests.ActiveDailyQuests, q => q.Id == GameService.PaidQuestId);
        Assert.NotNull(Row(GameService.PaidQuestId));
        Assert.Equal(GameService.StartBoosters - 10, Resources.GetResourceCount(eCurrency.E_BOOST));
        Assert.Equal(Club.boosters, Resources.GetResourceCount(eCurrency.E_BOOST));
    }

    [Fact]
    public void Job28MissingMoneyIsBoughtWithBoostersOrRefusedWhenTheyAreTooFew()
    {
        Globals.Instance.UpgradeBuilding(Globals.Instance.FindBuildingWithType(eBuildingType.SHOP));
        Tick(1);
        eShopProblems problem;
        Globals.Instance.CkUpgradeAvailability(Globals.Instance.FindBuildingWithType(eBuildingType.OFFICE), out problem);
        Utils.ShowProblemDialog(problem);
        Tick(0.5f);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<InsufficientSpecDialog>());

        bool retried = false;
        NotEnoughResourcesDialog.Show(eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY, Globals.Instance.FindBuildingWithType(eBuildingType.HOTEL), () => retried = true);
        Tick(0.5f);
        NotEnoughResourcesContent content = UnityEngine.Object.FindObjectOfType<NotEnoughResourcesContent>();
        Assert.Equal("500", content.countResourceLbl.text);
        Assert.Equal("10", content.countBusterLbl.text);
        Click(ExchangeButton());
        Until(() => retried);
        Tick(1);
        Assert.Equal(5000, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(Club.money, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(GameService.StartBoosters - 10, Resources.GetResourceCount(eCurrency.E_BOOST));
        Assert.Equal(Club.boosters, Resources.GetResourceCount(eCurrency.E_BOOST));
        Assert.Null(UnityEngine.Object.FindObjectOfType<NotEnoughResourcesDialog>());

        // The stadium's next level wants 15000 more: 443 boosters, more than the club has.
        NotEnoughResourcesDialog.Show(eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY, Globals.Instance.FindBuildingWithType(eBuildingType.STADIUM), () => retried = false);
        Tick(0.5f);
        Assert.Equal("443", UnityEngine.Object.FindObjectOfType<NotEnoughResourcesContent>().countBusterLbl.text);
        Click(ExchangeButton());
        Tick(1);
        Assert.True(retried);
        Assert.Equal("availability_bonus_title", UnityEngine.Object.FindObjectOfType<AvailabilityDialog>().Title);
        Assert.Equal(5000, Club.money);
        Assert.Equal(GameService.StartBoosters - 10, Club.boosters);
    }

    private static GameObject ExchangeButton()
    {
        return UnityEngine.Object.FindObjectOfType<NotEnoughResourcesDialog>().GetComponentsInChildren<DialogButton>()
            .First(b => b.Label.Alias == "not_enough_resources_btn_text").gameObject;
    }

    private static QuestRow Row(int id)
    {
        return UnityEngine.Object.FindObjectsOfType<QuestRow>().FirstOrDefault(r => r.Quest.Id == id);
    }

    private static void Click(GameObject go)
    {
        UICamera.Click(go);
    }

    /// <summary>Lets game time pass on both sides, in steps the pings keep up with.</summary>
    private void Pass(float seconds)
    {
        _server.Game.TimeOffset += (long)(seconds * 1000);
        Tick(seconds, 2);
    }

    /// <summary>Ticks until the server's answer has come and done its work.</summary>
    private static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Tick(0.05f);
        }
        Assert.True(done());
    }

    private static void Tick(float seconds, float step = 0.1f)
    {
        for (float t = 0; t < seconds; t += step)
        {
            Host.Tick(Math.Min(step, seconds));
            Thread.Sleep(3);
        }
    }
}

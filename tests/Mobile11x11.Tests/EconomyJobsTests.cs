using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameServer;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// From the program's start against the game server stand-in: quests, VIP ranks,
// payments (the billing stand-in answers unpaid), the offerwall and the exchange of boosters.
[Collection("Engine")]
public class EconomyJobsTests : IDisposable
{
    private readonly GameServerHost _server;

    public EconomyJobsTests()
    {
        Host.Reset();
        Host.AssetsRoot = Program.FindAssets();
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.EconomyJobsTests");
        PlayerPrefs.DeleteAll();
        _server = GameServerHost.Start(0, 0, Host.AssetsRoot);
        GlobalPaths.ServerPort = _server.HttpPort;
        Program.RegisterScenes();
        Launch();
    }

    /// <summary>Launches the game anew (what an earlier run in this process left is dropped) and lets it reach the main screen.</summary>
    private static void Launch()
    {
        Host.Reset();
        // A run that stopped in the frame a dialog was mounted leaves the mount block's reset waiting on a root now gone.
        typeof(UIRoot11x11).GetField("mountCheckCoroutine", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UIRoot11x11.MountingInProcess = false;
        // The game's own restart (ReinitScene) drops the game's singletons, then loads InitScene.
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
    public void QuestProgressesWithTheUserClaimsItsRewardAndADailyQuestIsBought()
    {
        Globals.Instance.UpgradeBuilding(Globals.Instance.FindBuildingWithType(eBuildingType.SHOP));
        // The server starts the upgrade's clock on the request, so time passes only once it has it.
        Until(() => Account.Detailed.buildings.Exists(b => b.build_finish_time != 0));
        Pass(31);
        Until(() => Globals.Instance.State.Quests.ActiveAchievementQuests.Exists(q => q.Id == 1 && q.Completed));
        // The finished shop brought manager experience, which the top bar's XP bar counts up to.
        Tick(1.5f);
        long managerXp = Resources.GetResourceCount(eCurrency.E_MANAGER_XP);
        Assert.True(managerXp > 0);
        Assert.Equal(managerXp + "/100", TopMenu.Instance.transform.Find("managerXpLbl").GetComponent<SelravexUILabel>().text);
        // The XP bar opens the quests.
        Click(TopMenu.Instance.transform.Find("managerXpBar").gameObject);
        Tick(1);
        var counted = Globals.Instance.State.Quests.ActiveDailyQuests.First(q => q.HasCounter && !q.Completed);
        Assert.Equal(counted.CurrentProgress + "/" + counted.TotalProgress, Row(counted.Id).ProgressLabel.text);

        QuestRow shop = Row(1);
        Assert.True(shop.Quest.Completed);
        long money = Resources.GetResourceCount(eCurrency.E_MONEY);
        Click(shop.transform.Find("claim").gameObject);
        Until(() => Club.money == money + 500);
        Assert.Equal(money + 500, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(Club.money, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.DoesNotContain(Globals.Instance.State.Quests.ActiveAchievementQuests, q => q.Id == 1);

        QuestsContent content = UnityEngine.Object.FindObjectOfType<QuestsContent>();
        Assert.Matches(@"^New quests in \d+ (h \d+ min|min \d+ s|s)$", content.TimeLabel.text);
        // The PvP quest names the league and the division to reach.
        Assert.Equal("Reach the Bronze league III in PvP matches.", Row(43).Description.text);
        // The panel that sells a quest, not yet filled, is clipped away below the list's shown area: no "{1}" shows.
        SelravexUILabel price = content.transform.Find("buyQuestArea/buyQuest/button/label").GetComponent<SelravexUILabel>();
        Assert.False(price.isVisible);
        Assert.DoesNotContain(content.GetComponentsInChildren<UILabel>(), l => l.isVisible && l.text.Contains("{1}"));
        // The list is dragged past its end and let go: its spring pulls it back and shows the panel that sells a quest.
        content.Scroll.MoveRelative(new Vector3(0, 1500));
        content.Scroll.RestrictWithinBounds(false);
        Tick(1.2f);
        Assert.True(price.isVisible);
        Assert.DoesNotContain(content.GetComponentsInChildren<UILabel>(), l => l.isVisible && l.text.Contains("{1}"));
        Assert.Equal("10", price.text.Trim());
        Click(price.transform.parent.gameObject);
        Tick(0.5f);
        MessageDialog warning = UnityEngine.Object.FindObjectsOfType<MessageDialog>().Last();
        Assert.Equal("quest_purchase_warning", warning.Label.Alias);
        Click(warning.GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "buy").gameObject);
        Until(() => Row(GameService.PaidQuestId) != null);
        Assert.Contains(Globals.Instance.State.Quests.ActiveDailyQuests, q => q.Id == GameService.PaidQuestId);
        Assert.NotNull(Row(GameService.PaidQuestId));
        // The bought tactic quest has no timer of its own: the day's countdown ends it.
        Assert.False(Row(GameService.PaidQuestId).TimerLabel.gameObject.activeInHierarchy);
        Assert.Equal(GameService.StartBoosters - 10, Resources.GetResourceCount(eCurrency.E_BOOST));
        Assert.Equal(Club.boosters, Resources.GetResourceCount(eCurrency.E_BOOST));
    }

    [Fact]
    public void PacksAreListedWithTheirPricesAndABuyEndsUnpaidWithNothingGranted()
    {
        // The "+" beside the boosters opens the shop.
        Click(TopMenu.Instance.transform.Find("boosterPlus").gameObject);
        Tick(1);
        PaymentItem[] items = UnityEngine.Object.FindObjectOfType<PaymentsDialog>().GetComponentsInChildren<PaymentItem>();
        Assert.Equal(new[] { 1, 2, 3, 4, 10, 30 }, items.Select(i => i.PackInfo.ID).OrderBy(id => id));
        PaymentItem small = items.First(i => i.PackInfo.ID == 1);
        Assert.Equal("0.99 " + Localization.Get("currency_default").String, small._buyButton.Label.text);
        Assert.Equal("50", small._valueLabel.text.Trim());
        Assert.Equal("280+20", items.First(i => i.PackInfo.ID == 2)._valueLabel.text.Trim());

        Click(small._buyButton.gameObject);
        Tick(0.05f);
        Assert.True(InApp.PaymentInProcess);
        Assert.True(Preloader.Instance.gameObject.activeInHierarchy);
        Tick(1);
        Assert.False(InApp.PaymentInProcess);
        Assert.False(Preloader.Instance.gameObject.activeInHierarchy);
        Assert.Equal(GameService.StartBoosters, Resources.GetResourceCount(eCurrency.E_BOOST));
        Assert.Equal(GameService.StartBoosters, Club.boosters);
        Assert.Equal(0, Club.vip_boosters);
    }

    [Fact]
    public void PromoOfferShowsItsPricesAndItsBuyEndsUnpaid()
    {
        Assert.True(_server.Game.OfferMiniPack(Account.Login));
        Launch();
        Assert.NotNull(Globals.Instance.State.PromoManager.GetOffer(PromoType.MINIPACK));
        PromoDialog.Show(PromoType.MINIPACK);
        Tick(1);
        PromoMiniPackContent content = UnityEngine.Object.FindObjectOfType<PromoMiniPackContent>();
        SelravexUILabel[] labels = content.GetComponentsInChildren<SelravexUILabel>();
        string currency = Localization.Get("currency_default").String;
        Assert.Contains(labels, l => l.text == currency + "1.99");
        Assert.Contains(labels, l => l.text == currency + "0.99");
        Assert.Contains(labels, l => l.text == "5000");

        Click(content.transform.Find("buy").gameObject);
        Tick(1);
        Assert.Equal(21, Globals.Instance.PaymentManager.currentPackInfo.ID);
        Assert.False(InApp.PaymentInProcess);
        Assert.False(Preloader.Instance.gameObject.activeInHierarchy);
        Assert.Equal(GameService.StartMoney, Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(GameService.StartMoney, Club.money);
    }

    [Fact]
    public void OfferwallHasNoOffersAndAnOffersIncomeShowsTheAward()
    {
        Utils.ShowTapjoy();
        Tick(1);
        Assert.Equal("offerwall_not_available", UnityEngine.Object.FindObjectsOfType<MessageDialog>().Last().Label.Alias);

        Assert.True(_server.Game.Income(Account.Login, selrizo.ResourceType.BOOSTERS, 25, "tapjoy"));
        Until(() => MainGUI.incomeFromAdmin != null);
        // The user comes back to the game later: it starts anew and its main screen tells of the award.
        Launch();
        Until(() => UnityEngine.Object.FindObjectsOfType<MessageDialog>().Any(d => d.Label.Alias == "offerwall_award"));
        Assert.Equal(GameService.StartBoosters + 25, Club.boosters);
    }

    [Fact]
    public void VipRankRisesWithTheBoostersThatCountTowardsIt()
    {
        VipInfoDialog.Show();
        Tick(1);
        Assert.Equal(4, UnityEngine.Object.FindObjectOfType<VipInfoDialog>().GetComponentsInChildren<VipInfoItem>().Length);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<SelravexUILabel>(), l => l.text == "0/100");

        // The debug panel of a profile allowed to cheat sets the rank; the server pushes the boosters it took. The shop,
        // open meanwhile, fills its bar rank by rank up to where its label stands.
        Click(TopMenu.Instance.transform.Find("boosterPlus").gameObject);
        Tick(1);
        Account.Detailed.permissions |= (int)selrizo.Permissions.CHEATING;
        SFSllxll.Instance.SendVipLevel(2);
        Until(() => Globals.Instance.State.VipRank.Level == 2);
        Assert.Equal(500, Globals.Instance.State.VipRank.CurrentCountBooster);
        Assert.True(VipLevelUpDialog.NeedToShow);
        Tick(4);
        PaymentsDialog shop = UnityEngine.Object.FindObjectOfType<PaymentsDialog>();
        Assert.Contains(shop.GetComponentsInChildren<SelravexUILabel>(), l => l.text == "500/1500");
        Assert.Equal(500, shop.GetComponentInChildren<ProgressBar>().CurrentValue);
        // The dialog that tells of a VIP rank too low shows the club's rank.
        NotEnoughVipDialog.Show();
        Tick(1);
        Assert.Contains(UnityEngine.Object.FindObjectOfType<NotEnoughVipContent>().GetComponentsInChildren<SelravexUISprite>(), s => s.name == "_currentVipSprite" && s.spriteName == "2");
    }

    [Fact]
    public void MissingMoneyIsBoughtWithBoostersOrRefusedWhenTheyAreTooFew()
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

        ConfirmResourceUseDialog confirm = ConfirmResourceUseDialog.Show(ConfirmResourceUseDialog.ConfirmType.Stamina);
        Tick(0.5f);
        // Asked to confirm the use of boosters: the team's stamina for the price it shows.
        int price = Globals.Instance.State.Team.GetNextStaminaRefreshPrice();
        Assert.Contains(confirm.GetComponentsInChildren<SelravexUILabel>(), l => l.Alias == "image_value58" && l.text.Trim() == price.ToString());
        Click(confirm.GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "regen_stamina").gameObject);
        Tick(1);
        Until(() => Club.boosters == GameService.StartBoosters - 10 - price);
        Assert.Equal(Club.boosters, Resources.GetResourceCount(eCurrency.E_BOOST));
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

    /// <summary>Ticks until the server's answer has come and done its work (1000 frames, and 60 s at least under load).</summary>
    private static void Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; (i < 1000 || clock.Elapsed.TotalSeconds < 60) && !done(); i++)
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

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

// From the program's start against the game server stand-in: the new club's team, the team
// builder, the players, transfers, specialists, master class, kit and name.
[Collection("Engine")]
public class TeamJobsTests : IDisposable
{
    private readonly GameServerHost _server;

    public TeamJobsTests()
    {
        Host.Reset();
        Host.AssetsRoot = Program.FindAssets();
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.TeamJobsTests");
        PlayerPrefs.DeleteAll();
        _server = GameServerHost.Start(0, 0, Host.AssetsRoot);
        GlobalPaths.ServerPort = _server.HttpPort;
        Program.RegisterScenes();
        // The game's own restart (ReinitScene) drops what an earlier run in this process left, then loads InitScene.
        SceneManager.LoadScene("ReinitScene");
        Until(() => Dialog<ChooseCommandDialog>() != null);
        Tick(0.5f);
    }

    public void Dispose()
    {
        // The restart's clean-up (ReinitGame) again, so that the next test's program starts as a new one.
        new GameObject("ReinitGame").AddComponent<ReinitGame>();
        Host.Reset();
        _server.Stop();
    }

    private Account Account { get { return _server.Game.Find(SFSllxll.Instance.UserData.Auth.DeviceID); } }

    [Fact]
    public void NewClubNamesItsTeamAndGetsItsSquad()
    {
        ChooseCommandDialog dialog = Dialog<ChooseCommandDialog>();
        Click(dialog, "save");
        Assert.Equal("command_name_empty", Dialog<MessageDialog>().Label.Alias);
        Assert.Empty(Account.Detailed.kickers);
        UICamera.Click(Dialog<MessageDialog>().GetComponentInChildren<BaseDialogScript>().CloseBtn.gameObject);

        // The country's label opens the drop-down list of the countries, each listed once; the one chosen closes it.
        GameObject countries = Find(dialog, "Drop");
        Assert.False(countries.activeSelf);
        UICamera.Click(Find(dialog, "Country"));
        Assert.True(countries.activeSelf);
        string[] listed = Find(dialog, "Drop/scroll/grid").GetComponentsInChildren<Selravex.UI.SelravexUILabel>().Select(l => l.text).ToArray();
        Assert.Equal(listed.Distinct(), listed);
        UICamera.Click(Find(dialog, "Drop/scroll/grid/57"));
        Assert.False(countries.activeSelf);
        Assert.Equal("country_deutschland", Find(dialog, "Country").GetComponent<Selravex.UI.SelravexUILabel>().Alias);
        dialog.GetComponentInChildren<Selravex.UI.SelravexUIInput>().value = "dynamo";
        Click(dialog, "save");
        Until(() => Dialog<ChooseCommandDialog>() == null);

        Assert.Equal(18, Globals.Instance.State.Team.TeamList.Count);
        Assert.Equal(Account.Detailed.kickers.Select(k => k.id), Globals.Instance.State.Team.TeamList.Select(p => p.PlayerId));
        Assert.Equal("Dynamo", Account.Detailed.display_name);
        Assert.Equal(57, Account.Club.country_id);
        Assert.Equal(Globals.Instance.State.Team.CountryID, Account.Club.country_id);
    }

    [Fact]
    public void BuilderSwapsTheGoalkeeperAndSavesTacticsAndLineUp()
    {
        CreateTeam();
        // The set-piece takers are given from the club base's level 2, which the club has when the game starts anew.
        Account.Detailed.buildings.Find(b => b.id == 2).level = 2;
        Launch();
        // The player list's scheme and tactic tabs hold the team builder.
        UICamera.Click(Find(BottomLeftMenu.Instance, "team"));
        Until(() => Dialog<PlayerListDialog>() != null);
        Tick(0.5f);
        PlayerListDialog builder = Dialog<PlayerListDialog>();
        TabButton[] tabs = builder.GetComponentsInChildren<TabButton>();

        UICamera.Click(tabs[2].gameObject);
        UICamera.Click(Find(builder, "Attack/Trigger"));
        UICamera.Click(Find(builder, "Attack/List/0"));
        // The roles tab's left free kick cell opens the player chooser, whose choice takes the kicks.
        UICamera.Click(tabs[3].gameObject);
        Tick(0.5f);
        // The free kick cells name their sides as the corner cells do; the help line names the roles there are, on a line
        // or two.
        Assert.Equal(new[] { "Left side", "Right side" }, Find(builder, "Roles/FreeKick").GetComponentsInChildren<RolePlayerCell>().Select(c => Find(c, "_side").GetComponent<UILabel>().text));
        Assert.Equal("Give players roles: the free kick, corner and penalty takers.", Find(builder, "Roles/Title").GetComponent<UILabel>().text);
        Assert.InRange(Find(builder, "Roles/Title").GetComponent<UILabel>().processedText.Split('\n').Length, 1, 2);
        UICamera.Click(Find(builder, "Roles/FreeKick").GetComponentInChildren<RolePlayerCell>().gameObject);
        Until(() => Dialog<ChoosePlayerDialog>() != null);
        Tick(0.5f);
        PlayersGridCell taker = Dialog<ChoosePlayerDialog>().GetComponentsInChildren<PlayersGridCell>().First(c => c.Player.PlayerId != 1);
        int takerId = taker.Player.PlayerId;
        UICamera.Click(taker.gameObject);
        Tick(0.5f);
        UICamera.Click(tabs[1].gameObject);
        Tick(0.5f);
        // No caption stands unfilled over the line-up (the opponent tab's stand hidden with the builder's own tabs).
        Assert.DoesNotContain(builder.GetComponentsInChildren<UILabel>(), l => l.text.Contains("{"));
        // The pitch has room for the shirts' names.
        Assert.All(builder.GetComponentsInChildren<BuilderShirt>(), s => Assert.Equal(s.Player.LastName, s.LastName.text));
        // A double tap takes the first goalkeeper off the pitch, and one on the reserve's card puts him on.
        DoubleClick(builder.GetComponentsInChildren<BuilderShirt>().First(s => s.Player.PlayerId == 1).gameObject);
        DoubleClick(builder.GetComponentsInChildren<BuilderContent>()[0].GetComponentsInChildren<PlayersGridCell>().First(c => c.Player.PlayerId == 12).gameObject);
        Click(builder, "save");
        Until(() => Account.Detailed.strategy.general_tactic == (int)Library11x11.GeneralTactic.GT_ALL_IN_ATTACK);
        Until(() => Account.Club.roles.free_kick_kicker_ids.FirstOrDefault() == takerId);
        Assert.Equal(takerId, ((Mobile11x11.Player)Globals.Instance.State.Team.FreeKickList[0]).PlayerId);

        UICamera.Click(builder.GetComponentInChildren<BaseDialogScript>().CloseBtn.gameObject);
        Until(() => Account.Detailed.kickers[11].saved_position == selrizo.Position.GK);
        Assert.Equal(selrizo.Position.UNDEFINED_POSITION, Account.Detailed.kickers[0].saved_position);
        Assert.Equal(Library11x11.Positions.GK, Globals.Instance.State.Team.TeamList.Find(p => p.PlayerId == 12).SavedPosition);
    }

    [Fact]
    public void PlayersAreTrainedBoostedImprovedAndSold()
    {
        CreateTeam();
        // The player sold at the end takes the free kicks and the corners.
        Account.Club.roles.free_kick_kicker_ids.Add(2);
        Account.Club.roles.corner_kicker_ids.Add(2);
        Launch();
        UICamera.Click(Find(BottomLeftMenu.Instance, "team"));
        Until(() => Dialog<PlayerListDialog>() != null);
        Tick(0.5f);
        PlayerListDialog list = Dialog<PlayerListDialog>();
        PlayersGridCell cell = list.GetComponentsInChildren<PlayersGridCell>().First(c => c.Player.PlayerId == 2);
        // A tap on one card and then on another within the delay opens neither, and leaves the first card's button working.
        UICamera.Click(cell.gameObject);
        UICamera.Click(list.GetComponentsInChildren<PlayersGridCell>().First(c => c.Player.PlayerId == 3).gameObject);
        Tick(0.5f);
        Assert.Null(Dialog<PlayerProfileDialog>());
        Assert.True(cell.Button.GetComponent<Collider>().enabled);
        UICamera.Click(cell.Button.Button.gameObject);
        Until(() => cell.Player.Process == ePlayerProcessType.E_TRAINING);
        Assert.NotEqual(0, Account.Detailed.kickers[1].training_end_date);
        // The one coach trains one player at a time.
        PlayersGridCell other = list.GetComponentsInChildren<PlayersGridCell>().First(c => c.Player.PlayerId == 3);
        UICamera.Click(other.Button.Button.gameObject);
        Tick(0.5f);
        Assert.NotNull(Dialog<InsufficientSpecDialog>());
        Assert.Equal(0, Account.Detailed.kickers[2].training_end_date);
        UICamera.Click(Dialog<InsufficientSpecDialog>().GetComponentInChildren<BaseDialogScript>().CloseBtn.gameObject);
        Tick(0.5f);
        // Boosters finish the training at once: the player levels up with skill points to spend.
        int level = cell.Player.Level;
        UICamera.Click(cell.Button.Button.gameObject);
        Until(() => cell.Player.Process == ePlayerProcessType.E_READY);
        Assert.Equal(level + 1, cell.Player.Level);
        Assert.Equal(level + 1, Account.Detailed.kickers[1].level);
        Assert.True(cell.Player.SkillPoints > 0);
        // A training left to its end ends on the client as on the server, with the level and its points.
        UICamera.Click(other.Button.Button.gameObject);
        Until(() => other.Player.Process == ePlayerProcessType.E_TRAINING);
        int otherLevel = other.Player.Level;
        _server.Game.TimeOffset += (long)(other.Player.ProcessTime * 1000) + 1000;
        Host.Tick(other.Player.ProcessTime + 1);
        Assert.Equal(ePlayerProcessType.E_READY, other.Player.Process);
        Assert.Equal(otherLevel + 1, other.Player.Level);
        // With skill points the button opens the player's card, where its points go to the first skill.
        UICamera.Click(cell.Button.Button.gameObject);
        Until(() => Dialog<PlayerProfileDialog>() != null);
        Tick(0.5f);
        PlayerProfileDialog profile = Dialog<PlayerProfileDialog>();
        PlayerProgressBar bar = profile.GetComponentsInChildren<PlayerProgressBar>().First();
        int skills = SkillSum(Account.Detailed.kickers[1]);
        UIButton plus = bar.GetComponentInChildren<UIButton>();
        int points = cell.Player.SkillPoints;
        // Save waits until every point is spent.
        for (int i = 0; i < points; i++)
        {
            UICamera.Click(plus.gameObject);
            Tick(0.3f);
        }
        Click(profile, "save");
        Until(() => SkillSum(Account.Detailed.kickers[1]) == skills + points);
        Assert.Equal(0, Account.Detailed.kickers[1].skill_points);
        Assert.Equal(Account.Detailed.kickers[1].skill.tackling, cell.Player.getSkill(Library11x11.Skill.TACKLING));
        Assert.Equal(Account.Detailed.kickers[2].level, other.Player.Level);
        Assert.Equal(Account.Detailed.kickers[2].skill_points, (int)other.Player.SkillPoints);
        Assert.Equal(Account.Detailed.kickers[2].price, (long)other.Player.SellPrice);

        // The player is sold from his card, after the confirmation, for his price.
        long money = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY);
        long price = cell.Player.SellPrice;
        Click(profile, "sell");
        Click(Dialog<ConfirmSellDialog>(), "sell");
        Until(() => Globals.Instance.State.Team.TeamList.Count == 17);
        Assert.Equal(17, Account.Detailed.kickers.Count);
        // He leaves each set piece he took in the list's team builder.
        Assert.DoesNotContain(list.GetComponentsInChildren<RolePlayerCell>(true), c => c.Player != null && c.Player.PlayerId == 2);
        Assert.Equal(money + price, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(Account.Club.money, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
        Tick(0.5f);
        Assert.Null(Dialog<PlayerProfileDialog>());
    }

    [Fact]
    public void InjuredPlayerIsHealed()
    {
        CreateTeam();
        // A half of a match leaves a player injured: the client tells the server, which times the injury.
        Mobile11x11.Player player = Globals.Instance.State.Team.TeamList.Find(p => p.PlayerId == 2);
        player.SetInjury(selrizo.InjuryType.LIGHT);
        SFSllxll.Instance.SendUpdateKickers();
        Until(() => player.InjuryValidated);
        player.ActivateInjury();
        Tick(0.5f);
        UICamera.Click(Find(BottomLeftMenu.Instance, "team"));
        Until(() => Dialog<PlayerListDialog>() != null);
        Tick(0.5f);
        UICamera.Click(Dialog<PlayerListDialog>().GetComponentsInChildren<PlayersGridCell>().First(c => c.Player == player).Button.Button.gameObject);
        Tick(0.5f);
        long money = Account.Club.money;
        Click(Dialog<HealPlayerDialog>(), "heal");
        Until(() => !player.HasInjury);
        Assert.Equal(selrizo.InjuryType.NONE, Account.Detailed.kickers[1].injury);
        Assert.Equal(1, Account.Club.injury.light_injury_count);
        // The doctor's price, taken on the server, is taken on the client too.
        Assert.True(Account.Club.money < money);
        Assert.Equal(Account.Club.money, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
        // With the doctor's healing used, a playable injury is still healed for money, on both sides.
        player.SetInjury(selrizo.InjuryType.PLAYABLE);
        SFSllxll.Instance.SendUpdateKickers();
        Until(() => player.InjuryValidated);
        money = Account.Club.money;
        UICamera.Click(Dialog<PlayerListDialog>().GetComponentsInChildren<PlayersGridCell>().First(c => c.Player == player).Button.Button.gameObject);
        Tick(0.5f);
        Click(Dialog<HealPlayerDialog>(), "heal");
        Until(() => !player.HasInjury);
        Assert.True(Account.Club.money < money);
        Assert.Equal(Account.Club.money, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
        Assert.Equal(Account.Club.boosters, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        // The tired player's stamina comes back for boosters, taken on the client at once as on the server.
        player.Stamina = 50;
        Account.Detailed.kickers[1].stamina = 50;
        int price = Globals.Instance.Parms.StaminaRegeneration.GetPrice(50);
        long boosters = Account.Club.boosters;
        Globals.Instance.RegenerateStamina(player, price);
        Assert.Equal(boosters - price, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        Until(() => Account.Club.boosters == boosters - price);
        Assert.Equal(Account.Club.boosters, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
    }

    [Fact]
    public void MasterClassTeachesAPlayerAPerk()
    {
        CreateTeam();
        // The debug panel of a profile allowed to cheat raises the manager to level 5 and adds money
        // and union points for one perk course; the game started anew shows them.
        Account.Detailed.permissions |= (int)selrizo.Permissions.CHEATING;
        Mobile11x11.Player player = Globals.Instance.State.Team.TeamList.Find(p => p.PlayerId == 2);
        int price = Globals.Instance.Parms.MasterClassParms.GetTrainPrice(selrizo.MasterClassType.PERK_TRAINING, player);
        SFSllxll.Instance.SendManagerLevel(5);
        SFSllxll.Instance.SendDebugResources(10000, 0, 0, 0, price - (int)Account.Club.union_points);
        Until(() => Account.Club.manager_level == 5 && Account.Club.union_points == price);
        Launch();
        player = Globals.Instance.State.Team.TeamList.Find(p => p.PlayerId == 2);
        // The base is raised to level 2, its time paid with boosters.
        Open(eBuildingType.BASE, BuildingButtonType.Upgrade);
        UICamera.Click(Dialog<ConstructionDialog>().GetComponentInChildren<DialogButton>().Button.gameObject);
        Until(() => Globals.Instance.State.GetBuilding(eBuildingType.BASE).Process == eBuildProcessType.E_UPGRADING);
        Tick(2);
        Press(BuildingButtonType.FinishNow);
        Until(() => Globals.Instance.State.GetBuilding(eBuildingType.BASE).Level == 2);
        Tick(2);

        Press(BuildingButtonType.MasterClass);
        Until(() => Dialog<MasterClassDialog>() != null);
        Tick(0.5f);
        MCActionPanel panel = Dialog<MasterClassDialog>().GetComponentsInChildren<MCActionPanel>()[1];
        UICamera.Click(panel.GetComponentInChildren<MasterClassPlayer>().Button.gameObject);
        Tick(0.5f);
        // The player is picked under his position's tab, which the next chooser opens on.
        FilterType position = new[] { FilterType.eGk, FilterType.eDefence, FilterType.eMidfield, FilterType.eAttack }.First(t => Utils.CheckPlayerPosition(player, t));
        UICamera.Click(Dialog<ChoosePlayerDialog>().GetComponentsInChildren<PlayersGridFilterButton>().First(b => b.Type == position).gameObject);
        UICamera.Click(Dialog<ChoosePlayerDialog>().GetComponentsInChildren<PlayersGridCell>().First(c => c.Player == player).gameObject);
        Tick(0.5f);
        UICamera.Click(panel.GetComponentInChildren<DialogButton>().Button.gameObject);
        Tick(0.5f);
        Click(Dialog<ConfirmMCDialog>(), "action_train");
        Until(() => player.MasterClassTrainActive);
        Assert.Equal(0, Account.Club.union_points);
        // Boosters end the course; its result offers perks, and the one chosen is the player's.
        UICamera.Click(panel.GetComponentInChildren<DialogButton>().Button.gameObject);
        Until(() => player.MasterClassTrainTime <= 0);
        // The main screen's notice (under the dialog) tells that the player's course has ended.
        Until(() => CenterMenu.Instance.GetComponentInChildren<MainGUIEvents.MessageEvent>(true) != null);
        Assert.Contains(player.GetFullName(), CenterMenu.Instance.GetComponentInChildren<MainGUIEvents.MessageEvent>(true).GetComponentInChildren<Selravex.UI.SelravexUILabel>(true).text);
        Tick(1.5f);
        UICamera.Click(panel.GetComponentInChildren<DialogButton>().Button.gameObject);
        Until(() => Dialog<ChoosePerkDialog>() != null);
        Tick(0.5f);
        UICamera.Click(Dialog<ChoosePerkDialog>().GetComponentInChildren<ChoosePerkItem>().GetComponentInChildren<UIButton>().gameObject);
        Until(() => Account.Detailed.kickers[1].perks.Count == 1);
        Until(() => !player.MasterClassTrainActive);
        Assert.Equal(1, Account.Detailed.kickers[1].perks[0].level);
        Assert.Single(player.Perks);

        // The next course costs more union points than are left: the panel says so and sends nothing.
        Tick(1);
        UICamera.Click(panel.GetComponentInChildren<MasterClassPlayer>().Button.gameObject);
        Tick(1);
        Assert.Equal(position, Dialog<ChoosePlayerDialog>().GetComponentInChildren<PlayersGridFilter>().CurrentType);
        UICamera.Click(Dialog<ChoosePlayerDialog>().GetComponentsInChildren<PlayersGridFilterButton>().First(b => b.Type == FilterType.eAll).gameObject);
        UICamera.Click(Dialog<ChoosePlayerDialog>().GetComponentsInChildren<PlayersGridCell>().First(c => c.Player.PlayerId == 1).gameObject);
        Tick(1);
        UICamera.Click(panel.GetComponentInChildren<DialogButton>().Button.gameObject);
        Tick(0.5f);
        Assert.NotNull(Dialog<NotEnoughResourcesDialog>());
        Assert.Null(Account.Detailed.kickers[0].master_class);
        // The master class leads to the specialists.
        UICamera.Click(Dialog<NotEnoughResourcesDialog>().GetComponentInChildren<BaseDialogScript>().CloseBtn.gameObject);
        Tick(0.5f);
        UICamera.Click(Find(Dialog<MasterClassDialog>(), "Specialists"));
        Until(() => Dialog<SpecialistsDialog>() != null);
    }

    private static int SkillSum(selrizo.Kicker k)
    {
        return k.skill.tackling + k.skill.passing + k.skill.dribbling + k.skill.shooting + k.skill.athleticism
            + k.skill.one_on_one + k.skill.reaction + k.skill.gk_technical + k.skill.positioning;
    }

    [Fact]
    public void MarketPlayersAreBoughtWhileTheMoneyLasts()
    {
        CreateTeam();
        BuildOffice();
        // The scout, whom the tutorial (passed here) hires, lists the market's players.
        Account.Detailed.specialists.Find(x => x.name == "SCOUT").level = 1;
        Press(BuildingButtonType.Transfer);
        Until(() => Dialog<TransferDialog>() != null && Globals.Instance.State.Transfer.Players.Count > 0);
        Tick(0.5f);
        TransferDialog market = Dialog<TransferDialog>();
        Assert.Equal(Account.Detailed.transfer.kickers.Count, market.GetComponentsInChildren<PlayersGridCell>().Length);
        Assert.Matches(@"^\d+ (h \d+ min|min \d+ s|s)$", market.GetComponentInChildren<UserValues>().TimeItem.Label.text);
        // Players are bought while the money lasts.
        for (int bought = 1; ; bought++)
        {
            TransferSlot slot = Globals.Instance.State.Transfer.Players.Where(p => p.PriceType == selrizo.ResourceType.MONEY).OrderBy(p => p.Price).First();
            long money = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY);
            UICamera.Click(market.GetComponentsInChildren<PlayersGridCell>().First(c => c.Player == slot).Button.Button.gameObject);
            Tick(0.5f);
            if (money < slot.Price)
            {
                Assert.NotNull(Dialog<NotEnoughResourcesDialog>());
                break;
            }
            UICamera.Click(Dialog<ConfirmTransferDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "image_value58").Button.gameObject);
            Until(() => Globals.Instance.State.Team.TeamList.Count == 18 + bought);
            Assert.Equal(money - slot.Price, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
            Assert.Equal(Account.Club.money, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY));
            Assert.Equal(18 + bought, Account.Detailed.kickers.Count);
        }
    }

    [Fact]
    public void SpecialistsAreHiredForBoosters()
    {
        CreateTeam();
        BuildOffice();
        Press(BuildingButtonType.Specialists);
        Until(() => Dialog<SpecialistsDialog>() != null);
        Tick(0.5f);
        SpecialistsDialog dialog = Dialog<SpecialistsDialog>();
        long boosters = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST);
        SpecialistPanel coach = dialog.GetComponentsInChildren<SpecialistPanel>()[1];
        UICamera.Click(Assert.Single(coach.GetComponentsInChildren<DialogButton>()).Button.gameObject);
        Tick(0.5f);
        UICamera.Click(Dialog<BuySpecDialog>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "image_value58").Button.gameObject);
        Until(() => Globals.Instance.State.Staff.Coaches.Level == 2);
        Assert.Equal(2, Account.Detailed.specialists.Find(x => x.name == "COACH").level);
        Assert.True(Account.Club.boosters < boosters);
        Assert.Equal(Account.Club.boosters, Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST));
        Tick(0.5f);
        // The next coach needs VIP rank 2: his panel shows that rank's icon instead of the button, and the icon opens the VIP info.
        Assert.False(coach.GetComponentInChildren<DialogButton>(true).gameObject.activeSelf);
        Selravex.UI.SelravexUISprite vip = Find(coach, "required").GetComponent<Selravex.UI.SelravexUILabel>().GetImageDataByID(0).Sprite;
        Assert.Equal("2", vip.spriteName);
        UICamera.Click(vip.gameObject);
        Until(() => Dialog<VipInfoDialog>() != null);
        Assert.Equal(2, Account.Detailed.specialists.Find(x => x.name == "COACH").level);
    }

    [Fact]
    public void KitIsSavedAndTheClubRenamed()
    {
        CreateTeam();
        UICamera.Click(UnityEngine.Object.FindObjectOfType<StadiumStella>().gameObject);
        Until(() => Dialog<ChooseFormDialog>() != null);
        Tick(0.5f);
        ChooseFormDialog dialog = Dialog<ChooseFormDialog>();
        // A new colour for the shirt, picked from the colour picker, and the kit saved.
        int color = Account.Detailed.tshirt.primary_color;
        UICamera.Click(Find(dialog, "Colors/First"));
        Tick(0.5f);
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<ColorItem>()[1].gameObject);
        Tick(0.5f);
        // A tap on the third shirt takes its type, and the guest kit is shown beside the home kit.
        UICamera.Click(Find(dialog, "Scroll/Grid/Shirt2"));
        Tick(0.5f);
        UICamera.Click(Find(dialog, "GuestForm"));
        Until(() => Dialog<FormCompare>() != null);
        Tick(0.5f);
        FormCompare compare = Dialog<FormCompare>();
        Assert.True(Find(compare, "Guest/Decoration2").GetComponent<UISprite>().enabled);
        Assert.Equal(dialog.GetComponentInChildren<ChooseFormContent>().PrimaryColor, compare.homeShirt.GetComponent<UISprite>().color);
        Assert.NotEqual(Find(compare, "Home/Decoration2").GetComponent<UISprite>().color.grayscale + compare.homeShirt.GetComponent<UISprite>().color.grayscale,
            Find(compare, "Guest/Decoration2").GetComponent<UISprite>().color.grayscale + compare.guestShirt.GetComponent<UISprite>().color.grayscale);
        UICamera.Click(Find(compare, "Close"));
        Tick(0.5f);
        Assert.Null(Dialog<FormCompare>());
        Click(dialog, "save");
        Until(() => Account.Detailed.tshirt.primary_color != color);
        Assert.Equal(2, Account.Detailed.tshirt.type);
        Until(() => Dialog<ChooseFormDialog>() == null);

        // The first new name is free; the server's word brings the message.
        UICamera.Click(UnityEngine.Object.FindObjectOfType<StadiumStella>().gameObject);
        Until(() => Dialog<ChooseFormDialog>() != null);
        Tick(0.5f);
        dialog = Dialog<ChooseFormDialog>();
        UICamera.Click(dialog.GetComponentsInChildren<TabButton>()[1].gameObject);
        Tick(0.5f);
        dialog.GetComponentInChildren<ChangeNameContent>().GetComponentInChildren<Selravex.UI.SelravexUIInput>().value = "Real Dynamo";
        Click(dialog, "change_free");
        Until(() => Dialog<MessageDialog>() != null);
        Assert.Equal("change_name_message_ok", Dialog<MessageDialog>().Label.Alias);
        Assert.Equal("Real Dynamo", Account.Detailed.display_name);
        Assert.Equal("Real Dynamo", Globals.Instance.State.Team.RealName);
        Click(Dialog<MessageDialog>(), "continue");
        Tick(0.5f);

        // The next one costs 300 boosters, which the club has not got.
        long boosters = Account.Club.boosters;
        UICamera.Click(UnityEngine.Object.FindObjectOfType<StadiumStella>().gameObject);
        Until(() => Dialog<ChooseFormDialog>() != null);
        Tick(0.5f);
        dialog = Dialog<ChooseFormDialog>();
        UICamera.Click(dialog.GetComponentsInChildren<TabButton>()[1].gameObject);
        Tick(0.5f);
        dialog.GetComponentInChildren<ChangeNameContent>().GetComponentInChildren<Selravex.UI.SelravexUIInput>().value = "Dynamo Two";
        Click(dialog, "image_value58");
        Assert.NotNull(Dialog<AvailabilityDialog>());
        Assert.Equal("Real Dynamo", Account.Detailed.display_name);
        Assert.Equal(boosters, Account.Club.boosters);
    }

    /// <summary>The user comes back to the game later: it starts anew with the server's profile.</summary>
    private static void Launch()
    {
        Host.Reset();
        typeof(UIRoot11x11).GetField("mountCheckCoroutine", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        UIRoot11x11.MountingInProcess = false;
        SceneManager.LoadScene("ReinitScene");
        Until(() => UnityEngine.Object.FindObjectOfType<CenterMenu>() != null);
        Tick(1);
    }

    /// <summary>The office is built, its time paid with boosters; it stays selected.</summary>
    private static void BuildOffice()
    {
        Open(eBuildingType.OFFICE, BuildingButtonType.Build);
        UICamera.Click(Dialog<ConstructionDialog>().GetComponentInChildren<DialogButton>().Button.gameObject);
        Until(() => Globals.Instance.State.GetBuilding(eBuildingType.OFFICE).Process == eBuildProcessType.E_UPGRADING);
        Tick(2);
        Press(BuildingButtonType.FinishNow);
        Until(() => Globals.Instance.State.GetBuilding(eBuildingType.OFFICE).Level == 1);
        Tick(2);
    }

    /// <summary>Taps the building on the map, then its button in the bottom menu.</summary>
    private static void Open(eBuildingType building, BuildingButtonType button)
    {
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<MapBuildingImage>().First(m => m.BuildingData.Type == building).gameObject);
        Tick(3);
        Press(button);
    }

    /// <summary>Taps the bottom menu's button of the building shown.</summary>
    private static void Press(BuildingButtonType button)
    {
        UICamera.Click(UnityEngine.Object.FindObjectsOfType<BuildingButton>().First(b => b.Type == button).gameObject);
        Tick(1.5f);
    }

    private void CreateTeam()
    {
        Dialog<ChooseCommandDialog>().GetComponentInChildren<Selravex.UI.SelravexUIInput>().value = "Dynamo";
        Click(Dialog<ChooseCommandDialog>(), "save");
        Until(() => Dialog<ChooseCommandDialog>() == null);
        Tick(0.5f);
    }

    private static T Dialog<T>() where T : Component
    {
        return SelravexUIRoot.Instance == null ? null : SelravexUIRoot.Instance.GetModules().Select(m => m.GetComponent<T>()).LastOrDefault(c => c != null);
    }

    private static void DoubleClick(GameObject go)
    {
        UICamera.Click(go);
        UICamera.Click(go);
        Tick(0.5f);
    }

    /// <summary>The descendant at the end of <paramref name="path"/>.</summary>
    private static GameObject Find(Component root, string path)
    {
        return root.GetComponentsInChildren<Transform>(true).First(t =>
        {
            string full = t.name;
            for (Transform p = t.parent; p != null; p = p.parent) full = p.name + "/" + full;
            return ("/" + full).EndsWith("/" + path);
        }).gameObject;
    }

    /// <summary>Runs the game until <paramref name="done"/> holds, the server answering meanwhile.</summary>
    private static void Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; (i < 2000 || clock.Elapsed.TotalSeconds < 60) && !done(); i++)
        {
            Host.Tick(0.02f);
            Thread.Sleep(2);
        }
        Assert.True(done());
    }
}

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
using Account = GameServer.Account;

// From the program's start against the game server stand-in: alliances (list, create,
// settings, a candidate approved, evict, disband, a join refused as full, join, leave, a request cancelled, one accepted) and the chat.
[Collection("Engine")]
public class AllianceJobsTests : IDisposable
{
    private readonly GameServerHost _server;

    public AllianceJobsTests()
    {
        // The game's restart clean-up drops the singletons an earlier run in this process left.
        new GameObject("ReinitGame").AddComponent<ReinitGame>();
        Host.Reset();
        Host.AssetsRoot = Program.FindAssets();
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.AllianceJobsTests");
        PlayerPrefs.DeleteAll();
        _server = GameServerHost.Start(0, 0, Host.AssetsRoot);
        GlobalPaths.ServerPort = _server.HttpPort;
        Start();
        // The club has reached manager level 5, built its guild house and bought boosters.
        Account.Club.manager_level = Globals.Instance.State.ManagerLevel = 5;
        Account.Detailed.buildings.Find(b => b.id == 9).level = 1;
        Globals.Instance.State.GetBuilding(eBuildingType.GUILD_HOUSE).Level = 1;
        Account.Club.boosters += 50;
        Globals.Instance.State.Resources.AddResourceCount(eCurrency.E_BOOST, 50);
    }

    public void Dispose()
    {
        Host.Reset();
        _server.Stop();
    }

    private Account Account { get { return _server.Game.Find(SFSllxll.Instance.UserData.Auth.DeviceID); } }

    private static AllianceManager Alliance { get { return Globals.Instance.State.Alliance; } }

    [Fact]
    public void AlliancesAreListedCreatedRunAndJoined()
    {
        // The list: the server's three alliances, one of them full.
        Click(BottomRightMenu.Instance.Alliance.gameObject);
        Tick(1.5f);
        JoinAllianceCell[] cells = Find<JoinAllianceDialog>().GetComponentsInChildren<JoinAllianceCell>();
        Assert.Equal(new[] { "Night Owls", "Harbour Kings", "Mountain Goats" }, cells.Select(c => c.Data.Title));
        // A search cancelled before its answer is shown: the whole list comes back.
        JoinAllianceContent join = Find<JoinAllianceContent>();
        join.transform.Find("search").GetComponent<UIInput>().value = "Kings";
        Click(join.GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "search").gameObject);
        Click(join.transform.Find("cancelSearch").gameObject);
        Tick(2.5f);
        cells = Find<JoinAllianceDialog>().GetComponentsInChildren<JoinAllianceCell>();
        Assert.Equal(new[] { "Night Owls", "Harbour Kings", "Mountain Goats" }, cells.Select(c => c.Data.Title));
        Close<JoinAllianceDialog>();

        // Created from the guild house, with approval: the server's candidate asks to join.
        CenterMenu.Instance.SelectBuilding(Globals.Instance.State.GetBuilding(eBuildingType.GUILD_HOUSE));
        Tick(0.5f);
        Click(BottomMenu.Instance.GetComponentsInChildren<BuildingButton>().First(b => b.Type == BuildingButtonType.CreateGuild).gameObject);
        CreateAllianceDialogContent create = Find<CreateAllianceDialogContent>();
        create.titleLbl.value = "Red Lions";
        Click(create.approval.showListButton.gameObject);
        Click(create.approval.list.transform.Find("withApproval").gameObject);
        Click(Find<CreateAllianceDialog>().GetComponentsInChildren<DialogButton>().Last().gameObject);
        Tick(1);
        Assert.Equal(eAllianceRoles.E_OWNER, Alliance.Role);
        Assert.Equal(Account.Club.profile_alliance.alliance_id, Alliance.Local.ID);

        // The owner's dialog: level-up and rating to come; the candidate in the requests tab, approved; the settings
        // changed, open to all now.
        Click(BottomRightMenu.Instance.Alliance.gameObject);
        Tick(1);
        AllianceDialog dialog = Find<AllianceDialog>();
        foreach (string button in new[] { "bottom/lvlUpBtn", "info/ratingBtn" })
        {
            Click(Find<AllianceProfileContent>().transform.Find(button).gameObject);
            Assert.Equal("Coming soon!", Find<MessageDialog>().Label.text);
            Close<MessageDialog>();
        }
        Tab(dialog, 1);
        AllianceUserCell candidate = dialog.GetComponentsInChildren<AllianceUserCell>().Single();
        Assert.Equal("Valley Rangers", candidate.Data.DisplayName);
        Click(candidate.AcceptButton.gameObject);
        Tick(1);
        Assert.Equal(2, Alliance.Local.Members.Count);
        Assert.Empty(Alliance.Local.Anticipants);
        Tab(dialog, 3);
        AllianceSettingsContent settings = dialog.GetComponentInChildren<AllianceSettingsContent>();
        settings.GetComponentsInChildren<UIInput>()[1].value = "Roar";
        Click(settings.transform.Find("approval/button").gameObject);
        Click(settings.transform.Find("approval/list/open").gameObject);
        Click(settings.GetComponentsInChildren<DialogButton>().Last().gameObject);
        Tick(1);
        Assert.Equal("Roar", Alliance.Local.Motto);
        Assert.Contains(_server.Game.Alliances.Values, a => a.Info.alliance_short.motto == "Roar" && !a.Info.alliance_short.approval);

        // The new member made a moderator, then put out again; then the alliance disbanded.
        Tab(dialog, 2);
        AllianceUserCell member = dialog.GetComponentsInChildren<AllianceUserCell>().Single(c => c.Data.DisplayName == "Valley Rangers");
        Click(member.GetComponentsInChildren<DialogButton>(true)[0].gameObject);
        Click(Find<AllianceSelectRoleContent>().transform.Find("moderator").gameObject);
        Click(Find<AllianceSelectRoleDialog>().GetComponentsInChildren<DialogButton>().Last().gameObject);
        Tick(1);
        Assert.Equal(eAllianceRoles.E_MODERATOR, Alliance.Local.Members.Find(m => m.DisplayName == "Valley Rangers").Role);
        Assert.Equal(selrizo.AllianceRole.A_MODERATOR, _server.Game.Alliances[Alliance.Local.ID].Members[1].role);
        Click(member.GetComponentsInChildren<DialogButton>(true)[1].gameObject);
        Tick(0.5f);
        ConfirmTopDialog();
        Tick(1);
        Assert.Single(Alliance.Local.Members);

        // A recruitment ad posted from the requests tab, for its boosters; the dialog closes.
        long boosters = Account.Club.boosters;
        Tab(dialog, 1);
        Click(dialog.GetComponentInChildren<AllianceRequestsContent>().GetComponentInChildren<DialogButton>().gameObject);
        Find<AdsContent>().GetComponentInChildren<UIInput>().value = "Join the Lions";
        Click(Find<AdsContent>().GetComponentInChildren<DialogButton>().gameObject);
        Tick(1);
        Assert.Equal(0, _server.Game.Alliances[Alliance.Local.ID].Info.ads.ads_left_today);
        Assert.Equal(boosters - 5, Account.Club.boosters);
        Click(BottomRightMenu.Instance.Alliance.gameObject);
        dialog = Find<AllianceDialog>();
        // A second ad on the same day is not offered: the ads left, as the server holds them, say so.
        Tab(dialog, 1);
        Click(dialog.GetComponentInChildren<AllianceRequestsContent>().GetComponentInChildren<DialogButton>().gameObject);
        Assert.Equal("No more ads can be posted today.", Find<MessageDialog>().Label.text);
        Close<MessageDialog>();
        settings = dialog.GetComponentInChildren<AllianceSettingsContent>(true);
        Tab(dialog, 3);
        Click(settings.GetComponentsInChildren<DialogButton>().First().gameObject);
        Tick(0.5f);
        ConfirmTopDialog();
        Tick(1);
        Assert.False(Alliance.Local.IsInited);
        Assert.Null(Account.Club.profile_alliance);

        // Joined: refused once as full (others took the places meanwhile), then another one joined and left.
        Click(BottomRightMenu.Instance.Alliance.gameObject);
        Tick(1.5f);
        cells = Find<JoinAllianceDialog>().GetComponentsInChildren<JoinAllianceCell>();
        AllianceState kings = _server.Game.Alliances.Values.First(a => a.Info.alliance_short.title == "Harbour Kings");
        lock (_server.Sfs.Sync)
            while (kings.Members.Count < 10)
                kings.Members.Add(new selrizo.AllianceMemberInfo { player_id = 900 + kings.Members.Count, display_name = "Other" });
        Click(cells[1].GetComponentInChildren<DialogButton>().gameObject);
        Tick(1);
        Assert.Equal("The alliance is full.", Find<MessageDialog>().Label.text);
        Assert.False(Alliance.Local.IsInited);
        Click(cells[2].GetComponentInChildren<DialogButton>().gameObject);
        Tick(1);
        Assert.True(Alliance.Local.IsInited);
        Assert.False(Alliance.Local.WaitingForApprove);
        Assert.Equal(3, Alliance.Local.ID);
        CloseAll();
        Click(BottomRightMenu.Instance.Alliance.gameObject);
        Tick(1);
        // A day later, with the motto changed meanwhile, the profile of his alliance asks for it again and shows the new one.
        CloseAll();
        lock (_server.Sfs.Sync)
            _server.Game.Alliances[3].Info.alliance_short.motto = "Higher";
        _server.Game.TimeOffset += 24 * 3600 * 1000L;
        Tick(10.5f);
        Click(BottomRightMenu.Instance.Alliance.gameObject);
        Tick(1);
        Assert.Equal("Higher", Find<AllianceProfileContent>().transform.Find("info/motto").GetComponent<SelravexUILabel>().text);
        Click(Find<AllianceProfileContent>().transform.Find("leave").gameObject);
        ConfirmTopDialog();
        Tick(1);
        Assert.False(Alliance.Local.IsInited);
        Assert.Null(Account.Club.profile_alliance);
        Assert.DoesNotContain(_server.Game.Alliances[3].Members, m => m.player_id == SFSllxll.Instance.UserData.UserID);

        // Asked from its profile to join an alliance with approval whose owner is a user (offline; the server's own
        // owners approve at once), then the request cancelled there: the server and the client agree he is no
        // candidate, and the list offers the alliance again.
        AllianceState goats = _server.Game.Alliances[3];
        lock (_server.Sfs.Sync)
            goats.Members[0].player_id = 1;
        Click(BottomRightMenu.Instance.Alliance.gameObject);
        Tick(1.5f);
        JoinAllianceCell row = Find<JoinAllianceDialog>().GetComponentsInChildren<JoinAllianceCell>()[2];
        Click(row.gameObject);
        Tick(1);
        Func<DialogButton[]> buttons = () => Find<AllianceProfileContent>().transform.Find("info").GetComponentsInChildren<DialogButton>();
        Assert.Equal(new[] { "Join", "Join" }, buttons().Select(b => b.Label.text));
        Click(buttons()[1].gameObject);
        Tick(1);
        Assert.True(Alliance.Local.WaitingForApprove);
        Assert.Single(goats.Anticipants);
        Assert.Equal(new[] { "Cancel request", "Cancel request" }, buttons().Select(b => b.Label.text));
        Click(buttons()[1].gameObject);
        Tick(1);
        Assert.False(Alliance.Local.IsInited);
        Assert.Null(Account.Club.profile_alliance);
        Assert.Empty(goats.Anticipants);
        Assert.Equal("Join", row.GetComponentInChildren<DialogButton>().Label.text);

        // Asked again from its profile, kept open, and accepted by the owner (as approve_joining does for him): Play
        // opens the match centre and asks nothing.
        Click(row.gameObject);
        Tick(1);
        Click(buttons()[1].gameObject);
        Tick(1);
        lock (_server.Sfs.Sync)
        {
            goats.Anticipants.Clear();
            typeof(GameService).GetMethod("AddMember", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_server.Game, new object[] { goats, Account });
        }
        Tick(1);
        Close<MessageDialog>();
        Assert.Equal("Play", buttons().Single().Label.text);
        Click(buttons()[0].gameObject);
        Tick(1);
        Assert.Null(UnityEngine.Object.FindObjectOfType<MessageDialog>());
        Assert.NotNull(Find<MatchCentreDialog>());
    }

    [Fact]
    public void ChatShowsAdsAllianceEventsAndMessagesAndSendsCommonMessages()
    {
        // Without an alliance the chat shows the recruitment ads the alliances with room posted at
        // the login, once the client is in the game (its first request: the alliance list).
        Click(BottomRightMenu.Instance.Alliance.gameObject);
        Tick(1);
        Close<JoinAllianceDialog>();
        ChatLayout chat = ChatLayout.Instance;
        Assert.Equal(new[] { "Global", "Alliance", "Join an alliance to chat with its members." },
            new[] { "globalTab", "allianceTab", "message" }.Select(o => chat.transform.Find(o + "/label").GetComponent<UILabel>().text));
        Assert.Equal(new[] { "Harbour Kings is recruiting", "Mountain Goats is recruiting" },
            chat.GetComponentsInChildren<ChatAdsRow>().Select(r => r.transform.Find("title").GetComponent<UILabel>().text));

        // An ad's alliance joined from its profile: the ads go, the join shows as an event row.
        Click(chat.GetComponentsInChildren<ChatAdsRow>()[0].transform.Find("more").gameObject);
        Tick(1);
        Click(Find<AllianceProfileContent>().GetComponentsInChildren<DialogButton>().First(b => b.Label.Alias == "join_the_guild").gameObject);
        Tick(1);
        Assert.Equal(2, Alliance.Local.ID);
        Assert.Empty(chat.GetComponentsInChildren<ChatAdsRow>());
        Assert.Equal(Alliance.Local.GetSelf().DisplayName + " joined the alliance", chat.GetComponentInChildren<ChatEventRow>().transform.Find("name").GetComponent<UILabel>().text);

        // A message in the alliance's channel comes back and shows; one in the common channel comes back too.
        var received = new System.Collections.Generic.List<selrizo.ChatMessage>();
        EventManager.Instance.addEventListener(InGameEvent.CHAT_MESSAGE_RECIEVED, e => received.Add((selrizo.ChatMessage)e.Content));
        UIInput input = chat.transform.Find("input/field").GetComponent<UIInput>();
        input.value = "Hello, Kings";
        Click(chat.transform.Find("input/send").gameObject);
        Tick(1);
        Assert.Equal("Hello, Kings", chat.GetComponentInChildren<ChatMessageRow>().transform.Find("message").GetComponent<UILabel>().text);
        Click(chat.transform.Find("globalTab").gameObject);
        input.value = "Hello, all";
        Click(chat.transform.Find("input/send").gameObject);
        Tick(1);
        // The alliance's tab, and a tap on it chosen back to the common channel.
        foreach (string tab in new[] { "allianceTab", "allianceTabSelected" })
        {
            Click(chat.transform.Find(tab).gameObject);
            input.value = "Hello again";
            Click(chat.transform.Find("input/send").gameObject);
            Tick(1);
        }
        Assert.Equal(new[] { selrizo.ChatMessageType.ALLIANCE, selrizo.ChatMessageType.COMMON, selrizo.ChatMessageType.ALLIANCE, selrizo.ChatMessageType.COMMON },
            received.Select(m => m.type));
        Assert.Equal("Hello, all", received[1].common_message.text);
    }

    private void Start()
    {
        Program.RegisterScenes();
        SceneManager.LoadScene("InitScene");
        for (int i = 0; i < 1500 && CenterMenu.Instance == null; i++)
        {
            Tick(0.02f);
        }
        Tick(1);
    }

    private static void Tick(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.05f)
        {
            Host.Tick(0.05f);
            Thread.Sleep(2);
        }
    }

    private static void Click(GameObject go)
    {
        UICamera.Click(go);
        Tick(0.3f);
    }

    private static T Find<T>() where T : Component
    {
        T found = SelravexUIRoot.Instance.GetModulesComponent<T>().LastOrDefault() ?? UnityEngine.Object.FindObjectOfType<T>();
        Assert.NotNull(found);
        return found;
    }

    private static void Close<T>() where T : BaseDialog
    {
        Find<T>().DestroyDialogNow();
        Tick(0.2f);
    }

    private static void CloseAll()
    {
        foreach (BaseDialog dialog in SelravexUIRoot.Instance.GetModulesComponent<BaseDialog>())
            if (!(dialog is ChooseCommandDialog))
                dialog.DestroyDialogNow();
        Tick(0.2f);
    }

    private static void Tab(BaseDialog dialog, int index)
    {
        Click(dialog.GetComponentsInChildren<TabButton>(true)[index].Button.gameObject);
    }

    private static void ConfirmTopDialog()
    {
        MessageDialog message = SelravexUIRoot.Instance.GetModulesComponent<MessageDialog>().Last();
        Click(message.GetComponentsInChildren<DialogButton>().First().gameObject);
    }
}

/*
 * Checks the framework pieces one at a time against the project's real assets. It covers YAML
 * parameter navigation, localization lookups and language switching, localized labels, an SFS
 * login to a locally started game server, mounting a message dialog through the UI root,
 * EventManager queuing, GlobalTimer ticks and a zero-length tween. The constructor finds the
 * assets folder, clears Host, Localization and PlayerPrefs, and so starts each test in English
 * with an empty UI. Dispose resets Host and Localization again. Tests in the "Engine" collection
 * run one after another, because they all share this static engine state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Requests;
using Selravex.UI;
using Selravex.Utils;
using Selravex.Yaml;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FrameworkTests : IDisposable
{
    private readonly string _assets;

    public FrameworkTests()
    {
        string dir = AppContext.BaseDirectory;
        // Walks up parent directories until one holds Mobile11x11/Assets. If none does,
        // GetDirectoryName ends at null and Path.Combine throws.
        while (!Directory.Exists(Path.Combine(dir, "Mobile11x11", "Assets")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        Host.Reset();
        Host.AssetsRoot = Path.Combine(dir, "Mobile11x11", "Assets");
        _assets = Host.AssetsRoot;
        Host.DataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11.FrameworkTests");
        PlayerPrefs.DeleteAll();
        Localization.Reset();
    }

    public void Dispose()
    {
        Host.Reset();
        Localization.Reset();
    }

    [Fact]
    public void YamlParameterFileIsNavigatedByKeyAndByPosition()
    {
        // The shape Parameters.InitGeneralParamsFromText reads: blocks taken by position, keys kept.
        const string text =
            "SFSBalancers:\n" +
            "  Android:\n" +
            "    Main:\n" +
            "      Balancers:\n" +
            "        - ID: 1\n" +
            "          Url: http://127.0.0.1/a\n" +
            "        - ID: 2\n" +
            "          Url: http://127.0.0.1/b\n" +
            "    169:\n" +
            "      Balancers: []\n" +
            "    SFSDefault:\n" +
            "      ServerPort: 9933\n" +
            "PointsRewardFunction:\n" +
            "  - [100, 5]\n";
        // GetRoot(0) is the root mapping of the text's first YAML document.
        Mapping root = YamlDocumentSelravex.FromYamlContent(text).GetRoot(0);
        Mapping platform = root.GetMapping("SFSBalancers").GetMapping("Android");

        // Index 0 follows document order, so the first key under Android is Main. The numeric key
        // 169 at index 1 stays the text "169".
        Assert.Equal("Main", platform.GetNodesByIndex(0).key);
        Assert.Equal("169", platform.GetMapping(platform.GetNodesByIndex(1).key).key);
        var urls = new List<string>();
        foreach (Mapping balancer in platform.GetMapping("Main").GetSequence("Balancers"))
        {
            urls.Add(balancer.GetText("ID").text + " " + balancer.GetText("Url").text);
        }
        Assert.Equal(new[] { "1 http://127.0.0.1/a", "2 http://127.0.0.1/b" }, urls);
        Assert.Equal("9933", platform.GetMapping("SFSDefault").GetNode("ServerPort").value.ToString());
        // A key that is absent gives null rather than throwing.
        Assert.Null(platform.GetMapping("SFSDefault").GetText("ServerIP"));
        foreach (Sequence pair in root.GetSequence("PointsRewardFunction"))
        {
            // Each item is the flow sequence [100, 5], and index 1 holds 5.
            Assert.Equal(5, int.Parse(pair.GetNodesByIndex(1).ToString()));
        }
    }

    [Fact]
    public void LocalizationReadsTheProjectTableInTheChosenLanguage()
    {
        // Counts how often LanguageSwitched is raised. A single SetTargetLanguage must raise it
        // exactly once.
        int switched = 0;
        Action onSwitch = () => switched++;
        Localization.LanguageSwitched += onSwitch;
        try
        {
            Assert.Equal(SystemLanguage.English, Localization.Language);
            Assert.Equal("Settings", Localization.Get("settings_dialog_title").String);
            // An unknown key falls back to the key itself when converted to string.
            string missing = Localization.Get("no_such_key");
            Assert.Equal("no_such_key", missing);
            // LoadingIndicator counts the preloader hints by Contains.
            Assert.True(Localization.Contains("preloader_text_3", false));
            Assert.False(Localization.Contains("preloader_text_4", false));

            Localization.SetTargetLanguage(SystemLanguage.Russian);

            Assert.Equal(1, switched);
            Assert.Equal("Настройки", (string)Localization.Get("settings_dialog_title"));
            // Format puts 2 and 5 into the placeholders of the current language's entry.
            Assert.Equal("Загрузка данных 2 из 5", Localization.Format("preloader_bundle_text", 2, 5));
        }
        finally
        {
            // Unsubscribing in finally stops the static event from keeping this lambda after the
            // test, even when an assertion fails.
            Localization.LanguageSwitched -= onSwitch;
        }
    }

    [Fact]
    public void LabelAliasIsLocalizedAndFormatInsertsValuesAndImages()
    {
        var label = new GameObject("label").AddComponent<SelravexUILabel>();

        label.Alias = "google_achievements";
        // The alias's text holds a placeholder that becomes an inline image recorded in
        // ImagesInfo, so no brace is left in the text.
        label.Format("achievement_icon");

        Assert.Single(label.ImagesInfo);
        Assert.Equal("achievement_icon", label.ImagesInfo[0].Sprite.spriteName);
        Assert.EndsWith(" Achievements", label.text);
        Assert.DoesNotContain("{", label.text);

        label.Alias = "preloader_bundle_text";
        label.Format(2, 5);
        Assert.Equal("Loading data 2 of 5", label.text);

        // A localized label is rebuilt, values included, when the language changes.
        Localization.SetTargetLanguage(SystemLanguage.Russian);
        // The values given to Format are kept and applied again to the new language's entry.
        Assert.Equal("Загрузка данных 2 из 5", label.text);

        // Literal text is left alone.
        label.Type = SelravexUILabel.Types.Text;
        // Once the type is Text, later language switches leave the label's text as set.
        label.text = "Dbg on";
        Localization.SetTargetLanguage(SystemLanguage.English);
        Assert.Equal("Dbg on", label.text);
    }

    private class LobbyConnection : SFSConnection
    {
        public string LoginError;

        protected override void Init()
        {
            // This is the SFS zone that RequestLogin sends the login to.
            _zoneName = "selrizo-lobby";
        }

        // As SFSllxll logs in: protocol version 169 in the login parameters.
        public override void RequestLogin()
        {
            // User name and password are empty, and the protocol parameters carry version 169.
            _sfs.Send(new LoginRequest(string.Empty, string.Empty, _zoneName, new SFSProtocol().GetLoginRequest(169)));
        }

        protected override void OnLoginError(BaseEvent e)
        {
            base.OnLoginError(e);
            // Keeps the server's error message for the test to assert; it stays null while no
            // login error has arrived.
            LoginError = (string)e.Params["errorMessage"];
        }

        private void Update()
        {
            if (_sfs != null)
            {
                // SFS events are dispatched only from this Update, that is, while Host.Tick runs
                // frames.
                _sfs.ProcessEvents();
            }
        }
    }

    [Fact]
    public void ConnectionLogsInAndItsPingSynchronizesTheTimer()
    {
        var server = GameServer.GameServerHost.Start(0, 0, _assets);
        // The server's clock runs a day ahead of this machine's.
        server.Game.TimeOffset = 24 * 3600 * 1000L;
        // The expected server time in seconds: local now plus 86400, matching the millisecond
        // offset set above.
        long serverNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 24 * 3600;
        try
        {
            var connection = new GameObject("SFS").AddComponent<LobbyConnection>();
            connection.ConnectionSetup("127.0.0.1", server.SfsPort);
            connection.Connect();
            // GameManager polls GlobalTimer.Init and IsSynchronized while loading.
            for (int i = 0; i < 300 && GlobalTimer.GetTime < serverNow - 60; i++)
            {
                // At most 300 rounds, each ticking 0.02 s of game time and sleeping 10 ms. The
                // loop stops once the timer is within 60 s of server time, and Init retries
                // synchronization each round.
                Host.Tick(0.02f);
                GlobalTimer.Init();
                Thread.Sleep(10);
            }

            Assert.Null(connection.LoginError);
            Assert.True(connection.IsLoggedIn);
            Assert.True(GlobalTimer.IsSynchronized);
            // The ±60 s window covers the time between computing serverNow and the ping's answer.
            Assert.InRange(GlobalTimer.GetTime, serverNow - 60, serverNow + 60);
            connection.Disconnect();
            Assert.False(connection.IsLoggedIn);
        }
        finally
        {
            // The server is stopped even when an assertion fails.
            server.Stop();
        }
    }

    [Fact]
    public void MessageDialogIsMountedThroughTheRootWithItsContentAndTextsFromTheData()
    {
        // The scene's UI root, as the start builds it.
        var rootObject = new GameObject("UI Root");
        // The object carries both the plain UIRoot and UIRoot11x11.
        rootObject.AddComponent<UIRoot>();
        var root = rootObject.AddComponent<UIRoot11x11>();
        // The root's module list comes from the InitScene prefab.
        root.SetModules(GlobalLoad.Get<GameObject>(GlobalVars.ModulesPath + "InitScene.prefab").GetComponent<SelravexUIRootModules>());

        // Title and text are looked up from their aliases, and the title is shown upper-cased as
        // "ERROR".
        MessageDialog dialog = Utils.ShowMessageDialog("error", "server_error", true);

        Assert.Same(root.transform, dialog.transform.parent);
        Assert.Same(dialog, root.GetModuleComponent<MessageDialog>());
        Assert.Equal("ERROR", dialog.TitleText);
        Assert.Equal("No connection to the server.", dialog.Label.text);
        // Mounting is blocked for the rest of the frame the dialog was built in.
        Assert.Null(root.Mount<MessageDialog>("message_dialog"));

        // The frame after its Start the dialog is fitted around its content.
        Host.Tick(0.1f); Host.Tick(0.1f);
        // The first tick runs the dialog's Start; the second runs the frame in which it is fitted.
        Assert.True(dialog.GetComponentInChildren<MainDialogScript>().Bg.height >= dialog.MinHeight);
        Assert.Equal("OK", dialog.GetComponentInChildren<DialogButton>().Label.text);
        Localization.SetTargetLanguage(SystemLanguage.Russian);
        Assert.Equal("Нет связи с сервером.", dialog.Label.text);

        dialog.DestroyDialogNow(true);
        // The module is gone only after one more frame.
        Host.Tick(0.1f);
        Assert.Null(root.GetModuleComponent<MessageDialog>());
    }

    [Fact]
    public void EventManagerQueuesTheMainScreenEventsCalledOutsideTheMainScreen()
    {
        // With GameManager deleted no main screen is active, so main-screen events are queued.
        GameManager.Delete();
        var quest = new object();

        // EventManager listens to its own main-screen events and queues them elsewhere.
        EventManager.Instance.callEvent(InGameEvent.QUEST_COMPLETE, quest);

        // Assert.Single returns the only queued item, so its content and event id can be checked.
        ExtentionBehaviour.CallEventArgs queued = Assert.Single(EventManager.Instance.DelayedEvents);
        Assert.Same(quest, queued.Content);
        Assert.Equal((int)InGameEvent.QUEST_COMPLETE, queued.Event);

        EventManager.Instance.removeEvent(InGameEvent.QUEST_COMPLETE);
        // Once the event has been removed, a second call queues nothing and the count stays at
        // one.
        EventManager.Instance.callEvent(InGameEvent.QUEST_COMPLETE, quest);
        Assert.Single(EventManager.Instance.DelayedEvents);
    }

    [Fact]
    public void GlobalTimerTicksEverySecondAndKeepsServerTime()
    {
        // Current Unix time in milliseconds plus one hour.
        long serverMs = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds + 3600 * 1000L;
        GlobalTimer.SetServerTime(serverMs);

        Assert.True(GlobalTimer.IsSynchronized);
        // GetTime is in seconds, checked within ±2 s.
        Assert.InRange(GlobalTimer.GetTime, serverMs / 1000 - 2, serverMs / 1000 + 2);
        // Converting 1000000000 to a DateTime and back gives the same number exactly.
        Assert.Equal(1000000000.0, GlobalTimer.ConvertToUnixTimestamp(GlobalTimer.UnixTimeStampToDateTime(1000000000)));

        var ticks = new List<ExtentionBehaviour.CallEventArgs>();
        Action<ExtentionBehaviour.CallEventArgs> onTick = args => ticks.Add(args);
        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, onTick);
        // After 0.6 s no second has passed. Another 0.6 s, 1.2 s in all, crosses the 1 s mark and
        // fires one tick.
        Host.Tick(0.6f);
        Assert.Empty(ticks);
        Host.Tick(0.6f);
        Assert.Single(ticks);
        Assert.Equal(GlobalTimer.EVENT_TICK, ticks[0].Event);

        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, onTick);
        // With the listener removed, another full second adds no tick.
        Host.Tick(1f);
        Assert.Single(ticks);
    }

    [Fact]
    public void ValueTweenOfNoLengthTellsItsListenerTheEndValue()
    {
        // A tween of no length jumps to its end value at once; the listener given with it hears of it.
        var bar = new GameObject("Bar");
        double told = 0;
        // With a duration of 0 the tween sets its value to the end value 5 before returning. The
        // callback reads it through the component on the GameObject.
        TweenDoubleValue tween = TweenDoubleValue.BeginNewTween(bar, 0f, 2, 5, () => told = bar.GetComponent<TweenDoubleValue>().value);
        Assert.Equal(5, tween.value);
        Assert.Equal(5, told);
    }
}

// The host's part of the client: what the Unity player does before the game's own code runs. The
// engine scenes are not written: each scene the code loads is registered here by name with its root
// objects, their components and the serialized references the components read, as the scene files
// held them. The engine is pointed at the project's Assets folder, loads InitScene and runs the
// player loop until the game quits; Debug.Log goes to the console.
//   dotnet run --project Mobile11x11 -- [game server's HTTP port, 8080 by default]
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Viewer;
using Viewer.GameEvents;
using Viewer.UI;
using ViewerReplay;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0)
        {
            GlobalPaths.ServerPort = int.Parse(args[0]);
        }
        Host.AssetsRoot = FindAssets();
        RegisterScenes();
        EventManager.Instance.addEventListener(InGameEvent.MAIN_GUI_OPEN, e => GameApp.Instance.StartCoroutine(ReportMainScreen()));
        SceneManager.LoadScene("InitScene");
        Host.Run();
        return 0;
    }

    /// <summary>
    /// There is no screen to look at: once the main screen's menus have started, what the top menu
    /// shows, once its counters have counted up, and the modules mounted are printed.
    /// </summary>
    private static IEnumerator ReportMainScreen()
    {
        yield return new WaitForSeconds(2f);
        SelravexUIModule.ElementList top = TopMenu.Instance.Elements;
        Debug.Log(string.Format("Main screen: money {0}, XP {1}, boosters {2}, manager level {3}; modules: {4}",
            top.Get<SelravexUILabel>("moneyLbl").text, top.Get<SelravexUILabel>("xpLbl").text, top.Get<SelravexUILabel>("boosterLbl").text,
            top.Get<SelravexUILabel>("managerLvlLbl").text, string.Join(", ", SelravexUIRoot.Instance.GetModules().Select(m => m.ModuleName))));
    }

    /// <summary>
    /// Mobile11x11/Assets above the working folder or the program's folder.
    /// </summary>
    public static string FindAssets()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string assets = Path.Combine(d.FullName, "Mobile11x11", "Assets");
                if (Directory.Exists(assets))
                {
                    return assets;
                }
            }
        }
        throw new DirectoryNotFoundException("Mobile11x11/Assets not found above " + Directory.GetCurrentDirectory());
    }

    /// <summary>
    /// The scenes in build order (LoadingIndicator takes level 2 for main_gui).
    /// </summary>
    public static void RegisterScenes()
    {
        Host.RegisterScene("InitScene", () =>
        {
            // SFSllxll sits on GameApp's object, which GameApp keeps across scene loads.
            Root("GameApp", typeof(GameApp), typeof(SFSllxll));
            Root("SoundManager", typeof(SoundManager));
            Root("TutorialController", typeof(TutorialController));
            Root("ActionLogManager", typeof(ActionLogManager));
            Root("AdsController", typeof(AdsController));
            Root("AppsFlyerHandler", typeof(AppsFlyerHandler));
            Root("FacebookHandler", typeof(FacebookHandler));
            Root("MatchGeneratorInit", typeof(MatchGeneratorInit));
            GameObject ui = UIRoot();
            Wire(Child(ui, typeof(LoadingIndicator)), "loadingLbl", "messageLbl", "progress", "idLbl");
        });
        Host.RegisterScene("UnloadResources", () => Root("UnloadResources", typeof(UnloadResources)));
        Host.RegisterScene("main_gui", () =>
        {
            // The menus the UI root mounts on start are up before MainGUI.Start opens a dialog.
            UIRoot().GetComponent<UIRoot11x11>().SetModules(Resources.Load<GameObject>(GlobalVars.ModulesPath + "main_gui.prefab").GetComponent<SelravexUIRootModules>());
            Root("MainGUI", typeof(MainGUI));
            Root("FXCamera", typeof(Camera), typeof(FXCamera));
        });
        Host.RegisterScene("Viewer", () =>
        {
            // The panels (top panel, events ticker, messages, names) are the modules the UI root mounts on start,
            // before the controller's Start looks them up; the media player is in the scene from its start, as the
            // controller's Awake hides it for the world tour's tutorial.
            UIRoot11x11 root = UIRoot().GetComponent<UIRoot11x11>();
            root.SetModules(Resources.Load<GameObject>(GlobalVars.ModulesPath + "Viewer.prefab").GetComponent<SelravexUIRootModules>());
            root.Mount("MediaPlayer");
            Root("Main Camera", typeof(Camera), typeof(CameraManager)).tag = "MainCamera";
            Root("ViewerController", typeof(ViewerController), typeof(ViewerSoundListener));
        });
        Host.RegisterScene("ReplayViewer", () =>
        {
            UIRoot().GetComponent<UIRoot11x11>().SetModules(Resources.Load<GameObject>(GlobalVars.ModulesPath + "ReplayViewer.prefab").GetComponent<SelravexUIRootModules>());
            Root("Main Camera", typeof(Camera), typeof(CameraManager)).tag = "MainCamera";
            Root("ReplayViewerController", typeof(ReplayViewerController), typeof(ReplayMasterPuppeteer), typeof(ReplaySoundController),
                typeof(ReplayDataController));
        });
        Host.RegisterScene("ReinitScene", () => Root("ReinitGame", typeof(ReinitGame)));
    }

    private static GameObject Root(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>
    /// The scene's NGUI root with the maker's UI root, and its UI camera.
    /// </summary>
    private static GameObject UIRoot()
    {
        GameObject ui = Root("UI Root", typeof(UIRoot), typeof(UIRoot11x11));
        Child(ui, typeof(Camera), typeof(UICamera)).gameObject.tag = "UICamera";
        return ui;
    }

    private static Component Child(GameObject parent, params Type[] components)
    {
        GameObject go = Root(components[components.Length - 1].Name, components);
        go.transform.parent = parent.transform;
        return go.GetComponent(components[components.Length - 1]);
    }

    /// <summary>
    /// Sets each named serialized reference of the component to a child holding a component of
    /// the field's type.
    /// </summary>
    private static void Wire(Component owner, params string[] fields)
    {
        foreach (string name in fields)
        {
            FieldInfo field = owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            GameObject go = new GameObject(name);
            go.transform.parent = owner.transform;
            field.SetValue(owner, go.AddComponent(field.FieldType));
        }
    }
}

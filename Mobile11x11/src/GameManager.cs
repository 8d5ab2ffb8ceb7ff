/*
 * Drives the app through a chain of game states and keeps a back-stack of earlier states. Startup
 * runs from platform auth through CDN access, parameters, bundle download, lobby choice, server
 * connection and init, and then reaches the main screen, the scene viewers or a dialog. SetState
 * does the entry work for each state and pushes the current state onto _statestack when the new
 * state has push set. UpdateState is polled and moves the startup states on once their readiness
 * checks pass. GoBack pops the stack, and a dialog requested outside main_gui is parked in
 * stateOnLevelLoad until OnLevelWasLoaded replays it. Connection and login errors arrive through
 * listeners registered in the constructor and show one retry dialog at a time.
 */
using System.Collections.Generic;
using Mobile11x11;
using UnityEngine;
using System.Collections;
using System;
using common;
using ProtoBuf;
using Sfs2X.Core;
using UnityEngine.SceneManagement;


//-------------------------------------------------------------------------------
// GameManager
//-------------------------------------------------------------------------------
public class GameManager : GameInit
{
    /// <summary>
    /// The active state. Push calls and GoBack replace it; non-push SetState calls run their entry
    /// work but leave it unchanged.
    /// </summary>
    protected GameStateData _state;
    /// <summary>
    /// The back-stack, with the most recent state at the tail. PreviousState reads the tail and
    /// GoBack pops it. AddStatesToStack can insert states the user never opened, so Back walks
    /// through them.
    /// </summary>
    protected List<GameStateData> _statestack;
    /// <summary>
    /// A dialog state deferred until main_gui finishes loading, together with its callback.
    /// OnLevelWasLoaded replays both and then clears them.
    /// </summary>
    protected GameStateData stateOnLevelLoad = null;
    protected Action<object> OnSetStateAfterLevelLoad = null;

    /// <summary>
    /// Starts on the sentinel rather than null, so CurrentState and the _state.state checks work
    /// before the first SetState. PlatformAuthResponse removes its own listener after first use,
    /// and SFSErrorEvent is removed once loading succeeds.
    /// </summary>
    public GameManager() {
        _statestack = new List<GameStateData>(); _state = undefinedState;

        EventManager.Instance.addEventListener(InGameEvent.SFS_CONNECTION_ERROR, SFSErrorEvent);
        EventManager.Instance.addEventListener(InGameEvent.SFS_LOGIN_ERROR, SFSLoginError);
        EventManager.Instance.addEventListener(InGameEvent.PROFILE_PLATFORM_AUTHENTICATED, PlatformAuthResponse);
    }

    private static GameManager _instance = null;
    /// <summary>
    /// Shared "no state" sentinel. PreviousState returns it on an empty stack, and SetState does
    /// not push it when it is current.
    /// </summary>
    private static readonly GameStateData undefinedState = new GameStateData() { state = eGameState.E_UNDEFINED, push = false };

    public static GameManager Instance {
        // Lazily created on first access. Delete drops it, so the next access builds a manager
        // with an empty stack and registers the listeners again.
        get { if (_instance == null) _instance = new GameManager(); return _instance;}
	}

    public static void Delete() { _instance = null; }

    public GameStateData CurrentState { get { return _state; } }
    public GameStateData PreviousState { get { return _statestack.Count > 0 ? _statestack[_statestack.Count - 1] : undefinedState; } }

    
    /// <summary>
    /// Holds the requested scene name when LoadLevel routes through "UnloadResources" instead of
    /// loading the target directly.
    /// </summary>
    public static string SceneToLoad = string.Empty;

    /// <summary>
    /// Returns false when the requested scene is already active. Callers then invoke onSetState
    /// themselves, because no scene load follows. From "InitScene" the target loads directly; from
    /// any other scene the load goes through "UnloadResources".
    /// </summary>
    public static bool LoadLevel(string levelName, bool async = false)
    {
        if (SceneManager.GetActiveScene().name != levelName)
        {
            if (SceneManager.GetActiveScene().name != "InitScene")
            {
                SceneToLoad = levelName;
                SceneManager.LoadScene("UnloadResources");
            }
            else
            {
                SceneManager.LoadScene(levelName);
            }
            return true;
        }
        return false;
    }

    public override void Init(params Action[] actions)
    {
        Subscribe(actions);
    }

    /// <summary>
    /// Pops only when the caller owns the current state. Either stateObject's instance ID equals
    /// _state.id, or no object is given and the current id is 0. Otherwise the stack is left alone
    /// and only the main-screen event and the callback run.
    /// </summary>
    public void GoBack(bool setState = true, UnityEngine.Object stateObject = null, Action<object> onSetState = null)
    {
        Debug.Log(string.Format("setState {0}, stateObject {1}, onSetState {2}", setState, stateObject, onSetState));

        // && binds tighter than ||, so this reads as (object matches current id) or (no object and
        // current id is 0).
        if (stateObject != null && stateObject.GetInstanceID() == _state.id || stateObject == null && _state.id == 0)
        {
            if (_statestack.Count > 0)
            {
                // The popped entry becomes current with push cleared, so the SetState below
                // re-enters it without stacking it a second time.
                GameStateData newState = _statestack[_statestack.Count - 1]; _statestack.RemoveAt(_statestack.Count - 1);
                newState.push = false;
                _state = newState;

                // A popped dialog whose module is still under the UI root is only made current,
                // since it is already showing. Anything else is rebuilt by SetState. StateIsActive
                // is false for scene states, so they are always re-entered here. That SetState
                // invokes onSetState itself, hence the early return.
                if (setState && !StateIsActive(newState))
                {
                    SetState(newState, onSetState);
                    return;
                }

            }
            else
            {
                _state = undefinedState;
            }
        }

        // Checked on every GoBack, so the main-screen event also fires when the main screen was
        // made current without being re-entered.
        if (_state.state == eGameState.E_MAIN_SCREEN)
        {
            EventManager.Instance.callEvent(InGameEvent.SCREEN_CHANGE_TO_MAIN_SCREEN, null);
        }

        if (onSetState != null)
        {
            onSetState(null);
        }
    }

    /// <summary>
    /// True only for main-dialog states whose id matches a module the UI root currently returns. A
    /// missing UI root and all scene states count as inactive.
    /// </summary>
    bool StateIsActive(GameStateData stateData) {
        if (stateData.type == eStateType.E_MAIN_DIALOG) {
			List<SelravexUIModule> modules = SelravexUIRoot.Instance != null ? SelravexUIRoot.Instance.GetModules() : null;
			return modules != null && modules.FindLast(m => m.GetInstanceID() == stateData.id) != null;
		}
		return false;
	}

	/// <summary>
	/// Compares against the current state only, not against stacked entries.
	/// </summary>
	public bool IsCurrentState(UnityEngine.Object stateObject) {
		return _state.id == stateObject.GetInstanceID();
	}

    void CacheInfoLog()
    {
        Debug.Log(string.Format("CacheInfo: compressionEnabled({0}) enabled({1}) expirationDelay({2}) maxAvailableDiskSpace({3}) ready({4}) spaceFree({5}) spaceOccupied({6})",
            UnityEngine.Caching.compressionEnabled, UnityEngine.Caching.enabled, UnityEngine.Caching.expirationDelay, UnityEngine.Caching.maximumAvailableDiskSpace, UnityEngine.Caching.ready, UnityEngine.Caching.spaceFree, UnityEngine.Caching.spaceOccupied));
    }

    /// <summary>
    /// Convenience overload. push defaults to true, so ordinary calls record the previous state for
    /// Back.
    /// </summary>
    public void SetState(eGameState state, object data = null, bool push = true, Action<object> onSetState = null)
    {
        SetState(new GameStateData() {state = state, data = data, push = push}, onSetState);
    }

    /// <summary>
    /// Order of work: possibly defer, then push, broadcast STATE_CHANGED, run the per-state entry,
    /// and finally stamp dialog data and hook the callback.
    /// </summary>
    public void SetState(GameStateData stateData, Action<object> onSetState = null)
    {
        // Example: requesting E_MATCH_CENTRE while in "Viewer" parks that state, then enters
        // E_MAIN_SCREEN with the dialog's push flag. Because main_gui is not active, LoadLevel
        // really loads it, so onSetState fires only when OnLevelWasLoaded replays the dialog.
        if (SceneManager.GetActiveScene().name != "main_gui" && stateData.type == eStateType.E_MAIN_DIALOG)
        {
            stateOnLevelLoad = stateData;
            OnSetStateAfterLevelLoad = onSetState;
            SetState(eGameState.E_MAIN_SCREEN, null, stateData.push, onSetState);
            return;
        }
        // Heavy states first need the preloader on screen. If it is not active, it is shown and
        // the same call is retried one frame later, so it renders before the slow work begins.
        // E_TRANSFER counts as heavy only when Transfer.UpdateTime is above 0.
        if (
            (stateData.state == eGameState.E_MATCH_VIEW && SceneManager.GetActiveScene().name != "Viewer")
            || (stateData.state == eGameState.E_REPLAY_VIEW && SceneManager.GetActiveScene().name != "ReplayViewer")
            || stateData.state == eGameState.E_PLAYER_LIST || (stateData.state == eGameState.E_TRANSFER && Globals.Instance.State.Transfer.UpdateTime > 0) || stateData.state == eGameState.E_TEAM_BUILDER || stateData.state == eGameState.E_TEAM_TACTICS
            )
        {
            if (!Preloader.Instance.Active)
            {
                Preloader.Instance.Show(string.Empty);
                GameApp.Instance.StartCoroutine(SetStateNextFrame(stateData, onSetState));
                return;
            }
        }
        // Only push calls replace _state. The old state is stacked unless it is the sentinel, and
        // substate restarts at 0 for UpdateState's step counter.
        if (stateData.push)
        {
            if (_state.state != eGameState.E_UNDEFINED) _statestack.Add(_state);
            _state = stateData;
            _state.substate = 0;
        }

        Debug.Log("STATE TO: " + stateData.state);
        // Fires before the entry work, for push and non-push calls alike.
        EventManager.Instance.callEvent(InGameEvent.STATE_CHANGED, stateData.state);

        // Set by the dialog cases and finished after the switch.
        BaseDialog showDialog = null;
        switch (stateData.state)
        {
            // Startup chain: each step advances by a direct SetState call, by UpdateState polling,
            // or by an event handler.
            case eGameState.E_START:
                // GetResourcesError is passed to Initialize as its error handler.
                Initialize(true, GetResourcesError);
                InApp.Instance.Init();
                SetState(eGameState.E_PLATFORM_AUTH);
                break;
            case eGameState.E_PLATFORM_AUTH:
                // In the editor, the auth listener is removed and the chain jumps straight to
                // E_CDN_ACCESS.
                if (Application.isEditor)
                {
                    EventManager.Instance.removeEventListener(InGameEvent.PROFILE_PLATFORM_AUTHENTICATED, (PlatformAuthResponse));
                    SetState(eGameState.E_CDN_ACCESS);
                }
                // Outside the editor, progress waits for PROFILE_PLATFORM_AUTHENTICATED, which
                // PlatformAuthResponse handles.
                InApp.Instance.Auth();
                
                break;
            // Readiness is polled in UpdateState through CheckCDN.
            case eGameState.E_CDN_ACCESS:
                CDNAccess.Instance.Init();
                break;
            case eGameState.E_LOAD_PARAMETERS:
                Globals.Instance.Parms.Init();
                Globals.Instance.PaymentManager.Init();
                InApp.Instance.InitBiling();
                Debug.Log("USE_BUNDLES");
                // Parameters and payments are initialised synchronously, so the chain moves
                // straight on to bundle download.
                SetState(eGameState.E_BUNDLE_DOWNLOAD);
                break;
            case eGameState.E_BUNDLE_DOWNLOAD:
                CacheInfoLog();

                string bundleUrl = string.Empty;
                // The bundle set name depends on the approval-build flag from the parameters
                // loaded in the previous state.
                if (Globals.Instance.Parms.isApprovalBuild)
                    bundleUrl = "MasterApprove";
                else
                    bundleUrl = "Master";

                // Progress is polled in UpdateState's E_BUNDLE_DOWNLOAD substates.
                SelravexAssetDownloader.Instance.DownloadBundles(bundleUrl);
                break;
            case eGameState.E_CHOOSE_LOBBY:
                // Loads the modules prefab named after the active scene and installs it on the UI
                // root before asking for a lobby. For a scene "X", the path is ModulesPath +
                // "X.prefab". UpdateState waits for ServerWasChosen.
                string modulesPath = GlobalVars.ModulesPath;
                Scene activeScene = SceneManager.GetActiveScene();
                GameObject rootGameObject = GlobalLoad.Get<GameObject>(modulesPath + activeScene.name + ".prefab");
                SelravexUIRootModules currentModules = rootGameObject.GetComponent<SelravexUIRootModules>();
                ((UIRoot11x11) SelravexUIRoot.Instance).SetModules(currentModules);
                Debug.Log("modules");
                Debug.Log(currentModules.name);
                LobbyBalancer.Instance.RequestLobbyBalance();
                Debug.Log("balancer");
                break;
            case eGameState.E_LOADING:
                // Completion is detected by CheckServerSynchronization in UpdateState.
                Globals.Instance.State.ProfileRoster.Init();
                SFSllxll.Instance.Connect();
                break;
            // UpdateState leaves this state for match restore or the main screen once the asset
            // downloader reports ready.
            case eGameState.E_INIT:
                BundleManager.Instance.CheckBundle();
                Init();
                MatchRecordController.Instance.Init();
                Globals.Instance.InitGame();
                SoundManager.Instance.Init();
                GameApp.Instance.StartUpdateTimer();
                break;
            case eGameState.E_RESTORE_MATCH:
                SFSllxll.Instance.SendRestoreMatch();
                break;
            case eGameState.E_MAIN_SCREEN:
                // E_SCENE is what ClearManualStates and OnLevelWasLoaded use to tell scene entries
                // from dialog entries. On push calls stateData is the same object as _state.
                stateData.type = eStateType.E_SCENE;
                
                // False means main_gui is already active, so the callback runs now. The else
                // belongs to this if: only on a real load is a pending tournament reward dialog
                // shown.
                if (!LoadLevel("main_gui", true))
                {
                    if (onSetState != null)
                    {
                        onSetState(null);
                    }
                }
                else
                    if (Globals.Instance.State.PvPTournamentManager.NeedToShowRewardWindowOnMainGUI && Globals.Instance.State.PvPTournamentManager.TournamentData != null)
                        WTResultsDialog.Show(Globals.Instance.State.PvPTournamentManager.TournamentData);
                break;
            case eGameState.E_MATCH_VIEW:
                stateData.type = eStateType.E_SCENE;
                if (!LoadLevel("Viewer", true))
                {
                    if (onSetState != null)
                    {
                        onSetState(null);
                    }
                }
                // Runs whether or not the viewer scene was loaded. It seeds the back-stack with
                // the screens Back should lead to after the match, based on the current match
                // type.
                Instance.SetChainState(Globals.Instance.State.CurrentMatch.Type);
                break;
            case eGameState.E_REPLAY_VIEW:
                stateData.type = eStateType.E_SCENE;
                if (!LoadLevel("ReplayViewer", true))
                {
                    if (onSetState != null)
                    {
                        onSetState(null);
                    }
                    
                }
                break;
            case eGameState.E_TEAM_BUILDER:
                // Only on push: when data is WT_VACANCY and the previous state is not the world
                // tour tournament, that tournament dialog is inserted below the builder, so Back
                // returns to it.
                if(stateData.push)
                    if (stateData.data != null && (int)stateData.data == (int)eVacancyFill.WT_VACANCY && PreviousState.state != eGameState.E_WT_TOURNMENT)
                        AddStatesToStack(
                                new GameStateData() { state = eGameState.E_WT_TOURNMENT, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true });
                // The same data is read as an eGameState for BuilderDialog; null gives
                // E_UNDEFINED.
                showDialog = BuilderDialog.Show(stateData.data != null ? (eGameState)stateData.data : eGameState.E_UNDEFINED);
                break;
            case eGameState.E_PVP_LEAGUE:
                showDialog = BuilderDialog.Show(eGameState.E_PVP_LEAGUE); 
                break;
            case eGameState.E_PVP_TOURNMENT:
                showDialog = BuilderDialog.Show(eGameState.E_PVP_TOURNMENT); 
                break;
			case eGameState.E_TEAM_TACTICS:
				showDialog = BuilderDialog.Show(eGameState.E_TEAM_TACTICS);
				break;
			case eGameState.E_PLAYER_LIST:
                showDialog = PlayerListDialog.Show(stateData.data != null ? (int)stateData.data : 0);
                break;
            case eGameState.E_TRANSFER:
                showDialog = TransferDialog.Show(stateData.data != null ? (int)stateData.data : 0);
                break;
            case eGameState.E_PVP_TOURS_LIST:
                // The nested ifs guard only AddStatesToStack. A pushed call with non-null data
                // inserts match centre below the list, and the list dialog is shown in every case.
                if(stateData.push)
                if(stateData.data != null)
                    AddStatesToStack(
                        new GameStateData() { state = eGameState.E_MATCH_CENTRE, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true});

                showDialog = PVPTournamentListDialog.Show(); 
                break;

            case eGameState.E_PVP_TOURNMENT_SCHEDULE:
                // Drops earlier schedule entries so repeated openings do not pile up. It then
                // inserts the tours list below, unless that list is already the previous state.
                DeleteStateFromStack(eGameState.E_PVP_TOURNMENT_SCHEDULE);
                if (stateData.push && PreviousState.state != eGameState.E_PVP_TOURS_LIST)
                        AddStatesToStack(
                        new GameStateData() { state = eGameState.E_PVP_TOURS_LIST, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true});

                // Explicit data is used only on push. A re-entry from GoBack, where push is false,
                // falls back to the manager's current TournamentData.
                PVPTournamentData tournData = 
                    stateData.data != null && stateData.push ? stateData.data as PVPTournamentData : Globals.Instance.State.PvPTournamentManager.TournamentData;

                showDialog = PVPTournamentDialog.Show(tournData); 
                break;
            case eGameState.E_UPGRADE_DIALOG:
                break;
            case eGameState.E_PAYMENT:
                showDialog = PaymentsDialog.Show();
                break;
            case eGameState.E_MATCH_CENTRE:
                // data is read as an eMCState; null gives MC_NONE. SetChainState passes
                // MC_LEAGUE_OPEN for league matches.
                var state = stateData.data != null ? (eMCState)stateData.data : eMCState.MC_NONE;

                showDialog = MatchCentreDialog.Show(state);
                break;
            case eGameState.E_WORLD_TOUR:
                showDialog = WTZonesDialog.Show();
                break;
            case eGameState.E_WT_SUBZONE:
                // A sub-zone opened from anywhere but the world tour gets a world tour entry below
                // it, and the dialog's backSound is cleared.
                showDialog = WTSubZonesDialog.Show((eWTZones)(int)stateData.data);
                if (PreviousState.state != eGameState.E_WORLD_TOUR)
                {
                    Instance.AddStatesToStack(
          new GameStateData() { state = eGameState.E_WORLD_TOUR, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true });
                    (showDialog as FullscreenDialog).backSound = null;
                }
                break;
            case eGameState.E_WT_ZONE:
                showDialog = WTCountriesDialog.Show((eWTZones)(int)stateData.data);
                // A zone not reached from the world tour or a sub-zone gets a synthetic parent.
                // That parent is the sub-zone holding this zone when the parameters define one,
                // and the world tour otherwise.
                if (PreviousState.state != eGameState.E_WORLD_TOUR && PreviousState.state != eGameState.E_WT_SUBZONE)
                {
                    WTParmZone subZoneHolder = Globals.Instance.Parms.WorldTourParms.GetSubZoneHolder((eWTZones)(int)stateData.data);
                    if (subZoneHolder != null)
                    {
                        Instance.AddStatesToStack(
                      new GameStateData() { state = eGameState.E_WT_SUBZONE, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true, data = subZoneHolder.ZoneType });

                        (showDialog as FullscreenDialog).backSound = null;
                    }
                    else
                    {
                        Instance.AddStatesToStack(
                      new GameStateData() { state = eGameState.E_WORLD_TOUR, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true });
                        (showDialog as FullscreenDialog).backSound = null;

                    }
                       
                }
                break;
            case eGameState.E_WT_TOURNMENT:
                 showDialog = WTTournamentDialog.Show((WTTournamentData)stateData.data);

                 // With no current WT tournament, and not reached from a zone or the player list,
                 // the last tournament's zone is inserted below. With a current tournament, an
                 // E_WT_ZONE tail is removed first. If the new tail is then E_WORLD_TOUR, it is
                 // removed too, so up to two entries go.
                 if (PreviousState.state != eGameState.E_WT_ZONE && PreviousState.state != eGameState.E_PLAYER_LIST && Globals.Instance.State.WorldTour.CurrentTournament == null)
                 {
                     AddStatesToStack(
                     new GameStateData()
                     {
                         state = eGameState.E_WT_ZONE,
                         type = eStateType.E_MAIN_DIALOG,
                         fullscreenDialog = true,
                         data = Globals.Instance.State.WorldTour.LastTournament.Country.Zone.ZoneType
                     });
                     (showDialog as FullscreenDialog).backSound = null;
                 }
                 else if (Globals.Instance.State.WorldTour.CurrentTournament != null)
                 {
                     if (PreviousState.state == eGameState.E_WT_ZONE)
                         _statestack.Remove(PreviousState);//назад
                     if (PreviousState.state == eGameState.E_WORLD_TOUR)
                         _statestack.Remove(PreviousState);//назад
                 }
                    
                break;
            case eGameState.E_CHAMPIONSHIP:
                // A pushed championship not reached from match centre gets a match centre entry
                // below it.
                if(stateData.push)
                    if (PreviousState.state != eGameState.E_MATCH_CENTRE)
                        AddStatesToStack(
                new GameStateData() { state = eGameState.E_MATCH_CENTRE, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true });

                // data is read as an int; null gives 0.
                showDialog = ChampionshipDialog.Show(stateData.data != null ? (int)stateData.data : 0);
                break;
            case eGameState.E_TEST_SCENE:
                stateData.type = eStateType.E_SCENE;
                if (!LoadLevel("SwitchSceneTest", true))
                {
                    if (onSetState != null)
                    {
                        onSetState(null);
                    }
                }
                break;
        }

        

        // The id comes from the dialog module's instance ID, which GoBack, StateIsActive,
        // IsCurrentState and MoveDialogStateOnTop match against. Manual states show without
        // animation. Outside a level-load replay, where stateOnLevelLoad is null, they also leave
        // other modules active.
        if (showDialog != null)
        {
            stateData.type = eStateType.E_MAIN_DIALOG;
            stateData.id = showDialog.Module.GetInstanceID();
            if (showDialog is FullscreenDialog)
            {
                stateData.fullscreenDialog = true;
                if (stateData.manualState)
                {
                    (showDialog as FullscreenDialog).ShowAnimation = false;
                    if (stateOnLevelLoad == null)
                        (showDialog as FullscreenDialog).deactivateModulesOnShow = false;
                }
            }

            // The callback runs one frame after the dialog reports shown. A new handler is added
            // each time SetState shows this dialog.
            showDialog.OnShowDialog += (x) => { GameApp.Instance.StartCoroutine(InvokeSetStateCallback(onSetState, x)); };
        }

        // Tests _state, so a non-push call raises this only if the current state is already the
        // main screen.
        if (_state.state == eGameState.E_MAIN_SCREEN)
        {
            EventManager.Instance.callEvent(InGameEvent.SCREEN_CHANGE_TO_MAIN_SCREEN, null);
        }

        // Runs at the end of every call that reaches here, using the current state rather than the
        // requested one.
        Globals.Instance.State.CheckNotifications(_state.state); 
    }

    /// <summary>
    /// The one-frame wait lets the preloader just shown render before the retry.
    /// </summary>
    IEnumerator SetStateNextFrame(GameStateData stateData, Action<object> onSetState)
    {
        yield return null;
        SetState(stateData, onSetState);
    }

    /// <summary>
    /// Delays the callback by one frame after the dialog's show event.
    /// </summary>
    IEnumerator InvokeSetStateCallback(Action<object> callback, object data)
    {
        yield return null;
        if (callback != null) {
            callback(data);
        }
    }

    /// <summary>
    /// Entries are marked manual and appended in argument order, so the last argument sits on top
    /// and Back visits them in reverse. Called after a push, they land above the previous state, so
    /// Back from the new state reaches them first.
    /// </summary>
    public void AddStatesToStack(params GameStateData[] states)
    {
        foreach (GameStateData state in states)
        {
            state.manualState = true;
        }
        _statestack.AddRange(states);

        
    }

    /// <summary>
    /// Appends only if no entry with the same state value exists anywhere in the stack. The entry
    /// is not marked manual.
    /// </summary>
    public void AddStateWithCheck(GameStateData state)
    {
        if (_statestack.Find((a) => { return a.state == state.state; }) == null)
            _statestack.Add(state);
    }

    /// <summary>
    /// Removes every entry with the given state value.
    /// </summary>
    public void DeleteStateFromStack(eGameState state)
    {
        _statestack.RemoveAll((a) => { return a.state == state; });
    }

    /// <summary>
    /// If a main-screen entry exists, trims the tail until the last such entry is on top. The loop
    /// stops there because that entry is present. The current state is untouched.
    /// </summary>
    public void CleanState()
    {
        if (_statestack.Find((item) => { return item.state == eGameState.E_MAIN_SCREEN; } ) != null)
        {    
            while (_statestack[_statestack.Count - 1].state != eGameState.E_MAIN_SCREEN)
            {
                _statestack.RemoveAt(_statestack.Count-1);
            }
        }
        
    }

    /// <summary>
    /// Logs the stack oldest first, joined by " &lt;= ".
    /// </summary>
    public void DebugLog()
    {
        string message = string.Empty;
        for (int i = 0; i < _statestack.Count; i++)
        {
            message += _statestack[i].state.ToString() + " <= ";
        }
        Debug.Log("<color=red>" + message + "</color>");
    }

    /// <summary>
    /// Looks only at stacked entries, not at the current state.
    /// </summary>
    public bool IsFullscreenDialogInStack
    {
        get
        {
            foreach (GameStateData state in _statestack)
            {
                if (state.fullscreenDialog) return true;
            }
            return false;
        }
        
    }

	/// <summary>
	/// Takes the first T dialog under the UI root and brings it to the top. If a stacked entry has
	/// its module's id, the current state is pushed and that entry becomes current. Returns true
	/// whenever such a dialog exists.
	/// </summary>
	public bool MoveDialogStateOnTop<T>(eGameState state) where T : BaseDialog {
		var dlg = SelravexUIRoot.Instance.GetComponentInChildren<T>();
		if (dlg != null) {
			dlg.ShowOnTop();

			GameStateData stackState = _statestack.Find(x => x.id == dlg.Module.GetInstanceID());
			if (stackState != null) {
				_statestack.Add(_state);
				_state = stackState;
			}
			return true;
		}
		return false;
	}

    /// <summary>
    /// Transitional scenes are skipped. On a real load, stacked non-scene entries are marked
    /// manual, so later re-entries skip the show animation. The parked dialog is then replayed.
    /// </summary>
    public void OnLevelWasLoaded()
    {
        string level = SceneManager.GetActiveScene().name;
        if (level == "UnloadResources" || level == "ReinitScene") return;

        if (stateOnLevelLoad != null)
        {
            foreach (GameStateData state in _statestack)
            {
                if (state.type != eStateType.E_SCENE) state.manualState = true;
            }
            stateOnLevelLoad.manualState = true;
            // The pending fields are cleared only after this call, because SetState checks
            // stateOnLevelLoad to decide deactivateModulesOnShow during the replay.
            SetState(stateOnLevelLoad, OnSetStateAfterLevelLoad);//Set this state after manual states created    
            stateOnLevelLoad = null;
            OnSetStateAfterLevelLoad = null;
        }

        // A replayed push dialog becomes _state, so login notifications and the league coroutine
        // run only when the main screen is still current.
        switch (_state.state)
        {
            case eGameState.E_MAIN_SCREEN:
                Globals.Instance.State.ProfileRoster.CheckLoginNotifications();
                // The league's pending dialogs (season reward, league change) wait for the main screen.
                GameApp.Instance.StartCoroutineInstance(Globals.Instance.State.LeagueManager);
                break;
        }
    }

    /// <summary>
    /// Removes the run from just above the last scene entry up to the last manual entry. Example:
    /// [MAIN_SCREEN scene, MATCH_CENTRE manual, TOURS_LIST manual] gives index1 1, index2 3 and
    /// count 2, leaving [MAIN_SCREEN]. With no manual entry, count is not positive and nothing is
    /// removed.
    /// </summary>
    public void ClearManualStates()
    {
        int index1 = _statestack.FindLastIndex(x => x.type == eStateType.E_SCENE) + 1;

        int index2 = _statestack.FindLastIndex(x => x.manualState == true) + 1;
        int count = index2 - index1;

        if (count > 0)
        {
            _statestack.RemoveRange(index1, count);
        }
    }

    /// <summary>
    /// Polled to advance startup states whose entry work finishes asynchronously. States with
    /// nothing to wait for just break.
    /// </summary>
    public void UpdateState()
    {
        switch (_state.state)
        {
            case eGameState.E_START:
                break;
            case eGameState.E_PLATFORM_AUTH:
                break;
            case eGameState.E_BUNDLE_DOWNLOAD:
                // Two steps on separate polls. Once the downloader is ready, CheckBundle runs and
                // substate advances. A later ready poll resets localization and moves to lobby
                // choice.
                switch (CurrentState.substate)
                {
                    case 0:
                        if (SelravexAssetDownloader.Instance.IsReady)
                        {
                            Debug.Log("BundleManager.Instance.CheckBundle();");
                            BundleManager.Instance.CheckBundle();

                            CurrentState.substate++;
                        }
                        break;
                    case 1:
                        if (SelravexAssetDownloader.Instance.IsReady)
                        {
                            Debug.Log("Localization.Reset();");
                            Localization.Reset();
                            Debug.Log("SetState(eGameState.E_CHOOSE_LOBBY);");
                            SetState(eGameState.E_CHOOSE_LOBBY);
                        }
                        break;
                }
                break;
            case eGameState.E_CDN_ACCESS:
                if (CheckCDN())
                {
                    SetState(eGameState.E_LOAD_PARAMETERS);
                }
                break;
            case eGameState.E_CHOOSE_LOBBY:
                if (LobbyBalancer.Instance.ServerWasChosen)
                {
                    SetState(eGameState.E_LOADING);
                }

                break;
            case eGameState.E_LOADING:

                // Once login, timer and profile all pass, the connection-error listener is
                // removed, so later connection errors no longer reach SFSErrorEvent.
                if (CheckServerSynchronization() == true)
                {
                    EventManager.Instance.removeEventListener(InGameEvent.SFS_CONNECTION_ERROR, SFSErrorEvent);

                    SetState(eGameState.E_INIT);                    
                }
                break;
            case eGameState.E_INIT:
                        if (SelravexAssetDownloader.Instance.IsReady)
                        {
                            Debug.Log(SelravexAssetDownloader.Instance.IsInitialized);

                            // The restore flag decides between rejoining a match and opening the
                            // main screen.
                            SetState(Globals.Instance.State.MatchRestore.NeedRestoreMatch ? eGameState.E_RESTORE_MATCH : eGameState.E_MAIN_SCREEN);
                        }
                        break;
            case eGameState.E_RESTORE_MATCH:
                break;
            case eGameState.E_MAIN_SCREEN:
                break;
            case eGameState.E_MATCH_VIEW:
                break;
            case eGameState.E_REPLAY_VIEW:
                break;
            case eGameState.E_TEAM_BUILDER:
                break;
            case eGameState.E_PLAYER_LIST:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// All three values are read into locals first, so CheckGlobalTimer and its GlobalTimer.Init
    /// call run on every poll, even before login succeeds.
    /// </summary>
    private bool CheckServerSynchronization()
    {
        bool loginCheck = false;
        bool globalTimerCheck = false;
        bool profileCheck = false;

        loginCheck = SFSllxll.Instance.IsLoggedIn;
        globalTimerCheck = CheckGlobalTimer();
        profileCheck = Globals.Instance.State.ProfileRoster.ProfileWasChoosen;

        bool checkServer = loginCheck && globalTimerCheck && profileCheck;

        return checkServer;
    }

    bool CheckCDN()
    {
        bool checkCDN = false;

        checkCDN = CDNAccess.Instance.IsReady;

        return checkCDN;
    }

    private bool CheckGlobalTimer()
    {
        Selravex.Utils.GlobalTimer.Init();

        if (Selravex.Utils.GlobalTimer.IsSynchronized)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The auth result is only logged. CDN access follows either way, and the listener is then
    /// removed so later events do not re-enter.
    /// </summary>
    private void PlatformAuthResponse(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        bool authCorrect = (bool)callEventArgs.Content;
        Debug.Log("PlatformAuthResponse " + (authCorrect));



        SetState(eGameState.E_CDN_ACCESS);
        EventManager.Instance.removeEventListener(InGameEvent.PROFILE_PLATFORM_AUTHENTICATED, (PlatformAuthResponse));
    }

    /// <summary>
    /// Static flag shared by both error handlers, so only one server error dialog is up at a time.
    /// Only TryServerReconnection resets it.
    /// </summary>
    private static bool _errorDialogShown = false;

    private void SFSErrorEvent(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        if (!_errorDialogShown)
        {
            _errorDialogShown = true;

            Utils.ShowServerErrorDialog("server_error", "try_again", TryServerReconnection, true);
        }
    }

    private void SFSLoginError(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        // The error message is split on underscores and its first part parsed as an integer code,
        // so "12_abc" yields code 12. A version error offers UpdateVersion with the last flag
        // false; every other code offers a reconnect.
        BaseEvent e = callEventArgs.Content as BaseEvent;
        if (!_errorDialogShown)
        {
            Preloader.Instance.Hide();

            _errorDialogShown = true;
            string[] paramSplit = e.Params["errorMessage"].ToString().Split('_');

            RequestErrorCode err = (RequestErrorCode)(int.Parse(paramSplit[0]));
            switch(err){
                case RequestErrorCode.VERSION_ERROR:
                    Utils.ShowServerErrorDialog("version_error", "ok", UpdateVersion, false);
                    break;
                case RequestErrorCode.PASS_ERROR:
                    Utils.ShowServerErrorDialog("pass_error", "try_again", TryServerReconnection, true);
                    break;
                case RequestErrorCode.SECURITY_ERROR:
                    Utils.ShowServerErrorDialog("security_error", "try_again", TryServerReconnection, true);
                    break;
                case RequestErrorCode.SESSION_LOGIN_ERROR:
                    Utils.ShowServerErrorDialog("session_login_error", "try_again", TryServerReconnection, true);
                    break;
                case RequestErrorCode.PLAYER_LOGIN_ERROR:
                    Utils.ShowServerErrorDialog("player_login_error", "try_again", TryServerReconnection, true);
                    break;
                default:
                    Utils.ShowServerErrorDialog("login_error", "try_again", TryServerReconnection, true);
                    break;

            }
        }

    }



    /// <summary>
    /// The error dialog's button reloads "ReinitScene", which OnLevelWasLoaded ignores.
    /// </summary>
    public void GetResourcesError(string error)
    {
        Debug.LogWarning(error);
        PlatformDialog.SetButtonLabel(Localization.Get("try_again").String);
        PlatformDialog.Show(
            Localization.Get("error").String,
            Localization.Get("bundles_download_error").String,
            PlatformDialog.Type.DIALOG_WITH_BUTTON,
            delegate()
                {
                    SceneManager.LoadScene("ReinitScene");
                }
            );
    }

    /// <summary>
    /// Clears the flag before reconnecting, so a fresh failure can show a dialog again.
    /// </summary>
    static void TryServerReconnection()
    {
        Debug.Log("TryServerReconnection");
        _errorDialogShown = false;

        SFSllxll.Instance.Connect();
    }

    /// <summary>
    /// A main-screen entry is added only when none is stacked yet. League matches then add match
    /// centre with MC_LEAGUE_OPEN. Tournaments add match centre, the tours list and the schedule
    /// with the current tournament data, so Back from the viewer reaches the schedule first. Other
    /// match types add nothing.
    /// </summary>
    public void SetChainState(eMatchType matchType)
    {
        bool cleanhistory = false;

        if (_statestack.Find((GameStateData item) => { return item.state == eGameState.E_MAIN_SCREEN; })  != null)
            cleanhistory = true;

        if (matchType == eMatchType.PVP_LEAGUE)
        {
            if (!cleanhistory)
                Instance.AddStatesToStack(new GameStateData() { state = eGameState.E_MAIN_SCREEN, type = eStateType.E_SCENE, fullscreenDialog = false, push = true });
            
            Instance.AddStatesToStack(new GameStateData() { state = eGameState.E_MATCH_CENTRE, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true, data = eMCState.MC_LEAGUE_OPEN, push = true });
        }
        else if (matchType == eMatchType.PVP_TOURNAMENT)
        {
            if (!cleanhistory)
                Instance.AddStatesToStack(new GameStateData() { state = eGameState.E_MAIN_SCREEN, type = eStateType.E_SCENE, fullscreenDialog = false, push = true });

            Instance.AddStatesToStack(new GameStateData() { state = eGameState.E_MATCH_CENTRE, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true, push = true });// without animation

            Instance.AddStatesToStack(new GameStateData() { state = eGameState.E_PVP_TOURS_LIST, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true, push = true });// without animation

            Instance.AddStatesToStack(new GameStateData() { state = eGameState.E_PVP_TOURNMENT_SCHEDULE, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true, push = true, data = Globals.Instance.State.PvPTournamentManager.TournamentData });// without animation
        }
    }
    
    /// <summary>
    /// Opens the store page for this app's bundle identifier.
    /// </summary>
    private static void UpdateVersion()
    {
        Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
    }

    /// <summary>
    /// Removes the connection-error listener that the constructor registered.
    /// </summary>
    private void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.SFS_CONNECTION_ERROR, SFSErrorEvent);
    }
}

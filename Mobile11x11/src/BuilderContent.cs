/*
 * Runs the team builder screen. A tab bar switches between four panels: the scheme with the player
 * grid, tactics, roles and opponent. The same screen serves tactics setup, substitutions, World
 * Tour, championship, and PvP league or tournament matches, and Start chooses the mode as
 * BuilderType. SelectPanel is where panel, tab-button and field-interaction visibility is set, so
 * the tab setters and the search and match handlers change state fields first and then call it.
 * For a PvP league it starts and cancels the opponent search, with timers advanced in Update, and
 * a found or restored match fills the opponent info and locks the exit buttons. The ready paths
 * save roles and tactics once, guarded by a flag, then hand control to GameManager or to the PvP
 * start-time request.
 */
using Library11x11;
using selrizo.pvp;
using Mobile11x11;
using Selravex.UI;
using Selravex.Utils;
using System.Collections;
using UnityEngine;
using System;

public class BuilderContent : ExtentionBehaviour
{
    /// <summary>
    /// Tabs of the builder; SelectPanel maps each value to a set of visible panels, and OnInfoClick
    /// maps each to an encyclopedia alias.
    /// </summary>
    private enum ChoicePanel
    {
        Scheme = 0,
        Tactics = 1,
        Role = 2,
        Opponent = 3
    };

    [SerializeField] private UIWidget _widget;
    [SerializeField] private UIWidget _scheme;
    [SerializeField] private FieldInScheme _field;
    [SerializeField] private UIWidget _tactics;
    [SerializeField] private BuilderOpponentInfo _opponentInfo;
    [SerializeField] private BuilderRolesContent _rolesContent;
    [SerializeField] private UIWidget _playerGrid;
    [SerializeField] private PlayersGrid _playerGridControl;
    [SerializeField] private SelravexUISprite _bg;
    [SerializeField] private UIButton btnScheme;
    [SerializeField] private UIButton btnTactics;
    [SerializeField] private UIButton btnRole;
    [SerializeField] private UIButton btnFindOpponent;
    [SerializeField] private UIButton btnOpponent;
    [SerializeField] private UISprite btnOpponentPressed;
    [SerializeField] private UIButton btnClose;
    [SerializeField] private UIButton btnBack;
    [SerializeField] private UIButton btnInfo;
    [SerializeField] private UITable btnTable;
    [SerializeField] private EnergyRegenBooster regenerationPanel;
    [SerializeField] private GameObject substitutionPanel;
    [SerializeField] private UISprite loader;
    [SerializeField] private SelravexUILabel opponentLabel;
    [SerializeField] private SelravexUILabel opponentPressedLabel;
    [SerializeField] private BuilderBotButtonCntr _botBtnCntr;


    /// <summary>
    /// Must be assigned before Start runs, because Start reads it to pick BuilderType, and the
    /// close, back and ready paths call into it.
    /// </summary>
    [NonSerialized] public BaseDialog Dialog;
    /// <summary>
    /// Set in Start from the dialog; it picks the setup branch in Start, the finishing branch in
    /// OnReadyCommon and the cleanup in OnDestroy.
    /// </summary>
    [NonSerialized] public eGameState BuilderType;

    

    /// <summary>
    /// True from StartSearch until the search is stopped, a match arrives, or the object is
    /// destroyed; while true, the find-opponent button stays visible on every tab except Opponent.
    /// </summary>
    private bool _opponentSearchInProgress;

    /// <summary>
    /// Ticked by Update only when DebugUI.UseBotInPvp is set; it drives the fake match in
    /// BotTimerElapsed.
    /// </summary>
    private SimpleTimer _timer;
    /// <summary>
    /// Ticked by Update when the bot flag is off; on expiry it calls StopSearchOpponent.
    /// </summary>
    private SimpleTimer _timerToBreakSearch;


    private float _anchor;

    /// <summary>
    /// One yield object reused for every step of RotateLoaderIndicator, so the loop does not
    /// allocate a new one each step.
    /// </summary>
    private WaitForSeconds _waitInstruction = new WaitForSeconds(_segmentRotateTime);

    private const float _segmentRotateTime = 0.04f; // определяет скорость вращения

    public EnergyRegenBooster RegenPanel
    {
        get { return regenerationPanel; }
    }

    public FieldInScheme Field
    {
        get { return _field; }
    }

    /// <summary>
    /// Looks the component up again on each access rather than caching it.
    /// </summary>
    public BuilderTactics Tactics
    {
        get { return _tactics.GetComponent<BuilderTactics>(); }
    }

    public BuilderRolesContent RolesContent
    {
        get { return _rolesContent; }
    }

    public SelravexUISprite Bg
    {
        get { return _bg; }
    }

    

    MatchRestoreManager _restoreMatch;

    public GameObject TabButtonsContainer
    {
        // The parent of the scheme tab button is treated as the container of all tab buttons.
        get { return btnScheme.transform.parent.gameObject; } 
    }
    
    public UITable BtnTable
    {
        get { return btnTable; }
    }

    public UIWidget PlayerGrid
    {
        get { return _playerGrid; }
    }

    

    /// <summary>
    /// Updated by OnScreenResize as scheme width over MIN_SCHEME_WIDTH, so it is 1 at the minimum
    /// width.
    /// </summary>
    public float FieldScaleFactor = 1.0f;
    /// <summary>
    /// Updated by OnScreenResize. It is 0 at the minimum scheme width and 1 at MAX_SCHEME_WIDTH,
    /// and it is clamped only at the bottom.
    /// </summary>
    public float FieldScalePercent;
    public bool PlayTabsSound = true;

    private string startAlias = string.Empty;

    SelravexUIScrollView _playerScroll;

    /// <summary>
    /// Set by OnReady and OnPseudoArrangementReady and never cleared here, so the ready sequence
    /// runs at most once per builder instance.
    /// </summary>
    private bool _onReadyClick;
    #region Mobile 2.xx
    // Mobile 2.xx
    const int PLAYERS_GRID_ANCHOR_FOR_ACTIVE_PANEL = 145;
    const int PLAYERS_GRID_ANCHOR = 24;
    const float SCHEME_SCALE_FACTOR = 0.5029412f;                       // (schemeW - MIN_SCHEME_WIDTH)/(winW - MIN_WIDGET_WIDTH)
    const float MIN_WIDGET_WIDTH = 2014.0f;                             // full width in MIN mode
    const float MIN_SCHEME_WIDTH = 722.0f;                              // scheme width in MIN mode
    const float MAX_SCHEME_WIDTH = 1064.0f;                              // scheme width in MAX mode
    const float GRID_UI_SCALE_FACTOR = 0.285f;
    #endregion

    /// <summary>
    /// Shows the energy regeneration panel only when team stamina is below the threshold. It moves
    /// the player grid's bottom edge to make room: 145 with the panel, 24 without. Anchors are
    /// recomputed only when the value actually changed.
    /// </summary>
    private void CheckRegenPanel()
    {
        // In substitution mode the panel is never shown, and the grid keeps the anchor that Start
        // gave it.
        if (BuilderType == eGameState.E_TEAM_SUBSTITUTION) 
        {
            regenerationPanel.gameObject.SetActive(false);
            return;
        }
        
        var isPanel = Globals.Instance.State.Team.GetStamina() < Parameters.STAMINA_REGENERATION_SHOW_THRESHOLD;

        var oldBottomAnchor = _playerGrid.bottomAnchor.absolute;
        if(isPanel)
        {
            regenerationPanel.gameObject.SetActive(true);
            _playerGrid.bottomAnchor.absolute = PLAYERS_GRID_ANCHOR_FOR_ACTIVE_PANEL;
        }
        else
        {
            regenerationPanel.gameObject.SetActive(false);
            _playerGrid.bottomAnchor.absolute = PLAYERS_GRID_ANCHOR;
        }
        if(oldBottomAnchor != _playerGrid.bottomAnchor.absolute)
        {
            Utils.UpdateAnchors(_playerGrid.gameObject);
        }
    }

    /// <summary>
    /// Event handler that hides the panel and always re-anchors the grid, even if it was already at
    /// 24.
    /// </summary>
    private void HideRegenPanel(CallEventArgs arg)
    {
        regenerationPanel.gameObject.SetActive(false);
        _playerGrid.bottomAnchor.absolute = PLAYERS_GRID_ANCHOR;
        Utils.UpdateAnchors(_playerGrid.gameObject);
        
    }

    private void OnHealingEnd(CallEventArgs arg)
    {
        //если игрок только вылечился и стал доступен для игры - оставляем его на странице (ибо требование)
        CheckRegenPanel();
    }

    /// <summary>
    /// Reads the mode, creates both timers and subscribes to the regen events, then runs the
    /// per-mode setup. It finishes by selecting the Scheme tab, laying out for the screen and
    /// deferring roles init by a frame.
    /// </summary>
    private void Start()
    {
        _restoreMatch = Globals.Instance.State.MatchRestore;
        _field.Content = this;
        // A dialog that is not a BuilderDialog falls back to the plain tactics mode.
        BuilderType = Dialog is BuilderDialog ? (Dialog as BuilderDialog).BuilderType : eGameState.E_TEAM_TACTICS;
        _field.BuilderType = BuilderType;
        _timer = new SimpleTimer();
        _timerToBreakSearch = new SimpleTimer();

        StartCoroutine(RotateLoaderIndicator());

        regenerationPanel.gameObject.SetActive(false);

        // Substitution starts with the grid raised as if the regen panel were shown, and
        // CheckRegenPanel leaves it there in this mode.
        if (BuilderType == eGameState.E_TEAM_SUBSTITUTION)
        {
            _playerGrid.bottomAnchor.absolute = PLAYERS_GRID_ANCHOR_FOR_ACTIVE_PANEL;
        }

        _playerScroll = _playerGrid.GetComponentInChildren<SelravexUIScrollView>();
        // Makes the player list scroll back to its start position.
        _playerScroll.ForceResetPosition = true;

        EventManager.Instance.addEventListener(InGameEvent.HIDE_ENERGY_REGEN_PANEL, HideRegenPanel);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, OnHealingEnd);

        _choicePanel = ChoicePanel.Scheme;
        Debug.Log(BuilderType);
        switch (BuilderType)
        {
            case eGameState.E_PVP_TOURNMENT:
                // Called without event arguments, so this relies on the tournament branch of
                // OnPvPMatchReceived, which does not read them.
                OnPvPMatchReceived();
                if (_restoreMatch.RestoreMatchNow)
                {
                    // A restored tournament match is locked the same way as a restored league
                    // match, and the saved restore data is then cleared so it is used once.
                    LockButtonsInRestoreMatch();
                    _restoreMatch.ClearData();
                }
                break;

            case eGameState.E_PVP_LEAGUE:
                if (_restoreMatch.RestoreMatchNow)
                {
                    OnRestoreMatch();
                }
                else
                {
                    // Only a league builder opened without a restore starts with no opponent. The
                    // other modes keep the field's initial true, so their opponent tab button is
                    // shown.
                    _opponentFound = false;
                    // Removed again in OnDestroy.
                    EventManager.Instance.addEventListener(InGameEvent.PVP_MATCH_WAS_FOUND, OnPvPMatchReceived);
                    btnOpponentPressed.gameObject.SetActive(false);
                }
                break;

            case eGameState.E_TEAM_SUBSTITUTION:

                btnClose.gameObject.SetActive(false);

                if (Globals.Instance.State.CurrentMatch.Opponent.Type == eMatchType.PVP_LEAGUE ||
                    Globals.Instance.State.CurrentMatch.Opponent.Type == eMatchType.PVP_TOURNAMENT)
                {
                    // The countdown is set only if none is running yet, so reopening the
                    // substitution screen keeps the existing start time.
                    if (!Globals.Instance.TimeInfo.PvPStartTimeSet)
                    {
                        Globals.Instance.TimeInfo.SetPvPStartTime(InternalSettings.Instance.PvPTimeout);
                    }
                }
                _field.ShowTop11Info();
                SetOpponentInfo();
                break;

            case eGameState.E_WORLD_TOUR:
                Settings.Instance.WTLastBuilderTime = GlobalTimer.Now;
                _field.ShowTop11Info();
                SetOpponentInfo();

                // During the substitution or initial-position tutorial steps, the tab button table
                // is hidden so the tabs cannot be switched.
                if (MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution() || MonoBehaviourSingleton<TutorialController>.Instance.IsInitPosition())
                {
                    btnTable.gameObject.SetActive(false);
                }
                break;

            case eGameState.E_CHAMPIONSHIP:
                _field.ShowTop11Info();
                SetOpponentInfo();
                break;
        }

        SelectPanel();

        OnScreenResize();

        // Started on GameApp.Instance rather than on this behaviour, so the coroutine belongs to
        // that object.
        GameApp.Instance.StartCoroutine(InitRoles());

        _botBtnCntr.BuilderType = BuilderType;
        
    }

    /// <summary>
    /// Yields one frame, then initializes roles for the current mode, so Init runs after Start
    /// instead of inside it.
    /// </summary>
    IEnumerator InitRoles()
    {
        yield return null;
        _rolesContent.Init(BuilderType);
    }

    public void SetSchemePanel()
    {
        _choicePanel = BuilderContent.ChoicePanel.Scheme;
        PlayChangeTabsSound();
        SelectPanel();
    }

    public void SetTacticsPanel()
    {
       _choicePanel = BuilderContent.ChoicePanel.Tactics;
       PlayChangeTabsSound();
       SelectPanel();
    }

    /// <summary>
    /// Unlike the other tab setters, this one plays no tab sound.
    /// </summary>
    public void SetRolePanel()
    {
       _choicePanel = BuilderContent.ChoicePanel.Role;
       SelectPanel();      
    }

    public void SetOpponentPanel()
    {
        _choicePanel = BuilderContent.ChoicePanel.Opponent;
        PlayChangeTabsSound();
        SelectPanel();
    }

    private void PlayChangeTabsSound()
    {
        if (PlayTabsSound)
        {
            SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
        }
    }

    public void OnFindOpponentClick()
    {
        Utils.ShowMessageDialog("opponent_search", "opponent_search_in_progress", false, true, true, "ok");
    }


    private ChoicePanel _choicePanel;

    /// <summary>
    /// Applies _choicePanel. The current tab's own button is hidden and the other tab buttons are
    /// shown. On the first three tabs, the find-opponent and opponent buttons follow
    /// _opponentSearchInProgress and _opponentFound. The bottom button controller is shown on every
    /// tab except Opponent.
    /// </summary>
    private void SelectPanel()
    {
        var isSubstitution = BuilderType == eGameState.E_TEAM_SUBSTITUTION;

        switch (_choicePanel)
        {
            // Scheme is the only tab with the player grid and shirt drag interaction. It is also
            // the only tab that can show the substitution and regen panels.
            case ChoicePanel.Scheme:
                _scheme.gameObject.SetActive(true);
                _tactics.gameObject.SetActive(false);
                _opponentInfo.gameObject.SetActive(false);
                _rolesContent.gameObject.SetActive(false);
                _playerGrid.gameObject.SetActive(true);


                btnTactics.gameObject.SetActive(true);
                btnRole.gameObject.SetActive(true);
                btnScheme.gameObject.SetActive(false);
                btnFindOpponent.gameObject.SetActive(_opponentSearchInProgress);
                btnOpponent.gameObject.SetActive(_opponentFound);

                _field.EnableShirtInteraction = true;
                _field.InteractionOnFieldOnly = false;

                substitutionPanel.SetActive(isSubstitution);

                CheckRegenPanel();
                break;

            case ChoicePanel.Tactics:
                _scheme.gameObject.SetActive(true);
                _tactics.gameObject.SetActive(true);
                _opponentInfo.gameObject.SetActive(false);
                _rolesContent.gameObject.SetActive(false);
                _playerGrid.gameObject.SetActive(false);


                btnRole.gameObject.SetActive(true);
                btnScheme.gameObject.SetActive(true);
                btnTactics.gameObject.SetActive(false);
                btnFindOpponent.gameObject.SetActive(_opponentSearchInProgress);
                btnOpponent.gameObject.SetActive(_opponentFound);

                _field.EnableShirtInteraction = false;
                _field.InteractionOnFieldOnly = true;

                substitutionPanel.SetActive(false);
                regenerationPanel.gameObject.SetActive(false);
                break;

            case ChoicePanel.Role:
                _scheme.gameObject.SetActive(true);
                _tactics.gameObject.SetActive(false);
                _opponentInfo.gameObject.SetActive(false);
                _rolesContent.gameObject.SetActive(true);
                _playerGrid.gameObject.SetActive(false);


                btnScheme.gameObject.SetActive(true);
                btnTactics.gameObject.SetActive(true);
                btnRole.gameObject.SetActive(false);
                btnFindOpponent.gameObject.SetActive(_opponentSearchInProgress);
                btnOpponent.gameObject.SetActive(_opponentFound);

                _field.EnableShirtInteraction = false;
                _field.InteractionOnFieldOnly = true;
                substitutionPanel.SetActive(false);
                regenerationPanel.gameObject.SetActive(false);

                // Players are pushed to the roles panel each time the tab opens.
                _rolesContent.SetupPlayers();
                break;

            case ChoicePanel.Opponent:
                _scheme.gameObject.SetActive(false);
                _tactics.gameObject.SetActive(false);
                _opponentInfo.gameObject.SetActive(true);
                // The opponent panel is refreshed with null data each time it opens.
                // InteractionOnFieldOnly is not set on this tab and keeps its previous value.
                _opponentInfo.UpdateData(null);
                _rolesContent.gameObject.SetActive(false);
                _playerGrid.gameObject.SetActive(false);


                btnScheme.gameObject.SetActive(true);
                btnTactics.gameObject.SetActive(true);
                btnRole.gameObject.SetActive(true);
                btnOpponent.gameObject.SetActive(false);
                btnFindOpponent.gameObject.SetActive(false);

                _field.EnableShirtInteraction = false;
                substitutionPanel.SetActive(false);
                regenerationPanel.gameObject.SetActive(false);

                break;
        }

        _botBtnCntr.gameObject.SetActive(_choicePanel != ChoicePanel.Opponent);
    }

    /// <summary>
    /// Closes the other dialogs and then this one; CloseDialog saves the field after destroying the
    /// dialog.
    /// </summary>
    public void OnCloseClick()
    {
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundCloseClick);
        Dialog.DestroyOtherDialogs();
        CloseDialog();
    }

    public void CloseDialog()
    {
        Dialog.DestroyDialog();

        _field.SaveOnBackClick();
    }

    /// <summary>
    /// Saves the scheme with false, the same call that OnDestroy also makes.
    /// </summary>
    public void OnBackClick()
    {
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundCloseClick);
        Dialog.DestroyDialog();
        Field.SaveSchem(false);
    }

    public void OnInfoClick()
    {
        string menuAlias = null;

        switch (_choicePanel)
        {
            case ChoicePanel.Scheme:
                menuAlias = "menu_scheme";
                break;
            case ChoicePanel.Tactics:
                // The alias is passed exactly as written.
                menuAlias = "menu_tacticts";
                break;
            case ChoicePanel.Role:
                menuAlias = "menu_roles";
                break;
            case ChoicePanel.Opponent:
                menuAlias = "menu_team";
                break;

        }

        EncyclopediaDialog.Show(menuAlias);
    }



    public void StartOpponentSearch()
    {
        StartSearch();
    }

    /// <summary>
    /// Callback of _timerToBreakSearch when the search times out. It stops the server search,
    /// clears the flag and refreshes the tabs, stops whichever timer the bot flag selects, and
    /// tells the user and the bot button controller.
    /// </summary>
    void StopSearchOpponent()
    {
        SFSllxll.Instance.StopLookingForMatch();

        _opponentSearchInProgress = false;
        btnOpponentPressed.gameObject.SetActive(false);
        SelectPanel();
        if (DebugUI.UseBotInPvp)
        {
            _timer.Stop();
        }
        else
        {
            _timerToBreakSearch.Stop();
        }

        Utils.ShowMessageDialog("pvp_search_cancel_title", "pvp_search_cancel_text", true, true, true, "ok");
        _botBtnCntr.SearchCancel();
    }

    public void SaveRoles()
    {
        _rolesContent.OnSave(BuilderType);
    }

    /// <summary>
    /// Clears any previous opponent before asking the server for a match. It then starts one timer,
    /// the same one that Update ticks for the current bot flag.
    /// </summary>
    public void StartSearch()
    {
        Globals.Instance.State.CurrentMatch.Opponent = null;
        SFSllxll.Instance.StartLookingForMatch();

        _opponentSearchInProgress = true;
        btnOpponentPressed.gameObject.SetActive(true);
        SelectPanel();

        if (DebugUI.UseBotInPvp)
        {
            StartBotTimeOut();
        }
        else
        {
            StartSearchTimeOut();
        }
    }

    void StartSearchTimeOut()
    {
        // The expiry time comes from Globals parameters; the final false is passed as it stands.
        _timerToBreakSearch.Init(0, Globals.Instance.Parms.TimeToStopSearchPvPOpponent, StopSearchOpponent, false);
        _timerToBreakSearch.Start();
    }

    void StartBotTimeOut()
    {
        // A fake match is produced after 5 units of the Time.deltaTime-based count that Update
        // feeds in.
        _timer.Init(0, 5f, BotTimerElapsed, false);
        _timer.Start();
    }

    /// <summary>
    /// Only the timer that matches the bot flag is advanced, mirroring the choice made in
    /// StartSearch and StopSearchOpponent.
    /// </summary>
    void Update()
    {
        if (DebugUI.UseBotInPvp)
        {
            _timer.Update(Time.deltaTime);
        }
        else
        {
            _timerToBreakSearch.Update(Time.deltaTime);
        }
    }

    /// <summary>
    /// Stops the real search and builds a fake opponent plus a match order. The first team is the
    /// player's own team and the second is the fake one. It raises PVP_MATCH_WAS_FOUND, which
    /// reaches OnPvPMatchReceived when a league builder has subscribed.
    /// </summary>
    void BotTimerElapsed()
    {
        SFSllxll.Instance.StopLookingForMatch();
        PvPTeamInfo info = new PvPTeamInfo();
        info.InitFake();
        Globals.Instance.State.CurrentMatch.Opponent = info;
        PvPTimeOrder GO = new PvPTimeOrder();
        GO.state = PvPState.FIRST_TIME;
        GO.time_seed = 0;
        GO.match_id = 190685;
        GO.first = Utils.GetPvPTeamFromInfo(Globals.Instance.State.Team, true);
        GO.first.profile_id = SFSllxll.Instance.UserData.UserID;
        GO.second = Utils.GetPvPTeamFromInfo(Globals.Instance.State.CurrentMatch.Opponent, true);
        EventManager.Instance.callEvent(InGameEvent.PVP_MATCH_WAS_FOUND, GO);
    }

    /// <summary>
    /// Starts true, so only the league-without-restore path in Start begins with the opponent tab
    /// hidden.
    /// </summary>
    private bool _opponentFound = true;

    /// <summary>
    /// Rebuilds the opponent from the saved line-up order, marks it found, locks the exits and
    /// shows the opponent. The restore data is cleared last, after every read of it.
    /// </summary>
    void OnRestoreMatch()
    {
        PvPOpponent info = new PvPOpponent(_restoreMatch.GetLineUpOrder);
        Globals.Instance.State.CurrentMatch.Opponent = info;
        // timeout_end is in milliseconds; divided by 1000 it is the start as a server timestamp in
        // seconds, which the long overload takes as it is.
        Globals.Instance.TimeInfo.SetPvPStartTime(_restoreMatch.GetLineUpOrder.timeout_end / 1000);
        _opponentFound = true;
        _field.ShowTop11Info();

        LockButtonsInRestoreMatch();

        SetOpponentInfo();
        SelectPanel();
        _restoreMatch.ClearData();
    }

    /// <summary>
    /// Hands the saved order to the bot button controller and disables back, close and the dialog's
    /// back-to-close behavior.
    /// </summary>
    void LockButtonsInRestoreMatch()
    {
        _botBtnCntr.PVPMatchRestore(_restoreMatch.SendOrder);
        btnBack.isEnabled = false;
        btnClose.isEnabled = false;
        Dialog.CloseOnBack = false;
    }

    /// <summary>
    /// Handles a found match and sets no opponent when none was sent. On the league path it reads
    /// the order from the event; if second.profile_id is 0 or less, the opponent already set, such
    /// as the one from BotTimerElapsed, is kept. On the tournament path the countdown comes from
    /// the tournament manager. Both paths then mark the opponent found, end the search state and
    /// refresh the tabs.
    /// </summary>
    void OnPvPMatchReceived(CallEventArgs callEventArgs = null)
    {
        // Both timers are stopped, whichever one was running.
        _timer.Stop();
        _timerToBreakSearch.Stop();
        
        if (!Globals.Instance.State.PvPTournamentManager.IsInTournament)
        {
            var gameOrder = (PvPTimeOrder)callEventArgs.Content;

            if (gameOrder.second.profile_id > 0)
            {
                var info = new PvPOpponent(gameOrder);
                Globals.Instance.State.CurrentMatch.Opponent = info;
                Globals.Instance.State.CurrentMatch.Opponent.Type = eMatchType.PVP_LEAGUE;
                Globals.Instance.State.CurrentMatch.SetOpponentTop11();
            }


            SFSllxll.Instance.StopLookingForMatch();
            // Unlike OnRestoreMatch, this passes the int overload a span: the converted timeout
            // end minus the current global time.
            Globals.Instance.TimeInfo.SetPvPStartTime((int)(Utils.ConvertServerTimeFromMs(gameOrder.timeout_end) - GlobalTimer.GetTime));
            btnClose.isEnabled = false;
            btnBack.isEnabled = false;

            _botBtnCntr.PVPMatchRecived();
        }
        else
        {
            Globals.Instance.TimeInfo.SetPvPStartTime(Globals.Instance.State.PvPTournamentManager.matchCountDown);
            Globals.Instance.State.CurrentMatch.Opponent.Type = eMatchType.PVP_TOURNAMENT;

            // If the tournament has already moved the player into the builder, exits are locked at
            // once. Otherwise the lock waits for the open-builder event.
            if(Globals.Instance.State.PvPTournamentManager.wasTransferredInToBuilder)
            {
                OnPvPTournamentBuilder();
            }
            else
            {
                EventManager.Instance.addEventListener(InGameEvent.PVP_TOURNAMENTS_OPEN_BUILDER, OnPvPTournamentBuilder);
            }

        }

        _field.ShowTop11Info();

        _opponentFound = true;
        // Once an opponent exists, the dialog no longer closes on back.
        Dialog.CloseOnBack = false;
        _opponentSearchInProgress = false;
        SetOpponentInfo();
        SelectPanel();
    }

    /// <summary>
    /// Disables back and close, then unsubscribes itself, so the lock is applied once per event
    /// subscription.
    /// </summary>
    void OnPvPTournamentBuilder(CallEventArgs callEventArgs = null)
    {
        
        btnBack.isEnabled = false;
        btnClose.isEnabled = false;
        EventManager.Instance.removeEventListener(InGameEvent.PVP_TOURNAMENTS_OPEN_BUILDER, OnPvPTournamentBuilder);
    }

    /// <summary>
    /// Writes the flag sprite and name into the two opponent labels, normal and pressed. Each
    /// label's sprite gets a Flag component for the country hint, with its collider centered at
    /// half the flag width. It then re-anchors and resets the opponent panel.
    /// </summary>
    private void SetOpponentInfo()
    {
        var flagSprite = "flag_" + Globals.Instance.State.CurrentMatch.Opponent.CountryID;
        opponentLabel.Format(flagSprite, " " + Globals.Instance.State.CurrentMatch.Opponent.UIName);
        // The flags are found on hidden captions too: a PvP opponent is found while the tab's button and the
        // opponent's panel are hidden.
        var spr = opponentLabel.GetComponentInChildren<SelravexUISprite>(true);

        var flag = spr.gameObject.AddComponent<Flag>();
        flag.CountryID = Globals.Instance.State.CurrentMatch.Opponent.CountryID;
        flag.HintInverseY = true;
        flag.GetComponent<BoxCollider>().center = new Vector3(flag.FlagSprite.width / 2f, 0);

        opponentPressedLabel.Format(flagSprite, " " + Globals.Instance.State.CurrentMatch.Opponent.UIName);
         spr = opponentPressedLabel.GetComponentInChildren<SelravexUISprite>(true);

        flag = spr.gameObject.AddComponent<Flag>();
        flag.CountryID = Globals.Instance.State.CurrentMatch.Opponent.CountryID;
        flag.HintInverseY = true;
        flag.GetComponent<BoxCollider>().center = new Vector3(flag.FlagSprite.width / 2f, 0);

        Utils.UpdateAnchors(_opponentInfo.gameObject);
        _opponentInfo.ResetTeamData();
    }

    /// <summary>
    /// Same guard and action as OnReadyClick.
    /// </summary>
    public void OnStartPVE()
    {
        if (_onReadyClick)
        {
            return;
        }

        OnReady();
    }

    public void OnReadyClick()
    {
        if (_onReadyClick)
        {
            return;
        }
        
        OnReady();
    }

    /// <summary>
    /// When the ready time runs out, the team is made playable before continuing. In substitution
    /// mode it readies at once. Otherwise an invalid line-up, by player count or goalkeeper, is
    /// auto-arranged and checked again. If it is still invalid, the server is told, a tech issue
    /// dialog is shown, and _onReadyClick stays false.
    /// </summary>
    public void OnReadyTimeout()
    {
        if (_onReadyClick)
        {
            return;
        }
        if (BuilderType == eGameState.E_TEAM_SUBSTITUTION)
        {
            OnReady();
            _field.OnReady();
        }
        else
        {
            var valid = Field.IsCountValid() && Field.IsGKValid();
            if (!valid)
            {
                PseudoAuto();
                var status = Utils.CheckTeamArrangementValidity(FieldInScheme.ValidPlayersCount);
                if (!status)
                {
                    SFSllxll.Instance.SendInvalidArrangementRequest();
                    TechIssueDialog.Show(TechIssueDialog.TechIssueType.InvalidTeam);
                    return;
                }
            }

            // valid still holds the value from before PseudoAuto. An auto-arranged team therefore
            // goes through OnPseudoArrangementReady, which checks roles and does not save the
            // scheme.
            if (valid)
            {
                OnReady();
            }
            else
            {
                OnPseudoArrangementReady();
            }
        }
    }

    public void PseudoAuto()
    {
        // Passes null to the automatic arrangement of the current scheme combination.
        Globals.Instance.State.SchemesCombination.AutoSetupTeamScheme(null);
    }
    
    /// <summary>
    /// Normal ready: sets the once-only flag, locks the exits, saves the scheme with true, then
    /// runs the common finish.
    /// </summary>
    protected void OnReady()
    {
        _onReadyClick = true;
        SetActiveBackCloseButtons(false);
        
        Field.SaveSchem(true);

       OnReadyCommon();
    }

    protected void OnPseudoArrangementReady()
    {
        _onReadyClick = true;
        RolesContent.CheckRoles();
        SetActiveBackCloseButtons(false);
        OnReadyCommon();     
    }

    /// <summary>
    /// Shared finish. The match state is reset and roles, tactics and on-match flags are saved
    /// before any mode-specific navigation. World Tour and championship go to the match view. PvP
    /// modes either simulate the bot's readiness for a fake league or ask the server for the start
    /// time, then lock all editing. Other modes stop after saving.
    /// </summary>
    protected void OnReadyCommon()
    {
        Globals.Instance.State.CurrentMatch.State = eMatchState.NORMAL;

        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
        SaveRoles();
        
        Tactics.OnSave();

        SetPlayersOnMatch();

        switch (BuilderType)
        {
            case eGameState.E_WORLD_TOUR:
            case eGameState.E_CHAMPIONSHIP:
                Globals.Instance.CheckForGuestForm();
                GameManager.Instance.GoBack(false, Dialog.Module);
                GameManager.Instance.SetState(eGameState.E_MATCH_VIEW, BuilderType);
                break;
            case eGameState.E_PVP_LEAGUE:
            case eGameState.E_PVP_TOURNMENT:
                GameManager.Instance.GoBack(false, Dialog.Module);
                if (Globals.Instance.State.CurrentMatch.Type == eMatchType.FAKE_PVP_LEAGUE)
                {
                    PvPTeamInfo info = new PvPTeamInfo();
                    info.InitFake();
                    Globals.Instance.State.CurrentMatch.Opponent = info;
                    EventManager.Instance.callEvent(InGameEvent.PVP_BOT_READY, PvPState.FIRST_TIME);
                }
                else
                {
                    SFSllxll.Instance.RequestStartTime(PvPState.FIRST_TIME);
                }

                BlockChanges();

                // Tournament data is reset and its countdown stopped only after the start request
                // has been made.
                if(Globals.Instance.State.CurrentMatch.Type == eMatchType.PVP_TOURNAMENT)
                {
                    Globals.Instance.State.PvPTournamentManager.ResetDataRelevant();
                    Globals.Instance.State.PvPTournamentManager.StopCoutdownToMatch();
                }
                break;
        }
    }

    /// <summary>
    /// Marks every player whose field position is not SUBSTITUTE as set up for the match.
    /// Substitutes are marked false, so flags from an earlier line-up are overwritten.
    /// </summary>
    void SetPlayersOnMatch()
    {
        foreach (Player player in Globals.Instance.State.Team.TeamList)
        {
            var isOnMatch = player.CurrentPositionOnField != Library11x11.Positions.SUBSTITUTE;
            player.SetUpForMatch = isOnMatch;
        }
    }

    /// <summary>
    /// Turns the loader 30 degrees clockwise every 0.04 seconds: 12 steps, about 0.48 seconds per
    /// full turn. It loops until this behaviour stops its coroutines.
    /// </summary>
    IEnumerator RotateLoaderIndicator()
    {
        while (true)
        {
            yield return _waitInstruction;
            loader.transform.Rotate(new Vector3(0f, 0f, -30.0f));
        }
    }

    /// <summary>
    /// Fits the layout to the current width. With a widget width of 2014, the scheme gets 722,
    /// FieldScaleFactor 1, percent 0 and cell UI scale 1. With 2694, it gets 722 + 680 × 0.5029412
    /// ≈ 1064, factor ≈ 1.474, percent 1 and UI scale 1.285. Wider screens push the percent above
    /// 1.
    /// </summary>
    public void OnScreenResize()
    {
        // The outer widget is anchored first, because its width feeds the scheme width computed
        // next.
        _widget.UpdateAnchors();
        _scheme.leftAnchor.absolute = _scheme.rightAnchor.absolute - Mathf.RoundToInt(MIN_SCHEME_WIDTH + (_widget.width - MIN_WIDGET_WIDTH) * SCHEME_SCALE_FACTOR);

        // Children re-anchor before _scheme.width is read below, so the scale values use the new
        // width.
        BroadcastMessage("ResetAndUpdateAnchors", SendMessageOptions.DontRequireReceiver);

        FieldScaleFactor = _scheme.width/MIN_SCHEME_WIDTH;
        FieldScalePercent = Mathf.Max(0.0f, _scheme.width - MIN_SCHEME_WIDTH) / (MAX_SCHEME_WIDTH - MIN_SCHEME_WIDTH);
        _field.UpdateShirtsPosition();

        var uiScale = 1.0f + FieldScalePercent * GRID_UI_SCALE_FACTOR;
        foreach (PlayersGridSmallCell c in _playerGridControl.Cells)
        {
            c.ScaleUI(uiScale);
            c.ScaleName(FieldScaleFactor);
        }

        // The roles panel is resized only while it is shown; SelectPanel's Role tab refreshes it
        // when opened.
        if (_rolesContent.gameObject.activeSelf)
        {
            _rolesContent.OnScreenResize();
        }
    }

    /// <summary>
    /// Stops a running search and removes every listener this class may have added. A league
    /// builder also resets the PvP start-time flag. Finally the scheme is saved with false and the
    /// scheme combinations are cleared.
    /// </summary>
    protected override void OnDestroy()
    {
        if (_opponentSearchInProgress)
        {
            SFSllxll.Instance.StopLookingForMatch();
        }

        EventManager.Instance.removeEventListener(InGameEvent.PVP_MATCH_WAS_FOUND, OnPvPMatchReceived);
        EventManager.Instance.removeEventListener(InGameEvent.PVP_TOURNAMENTS_OPEN_BUILDER, OnPvPTournamentBuilder);

        switch (BuilderType)
        {
            case eGameState.E_PVP_LEAGUE:
                Globals.Instance.TimeInfo.ResetPvPStartTimeSet();
                break;
            case eGameState.E_TEAM_SUBSTITUTION:
                break;
        }

        Field.SaveSchem(false);
        Globals.Instance.State.SchemesCombination.ClearShemes();

        EventManager.Instance.removeEventListener(InGameEvent.HIDE_ENERGY_REGEN_PANEL, HideRegenPanel);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, OnHealingEnd);

        base.OnDestroy();
    }

    public void SetActiveBackCloseButtons(bool enable)
    {
        btnBack.isEnabled = enable;
        btnClose.isEnabled = enable;
    }

    /// <summary>
    /// Saves field, roles and tactics without the on-match flags and navigation of OnReadyCommon.
    /// </summary>
    public void OnSave()
    {
        Field.OnSave();
        SaveRoles();
        Tactics.OnSave();
    }

    /// <summary>
    /// Makes the line-up read-only once PvP readiness is sent. Each grid cell is marked ready, and
    /// its shirt interaction and that shirt's collider are turned off. Roles, tactics, opponent
    /// info and the regen button are then locked.
    /// </summary>
    public void BlockChanges()
    {
        var cells = _playerGrid.GetComponentsInChildren<PlayersGridCell>();

        foreach (var cell in cells)
        {
            cell.ReadyToPvP = true;
            cell.ShirtInteraction.enabled = false;
            cell.ShirtInteraction.Shirt.GetComponent<Collider>().enabled = false;

        }

        RolesContent.BlockChange();

        Tactics.BlockChange();

        _opponentInfo.SetReadyToPVP();

        RegenPanel.DisableRegenBtn();
    }
}

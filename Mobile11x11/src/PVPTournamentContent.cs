/*
 * Builds and runs a tournament bracket view. Init creates a header item and a vertical grid of
 * pair items for each stage, plus a grid of fork widgets between each pair of neighbouring stages.
 * OnScreenResize then sizes them, and OnStagesReposition places them whenever the stage grid
 * repositions. Server events and a global timer tick feed back into UpdateSchedule, SetButtonState
 * and the join-button cooldown logic. SetButtonState maps the manager's flags and the tournament's
 * requirements to one eState, and UpdateButtons shows at most one action button for it. Init needs
 * the buttons and lists that Awake creates, and OnDestroy removes the listeners that Init and
 * OnJoinClick add.
 */
using System.Collections;
using System.Collections.Generic;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class PVPTournamentContent : WTMapHolder
{
    /// <summary>
    /// Least gap kept between a stage header's width and its column width. OnScreenResize shrinks
    /// headers to at most cellWidth - 30.
    /// </summary>
    private const int _minStagePad = 30;
    /// <summary>
    /// Least gap kept between a pair item's width and its column width. The rest of the column is
    /// taken by the fork widgets.
    /// </summary>
    private const int _minPodsPad = 60;

    /// <summary>
    /// Taken off the container width before it is split evenly among the stage columns.
    /// </summary>
    private const int _stagesPadHor = 20;
    /// <summary>
    /// Vertical padding taken off the space shared by a stage's pair items, and added back when
    /// centring the pod grids.
    /// </summary>
    private const int _podsPadVer = 20;

    /// <summary>
    /// Small fixed offset added to the y of every pod and fork grid after centring.
    /// </summary>
    private const int _podsDy = 2;

    [SerializeField]
    private UIWidget _container;

    [SerializeField]
    private UIGrid _stagesGrid;

    [SerializeField]
    private GameObject _waitingDataObj;

    [SerializeField]
    [Header("Prize")]
    private SelravexUITexture _prizeBackground;

    [SerializeField]
    private SelravexUISprite _prizeContainer;

    [SerializeField]
    private SelravexUISprite _prizeImage;

    [SerializeField]
    private SelravexUILabel _prizeLabel;

    [SerializeField]
    [Header("Match")]
    private SelravexUISprite _playContainer;

    [SerializeField]
    [Header("Opponent")]
    private SelravexUILabel _nextOpponentLabel;

    [SerializeField]
    private SelravexUILabel _undefinedOpponentLabel;

    [SerializeField]
    private ShirtCell _opponentShirt;

    [Header("Manager Level")]
    [SerializeField]
    private UITable _managerLevelTable;

    [SerializeField]
    private SelravexUILabel _managerLevelLabel;

    [Header("Contestants")]
    [SerializeField]
    private UITable _contestantsTable;

    [SerializeField]
    private SelravexUILabel _contestantsCountLabel;

    [SerializeField]
    private GameObject _contestantsLabelContainer;

    [SerializeField]
    private GameObject _loader;

    [Header("Buttons")]
    [SerializeField]
    private DialogButtonCreator _playBtnCreator;

    [SerializeField]
    private DialogButtonCreator _cancelBtnCreator;

    [SerializeField]
    private DialogButtonCreator _joinBtnCreator;

    [SerializeField]
    private DialogButtonCreator _exitBtnCreator;

    /// <summary>
    /// Only used by OnExitClick to close through the owning dialog.
    /// </summary>
    private PVPTournamentDialog dialog;

    private DialogButton _playButton;

    private DialogButton _cancelButton;

    private DialogButton _joinButton;

    private DialogButton _exitButton;

    private PVPTournamentData _pvpTournament;

    /// <summary>
    /// Stage order from the tournament data. Index i here matches index i in _stagesList,
    /// _stagePodsList and _pairItemList.
    /// </summary>
    private List<Mobile11x11.eTourStage> _stages;

    private List<TournamentStageItem> _stagesList;

    private List<UIGrid> _stagePodsList;

    /// <summary>
    /// Holds one entry fewer than there are stages, since stage 0 has no fork. Fork j sits between
    /// stage j and stage j + 1.
    /// </summary>
    private List<UIGrid> _forksList;

    /// <summary>
    /// Handle of the loader spin coroutine. It is stopped before a restart so that two spinners
    /// never run together.
    /// </summary>
    private Coroutine _rotateIndicator;
    /// <summary>
    /// Pair items indexed as [stage][pod]. Each inner list's length is that stage's PodCount.
    /// </summary>
    private List<List<TournamentPairItem>> _pairItemList;

    /// <summary>
    /// Handle of the polling coroutine that refreshes the tournament list while waiting for the
    /// start.
    /// </summary>
    private Coroutine _updateParticipants;

    private PVPTournamentPair playerPod;

    /// <summary>
    /// Set by OnDisable, so that OnEnable refreshes only after a real disable and not on the first
    /// enable.
    /// </summary>
    private bool wasDisabled;

    public PVPTournamentData PVPTournament
    {
        get
        {
            return _pvpTournament;
        }
    }

    private bool IsThisTour
    {
        get
        {
            // Compares against the manager's current tournament id. It is false until Init sets
            // _pvpTournament.
            return _pvpTournament != null && _pvpTournament.Parm.id == Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.CurrentTournamentsID;
        }
    }

    /// <summary>
    /// SetButtonState picks one of these, and UpdateButtons turns it into widget visibility: play
    /// for E_PLAYING, exit for E_COMPLETED, cancel for E_JOINED, join for E_NOT_JOINED, and no
    /// button for the other two.
    /// </summary>
    public enum eState
    {
        E_NOT_AVAILABLE,
        E_NOT_JOINED,
        E_JOINED,
        E_PLAYING,
        E_COMPLETED,
        E_WAITING_OPPONENT
    }

    private void Awake()
    {
        // A full-size background is added as a child at a fixed 2692x1336, so it does not follow
        // the container size.
        var backgroundTexture = NGUITools.AddChild<UITexture>(gameObject);
        backgroundTexture.mainTexture = GlobalLoad.Get<Texture>(GlobalVars.PVPTournamentBackgroundPath);
        backgroundTexture.width = 2692;
        backgroundTexture.height = 1336;

        // The buttons are created once here. Init and every handler use them without null checks.
        _playButton = _playBtnCreator.CreateButton();
        _exitButton = _exitBtnCreator.CreateButton();
        _joinButton = _joinBtnCreator.CreateButton();
        _cancelButton = _cancelBtnCreator.CreateButton();

        _opponentShirt.Align = CellDataAlign.Center;

        _stagesList = new List<TournamentStageItem>();
        _stagePodsList = new List<UIGrid>();
        _forksList = new List<UIGrid>();

        _pairItemList = new List<List<TournamentPairItem>>();
    }

    public void Init(PVPTournamentDialog dlg, PVPTournamentData tour)
    {
        dialog = dlg;
        _pvpTournament = tour;

        _contestantsTable.Reposition();
        SetButtonState();

        // Join is enabled when the player is in no tournament, or already in this one, and only
        // while the tournament's section is open.
        _joinButton.ButtonEnabled = (!Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.IsInTournament || IsThisTour) && IsSectionOpen();
        _stages = _pvpTournament.Stages;

        TournamentStageItem stageItem = null;

        // Each stage gets an equal column. For example, a container 1000 wide with 4 stages gives
        // (1000 - 20) / 4 = 245.
        _stagesGrid.cellWidth = (float)(_container.width - _stagesPadHor) / _stages.Count;

        UIGrid pairGrid;
        TournamentPairItem pairItem;
        UIWidget forkContainer;

        var forkWidth = 0;
        for (var i = 0; i < _stages.Count; i++)
        {
            // The inner list is added first, so that _pairItemList[i] lines up with stage i.
            _pairItemList.Add(new List<TournamentPairItem>());

            stageItem = SelravexUtils.AddChild<TournamentStageItem>(_stagesGrid.gameObject, GlobalVars.WTStageItemPath);
            stageItem.SetData(_pvpTournament, _stages[i]);
            _stagesList.Add(stageItem);

            var podsCount = Mobile11x11.WTTournamentData.PodCount(_stages[i]);

            pairGrid = NGUITools.AddChild<UIGrid>(_container.gameObject);
            pairGrid.arrangement = UIGrid.Arrangement.Vertical;
            pairGrid.pivot = UIWidget.Pivot.Left;
            // The space below the stage headers is split among this stage's pods. For example,
            // height 800, grid y 300, header 50 and 8 pods give (400 + 300 - 50 - 20) / 8 = 78.75,
            // so stages with fewer pods get taller cells.
            pairGrid.cellHeight = (_container.height / 2f + _stagesGrid.transform.localPosition.y - stageItem.Height - _podsPadVer) / podsCount;
            pairGrid.cellWidth = stageItem.Width;
            _stagePodsList.Add(pairGrid);

            for (var j = 0; j < podsCount; j++)
            {
                pairItem = SelravexUtils.AddChild<TournamentPairItem>(pairGrid.gameObject, GlobalVars.PairItemPath);
                _pairItemList[i].Add(pairItem);
            }

            // Forks exist only between stages. The fork grid takes the same cell height as this
            // stage's pair grid, so each fork lines up with a pair item.
            if (i > 0)
            {
                float pairSize = pairGrid.cellHeight;

                pairGrid = NGUITools.AddChild<UIGrid>(_container.gameObject);
                pairGrid.arrangement = UIGrid.Arrangement.Vertical;
                pairGrid.pivot = UIWidget.Pivot.Right;
                pairGrid.cellHeight = pairSize;

                _forksList.Add(pairGrid);

                for (var j = 0; j < podsCount; j++)
                {
                    forkContainer = SelravexUtils.AddChild<UIWidget>(pairGrid.gameObject, GlobalVars.WTForkItemPath);
                    // forkWidth still holds the previous stage's cell height, set at the end of
                    // the last pass. A previous cell of 78.75 gives forks 78 high.
                    forkContainer.height = forkWidth;
                }
            }

            // When i > 0, pairGrid now refers to the fork grid. Its cellHeight equals pairSize, so
            // the value carried to the next stage is the same either way.
            forkWidth = (int)pairGrid.cellHeight;
        }

        // This is subscribed before OnScreenResize, whose closing Reposition call is what places
        // the prize, the play container and the pod grids.
        _stagesGrid.onReposition += OnStagesReposition;
        _prizeImage.spriteName = _pvpTournament.Parm.Icon;
        _prizeBackground.mainTexture = GlobalLoad.Get<Texture>(string.Format("{0}{1}.png", GlobalVars.HallOfFameTexturesPath, _pvpTournament.Parm.Icon));

        var wonCount = Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.GetWonCountById(tour.Parm.id);
        
        // The booster prize is shown only while this tournament has one and the player has not yet
        // won it. Otherwise the label is hidden and the icon is centred at a fixed 209x230.
        if (_pvpTournament.Parm.BoosterPrize > 0 && wonCount == 0)
        {
            _prizeLabel.Format(new object[]{"booster_icon_big", _pvpTournament.Parm.BoosterPrize});
        }
        else
        {
            _prizeLabel.gameObject.SetActive(false);
            _prizeImage.spriteName = _pvpTournament.Parm.Icon;
            _prizeImage.rawPivot = UIWidget.Pivot.Center;
            _prizeImage.transform.localPosition = Vector3.zero;
            _prizeImage.width = 209;
            _prizeImage.height = 230;
        }

        OnScreenResize();

        // The waiting overlay stays up while the manager reports the user data as not current.
        // UpdateSchedule checks this again.
        _waitingDataObj.SetActive(!Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.UserDataRelevant);

        if (tour.UpdateData)
        {
            UpdateSchedule(tour, true);
        }

        // During a cooldown, the visible join button becomes a countdown and skip button.
        // UpdateCooldown rewrites its label on each timer tick. EventDelegate.Set replaces the
        // click handler, so a click tries the skip instead of joining.
        if (_joinButton.gameObject.activeSelf && Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.GetCooldownById(tour.GetTourID()) > 0)
        {
            _joinButton.Label.Alias = "string_image_value58";

            UpdateCooldown();

            GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdateCooldown);
            EventDelegate.Set(_joinButton.Button.onClick, delegate
            {
                OnCooldownSkipClick();
                return;
            });
        }

        // These listeners, and the timer listener below, are removed in OnDestroy.
        EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_OPPONENT_RECEIVED, UpdateButtonState);
        EventManager.Instance.addEventListener(InGameEvent.PVP_TOURNAMENTS_START_COUNTDOWN_UPDATE, UpdatePlayBtn);
        EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_SCHEDULE_UPDATE, OnUpdateSchedule);
        EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_START, OnUpdateSchedule);
        EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LIST_UPDATE, UpdatePaticipants);
        EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LEAVE, OnLeaveTournament);

        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, CheckJoinButtonAvailability);

        // The reply comes back through SFS_PVP_TOURNAMENTS_LIST_UPDATE, which UpdatePaticipants
        // uses to refresh the contestant count.
        Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.UpdateTournamentList();
    }

    /// <summary>
    /// Runs on each timer tick during a cooldown. The label gets the formatted remaining time and
    /// the boost cost for that amount of time.
    /// </summary>
    private void UpdateCooldown(ExtentionBehaviour.CallEventArgs arg = null)
    {
        var cooldown = Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.GetCooldownById(_pvpTournament.GetTourID());

        _joinButton.Label.Format(new object[]{Utils.FormatTime(cooldown), "booster_icon_big", Singleton<Mobile11x11.Globals>.Instance.GetPlayerBoostCost(cooldown)});
        _joinButton.UpdateImages();

        // At zero, this removes itself from the timer and restores the normal join label and click
        // target.
        if (cooldown <= 0)
        {
            GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateCooldown);
            SetJoinButton();
        }
    }

    /// <summary>
    /// Shared by the cooldown end and CheckJoinButtonAvailability. An empty argument array clears
    /// the cooldown values from the label format.
    /// </summary>
    private void SetJoinButton()
    {
        _joinButton.Label.Alias = "pvp_tournament_join";
        _joinButton.Label.Format(new object[0]);
        _joinButton.ButtonEnabled = (!Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.IsInTournament || IsThisTour) && IsSectionOpen();
        
        EventDelegate.Set(_joinButton.Button.onClick, OnJoinClick);
        
        SetButtonState();
    }

    /// <summary>
    /// Reads the manager's TournamentData rather than the event data. UpdateSchedule drops it when
    /// that data belongs to another tournament.
    /// </summary>
    public void OnUpdateSchedule(ExtentionBehaviour.CallEventArgs arg = null)
    {
        UpdateSchedule(Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.TournamentData);
    }

    public void UpdateSchedule(PVPTournamentData tour, bool init = false)
    {
        // Stops a schedule for a different tournament from overwriting this bracket. It also
        // returns when nothing has been loaded yet.
        if (!CheckTournamentIdEqual(tour))
        {
            Debug.LogError("Updating different tournament table, Exitiong update");
            return;
        }

        _pvpTournament = tour;

        List<PVPTournamentPair> pairList;
        int podCount;
        bool isComplete;

        for (var i = 0; i < _stages.Count; i++)
        {
            podCount = Mobile11x11.WTTournamentData.PodCount(_stages[i]);
            pairList = _pvpTournament.GetStagePods(_stages[i]).ConvertAll(x => (PVPTournamentPair)x);
            isComplete = _pvpTournament.IsStageComplete(_stages[i]);

            _stagesList[i].SetData(_pvpTournament, _stages[i]);

            for (var j = 0; j < podCount; j++)
            {
                // A stage whose pods have not been drawn yet leaves its pair items as they were.
                if (pairList.Count > 0)
                {
                    _pairItemList[i][j].SetData(pairList[j], pairList[j].isComplete);
                }
            }
        }

        _waitingDataObj.SetActive(!Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.UserDataRelevant);
        SetButtonState();

        // When init is true (first load or re-enable), and while a builder dialog is open, the
        // results and heal dialog chain is not started.
        if (!init && SelravexUIRoot.Instance.GetModuleComponent<BuilderDialog>() == null)
        {
            CheckTournamentFinish();
        }
        CheckJoinButtonAvailability();
    }

    /// <summary>
    /// Dialogs are chained by events. Results close leads to ShowHealDialogs, then heal close leads
    /// to ShowDefeatDialog. The heal step runs straight away when the tournament is not both
    /// started and finished.
    /// </summary>
    public void CheckTournamentFinish()
    {
        if (Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.TourIsStarted && _pvpTournament.IsFinished)
        {
            if (Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.NeedToShowRewardWindow)
            {
                // DIALOG_CLOSED fires for any dialog, so ShowHealDialogs filters for the results
                // dialog.
                EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, ShowHealDialogs);
                WTResultsDialog.Show(_pvpTournament);
                Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.OnRewardWindowShow();
            }
        }
        else
        {
            if (Singleton<HealPlayersManager>.Instance.NeedToShow)
            {
                EventManager.Instance.addEventListener(InGameEvent.HEAL_DIALOGS_CLOSED, ShowDefeatDialog);
                Singleton<HealPlayersManager>.Instance.ShowHealDialogs();
            }
        }
    }

    private void ShowHealDialogs(ExtentionBehaviour.CallEventArgs arg)
    {
        // Other dialogs closing leave the listener in place. Only the results dialog moves the
        // chain on and unsubscribes.
        if (arg.Content is WTResultsDialog)
        {
            EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, ShowHealDialogs);
            if (Singleton<HealPlayersManager>.Instance.NeedToShow)
            {
                EventManager.Instance.addEventListener(InGameEvent.HEAL_DIALOGS_CLOSED, ShowDefeatDialog);
                Singleton<HealPlayersManager>.Instance.ShowHealDialogs();
            }
        }
    }

    private void ShowDefeatDialog(ExtentionBehaviour.CallEventArgs arg)
    {
        // Runs once per chain, so it removes itself first.
        EventManager.Instance.removeEventListener(InGameEvent.HEAL_DIALOGS_CLOSED, ShowDefeatDialog);

        var req = Singleton<Mobile11x11.Globals>.Instance.GetFirstProblemDependency(Singleton<Mobile11x11.Globals>.Instance.Parms.MasterClassParms.TrainingParms[selrizo.MasterClassType.POSITION_TRAINING].Dependencies);
		
        // The defeat dialog needs no open dependency problem for position training, a PVP
        // tournament match, and a lower player score. A 1-2 result shows it, while 2-2 does not.
        if (req == null && Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Type == Mobile11x11.eMatchType.PVP_TOURNAMENT
            && Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.ScorePlayer < Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.ScoreOpponent)
        {
            DefeatDialog.Show();
        }
    }

    private void OnStagesReposition()
    {
        // The prize and play containers share the x of the last stage column and keep their own y.
        _prizeContainer.transform.localPosition = new Vector3(_stagesList[_stagesList.Count - 1].transform.localPosition.x, _prizeContainer.transform.localPosition.y);

        _playContainer.transform.localPosition = new Vector3(_stagesList[_stagesList.Count - 1].transform.localPosition.x, _playContainer.transform.localPosition.y);

        // The stage 0 pods are centred in the space under the headers. For example, grid y 300,
        // header 50 and 8 cells of 78.75 give 300 - 50 - (630 + 20) / 2 = -75, then + 2 = -73.
        var parentY = Mathf.RoundToInt(_stagesGrid.transform.localPosition.y - _stagesList[0].Height - ((_stagePodsList[0].cellHeight * _stagePodsList[0].transform.childCount) + _podsPadVer) / 2) + _podsDy;

        for (var i = 0; i < _stagePodsList.Count; i++)
        {
            // Every pod grid uses the same y and takes the x of its stage header.
            _stagePodsList[i].transform.localPosition = new Vector3(_stagesList[i].transform.localPosition.x, parentY);
        }

        for (var j = 0; j < _forksList.Count; j++)
        {
            // Fork j is placed half a pair-cell width left of stage j + 1's x. Its pivot is Right,
            // so its widgets extend back toward stage j.
            _forksList[j].transform.localPosition = new Vector3((_stagesList[j + 1].transform.localPosition.x - (_stagePodsList[0].cellWidth / 2)), parentY);
        }
    }

    public void OnScreenResize()
    {
        // Column width is computed again from the current container, using the same formula as
        // Init.
        _stagesGrid.cellWidth = (float)(_container.width - _stagesPadHor) / _stages.Count;

        // Both widths start from the stage item's StartWidth. They are clamped so that the header
        // leaves 30 and the pair leaves 60 of the column. A 245 column gives at most 215 and 185.
        var stageWidth = _stagesList[0].StartWidth;
        if (stageWidth > _stagesGrid.cellWidth - _minStagePad)
        {
            stageWidth = (int)(_stagesGrid.cellWidth - _minStagePad);
        }

        var pairWidth = _stagesList[0].StartWidth;
        if (pairWidth > _stagesGrid.cellWidth - _minPodsPad)
        {
            pairWidth = (int)(_stagesGrid.cellWidth - _minPodsPad);
        }

        List<Transform> pairList;

        // Resizing is skipped when the width is unchanged.
        if (stageWidth != _stagesList[0].Width)
        {
            foreach (var stage in _stagesList)
            {
                stage.Width = stageWidth;
            }
        }

        if (pairWidth != _stagePodsList[0].cellWidth)
        {
            foreach (var pods in _stagePodsList)
            {
                pods.cellWidth = pairWidth;
                pairList = pods.GetChildList();

                foreach (var item in pairList)
                {
                    item.GetComponent<TournamentPairItem>().Container.width = pairWidth;
                }
            }
        }

        foreach (var fork in _forksList)
        {
            pairList = fork.GetChildList();

            foreach (var item in pairList)
            {
                // Forks fill what the pair item leaves in the column. For example, 245 - 185 = 60.
                item.GetComponent<UIWidget>().width = (int)(_stagesGrid.cellWidth - pairWidth);
            }
        }

        _prizeContainer.width = pairWidth;
        _playContainer.width = pairWidth;

        // With free resizing, ProcessText makes the label measure itself from its current text.
        _nextOpponentLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
        _nextOpponentLabel.ProcessText();

        // This Reposition fires onReposition, so OnStagesReposition places everything at the new
        // sizes.
        _stagesGrid.Reposition();
    }

    public void PlayPVPTourMatch()
    {
        GameManager.Instance.SetState(eGameState.E_PVP_TOURNMENT);
    }

    /// <summary>
    /// The player leaves and the buttons switch at once, without waiting for a server reply. The
    /// loader spin is stopped.
    /// </summary>
    public void OnCancelClick()
    {
        Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.LeaveTournament();
        Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.UpdateTournamentList();

        if (_rotateIndicator != null)
        {
            StopCoroutine(_rotateIndicator);
        }

        UpdateButtons(eState.E_NOT_JOINED);
    }

    /// <summary>
    /// Server-driven leave. It works like OnCancelClick but without sending a leave request.
    /// </summary>
    public void OnLeaveTournament(ExtentionBehaviour.CallEventArgs arg = null)
    {
        Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.UpdateTournamentList();

        if (_rotateIndicator != null)
        {
            StopCoroutine(_rotateIndicator);
        }

        UpdateButtons(eState.E_NOT_JOINED);
    }

    /// <summary>
    /// A one-shot listener for the join reply. OnJoinTournament removes it, and OnDestroy removes
    /// it if the reply never came.
    /// </summary>
    public void OnJoinClick()
    {
        Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.JoinTournament(_pvpTournament.Parm.id);
        EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_JOIN, OnJoinTournament);
    }

    public void OnJoinTournament(ExtentionBehaviour.CallEventArgs arg)
    {
        EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_JOIN, OnJoinTournament);

        Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.UpdateTournamentList();

        // The spinner starts here. SetButtonState also restarts it when the state is later
        // updated.
        _rotateIndicator = StartCoroutine(RotateIndicator());
        UpdateButtons(eState.E_JOINED);
    }

    private void OnCooldownSkipClick()
    {
        // The join button is disabled only after a successful skip. SetJoinButton enables it again
        // once the cooldown reads zero.
        if (Utils.TrySkipPvPTournamentCooldown(_pvpTournament.GetTourID()))
        {
            _joinButton.ButtonEnabled = false;
        }
    }

    public void OnExitClick()
    {
        dialog.OnBackBtnClick();
    }

    /// <summary>
    /// Uses the manager's TournamentData rather than _pvpTournament, gated by IsThisTour.
    /// </summary>
    public bool IsTournamentFinished
    {
        get
        {
            return IsThisTour && Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.TourIsStarted && Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.TournamentData.IsFinished;
        }
    }

    private void SetButtonState()
    {
        playerPod = _pvpTournament.PlayerPod;

        // While joined to this tournament and before it starts, both coroutines are restarted.
        // Stopping them first prevents duplicate spinners or pollers.
        if (IsThisTour && !Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.TourIsStarted)
        {
            if (_rotateIndicator != null)
            {
                StopCoroutine(_rotateIndicator);
            }
            if (_updateParticipants != null)
            {
                StopCoroutine(_updateParticipants);
            }
            _rotateIndicator = StartCoroutine(RotateIndicator());
            _updateParticipants = StartCoroutine(UpdateTourPaticipants());
        }

        var reason = _pvpTournament.Parm.CheckRequirements();

        // Branch order matters: finished, then free to join, then manager level too low, then
        // joined and waiting, then started with or without an opponent. If no branch matches, the
        // previous button layout stays.
        if (IsTournamentFinished)
        {
            UpdateButtons(eState.E_COMPLETED);
        }
        else if ((!Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.IsInTournament || (Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.IsInTournament && !IsThisTour))
            && reason == Mobile11x11.eShopProblems.E_NONE)
        {
            UpdateButtons(eState.E_NOT_JOINED);
        }
        else if (reason == Mobile11x11.eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL)
        {
            _managerLevelTable.gameObject.SetActive(true);
            _managerLevelTable.Reposition();
            // The manager level row is shown only in this branch, with the required minimum level.
            _managerLevelLabel.text = _pvpTournament.Parm.Requirements.ManagerLevelMin.ToString();
            UpdateButtons(eState.E_NOT_AVAILABLE);
        }
        else if (Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.IsInTournament && IsThisTour && !Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.TourIsStarted)
        {
            UpdateButtons(eState.E_JOINED);
        }
        else if (Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.TourIsStarted && Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.HasOpponent)
        {
            UpdateButtons(eState.E_PLAYING);
        }
        else if (Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.TourIsStarted && !Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.HasOpponent)
        {
            UpdateButtons(eState.E_WAITING_OPPONENT);
        }
    }

    private void UpdateButtons(eState state)
    {
        _playButton.gameObject.SetActive(state == eState.E_PLAYING);
        _exitButton.gameObject.SetActive(state == eState.E_COMPLETED);
        _cancelButton.gameObject.SetActive(state == eState.E_JOINED);
        _joinButton.gameObject.SetActive(state == eState.E_NOT_JOINED);
        _undefinedOpponentLabel.gameObject.SetActive(state == eState.E_WAITING_OPPONENT);

        switch (state)
        {
            case eState.E_NOT_JOINED:
                UpdateContestantsTable(true, false);
                _nextOpponentLabel.gameObject.SetActive(false);
                _opponentShirt.gameObject.SetActive(false);
                break;
            case eState.E_JOINED:
                UpdateContestantsTable(true, true);
                _nextOpponentLabel.gameObject.SetActive(false);
                _opponentShirt.gameObject.SetActive(false);
                break;
            case eState.E_PLAYING:
                UpdateContestantsTable(false, false);
                _nextOpponentLabel.gameObject.SetActive(true);

                // List polling stops once a match is set.
                if (_updateParticipants != null)
                {
                    StopCoroutine(_updateParticipants);
                }

                // When there is no opponent, the label is shown with its existing text and the
                // shirt keeps its previous visibility.
                if (_pvpTournament.UserCurrentState != null)
                {
                    var opponent = _pvpTournament.UserCurrentState.opponent;

                    if (opponent != null)
                    {
                        _nextOpponentLabel.text = opponent.Name;
                        _opponentShirt.gameObject.SetActive(true);
                        _opponentShirt.Data = opponent;
                    }
                }
                break;
            case eState.E_NOT_AVAILABLE:
            case eState.E_COMPLETED:
                UpdateContestantsTable(false, false);
                _nextOpponentLabel.gameObject.SetActive(false);
                _opponentShirt.gameObject.SetActive(false);
                break;
            case eState.E_WAITING_OPPONENT:
                // The contestants table and loader are hidden directly here, not through
                // UpdateContestantsTable.
                _contestantsTable.gameObject.SetActive(false);
                _nextOpponentLabel.gameObject.SetActive(false);
                _opponentShirt.gameObject.SetActive(false);
                _loader.gameObject.SetActive(false);
                _joinButton.gameObject.SetActive(false);
                break;
        }
    }
        
    /// <summary>
    /// The loader rotation is reset each time the table is enabled, so the spinner always starts
    /// from upright.
    /// </summary>
    protected void UpdateContestantsTable(bool enabled, bool enableLoader)
    {
        if(enabled)
        {
            _contestantsTable.gameObject.SetActive(true);
            _loader.gameObject.SetActive(enableLoader);

            _loader.transform.localRotation = Quaternion.identity;
            _contestantsTable.Reposition();
        }
        else
        {
            _contestantsTable.gameObject.SetActive(false);
        }
    }

    protected void UpdatePaticipants(ExtentionBehaviour.CallEventArgs arg = null)
    {
        if(_pvpTournament == null || _pvpTournament.Parm == null)
        {
            return;
        }

        // Shown as current over maximum, for example "5/16".
        _contestantsCountLabel.text = Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.GetParticipantsCountById(_pvpTournament.Parm.id) + "/" + _pvpTournament.Parm.MaxCountParticipants;
    }

    /// <summary>
    /// Turns -30 degrees about z every 0.04 s, about 750 degrees per second, until StopCoroutine is
    /// called.
    /// </summary>
    private IEnumerator RotateIndicator()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.04f);
            _loader.transform.Rotate(0f, 0f, -30f);
        }
    }

    /// <summary>
    /// Requests the list at once and then every 3 s. Results arrive through the list update event.
    /// </summary>
    private IEnumerator UpdateTourPaticipants()
    {
        while (true)
        {
            Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.UpdateTournamentList();
            yield return new WaitForSeconds(3f);
        }
    }

    private void UpdatePlayBtn(ExtentionBehaviour.CallEventArgs arg = null)
    {
        // The label is the localized "play" text followed by the manager's countdown value.
        _playButton.Label.text = Localization.Get("play") + " " + Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.matchCountDown;
    }

    private void UpdateButtonState(ExtentionBehaviour.CallEventArgs arg = null)
    {
        SetButtonState();
    }

    private bool CheckTournamentIdEqual(PVPTournamentData tourdata)
    {
        // With nothing loaded, no tournament counts as equal, so UpdateSchedule refuses updates.
        if (_pvpTournament == null)
        {
            return false;
        }

        return _pvpTournament.Parm.id == tourdata.Parm.id;
    }

    /// <summary>
    /// Removes every listener that Init and OnJoinClick may have added, including the cooldown
    /// tick.
    /// </summary>
    private void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LIST_UPDATE, UpdatePaticipants);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_SCHEDULE_UPDATE, OnUpdateSchedule);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_START, OnUpdateSchedule);
        EventManager.Instance.removeEventListener(InGameEvent.PVP_TOURNAMENTS_START_COUNTDOWN_UPDATE, UpdatePlayBtn);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_OPPONENT_RECEIVED, UpdateButtonState);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_JOIN, OnJoinTournament);

        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateCooldown);
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, CheckJoinButtonAvailability);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LEAVE, OnLeaveTournament);
    }

    private void OnDisable()
    {
        wasDisabled = true;
    }

    private void OnEnable()
    {
        // The first OnEnable comes before Init and has wasDisabled false, so it does nothing.
        // Later re-enables refresh with init set to true, so no dialogs pop up.
        if (wasDisabled)
        {
            wasDisabled = false;

            if (_pvpTournament != null)
            {
                UpdateSchedule(_pvpTournament, true);
            }
        }
    }

    private bool IsSectionOpen()
    {
        return Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.GetSectionParams(_pvpTournament.Parm.Section).IsItOpen();
    }

    /// <summary>
    /// Runs on every tick but acts only when there is no cooldown. A closed section disables join
    /// and shows its close time. An open section with join disabled goes back through
    /// SetJoinButton, which applies the eligibility rule again.
    /// </summary>
    private void CheckJoinButtonAvailability(ExtentionBehaviour.CallEventArgs arg = null)
    {
        var cooldown = Singleton<Mobile11x11.Globals>.Instance.State.PvPTournamentManager.GetCooldownById(_pvpTournament.GetTourID());

        if (cooldown <= 0)
        {
            if (!IsSectionOpen())
            {
                _joinButton.ButtonEnabled = false;
                _joinButton.Label.text = Utils.FormatTime(Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.GetSectionParams(_pvpTournament.Parm.Section).GetCloseTime());
            }
            else if (!_joinButton.ButtonEnabled)
            {
                SetJoinButton();
            }
        }
    }
}

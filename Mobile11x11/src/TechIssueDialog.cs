/*
 * Shows the end-of-match dialog for a technical win, technical loss or invalid team, then routes
 * the game onward when the player continues. Show mounts the dialog into a static field and calls
 * Init. Init adds the content, builds the single continue button and pauses playback if the match
 * view is active. In a tournament the button counts down on the global timer tick and continues
 * automatically at zero. ContinueClick clears match data, leaves the builder or match view, picks
 * the next state from the result and destroys the dialog.
 */
using System;
using Mobile11x11;
using Selravex.Utils;
using Viewer;
using UnityEngine;

public class TechIssueDialog : MainDialog
{
    /// <summary>
    /// TechWin alone sets the win flag and title. ContinueClick also treats InvalidTeam like a win
    /// when the builder dialog is open.
    /// </summary>
    public enum TechIssueType
    {
        InvalidTeam,
        TechLoss,
        TechWin
    }
    
    public enum DialogType
    {
        Match,
        Replay
    }
    
    private TechIssueContent _resultContent;
    private DialogButton btnContinue;
    /// <summary>
    /// Holds the dialog most recently mounted by Show. It is overwritten on every Show.
    /// </summary>
    private static TechIssueDialog _dlg;
    private bool _win;
    private TechIssueType issueType;
    private DialogType _dialogType;
    
    public static void Show(TechIssueType type)
    {
        _dlg = SelravexUIRoot.Instance.Mount<TechIssueDialog>("tech_issue_dialog");
        if (_dlg != null)
        {
            _dlg.Init(type);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();
        TabButtonWidth = 410;
        ShowCloseButton(false);
        dialogScript.InfoBtn.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// The content is added here rather than in Awake, so it exists only after Show calls Init.
    /// InitTechIssue needs _resultContent set first.
    /// </summary>
    private void Init(TechIssueType type, bool _isTeamIssue = false)
    {
        _resultContent = AddContent<TechIssueContent>(GlobalVars.TechIssueContentPath);
        InitTechIssue(type);
        SetContentPad(27, 27, 20, 24);
        ButtonsPadBottom = 40;
        if (GameManager.Instance.CurrentState.state == eGameState.E_MATCH_VIEW)
        {
            // Freezes match playback while the dialog is open.
            TimeController.Instance.Pause = true;
        }
    }
    
    private void InitTechIssue(TechIssueType type)
    {
        Debug.Log("TechIssueDialog");
        issueType = type;
        DialogButton[] buttons = null;
        _win = issueType == TechIssueType.TechWin;
        if (_win)
        {
            Title = "technical_win";
        }
        else
        {
            Title = "technical_lose";
        } 
        btnContinue = Utils.CreateDialogButton();
        btnContinue.Type = ButtonType.DialogGreen;
        // Clicks go through OnContinueClick. ContinueClick then destroys the dialog itself.
        btnContinue.CloseDialogOnClick = false;
        

        // In a tournament the label gets a countdown: the PvP start time is set from the timeout,
        // and UpdateTimer formats the remaining time on each tick.
        if (Globals.Instance.State.PvPTournamentManager.IsInTournament)
        {
            btnContinue.Label.Alias = "continue_timer";
            btnContinue.Label.Format(string.Empty);
            GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdateTimer);
            Globals.Instance.TimeInfo.SetPvPStartTime(InternalSettings.Instance.PvPTimeout);
        }
        else
        {
            btnContinue.Label.Alias = "continue";
        }

        _resultContent.Init(type);
        btnContinue.Width = 680;
        EventDelegate.Add(btnContinue.Button.onClick, OnContinueClick);
        buttons = new DialogButton[] {btnContinue};
        AddButtons(buttons);
    }

    /// <summary>
    /// Remaining time is the PvP start time minus the timer's current time. Example: start 1000 and
    /// now 970 shows 30. At zero or below, the listener is removed before ContinueClick, so the
    /// timer triggers continuing once.
    /// </summary>
    private void UpdateTimer(ExtentionBehaviour.CallEventArgs args)
    {
        long timeSpan = Globals.Instance.TimeInfo.PvPStartTime - (long)GlobalTimer.GetTime;
        btnContinue.Label.Format(timeSpan);
        if (timeSpan <= 0)
        {
            btnContinue.Label.Format(string.Empty);
            GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateTimer);
            ContinueClick();
        }
    }

    /// <summary>
    /// Removes the tick listener as well, so a dialog closed by the button gets no further ticks.
    /// </summary>
    private void OnDestroy()
    {
        base.OnDestroy();
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateTimer);
    }
    
    public void OnContinueClickAndDestroyNow()
    {
        ContinueClick();
    }

    public void OnContinueClick()
    {
        ContinueClick();
    }
    
    /// <summary>
    /// The builder branch and the match-view branch are checked in turn. The second reads the game
    /// state after the first may have changed it.
    /// </summary>
    private void ContinueClick()
    {
        Debug.Log("on cont click");
        // Derived only from tournament membership, so anything outside a tournament is treated as
        // a league match.
        var matchType =
            (Globals.Instance.State.PvPTournamentManager.IsInTournament
                ? eMatchType.PVP_TOURNAMENT
                : eMatchType.PVP_LEAGUE);
        
        Debug.Log("<color=white>TechIssue: issueType:" + issueType + " matchType:" + matchType + " Win:" + _win + " state:" + GameManager.Instance.CurrentState.state + "</color>");
        
        {
            // Clears the match data, replay record and match record before any state change.
            Clear();
            var builderDialog = SelravexUIRoot.Instance.GetModuleComponent<BuilderDialog>();
            if (builderDialog != null)
            {
                builderDialog.Close();
                GameManager.Instance.CleanState();

                // On a win or an invalid team, injuries are updated, the chain state is set for
                // the competition and the game goes back. On a loss the game goes to the main
                // screen, and in a tournament it first flags the reward window to show there.
                if (_win || issueType == TechIssueType.InvalidTeam)
                {
                    HealPlayersManager.Instance.UpdatePlayersWithInjury();
                    SetState(matchType);
                    GameManager.Instance.GoBack(Module, null, null);
                }
                else
                {

                    if (matchType == eMatchType.PVP_TOURNAMENT)
                    {
                        Globals.Instance.State.PvPTournamentManager.NeedToShowRewardWindowOnMainGUI = true;
                    }

                    GameManager.Instance.SetState(eGameState.E_MAIN_SCREEN, null, true, null);
                }
            }
        }
        if (GameManager.Instance.CurrentState.state == eGameState.E_MATCH_VIEW)
        {
            GameManager.Instance.CleanState();
            ViewerController.Instance.ResetPlayersData();
            // In the match view only a win returns through the chain. InvalidTeam and TechLoss
            // both go to the main screen.
            if (_win)
            {
                HealPlayersManager.Instance.UpdatePlayersWithInjury();
                SetState(matchType);
                GameManager.Instance.GoBack(Module, null, null);
            }
            else
            {
                Debug.Log("<color=white>TechIssue: Trensfering to Main GUI </color>");
                GameManager.Instance.SetState(eGameState.E_MAIN_SCREEN, null, true, null);
            }
        }
        // The dialog is destroyed on every path, after any state change.
        Close();
    }
    
    private void Clear()
    {
        DataController.Instance.Clear();
        Globals.Instance.State.ReplayController.ClearCurrentRecord();
        MatchRecordController.Instance.Clear();
    }
    
    /// <summary>
    /// Any match type other than a tournament sets the league chain.
    /// </summary>
    private void SetState(eMatchType matchType)
    {
        if (matchType == eMatchType.PVP_TOURNAMENT)
        {
            GameManager.Instance.SetChainState(eMatchType.PVP_TOURNAMENT);
        }
        else
        {
            GameManager.Instance.SetChainState(eMatchType.PVP_LEAGUE);
        }
    }
    
    private void Close()
    {
        DestroyDialog();
    }
}

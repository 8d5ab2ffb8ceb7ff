/*
 * Shows the post-match or replay summary dialog with result, events, lineup and statistic tabs,
 * and builds its bottom buttons from the dialog type, the current opponent's match type and the
 * match record controller's needGenerateAditionTimes flag. Show mounts the dialog and calls Init,
 * which relies on the tab contents that Awake has already created and passes the type to each of
 * them. In some PvP cases Init subscribes UpdateTimer to the global tick; it counts the continue
 * label down and continues on its own at zero, and OnDestroy removes the subscription. Continuing
 * either stops the replay record and goes back, or, with needGenerateAditionTimes set, advances
 * the match state to its next time.
 */
using UnityEngine;
using System.Collections.Generic;
using selrizo.pvp;

public class MatchStatisticDialog : MainTabsDialog
{
	/// <summary>
	/// Tab contents created in Awake; Init forwards the dialog type to each of them.
	/// </summary>
	private MatchResultContent _resultContent;
	private MatchEventsContent _eventsContent;
	private MatchLineupContent _lineupContent;
	private MatchStatisticContent _statisticContent;

	/// <summary>
	/// Continue button read by UpdateTimer for the countdown label; it is assigned only in the
	/// Match branch of Init.
	/// </summary>
	private DialogButton btnContinue;

	public enum DialogType
	{
		Match,
		Replay
	}

	private DialogType _dialogType;

	#region Constructors

	/// <summary>
	/// Mounts the dialog under the UI root and initializes it; if mounting returns null, nothing
	/// further happens.
	/// </summary>
	public static void Show(DialogType type)
	{
		var dlg = SelravexUIRoot.Instance.Mount<MatchStatisticDialog>("match_statistic_dialog", null);
		if (dlg != null)
			dlg.Init(type);
	}
	#endregion

	#region Methods

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();

        TabButtonWidth = 410;
		_resultContent = this.AddTabsContent<MatchResultContent>(GlobalVars.MatchResultContentPath, "result");
		_eventsContent = this.AddTabsContent<MatchEventsContent>(GlobalVars.MatchEventsContentPath, "events", UIWidget.Pivot.Top);
		_lineupContent = this.AddTabsContent<MatchLineupContent>(GlobalVars.MatchLineupContentPath, "lineup");
		_statisticContent = this.AddTabsContent<MatchStatisticContent>(GlobalVars.MatchStatisticContentPath, "statistic");
		SetContentPad(27, 27, 20, 24);
		ButtonsPadBottom = 40;

		// The close and info buttons are hidden, so the dialog is left through its own bottom
		// buttons.
		ShowCloseButton(false);
		this.dialogScript.InfoBtn.gameObject.SetActive (false);
	}

	private void Init(DialogType type)
	{
		_dialogType = type;
		_resultContent.Init(type);
		_eventsContent.Init(type);
		_lineupContent.Init(type);
		_statisticContent.Init(type);
		// buttons
		DialogButton[] buttons = null;
        // Replay: "show from begin" restarts the replay clock and "continue" ends the replay show;
        // CloseDialogOnClick is false for both, so each handler closes or navigates by itself.
        if (_dialogType == DialogType.Replay)
        {
			DialogButton btnFromBegin = Utils.CreateDialogButton();
            btnFromBegin.Type = ButtonType.DialogBlue;
            EventDelegate.Add(btnFromBegin.Button.onClick, Replay);
			btnFromBegin.CloseDialogOnClick = false;
			btnFromBegin.Label.Alias = "show_from_begin";
			btnFromBegin.Width = 650;
			
            var btnContinue = Utils.CreateDialogButton();
            btnContinue.Type = ButtonType.DialogGreen;
			EventDelegate.Add(btnContinue.Button.onClick, EndReplayShow);
            btnContinue.CloseDialogOnClick = false;
            btnContinue.Label.Alias = "continue";
			btnContinue.Width = 650;
			
			buttons = new DialogButton[] { btnFromBegin, btnContinue };
		}
		else
		{
            btnContinue = Utils.CreateDialogButton();
            btnContinue.Type = ButtonType.DialogGreen;
            btnContinue.CloseDialogOnClick = false;

            // A tournament always gets the countdown label and tick handler, and also restarts the
            // PvP start time from the PvPTimeout setting unless needGenerateAditionTimes is set; a
            // league gets the countdown only when needGenerateAditionTimes is set; every other
            // type gets a plain continue label.
            switch (Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.Type)
            {
                case Mobile11x11.eMatchType.PVP_TOURNAMENT:
                    if (!Singleton<Mobile11x11.MatchRecordController>.Instance.needGenerateAditionTimes) Singleton<Mobile11x11.Globals>.Instance.TimeInfo.SetPvPStartTime(Singleton<InternalSettings>.Instance.PvPTimeout);
                    btnContinue.Label.Alias = "continue_timer";
                    // An empty value is shown until the first tick supplies the remaining time.
                    btnContinue.Label.Format(string.Empty);                    
                    Selravex.Utils.GlobalTimer.Instnce.addEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateTimer);
                    break;
                case Mobile11x11.eMatchType.PVP_LEAGUE:
                    if (Singleton<Mobile11x11.MatchRecordController>.Instance.needGenerateAditionTimes)
                    {
                        btnContinue.Label.Alias = "continue_timer";
                        btnContinue.Label.Format(string.Empty);
                        Selravex.Utils.GlobalTimer.Instnce.addEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateTimer);
                    }
                    else
                    {
                        btnContinue.Label.Alias = "continue";
                    }
                    break;
                default:
                    btnContinue.Label.Alias = "continue";
                    break;
            }

            btnContinue.Width = 680;
			// Without needGenerateAditionTimes, non-tournament matches add a "show from begin"
			// button wired to OnRestartClick, while tournaments get continue alone; in both cases
			// continue calls OnContinueClick.
			if(!Singleton<Mobile11x11.MatchRecordController>.Instance.needGenerateAditionTimes)
			{
				if(Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.Type != Mobile11x11.eMatchType.PVP_TOURNAMENT)
				{
					DialogButton btnFromBegin = Utils.CreateDialogButton();
					btnFromBegin.Type = ButtonType.DialogBlue;
					btnFromBegin.Label.Alias = "show_from_begin";
					EventDelegate.Add(btnFromBegin.Button.onClick, OnRestartClick);
					btnFromBegin.Width = 680;
					EventDelegate.Add(btnContinue.Button.onClick, OnContinueClick);
					buttons = new DialogButton[] { btnFromBegin, btnContinue };

					// When the tutorial controller reports IsWorldTour or IsSecondMatch, showing
					// these buttons marks the current chain step done.
					if(MonoBehaviourSingleton<TutorialController>.Instance.IsWorldTour() || MonoBehaviourSingleton<TutorialController>.Instance.IsSecondMatch())
						MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain().CurrentStepDone();
				}
				else
				{
					EventDelegate.Add(btnContinue.Button.onClick, OnContinueClick);
					buttons = new DialogButton[] { btnContinue };
				}
			}
			else
			{
				// With needGenerateAditionTimes set, continue goes straight on during the world
				// tour tutorial or when the last match's state is CANCELLED; otherwise it opens
				// the builder through OnBuilderClick.
				if(MonoBehaviourSingleton<TutorialController>.Instance.IsWorldTour() || Singleton<Mobile11x11.MatchRecordController>.Instance.LastMatchInfo.state == PvPState.CANCELLED)
				{
					EventDelegate.Add(btnContinue.Button.onClick, OnContinueClick);
					Debug.Log("on cont event listener");
				}
				else
					EventDelegate.Add(btnContinue.Button.onClick, OnBuilderClick);
				
				buttons = new DialogButton[] { btnContinue };
			}
		}
		
		AddButtons(buttons);
	}

	/// <summary>
	/// For the Replay type the state stack is cleared and the match centre pushed as a full-screen
	/// main dialog before GoBack(true); for Match only GoBack runs.
	/// </summary>
	private void EndReplayShow()
	{
		if(_dialogType == DialogType.Replay)
		{
			GameManager.Instance.CleanState();
			GameManager.Instance.AddStatesToStack(new GameStateData { state = eGameState.E_MATCH_CENTRE, type = eStateType.E_MAIN_DIALOG, fullscreenDialog = true });
		}		
		GameManager.Instance.GoBack(true);		
	}
	
	/// <summary>
	/// Restarts replay playback from time zero, unpaused, and removes the dialog.
	/// </summary>
	private void Replay()
	{			
		ViewerReplay.ReplayTimeController.Instance.ResetTime();
		ViewerReplay.ReplayTimeController.Instance.Pause = false;
		DestroyDialog();
	}

    /// <summary>
    /// Remaining time is PvPStartTime minus the global timer's current time, for example start 1000
    /// and now 970 shows 30. At zero or below it clears the label, unsubscribes itself and
    /// continues at once unless a BuilderDialog is open, in which case the countdown just stops.
    /// </summary>
    private void UpdateTimer(ExtentionBehaviour.CallEventArgs args)
    {
        long remainTime = Singleton<Mobile11x11.Globals>.Instance.TimeInfo.PvPStartTime - Selravex.Utils.GlobalTimer.GetTime;
        btnContinue.Label.Format(remainTime);		
        if (remainTime <= 0)
        {			
            btnContinue.Label.Format(string.Empty);
            Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateTimer);

	        if (SelravexUIRoot.Instance.GetModuleComponent<BuilderDialog>() == null)
	        {
	        	OnContinueClickAndDestroyNow();
			}
        }
    }

	/// <summary>
	/// Replays the finished match in the viewer from the start, unpaused; for a PvP league or
	/// tournament it also shows the media player. Note this checks CurrentMatch.Type, while Init
	/// checks CurrentMatch.Opponent.Type.
	/// </summary>
	private void OnRestartClick()
	{
		Viewer.ViewerController.Instance.matchReplay = true;
		Viewer.TimeController.Instance.ResetTime();
		Viewer.TimeController.Instance.Pause = false;
		Viewer.UI.ViewerGameMessage.Instance.OnReplayStart();

		if (Mobile11x11.Globals.Instance.State.CurrentMatch.Type == Mobile11x11.eMatchType.PVP_LEAGUE || Mobile11x11.Globals.Instance.State.CurrentMatch.Type == Mobile11x11.eMatchType.PVP_TOURNAMENT)
			Viewer.UI.MediaPlayerModuleController.Instance.ShowPlayerInPvP();
	}
	
	/// <summary>
	/// Called by UpdateTimer when the countdown expires; it matches OnContinueClick except that,
	/// with needGenerateAditionTimes set, it uses DestroyDialogNow instead of DestroyDialog.
	/// </summary>
	public void OnContinueClickAndDestroyNow()
	{
		if(Singleton<Mobile11x11.MatchRecordController>.Instance.needGenerateAditionTimes)
			DestroyDialogNow();
			
		ContinueClick();
	}
	
	public void OnContinueClick()
	{
		if(Singleton<Mobile11x11.MatchRecordController>.Instance.needGenerateAditionTimes)
			DestroyDialog();
		
		ContinueClick();
	}
	
	/// <summary>
	/// Two paths keyed on needGenerateAditionTimes: without it the match is finished and navigation
	/// goes back; with it the match state moves on to its next time.
	/// </summary>
	private void ContinueClick()
	{
		Debug.Log("on cont click");
		
		if(!Singleton<Mobile11x11.MatchRecordController>.Instance.needGenerateAditionTimes)
		{
			Singleton<HealPlayersManager>.Instance.UpdatePlayersWithInjury();

			// Destroying the dialog, going back and clearing the viewer and record data happen
			// inside the callback given to StopReplayRecord; GoBack receives whether Module is
			// non-null.
			Singleton<Mobile11x11.Globals>.Instance.State.ReplayController.StopReplayRecord(new System.Action(() => 
			{
				this.DestroyDialog();
				GameManager.Instance.GoBack(Module != null);
				
				Viewer.DataController.Instance.Clear();
				Mobile11x11.MatchRecordController.Instance.Clear();
			}));		
		}
		else
		{
			// When IsValidSubtitutions is false, each team player gets back the position stored by
			// GetInitialAndReset, and players missing from that map are set to NONE.
			if(!Singleton<SubstitutesHistory>.Instance.IsValidSubtitutions)
			{
				Dictionary<Mobile11x11.Player, Library11x11.Positions> InitialPositions = Singleton<SubstitutesHistory>.Instance.GetInitialAndReset();
				foreach(Mobile11x11.Player pl in Singleton<Mobile11x11.Globals>.Instance.State.Team.TeamList)
				{
					if(InitialPositions.ContainsKey(pl))
						pl.CurrentPositionOnField = InitialPositions[pl];
					else
						pl.CurrentPositionOnField = Library11x11.Positions.NONE;
				}
			}
			
			// NextTimeInMatch advances the match state; Close then drops the substitutes history
			// and any open player profile.
			Singleton<Mobile11x11.Globals>.Instance.State.NextTimeInMatch();
			Close();
		}
	}
	
	/// <summary>
	/// Deletes the SubstitutesHistory singleton and immediately destroys a PlayerProfileDialog if
	/// one is mounted.
	/// </summary>
	private void Close()
	{
		Singleton<SubstitutesHistory>.Delete();

		var pdlg = SelravexUIRoot.Instance.GetModuleComponent<PlayerProfileDialog>();
		if(pdlg)
			pdlg.DestroyDialogNow();
	}
	
	/// <summary>
	/// For a PvP league or tournament the builder is not opened when 2 or fewer units remain before
	/// PvPStartTime, for example start 1000 and now 999 leaves 1 and the click is ignored; the
	/// subscribed UpdateTimer then continues at zero.
	/// </summary>
	private void OnBuilderClick()
	{
		Mobile11x11.eMatchType matchType = Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.Type;
		if (matchType == Mobile11x11.eMatchType.PVP_LEAGUE || matchType == Mobile11x11.eMatchType.PVP_TOURNAMENT)
		{
			long remainTime = Singleton<Mobile11x11.Globals>.Instance.TimeInfo.PvPStartTime - Selravex.Utils.GlobalTimer.GetTime;
			if (remainTime <= 2) return;
		}

		BuilderDialog.Show(eGameState.E_TEAM_SUBSTITUTION);
	}

    /// <summary>
    /// Unsubscribes UpdateTimer so the global timer stops calling into a destroyed dialog.
    /// </summary>
    protected override void OnDestroy()
    {
        Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateTimer);
        base.OnDestroy();
    }

	#endregion
}

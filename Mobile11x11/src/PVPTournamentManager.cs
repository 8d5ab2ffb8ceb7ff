/*
 * Tracks, on the client, the player's PvP tournament membership and per-tournament counters
 * (participants, wins, cooldown seconds), keyed by tournament ID in _data. The Join/Leave/Update
 * methods only send requests through SFSllxll; the On* handlers and Update*Data methods apply the
 * replies, move pvpTourState between NONE, WAIT and PLAY, and raise EventManager events for the
 * UI. InitFromProfile seeds all of this from the saved profile and subscribes OnTimeTick to the
 * global timer, while the caller's Update(dt) runs cooldowns down. Once an opponent arrives,
 * OnPvPMatchEvent starts a per-tick countdown that first moves the player into the builder and
 * then, at zero, clears the opponent and relevance flags. EndTournament drops the local tournament
 * state but keeps _data and _mulct.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PVPTournamentManager
{
    /// <summary>
    /// Per-tournament counters, created by whichever source first reports an ID (profile cooldowns,
    /// profile wins, the waiting list or a finished schedule), so the fields that source doesn't
    /// set stay at 0.
    /// </summary>
    public class PVPTourData
    {
        public int ID;
        public int PaticipantsCount;
        public int WonCount;
        /// <summary>
        /// Seconds left. It is set from server end times or CooldownMinutes * 60 and reduced by
        /// Update(dt), never below 0.
        /// </summary>
        public float Cooldown;
    }
    private PVPTournamentScheduleInfo scheduleInfo;
    private PVPTournamentData tournamentData;
    
    /// <summary>
    /// -1 means no tournament. It is set to a real ID only by a join reply or by a profile whose
    /// state is not NONE.
    /// </summary>
    protected int _currentID;
    protected Dictionary<int, PVPTourData> _data = new Dictionary<int, PVPTourData>();
	
	private selrizo.PvPTournaments.PvPTournamentState pvpTourState;
	/// <summary>
	/// Raw penalty end value as the profile gives it. IsPvPMulct stays true while it is above 0,
	/// even after the end has passed, until ResetMulct or a profile sets it back to 0.
	/// </summary>
	protected long _mulct;
    private long pvpStartTime;
	
	private PvPOpponent _pvpOpponent;
	
	private bool SectionOpen = false;

	public PvPOpponent CurrentPvPOpponent{ get{ return _pvpOpponent; }}
    public selrizo.PvPTournaments.PvPTournamentState CurrentPvPState { get { return pvpTourState; } }
    public bool wasTransferredInToBuilder { get; private set; }
    public PVPTournamentData TournamentData { get { return tournamentData; } }
    public int matchCountDown { get; private set; }
    public bool IsInTournament {get{return pvpTourState != selrizo.PvPTournaments.PvPTournamentState.NONE;}}
    public bool TourIsStarted { get { return pvpTourState == selrizo.PvPTournaments.PvPTournamentState.PLAY; } }
    public int CurrentTournamentsID { get { return _currentID; } private set { _currentID = value; } }
    public bool HasOpponent { get; private set; }
    public bool UserDataRelevant { get; private set; }
    public bool IsPvPMulct { get { return _mulct > 0; } }

    public long MulctLeft
    {
        // Seconds left, taken from the raw end value. For example, if _mulct is 90000 ahead of
        // ServerTime, the result is 90. The setter below stores its value unconverted.
        get { return (_mulct - Singleton<Mobile11x11.Globals>.Instance.TimeInfo.ServerTime) / 1000; }
        set { _mulct = value; }
    }
    public bool NeedToShowRewardWindow { get; private set; }
    public bool NeedToShowRewardWindowOnMainGUI { get; set; }

    public int CountOpenSection { get; private set; }

    public PVPTournamentManager()
    {
        _mulct = 0;
        SectionOpen = false;
        wasTransferredInToBuilder = false;
        HasOpponent = false;
        // Starts true, and EndTournament sets it back to true. Only ResetDataRelevant clears it.
        UserDataRelevant = true;
        NeedToShowRewardWindowOnMainGUI = false;
        _currentID = -1;
    }

    public void InitFromProfile(selrizo.DetailedProfile profile)
    {
        // Reset first so that a profile with state NONE leaves no ID from an earlier session.
        _currentID = -1;
        pvpTourState = profile.pvp_tournaments.state;
        if (pvpTourState != selrizo.PvPTournaments.PvPTournamentState.NONE)
        {
            _currentID = profile.pvp_tournaments.tournament_id;
        }

        _mulct = profile.pvp_tournaments.mulct_end;

        Debug.Log("<color=cyan>PVPTournamentManager init: tourID:" + _currentID + " State:" + pvpTourState.ToString() + " MulctLeft:" + MulctLeft + "</color>");

        // Only a running tournament gets its data rebuilt here from params alone. The schedule
        // part arrives after GetTournamentStartDate asks the server for the current state.
        if (TourIsStarted && _currentID >= 0)
        {
            Debug.Log("<color=magenta>Initing PVPTournamentData with Param Data!</color>");
            
            tournamentData = new PVPTournamentData(GetCurrentTourParams());
            GetTournamentStartDate();
            NeedToShowRewardWindow = true;
        }

        foreach (selrizo.Cooldown c in profile.pvp_tournaments.cooldowns)
        {
            PVPTourData data;
            if (_data.TryGetValue(c.id, out data))
            {
                // The server end time, converted, minus the current time, clamped at 0. For
                // example, an end 30 s ahead gives 30, and an end already past gives 0.
                data.Cooldown = Mathf.Max((float)(Utils.ConvertServerTimeFromMs(c.end_time) -
                    Singleton<Mobile11x11.Globals>.Instance.GetSelravexTime()), 0);
            }
            else
            {
                data = new PVPTourData();
                data.ID = c.id;
                data.Cooldown = Mathf.Max((float)(Utils.ConvertServerTimeFromMs(c.end_time) -
                    Singleton<Mobile11x11.Globals>.Instance.GetSelravexTime()), 0);
                _data.Add(data.ID, data);
            }
        }
        foreach (selrizo.WonTournament wonT in profile.pvp_tournaments.won_tournaments)
        {
            PVPTourData data;
            if (_data.TryGetValue(wonT.id, out data))
            {
                data.WonCount = wonT.cnt;
            }
            else
            {
                data = new PVPTourData();
                data.ID = wonT.id;
                data.WonCount = wonT.cnt;
                _data.Add(data.ID, data);
            }

            // Also copied onto the shared params item, so screens reading params see the same win
            // count as _data.
            Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.GetItemByID(wonT.id).WinCount = wonT.cnt;
        }

        Selravex.Utils.GlobalTimer.Instnce.addEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, OnTimeTick);
    }

    public void OnTimeTick(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        if (!Singleton<Mobile11x11.Globals>.Instance.IsPVPTournamentAvailable())
        {
            return;
        }

        foreach (KeyValuePair<Mobile11x11.ePvPTournSection, Mobile11x11.PvPTournamentSectionParam> one in
                                    Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.PvPSectionParam)
        {
            // LastOpenState on each section param remembers the last tick's result, so
            // notifications are added or removed only on a change and not on every tick.
            if (one.Value.IsItOpen())
            {
                if (!one.Value.LastOpenState)
                {
                    one.Value.LastOpenState = true;
                    // While the tour list is on screen, the player already sees the section, so no
                    // notification is queued.
                    if (GameManager.Instance.CurrentState.state != eGameState.E_PVP_TOURS_LIST)
                        Singleton<PVPTournamentNotificationManager>.Instance.AddSectionToCheck(one.Key);
                }
            }
            else
            {
                if (one.Value.LastOpenState)
                {
                    one.Value.LastOpenState = false;
                    Singleton<PVPTournamentNotificationManager>.Instance.RemoveSectionFromCheck(one.Key);
                }
                // This is checked on every tick while the section is closed. It acts only once,
                // because OnLeaveTournament sets the state to NONE.
                if (pvpTourState == selrizo.PvPTournaments.PvPTournamentState.WAIT)
                {
                    if (GetCurrentTourParams().Section == one.Value.SectionType)
                    {
                        LeaveTournament();
						// The local state is cleared at once rather than waiting for the server
						// reply, so the next tick doesn't leave again.
						OnLeaveTournament();
						Debug.LogError("LeaveTournament");
                        MessageDialog dlg = Utils.ShowMessageDialog("pvp_tournament_kikc_title", "pvp_tournament_kikc_text",
                                  true, true, true, "ok");
                        dlg.Label.Images = dlg.CommonAtlas;
                        dlg.Label.ChangeFontForBoldTag = true;
                        dlg.Label.Format("clock_icon", Utils.FormatTime(one.Value.GetCloseTime()));
                        // The coroutine runs on the dialog, so it stops when the dialog is
                        // destroyed.
                        dlg.StartCoroutine(InfoClosedTouarNotification(one.Value, dlg));
                    }
                }
            }
        }
    }

    private System.Collections.IEnumerator InfoClosedTouarNotification(Mobile11x11.PvPTournamentSectionParam param, MessageDialog dlg)
    {
        // Refreshes the reopening time each second, then closes the dialog by itself once the
        // section opens again.
        while (!param.IsItOpen())
        {
            dlg.Label.Format("clock_icon", Utils.FormatTime(param.GetCloseTime()));
            yield return new WaitForSeconds(1);
        }
        dlg.GoBack();
        yield return null;
    }


    public void JoinTournament(int id){
        SFSllxll.Instance.SendPvPTournamenJoin(id);
    }

    public void LeaveTournament()
    {
        SFSllxll.Instance.SendPvPTournamenLeave();
    }
    public void SkipCooldown(int id)
    {
        SFSllxll.Instance.SendPvPTournamenSkipCooldown(id);
    }

    public void OnJoinTournament(int id)
    {
        // -1 and -2 are failure codes from the join reply. Neither changes the state or raises the
        // join event.
        if (id == -1)
        {
            Debug.LogError("join pvp tournament error");
            return;
        }
        else if (id == -2)
        {
            Utils.ShowMessageDialog(string.Empty, "pvp_tours_disabled", true, true, true, "ok");
            return;
        }

        CurrentTournamentsID = id;
		pvpTourState = selrizo.PvPTournaments.PvPTournamentState.WAIT;
		EventManager.Instance.callEvent(InGameEvent.SFS_PVP_TOURNAMENTS_JOIN, id);
    }
    public void OnLeaveTournament()
    {
		CurrentTournamentsID = -1;
        pvpTourState = selrizo.PvPTournaments.PvPTournamentState.NONE;
		EventManager.Instance.callEvent(InGameEvent.SFS_PVP_TOURNAMENTS_LEAVE, null);
    }
    /// <summary>
    /// Zeroes the local cooldown only. An ID with no entry is ignored.
    /// </summary>
    public void OnSkipCooldown(int id)
    {
        PVPTourData data = null;
        if (_data.TryGetValue(id, out data))
        {
            data.Cooldown = 0;
        }
    }

    public void UpdateTournamentList()
    {
       SFSllxll.Instance.SendPvPTournamenList();
    }

    public void UpdateTournamentSchedule()
    {
        SFSllxll.Instance.SendPvPTournamenSchedule();
    }

    /// <summary>
    /// Upserts participant counts. Entries for tournaments missing from this list keep their old
    /// counts.
    /// </summary>
    public void UpdateTournamentListData(selrizo.pvp.WaitingPvPTournaments data)
    {
        foreach (selrizo.pvp.WaitingPvPTournament t in data.tournaments)
        {
            PVPTourData tData;
            if (_data.TryGetValue(t.id, out tData))
            {
                tData.PaticipantsCount = t.participants_cnt;
            }
            else
            {
                tData = new PVPTourData();
                tData.ID = t.id;
                tData.PaticipantsCount = t.participants_cnt;
                _data.Add(tData.ID, tData);
            }
        }
		EventManager.Instance.callEvent(InGameEvent.SFS_PVP_TOURNAMENTS_LIST_UPDATE, null);
    }
    public void UpdateTournamentScheduleData(selrizo.pvp.PvPTournamentSchedule data)
    {
        Debug.Log("<color=cyan>Update Tournament Schedule</color>");
        // The update is refused only when both are missing, that is, when there is no tournament
        // state and no data. Either one alone lets it through.
        if (!IsInTournament && tournamentData == null)
        {
            Debug.LogError("PvP Manager: Trying to update TournamentSchedule, but user is not in Tournament or tournamentData == null!");
            return;
        }
        scheduleInfo = new PVPTournamentScheduleInfo(data);
        pvpTourState = selrizo.PvPTournaments.PvPTournamentState.PLAY;

        // Built from the params of CurrentTournamentsID, which must already hold the joined
        // tournament's ID.
        PVPTournamentData tmp_tournamentData = new PVPTournamentData(Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.GetItemByID(CurrentTournamentsID), scheduleInfo);

        if (tournamentData == null || tmp_tournamentData == null)
            Debug.LogError("tournamentData == null is: " + (tournamentData == null) + "   tmp_tournamentData == null is: " + (tmp_tournamentData == null));
        else if(tournamentData.UserCurrentState != null && tmp_tournamentData.UserCurrentState != null && !UserDataRelevant)
            UserDataRelevant = !tournamentData.UserCurrentState.Equals(tmp_tournamentData.UserCurrentState);
        else
            Debug.Log("Old UserCurrentState is null:" + (tournamentData.UserCurrentState == null) + " New UserCurrentState is null:" + (tmp_tournamentData.UserCurrentState == null));

        // A loss always makes the user data relevant again, whatever the comparison above found.
        if (tmp_tournamentData.UserFinishedState != null && tmp_tournamentData.UserFinishedState.isUserLose)
            UserDataRelevant = true;

        Debug.Log("<color=blue>UserDataRelevant:" + UserDataRelevant + "</color>");
        // Taken before the replacement, so a win is counted only on the update where the
        // tournament first becomes finished and not on later updates of a finished one.
        bool wasFinished = tournamentData != null && tournamentData.IsFinished;
        tournamentData = tmp_tournamentData;

        Debug.Log("<color=green> TOUR Finish:" + tournamentData.IsFinished + " Current stage:" + tournamentData.CurrentStage + "</color>");
        if (tournamentData.IsFinished)
        {
            Debug.Log("<color=red> Tournament Is Finish !</color>");
            PVPTourData currentTourData = null;
            _data.TryGetValue(_currentID, out currentTourData);

            // With no entry, a default one is created whose cooldown is LeavePenaltyTime. If that
            // is above 0, the check below keeps it instead of the per-tournament cooldown.
            if (currentTourData == null)
            {
                Debug.Log("<color=red> Tour Data == null. Setting defult data!!!!! </color> Tour ID:" + _currentID);
                currentTourData = new PVPTourData();
                currentTourData.WonCount = 0;
                currentTourData.ID = _currentID;
                currentTourData.PaticipantsCount = 0;
                currentTourData.Cooldown = Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.LeavePenaltyTime;
                _data.Add(_currentID, currentTourData);
            }

            if(currentTourData != null && !wasFinished && !tournamentData.UserFinishedState.isUserLose)
            {
                currentTourData.WonCount++;
                Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.GetItemByID(currentTourData.ID).WinCount++;
            }

            if(currentTourData != null && currentTourData.Cooldown <= 0)
            {
                // Minutes converted to seconds. For example, a CooldownMinutes of 15 gives 900,
                // which Update(dt) then counts down.
                currentTourData.Cooldown = Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.GetItemByID(currentTourData.ID).CooldownMinutes * 60;
                Debug.Log("<color=yellow> Setting cooldown</color> : " + currentTourData.Cooldown);
            }
            else
            {
                Debug.Log("<color=red> tourData == null. Cooldow set skipping!</color> Tour ID:" + _currentID);
            }
           
        }

        EventManager.Instance.callEvent(InGameEvent.SFS_PVP_TOURNAMENTS_SCHEDULE_UPDATE, tournamentData);
    }

    /// <summary>
    /// dt is in seconds. For example, a cooldown of 0.5 with a dt of 0.8 becomes -0.3 and is
    /// clamped to 0.
    /// </summary>
    public void Update(float dt)
    {
        foreach (PVPTourData data in _data.Values)
        {
            if (data.Cooldown > 0)
            {
                data.Cooldown -= dt;

                if (data.Cooldown < 0)
                {
                    data.Cooldown = 0;
                }
            }
        }
    }

    /// <summary>
    /// Sends a state request. The reply is applied through OnGetPvPTournamentUserState, which
    /// passes it to UpdateTournamentScheduleData.
    /// </summary>
    private void GetTournamentStartDate()
    {
        SFSllxll.Instance.GetPvPTournamentState();
    }

    public void OnTournamentStart(selrizo.pvp.PvPTournamentSchedule data)
    {
        Debug.Log("<color=cyan>Tournament Start</color>");
        scheduleInfo = new PVPTournamentScheduleInfo(data);
        pvpTourState = selrizo.PvPTournaments.PvPTournamentState.PLAY;
        NeedToShowRewardWindow = true;

        tournamentData = new PVPTournamentData(Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.GetItemByID(CurrentTournamentsID), scheduleInfo);
        // A fresh start always makes user data relevant, unlike a schedule update, which can only
        // raise it on a change.
        UserDataRelevant = true;

        GameManager.Instance.SetState(eGameState.E_PVP_TOURNMENT_SCHEDULE, tournamentData);

        EventManager.Instance.callEvent(InGameEvent.SFS_PVP_TOURNAMENTS_START, tournamentData);
    }
    public void OnGetPvPTournamentUserState(selrizo.pvp.PvPTournamentSchedule state)
    {
        if (state == null)
        {
            Debug.LogError("OnGetPvPTournamentUserState state == null");
            return;
        }
        if(state != null)
            UpdateTournamentScheduleData(state);
    }

    /// <summary>
    /// Unknown IDs return 0, the same as a tournament with no participants.
    /// </summary>
    public int GetParticipantsCountById(int id)
    {
        PVPTourData data = null;
        if (_data.TryGetValue(id, out data))
            return data.PaticipantsCount;
        return 0;
    }
    public int GetCooldownById(int id)
    {
        PVPTourData data = null;
        if (_data.TryGetValue(id, out data))
            return (int)data.Cooldown;
        return 0;
    }
    public int GetWonCountById(int id)
    {
        PVPTourData data = null;
        if (_data.TryGetValue(id, out data))
            return data.WonCount;
        return 0;
    }

    public Mobile11x11.PvPTournamentParamItem GetCurrentTourParams()
    {
        return Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.GetItemByID(_currentID);
    }

    /// <summary>
    /// timeStamp is in the same units as GlobalTimer.GetTime, and the difference is treated as
    /// seconds when compared with ForceIntoBuilderTimeSec.
    /// </summary>
    private void StartCoutdownToMatch(long timeStamp)
    {

        if (!IsInTournament)
        {
            Debug.LogError("Trying to start pvp tournament countdown with no tour selected");
            return;
        }
        
        Debug.Log("<color=green>Starting match. Time left:" + (timeStamp - Selravex.Utils.GlobalTimer.GetTime) + "  DelaySec: " + GetCurrentTourParams().ToursParams.DelaySec + " ForceIntoBuilderTimeSec: " + GetCurrentTourParams().ToursParams.ForceIntoBuilderTimeSec + "</color>");
        pvpStartTime = timeStamp;
        matchCountDown = ((int)(pvpStartTime - Selravex.Utils.GlobalTimer.GetTime));

        // With less than a second left, no countdown runs: there is no builder transfer and the
        // flags are reset at once.
        if ((int)(pvpStartTime - Selravex.Utils.GlobalTimer.GetTime) >= 1)
        {
            wasTransferredInToBuilder = false;
            Selravex.Utils.GlobalTimer.Instnce.addEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateMatchCountdown);
        }
        else
        {
            Debug.Log("<color=magenta>[PVPTournamentManager]</color> Start PvP time is < 1 sec");
            ResetDataRelevant();
        }
    }

    public void StopCoutdownToMatch()
    {
        Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateMatchCountdown);
    }

    /// <summary>
    /// Per-tick countdown. The builder move fires once, guarded by wasTransferredInToBuilder; the
    /// match start fires when the count reaches zero. When the player is no longer in a tournament
    /// it unsubscribes and skips the rest of this tick.
    /// </summary>
    public void UpdateMatchCountdown(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        if (!IsInTournament)
        {
            Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateMatchCountdown);
            Debug.Log("UpdateMatchCountdown: Not in Tournament!");
            return;
        }
        
        // Recomputed from the stored start time on every tick rather than decremented, so missed
        // ticks don't make it drift.
        matchCountDown = ((int)(pvpStartTime - Selravex.Utils.GlobalTimer.GetTime));

        EventManager.Instance.callEvent(InGameEvent.PVP_TOURNAMENTS_START_COUNTDOWN_UPDATE, matchCountDown);

        // Because this is an else-if, the transfer and the match start never happen on the same
        // tick. For example, with ForceIntoBuilderTimeSec 10, the transfer happens at 10. If the
        // count jumps straight from 12 to -1, the transfer happens on that tick and the start on
        // the next one.
        if (matchCountDown <= GetCurrentTourParams().ToursParams.ForceIntoBuilderTimeSec && !wasTransferredInToBuilder)    //Transfer in to builder 
        {
            wasTransferredInToBuilder = true;
            Debug.Log("<color=green>Transferred In To Builder</color>");
            if (GameManager.Instance.CurrentState.state != eGameState.E_PVP_TOURNMENT)
            {
                GameManager.Instance.SetState(eGameState.E_PVP_TOURNMENT);
            }

            // The state stack is cleared and rebuilt with match centre, tour list and schedule in
            // that order, the schedule added last.
            GameManager.Instance.CleanState();
            GameManager.Instance.AddStatesToStack(
                    new GameStateData
                    {
                        state = eGameState.E_MATCH_CENTRE,
                        type = eStateType.E_MAIN_DIALOG,
                        fullscreenDialog = true,
                        data = null
                    });


            GameManager.Instance.AddStatesToStack(
                    new GameStateData
                    {
                        state = eGameState.E_PVP_TOURS_LIST,
                        type = eStateType.E_MAIN_DIALOG,
                        fullscreenDialog = true,
                        data = null
                    });

            GameManager.Instance.AddStatesToStack(
                    new GameStateData
                    {
                        state = eGameState.E_PVP_TOURNMENT_SCHEDULE,
                        type = eStateType.E_MAIN_DIALOG,
                        fullscreenDialog = true,
                        data = TournamentData
                    });

            EventManager.Instance.callEvent(InGameEvent.PVP_TOURNAMENTS_OPEN_BUILDER, null);
        }
        else if (matchCountDown <= 0) //Start PvP Game!
        {
            Debug.Log("<color=green>Auto Start PvP Match</color>");
            Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateMatchCountdown);
            ResetDataRelevant();
        }
    }


    public void OnPvPMatchEvent(selrizo.pvp.PvPTimeOrder data, bool startTime = true)
    {
        // A null order clears the opponent but leaves HasOpponent as it was.
        if (data != null)
        {
            PvPOpponent op = new PvPOpponent(data);

            Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent = op;
            Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.Type = Mobile11x11.eMatchType.PVP_TOURNAMENT;
            _pvpOpponent = op;
            HasOpponent = true;
            EventManager.Instance.callEvent(InGameEvent.SFS_PVP_TOURNAMENTS_OPPONENT_RECEIVED, null);
            // When startTime is false, no countdown subscription is made. The builder transfer is
            // marked done and ResetDataRelevant runs, so HasOpponent is false again when this call
            // returns, after the received event has been raised.
            if (startTime)
            {
                StartCoutdownToMatch(Utils.ConvertServerTimeFromMs(data.timeout_end));
            }
            else
            {
                pvpStartTime = Utils.ConvertServerTimeFromMs(data.timeout_end);
                matchCountDown = ((int)(pvpStartTime - Selravex.Utils.GlobalTimer.GetTime));
                wasTransferredInToBuilder = true;
                ResetDataRelevant();
            }
        }
        else
        {
            Debug.LogError("OnPvPMatchEvent <= 0 !");
            _pvpOpponent = null;
        }
    }

    /// <summary>
    /// Called when the countdown ends or cannot run. The next schedule update decides again whether
    /// the user data is relevant.
    /// </summary>
    public void ResetDataRelevant()
    {
        Debug.Log("<color=yellow>Reseting Relevant Data and Opponent </color>");
        HasOpponent = false;
        UserDataRelevant = false;
    }


    /// <summary>
    /// Sends the quit request and clears local state without waiting for a reply. A running
    /// UpdateMatchCountdown unsubscribes itself on its next tick, because the state is now NONE.
    /// </summary>
    public void EndTournament()
    {
        SFSllxll.Instance.PvPTournamentQuit();
        Debug.Log("<color=yellow>Exiting Tournament</color>");
        pvpTourState = selrizo.PvPTournaments.PvPTournamentState.NONE;
        _currentID = -1;
        NeedToShowRewardWindow = false;
        _pvpOpponent = null;
        tournamentData = null;
        wasTransferredInToBuilder = false;
        HasOpponent = false;
        UserDataRelevant = true;
        pvpStartTime = 0;
        NeedToShowRewardWindowOnMainGUI = false;
    }

    /// <summary>
    /// Clears the penalty locally only. No request is sent.
    /// </summary>
    public void ResetMulct()
    {
        _mulct = 0;
    }

    public void OnRewardWindowShow()
    {
        NeedToShowRewardWindow = false;
    }
}

/*
 * Holds a server snapshot of an interrupted PvP match and drives the client back into it.
 * SetRestoreMatch stores the MatchRestore, indexes its time orders by PvPState, registers the
 * match id, subscribes OnViewerLoad and calls RestoreMatch. RestoreMatch sets the current opponent
 * and decides SendOrder. It then either sends the player to a league or tournament screen or hands
 * the collected orders to MatchRecordController. When VIEWER_WAS_LOAD fires, OnViewerLoad rewinds
 * or pauses playback and calls ClearData, which unsubscribes and resets everything so the restore
 * runs once.
 */
using System;
using System.Collections.Generic;
using selrizo;
using Library11x11;
using Mobile11x11;
using Selravex.Utils;
using selrizo.pvp;
using MatchType = selrizo.MatchType;

/// <summary>
/// Содержит информацию для востановления предматчевых действий.
/// </summary>
public class MatchRestoreManager
{
    /// <summary>
    /// Null means no restore is pending; RestoreMatchNow and the properties built on it test this.
    /// </summary>
    private MatchRestore matchToRestore = null;
    /// <summary>
    /// One time order per PvPState; Add throws on a repeated state, so ClearData must run between
    /// two SetRestoreMatch calls.
    /// </summary>
    protected Dictionary<PvPState, PvPTimeOrder> _matchInfo = new Dictionary<PvPState, PvPTimeOrder>();
    /// <summary>
    /// Highest-valued state above LINE_UP found in _matchInfo, or NONE; drives SendOrder, viewer
    /// rewinds and the timeout lookup in OnViewerLoad.
    /// </summary>
    private PvPState _lastTimeNumber = PvPState.NONE;

    /// <summary>
    /// Возвращает  <c>true</c> если <c>matchToRestore</c> содержит сохраниённый матч.
    /// И возвращает  <c>false</c> если <c>matchToRestore</c> содержит <c>null</c>.
    /// </summary>
    public bool RestoreMatchNow
    {
        get
        {
            if (matchToRestore == null)
                return false;
            return true;
        }
    }

    public bool NeedShowMatchStatisticWindow
    {
        get
        {
            // True when a restore is pending and this client owes no order for the last period.
            return RestoreMatchNow && !SendOrder;
        }
    }

    /// <summary>
    /// Возвращает <c>true</c> если нужно отправить предман.
    /// </summary>
    public bool NeedSendViewPvPTime
    {
        get
        {
            // A negative start_view_time means playback has not started; the snapshot must also
            // ask for a request.
            return RestoreMatchNow && matchToRestore.start_view_time < 0 && matchToRestore.need_send_request;
        }
    }

    public PvPTimeOrder GetLineUpOrder
    {
        get
        {
            // Reads the first time order in the snapshot's list, not the LINE_UP dictionary entry,
            // and throws if no restore is pending.
            return matchToRestore.time_orders[0].time_order;
        }
    }

    /// <summary>
    /// Возвращает <c>true</c> приматчевое действие нужно восстанавливать по данным с сервера.
    /// </summary>
    public bool SendOrder { get; protected set; }

    public PvPState LastTimeNumberInList
    {
        get
        {
            return _lastTimeNumber;
        }
    }

    /// <summary>
    /// Уникальный номер матча в поддержке SFSllxll.
    /// </summary>
    public long RestoreMatchID { get; set; }

    /// <summary>
    /// Возвращает <c>true</c> если матч должен быть восстановлен.
    /// </summary>
    public bool NeedRestoreMatch
    {
        get
        {
            // Depends only on the id, not on matchToRestore; ClearData sets it to -1.
            return RestoreMatchID > 0;
        }
    }

    public void ClearData()
    {
        // The dictionary is replaced and the listener removed, so a later viewer load returns at
        // once and the next SetRestoreMatch starts empty.
        matchToRestore = null;
        SendOrder = false;
        _matchInfo = new Dictionary<PvPState, PvPTimeOrder>();
        _lastTimeNumber = PvPState.NONE;
        EventManager.Instance.removeEventListener(InGameEvent.VIEWER_WAS_LOAD, OnViewerLoad);

        RestoreMatchID = -1;
    }

    /// <summary>
    /// Сохраняет данные о Квоусе и тайм-ордерах в <c>matchToRestore</c>.
    /// таймнамберы
    /// </summary>
    /// <param name="match">Match.</param>
    public void SetRestoreMatch(MatchRestore match)
    {
        UnityEngine.Debug.Log("<color=red>[MatchRestoreManager] SaveRestoreMatch(MatchRestore match) \n Need Send Sequest:" + match.need_send_request + " Match Type" + match.type + "</color>");
        matchToRestore = match;

        for (int i = 0; i < match.time_orders.Count; i++)
        {
            UnityEngine.Debug.Log("<color=red>State:" + match.time_orders[i].state + " Match id:" + match.time_orders[i].time_order.match_id + " State:" + match.time_orders[i].time_order.state + " Time Seed:" + match.time_orders[i].time_order.time_seed + " Team 1 is null:" + (match.time_orders[i].time_order.first == null) + " Team 2 is null:" + (match.time_orders[i].time_order.second == null) + "</color>");
            _matchInfo.Add(match.time_orders[i].state, match.time_orders[i].time_order);
        }
        // Both this call and RestoreMatch need a LINE_UP entry, and the lookup throws without one.
        // The listener is added before RestoreMatch runs.
        SFSllxll.Instance.SetMatchId(_matchInfo[PvPState.LINE_UP].match_id);
        EventManager.Instance.addEventListener(InGameEvent.VIEWER_WAS_LOAD, OnViewerLoad);
        RestoreMatch();
    }

    private void RestoreMatch()
    {
        PvPOpponent matchInfo = null;
        matchInfo = new PvPOpponent(_matchInfo[PvPState.LINE_UP]);
        // Match types other than the two PvP ones keep the Type set by the PvPOpponent
        // constructor.
        if (matchToRestore.type == MatchType.PVP_LEAGUE)
            matchInfo.Type = eMatchType.PVP_LEAGUE;
        else if (matchToRestore.type == MatchType.PVP_TOURNAMENT)
            matchInfo.Type = eMatchType.PVP_TOURNAMENT;
        
        Globals.Instance.State.CurrentMatch.Opponent = matchInfo;

        LinkedList<PvPTimeOrder> orderListToRestore = new LinkedList<PvPTimeOrder>();

        // Walks states downward from PENALTY and stops above LINE_UP. Because AddFirst is used
        // during a descending walk, the list ends in ascending state order and holds only periods
        // with a second team. The first state found, the highest, becomes _lastTimeNumber;
        // SendOrder is then set if that period has a second team or its first team is the
        // logged-in user's.
        for (PvPState i = PvPState.PENALTY; i > PvPState.LINE_UP; --i)
        {
            if (_matchInfo.ContainsKey(i))
            {
                if (_matchInfo[i].second != null)
                {
                    orderListToRestore.AddFirst(_matchInfo[i]);
                }
                if (_lastTimeNumber == PvPState.NONE)
                    _lastTimeNumber = i;
            }
        }
        // If no period after PRE_MATCH is present, _lastTimeNumber stays NONE and no order is
        // sent unless NONE is a key.
        if (_matchInfo.ContainsKey(_lastTimeNumber) && (_matchInfo[_lastTimeNumber].second != null || (_matchInfo[_lastTimeNumber].first != null && _matchInfo[_lastTimeNumber].first.IsUserTeam())))
            SendOrder = true;
        else
            SendOrder = false;
        
        // No period has a second team, so there is nothing to replay and the player goes to the
        // competition's screen. A tournament match is cleared and sent to the main screen if its
        // LINE_UP timeout is further away than ForceIntoBuilderTimeSec and no order is owed, e.g.
        // 120 s left against a 60 s threshold. Otherwise the tournament dialog opens and the
        // restore stays pending.
        if (orderListToRestore.Count == 0)
        {
            if (matchToRestore.type == MatchType.PVP_LEAGUE)
            {
                GameManager.Instance.SetState(new GameStateData() { state = eGameState.E_PVP_LEAGUE, type = eStateType.E_MAIN_DIALOG });
            }
            else if (matchToRestore.type == MatchType.PVP_TOURNAMENT)
            {
                var matchStartInSec = Utils.ConvertServerTimeFromMs(_matchInfo[PvPState.LINE_UP].timeout_end) - GlobalTimer.GetTime;
                var forceIntoBuilderTreshold = Globals.Instance.State.PvPTournamentManager.GetCurrentTourParams().ToursParams.ForceIntoBuilderTimeSec;
                if (matchStartInSec > forceIntoBuilderTreshold && !SendOrder)
                {
                    Globals.Instance.State.PvPTournamentManager.OnPvPMatchEvent(_matchInfo[PvPState.LINE_UP], true);
                    GameManager.Instance.SetState(eGameState.E_MAIN_SCREEN);
                    ClearData();
                }
                else
                {
                    Globals.Instance.State.PvPTournamentManager.OnPvPMatchEvent(_matchInfo[PvPState.LINE_UP]);
                    GameManager.Instance.SetState(new GameStateData() { state = eGameState.E_PVP_TOURNMENT, type = eStateType.E_MAIN_DIALOG });
                }
            }
            return;
        }
        // Builds the replay from the ordered periods; OnViewerLoad finishes the restore when
        // VIEWER_WAS_LOAD fires.
        MatchRecordController.Instance.GenerateRestoreMatch(orderListToRestore, matchToRestore.type);
    }

    public void OnViewerLoad(ExtentionBehaviour.CallEventArgs arg)
    {
        // Returns when nothing is pending, including after ClearData.
        if (matchToRestore == null)
            return;

        foreach (Player pl in Globals.Instance.State.Team.TeamList)
        {
            // Every player not on the bench is flagged as set up for the match.
            bool setup = pl.CurrentPositionOnField != Positions.SUBSTITUTE;

            pl.SetUpForMatch = setup;
        }



        // Playback already started: rewinds into the period of _lastTimeNumber by server time
        // minus the converted start_view_time, only when that gap is positive and finite.
        if (matchToRestore.start_view_time >= 0)
        {
            float rewindTime = 0;
            long serverTime = Globals.Instance.GetSelravexTime();
            long clientTime = Utils.ConvertServerTimeFromMs(matchToRestore.start_view_time);
            rewindTime = serverTime - clientTime;

            UnityEngine.Debug.LogFormat("<color=red> Restore Match Time at = {0} sec</color>", rewindTime.ToString());
            if (rewindTime > 0 && !float.IsInfinity(rewindTime))
                Viewer.TimeController.Instance.RewindAtTime(rewindTime, _lastTimeNumber.ToTimeNumber());
        }
        else
        {
            UnityEngine.Debug.LogFormat("<color=red> Restore Match Time less then 0 msec</color>");
            // _lastTimeNumber must be a key of _matchInfo, or this lookup throws. Before that
            // period's timeout, an owed order triggers a request for the next period. Otherwise
            // the team-preparation event receives the timeout and the viewer is paused.
            var timeToStartTime = Utils.ConvertServerTimeFromMs(_matchInfo[LastTimeNumberInList].timeout_end);
            var currentTime = Globals.Instance.GetSelravexTime();
            if (timeToStartTime >= currentTime)
            {
                

                UnityEngine.Debug.LogFormat("<color=red> timeToStartTime > currentTime </color>");
                if (SendOrder)
                {
                    UnityEngine.Debug.LogFormat("<color=red> callEvent(InGameEvent.PVP_REQUEST_NEXT_TIME) </color>");
                    EventManager.Instance.callEvent(InGameEvent.PVP_REQUEST_NEXT_TIME, null);

                    if (matchToRestore.need_send_request)
                    {
                        // With need_send_request set, playback goes back to the start of the last
                        // period and pauses.
                        Viewer.TimeController.Instance.RewindAtTime(0, _lastTimeNumber.ToTimeNumber());
                        Viewer.TimeController.Instance.Pause = true;
                    }
                }
                else
                {
                    UnityEngine.Debug.LogFormat("<color=red> callEvent(InGameEvent.SFS_PVP_PREPARE_TEAM_EVENT) </color>");
                    EventManager.Instance.callEvent(InGameEvent.SFS_PVP_PREPARE_TEAM_EVENT, timeToStartTime);
                    Viewer.TimeController.Instance.RecalculateTime(1);
                    Viewer.TimeController.Instance.Pause = true;

                }
            }
            else
            {
                // Timeout already passed: requests the next period. With need_send_request set,
                // the viewer pauses, rewound to the period's start unless the period is
                // FIRST_TIME.
                UnityEngine.Debug.LogFormat("<color=red> callEvent(InGameEvent.PVP_REQUEST_NEXT_TIME) </color>");
                EventManager.Instance.callEvent(InGameEvent.PVP_REQUEST_NEXT_TIME, null);
                if (matchToRestore.need_send_request)
                {
                    if (LastTimeNumberInList != PvPState.FIRST_TIME)
                        Viewer.TimeController.Instance.RewindAtTime(0, _lastTimeNumber.ToTimeNumber());
                    Viewer.TimeController.Instance.Pause = true;
                }
            }
        }
        
        // Reached on every path past the null check, so each SetRestoreMatch is restored only
        // once.
        ClearData();
    }
}

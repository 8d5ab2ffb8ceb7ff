/*
 * Holds a match's recorded frames period by period and answers viewer queries by a global frame
 * number that runs through all periods in the order they were added. AddTime stores one period's
 * frames and builds its statistics, timing info and a filtered list of notable events. On the
 * first half it also records match-type info; it then fires onNewTimeAdd and hands the record to
 * the replay controller. Lookups such as GetFrameByNumber, GetTimeNumberByNumberFrame and
 * GetTimeInfo walk the periods, summing frame counts until the running total passes the requested
 * frame. Score, clock and event queries build on those lookups, and Clear empties the stored match
 * data.
 */
namespace Viewer
{
    using System;
    using System.Collections.Generic;
    using Library11x11;
    using Mobile11x11;
    using UnityEngine;
    
    public class DataController : Singleton<DataController>, IViewerDataController
    {
        /// <summary>
        /// Init and Clear overwrite this with a logging handler, so any subscriber added before a
        /// Clear is dropped.
        /// </summary>
        public event Action onNewTimeAdd;
        
        /// <summary>
        /// True once at least one period's frames are stored, by AddTime or AddAllTimes.
        /// </summary>
        public bool IsInitialiazed
        {
            get
            {
                return this.gameFrames.Count > 0;
            }
        }
        
        public eMatchType MatchType
        {
            get
            {
                return this._matchType;
            }
        }
        
        /// <summary>
        /// Set only when the first half is added; what MatchInfo1 and MatchInfo2 hold depends on
        /// MatchType (see the switch in AddTime), and both are zero for unlisted types.
        /// </summary>
        public int MatchInfo1
        {
            get
            {
                return this._matchInfo1;
            }
        }
        
        public int MatchInfo2
        {
            get
            {
                return this._matchInfo2;
            }
        }
        
        /// <summary>
        /// Index of the last global frame, not the count: the frame total over all periods minus
        /// one. Periods of 500 and 480 frames give 979, and an empty controller gives -1.
        /// </summary>
        public int TottalCountFrame
        {
            get
            {
                int count = 0;
                foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in this.gameFrames)
                {
                    count += keyValuePair.Value.Count;
                }
                return count - 1;
            }
        }
        
        /// <summary>
        /// Last frame index within one period; throws KeyNotFoundException if that period was never
        /// added.
        /// </summary>
        public int TottalCountFrameInTime(TimeNumber numberTime)
        {
            return this.gameFrames[numberTime].Count - 1;
        }
        
        /// <summary>
        /// AddTime reads this when it works out the substitution count, so it only affects periods
        /// added after it is set.
        /// </summary>
        public bool LocalTeamIsHome { get; set; }

        /// <summary>
        /// Frames per period. Its enumeration order defines the global frame numbering used by
        /// every lookup below. It is public, and AddAllTimes replaces it wholesale.
        /// </summary>
        public Dictionary<TimeNumber, List<Frame>> gameFrames = new Dictionary<TimeNumber, List<Frame>>();
        /// <summary>
        /// Per-period statistics, summed by GetAllStatisticInfo. Add is used on it, so a period can
        /// be added only once.
        /// </summary>
        private readonly Dictionary<TimeNumber, StatisticInfo> _gameStatistic = new Dictionary<TimeNumber, StatisticInfo>();
        /// <summary>
        /// Per-period list of notable events, filled only by AddTime's filter, not by AddAllTimes.
        /// </summary>
        private readonly Dictionary<TimeNumber, List<GameEvent>> _gameEvents = new Dictionary<TimeNumber, List<GameEvent>>();
        /// <summary>
        /// Per-period timing info (start, end minute, added minutes), filled only by AddTime;
        /// GetGameSeconds, GetTimeInfo and GetTimeNumberByMinute read it.
        /// </summary>
        private readonly Dictionary<TimeNumber, TimeInfo> _gameInfo = new Dictionary<TimeNumber, TimeInfo>();
        private const int timeLength = 45;
        private const int extraTimeLength = 15;
        public const int TECHNICAL_WIN_SCORE = 3;
        public const int TECHNICAL_LOSS_SCORE = 0;
        /// <summary>
        /// Replaced on each AddTime by the record's stats, so it reflects the last period added.
        /// </summary>
        public Statistics MatchStatistic = new Statistics();
        private eMatchType _matchType;
        private int _matchInfo1;
        private int _matchInfo2;
        
        public DataController()
            : base()
        {
            this.Init();
        }
        
        public void Init()
        {
            this.onNewTimeAdd = ()=>{
                Debug.Log("onNewTimeAdd()");
            };
        }
        
        /// <summary>
        /// Match type, match info and LocalTeamIsHome are not reset and keep their last values.
        /// </summary>
        public void Clear()
        {
            Debug.Log("DataController Cleared");
            this.gameFrames.Clear();
            this._gameStatistic.Clear();
            this._gameEvents.Clear();
            this._gameInfo.Clear();
            this.MatchStatistic = new Statistics();
            this.onNewTimeAdd = ()=>{
                Debug.Log("onNewTimeAdd()");
            };
        }
        
        /// <summary>
        /// Returns the match clock in seconds for a global frame, interpolated between this frame
        /// and the next by TimeController.FrameBias, offset by the period's start, and capped at
        /// the period's regular length. When capped, addMinute receives the period's added minutes;
        /// otherwise it is 0.
        /// </summary>
        public int GetGameSeconds(int frame, out int addMinute)
        {
            int result = 0;
            TimeNumber timeNumberNumberFrame = this.GetTimeNumberByNumberFrame(frame);
            // Throws KeyNotFoundException for periods loaded only through AddAllTimes, since only
            // AddTime fills _gameInfo.
            int addedMinutes = this._gameInfo[timeNumberNumberFrame].addedMinutes;
            addMinute = 0;
            // The next frame is clamped at TimeController.TottalCountGameFrame, so the final frame
            // interpolates with itself.
            int nextFrame = frame + 1 > Singleton<TimeController>.Instance.TottalCountGameFrame ? frame : frame + 1;
            // A later frame with a smaller clock means a new period has started; interpolating
            // across that reset would run the clock backwards, so the frame is paired with itself.
            if (this.GetFrameByNumber(frame).currentGameSeconds > this.GetFrameByNumber(nextFrame).currentGameSeconds)
            {
                nextFrame = frame;
            }
            // Mathf.Lerp clamps the bias to 0..1. For example, 1200 s and 1210 s with bias 0.5
            // give 1205.
            int periodSeconds = (int)Mathf.Lerp(this.GetFrameByNumber(frame).currentGameSeconds, this.GetFrameByNumber(nextFrame).currentGameSeconds, Singleton<TimeController>.Instance.FrameBias);
            switch (timeNumberNumberFrame)
            {
                case TimeNumber.FIRST:
                    // 2700 s is 45 minutes. A first-half frame at 2800 s reads as 2700 with the
                    // added minutes reported separately.
                    if (periodSeconds > 2700)
                    {
                        result = 2700;
                        addMinute = addedMinutes;
                    }
                    else
                    {
                        result = periodSeconds;
                    }
                    break;
                case TimeNumber.SECOND_TIME:
                    if (periodSeconds > 2700)
                    {
                        result = 2700;
                        addMinute = addedMinutes;
                    }
                    else
                    {
                        result = periodSeconds;
                    }
                    // The second half is offset by 45 minutes, so 1200 s into it gives 3900.
                    result += 2700;
                    break;
                case TimeNumber.EXTRA_TIME:
                    if (periodSeconds > 1800)
                    {
                        result = 1800;
                        addMinute = addedMinutes;
                    }
                    else
                    {
                        result = periodSeconds;
                    }
                    // Extra time is capped at 30 minutes (1800 s) and starts at 90 minutes (5400
                    // s).
                    result += 5400;
                    break;
                case TimeNumber.PENALTY_TIME:
                    // A shootout shows a fixed 120:00, and addMinute stays 0.
                    result = 7200;
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Registers one period. Frames go into gameFrames, and per-period stats, timing info and
        /// filtered events are built from them. For the first half, match info is read from the
        /// global state. Subscribers are then notified, the substitution count is refreshed and the
        /// record is passed to the replay controller. Adding a period twice throws
        /// ArgumentException at gameFrames.Add.
        /// </summary>
        public void AddTime(TimeNumber _number, TimeRecord _record)
        {
            List<Frame> frames = _record.Frames;
            // Computed before the period is stored, so x is the global index of this period's
            // first frame. After a 500-frame first half, x is 500.
            float x = (float)(this.TottalCountFrame + 1);
            this.gameFrames.Add(_number, frames);
            this._gameStatistic.Add(_number, new StatisticInfo(frames));
            // Indexer assignment, so these two maps are overwritten rather than throwing; the Add
            // calls above already reject duplicates.
            this._gameEvents[_number] = new List<GameEvent>();
            this._gameInfo[_number] = new TimeInfo();
            this._gameInfo[_number].type = _number;
            this._gameInfo[_number].addedMinutes = _record.AddedMinutes;
            // Match type and match info are read only once per match, when the first half arrives.
            if (_number == TimeNumber.FIRST)
            {
                this._matchType = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Type;
                switch (this._matchType)
                {
                    case eMatchType.WORLD_TOUR:
                        {
                            WTTournamentData lastTournament = Singleton<Globals>.Instance.State.WorldTour.LastTournament;
                            this._matchInfo1 = lastTournament.Country.CountryId;
                            this._matchInfo2 = (int)lastTournament.CurrentStage;
                            break;
                        }
                    case eMatchType.CHAMPIONSHIP:
                    case eMatchType.CHAMPIONSHIP_REPLAY:
                        {
                            Championship championship = Singleton<Globals>.Instance.State.Championship;
                            this._matchInfo1 = championship.CurrentDivision.Number;
                            this._matchInfo2 = championship.CurrentDivision.CurrentTour;
                            break;
                        }
                    case eMatchType.PVP_LEAGUE:
                    case eMatchType.FAKE_PVP_LEAGUE:
                        {
                            LeagueManager leagueManager = Singleton<Globals>.Instance.State.LeagueManager;
                            this._matchInfo1 = Singleton<Globals>.Instance.State.LeagueManager.CurrentLeagueParam.LeagueNumber;
                            this._matchInfo2 = 0;
                            break;
                        }
                    case eMatchType.PVP_TOURNAMENT:
                        {
                            this._matchInfo1 = Singleton<Globals>.Instance.State.PvPTournamentManager.GetCurrentTourParams().id;
                            this._matchInfo2 = (int)Singleton<Globals>.Instance.State.PvPTournamentManager.TournamentData.UserCurrentState.userStage;
                            break;
                        }
                    default:
                        {
                            this._matchInfo1 = (this._matchInfo2 = 0);
                            break;
                        }
                }
            }
            // End of regulation for each period in match minutes; the shootout shares extra time's
            // 120.
            switch (_number)
            {
                case TimeNumber.FIRST:
                    this._gameInfo[_number].endMainTime = 45;
                    break;
                case TimeNumber.SECOND_TIME:
                    this._gameInfo[_number].endMainTime = 90;
                    break;
                case TimeNumber.EXTRA_TIME:
                    this._gameInfo[_number].endMainTime = 120;
                    break;
                case TimeNumber.PENALTY_TIME:
                    this._gameInfo[_number].endMainTime = 120;
                    break;
            }
            for (int i = 0; i < frames.Count; i++)
            {
                foreach (AbstractGameEvent current in frames[i].GameEvents)
                {
                    // Only GameEvent instances are inspected; other AbstractGameEvent types are
                    // skipped.
                    if ((current as GameEvent) != null)
                    {
                        GameEvent gameEvent = current as GameEvent;
                        switch (current.EventType)
                        {
                            case GameEventType.Goal:
                            case GameEventType.RedCard:
                            case GameEventType.YellowCard:
                            case GameEventType.LightInjury:
                            case GameEventType.SHOOTOUT_GOAL:
                            case GameEventType.SHOOTOUT_MISS:
                            case GameEventType.SecondYellowCard:
                                this._gameEvents[_number].Add(gameEvent);
                                break;
                            case GameEventType.StartTime:
                                this._gameInfo[_number].startMainTime = gameEvent.Minute;
                                // Converts the global frame of the StartTime event into seconds of
                                // playback. With x = 500, i = 20 and a divisor of 10 from
                                // Generator.getKeyFramesByRealSecond(), startTime is 52.
                                this._gameInfo[_number].startTime = (x + (float)i) / (float)Generator.getKeyFramesByRealSecond();
                                break;
                            case GameEventType.END_MAIN_TIME:
                                // Matched explicitly but ignored, like every unlisted type.
                                break;
                        }
                    }
                }
            }
            // Fires after gameFrames and _gameInfo hold the new period, so handlers can query it.
            if (this.onNewTimeAdd != null)
            {
                this.onNewTimeAdd();
            }
            this.MatchStatistic = _record.Stats;
            // Substitutions already used by the local side: the maximum minus what remains. With a
            // maximum of 3 and 1 remaining, OldSubstCount is 2.
            SubstitutesHistory.OldSubstCount = Singleton<Globals>.Instance.Parms.MaxSubstCount - (this.LocalTeamIsHome ? this.MatchStatistic.SubstitutionsRemains.Home : this.MatchStatistic.SubstitutionsRemains.Guest);
            // Added after the event scan above, so the skip marker never enters _gameEvents;
            // GetGameEvents, which reads frames directly, can return it.
            if (_number != TimeNumber.FIRST)
            {
                GameEvent gEvent = new GameEvent(GameEventType.REPLAY_SKIP_TIME);
                _record.Frames[0].GameEvents.Add(gEvent);
            }
            Singleton<Globals>.Instance.State.ReplayController.AddTimeToReplay(_record);
        }
        
        /// <summary>
        /// Scans all stored frames (not _gameEvents) for the notable event types and tags each with
        /// its global frame. With a 500-frame first half, an event at index 10 of the second half
        /// gets frame 510.
        /// </summary>
        public List<GameEventAtFrame> GetAllVisibleGameEvents()
        {
            List<GameEventAtFrame> list = new List<GameEventAtFrame>();
            int periodStart = 0;
            foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in this.gameFrames)
            {
                for (int i = 0; i < keyValuePair.Value.Count; i++)
                {
                    foreach (AbstractGameEvent current in keyValuePair.Value[i].GameEvents)
                    {
                        switch (current.EventType)
                        {
                            case GameEventType.Goal:
                            case GameEventType.RedCard:
                            case GameEventType.YellowCard:
                            case GameEventType.LightInjury:
                            case GameEventType.SHOOTOUT_GOAL:
                            case GameEventType.SHOOTOUT_MISS:
                            case GameEventType.SecondYellowCard:
                                {
                                    GameEvent @event = (GameEvent)current;
                                    list.Add(new GameEventAtFrame(@event, periodStart + i));
                                    break;
                                }
                        }
                    }
                }
                // Advances the offset so the next period's indices continue the global numbering.
                periodStart += keyValuePair.Value.Count;
            }
            return list;
        }
        
        /// <summary>
        /// Collects shirt-related events up to a global frame. Goals are left out here.
        /// </summary>
        public List<GameEventAtFrame> GetAllShirtGameEvents(int frame)
        {
            // Walks frames in global order and stops once it passes frame, so only events up to
            // roughly that point are returned.
            List<GameEventAtFrame> list = new List<GameEventAtFrame>();
            int periodStart = 0;
            foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in this.gameFrames)
            {
                for (int i = 0; i < keyValuePair.Value.Count; i++)
                {
                    foreach (AbstractGameEvent current in keyValuePair.Value[i].GameEvents)
                    {
                        switch (current.EventType)
                        {
                            case GameEventType.RedCard:
                            case GameEventType.YellowCard:
                            case GameEventType.LightInjury:
                            case GameEventType.SHOOTOUT_GOAL:
                            case GameEventType.SHOOTOUT_MISS:
                            case GameEventType.SecondYellowCard:
                                {
                                    GameEvent @event = (GameEvent)current;
                                    list.Add(new GameEventAtFrame(@event, periodStart + i));
                                    break;
                                }
                        }
                        // The check runs only inside the event loop, after the current event has
                        // been added. So the list can end with one event from the first frame past
                        // frame, and frames without events never trigger the stop.
                        if (periodStart + i > frame)
                        {
                            return list;
                        }
                    }
                }
                periodStart += keyValuePair.Value.Count;
            }
            return list;
        }
        
        /// <summary>
        /// Returns every event of one type across all frames in period order, using a direct cast
        /// to GameEvent.
        /// </summary>
        public List<GameEvent> GetGameEvents(GameEventType eventType)
        {
            List<GameEvent> list = new List<GameEvent>();
            foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in this.gameFrames)
            {
                for (int i = 0; i < keyValuePair.Value.Count; i++)
                {
                    foreach (AbstractGameEvent current in keyValuePair.Value[i].GameEvents)
                    {
                        if (current.EventType == eventType)
                        {
                            list.Add((GameEvent)current);
                        }
                    }
                }
            }
            return list;
        }
        
        /// <summary>
        /// Loads all periods at once by adopting the caller's dictionary itself. Only statistics
        /// are built; _gameInfo and _gameEvents are left as they were.
        /// </summary>
        public void AddAllTimes(Dictionary<TimeNumber, List<Frame>> allTimesFrames)
        {
            this.gameFrames = allTimesFrames;
            foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in allTimesFrames)
            {
                // Add throws ArgumentException if a period's statistics already exist, for example
                // after AddTime without an intervening Clear.
                this._gameStatistic.Add(keyValuePair.Key, new StatisticInfo(keyValuePair.Value));
            }
        }
        
        /// <summary>
        /// Maps a global frame to a period and local index. With periods of 500 and 480 frames,
        /// frame 700 passes the first (end 500) and lands at index 200 of the second. Frames past
        /// the end give null, and a negative frame throws from the list indexer.
        /// </summary>
        public Frame GetFrameByNumber(int frame)
        {
            int periodStart = 0;
            int periodEnd = 0;
            foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in this.gameFrames)
            {
                periodEnd += keyValuePair.Value.Count;
                if (periodEnd > frame)
                {
                    int index = frame - periodStart;
                    return keyValuePair.Value[index];
                }
                periodStart = periodEnd;
            }
            return null;
        }
        
        /// <summary>
        /// Same walk as GetFrameByNumber but returns the period; frames past the end fall back to
        /// PENALTY_TIME.
        /// </summary>
        public TimeNumber GetTimeNumberByNumberFrame(int frame)
        {
            int periodEnd = 0;
            foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in this.gameFrames)
            {
                periodEnd += keyValuePair.Value.Count;
                if (periodEnd > frame)
                {
                    return keyValuePair.Key;
                }
            }
            return TimeNumber.PENALTY_TIME;
        }
        
        /// <summary>
        /// The last period in enumeration order, or PENALTY_TIME when nothing is stored.
        /// </summary>
        public TimeNumber GetLastTimeNumberInMatch()
        {
            TimeNumber result = TimeNumber.PENALTY_TIME;
            foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in this.gameFrames)
            {
                result = keyValuePair.Key;
            }
            return result;
        }
        
        /// <summary>
        /// Same as GetTimeNumberByNumberFrame, applied to TimeController's current playback frame.
        /// </summary>
        public TimeNumber GetCurrentTimeNumber()
        {
            int frame = Singleton<TimeController>.Instance.Frame;
            int periodEnd = 0;
            foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in this.gameFrames)
            {
                periodEnd += keyValuePair.Value.Count;
                if (periodEnd > frame)
                {
                    return keyValuePair.Key;
                }
            }
            return TimeNumber.PENALTY_TIME;
        }
        
        /// <summary>
        /// Timing info of the period holding the frame, or null past the end. It throws
        /// KeyNotFoundException if that period has no info entry.
        /// </summary>
        public TimeInfo GetTimeInfo(int frameNum)
        {
            int periodEnd = 0;
            foreach (KeyValuePair<TimeNumber, List<Frame>> keyValuePair in this.gameFrames)
            {
                periodEnd += keyValuePair.Value.Count;
                if (periodEnd > frameNum)
                {
                    return this._gameInfo[keyValuePair.Key];
                }
            }
            return null;
        }
        
        /// <summary>
        /// True on the first matching event in the frame. A frame past the end makes
        /// GetFrameByNumber return null, which throws here.
        /// </summary>
        public bool HasFrameEvent(int frame, GameEventType eType)
        {
            foreach (AbstractGameEvent current in this.GetFrameByNumber(frame).GameEvents)
            {
                if (current.EventType == eType)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Same search, also returning the first matching event, or null when none matches.
        /// </summary>
        public bool HasFrameEvent(int frame, GameEventType eType, out AbstractGameEvent gameEvent)
        {
            foreach (AbstractGameEvent current in this.GetFrameByNumber(frame).GameEvents)
            {
                if (current.EventType == eType)
                {
                    gameEvent = current;
                    return true;
                }
            }
            gameEvent = null;
            return false;
        }
        
        /// <summary>
        /// While playback is in the shootout, this ignores frameNum and returns the home score from
        /// the last frame of extra time. Penalty frames are never read here.
        /// </summary>
        public int GetHomeScoreAtFrame(int frameNum)
        {
            if (this.GetCurrentTimeNumber() == TimeNumber.PENALTY_TIME)
            {
                return this.gameFrames[TimeNumber.EXTRA_TIME][this.gameFrames[TimeNumber.EXTRA_TIME].Count - 1].scores.Home;
            }
            return this.GetFrameByNumber(frameNum).scores.Home;
        }
        
        public int GetOpponentScoreAtFrame(int frameNum)
        {
            if (this.GetCurrentTimeNumber() == TimeNumber.PENALTY_TIME)
            {
                return this.gameFrames[TimeNumber.EXTRA_TIME][this.gameFrames[TimeNumber.EXTRA_TIME].Count - 1].scores.Guest;
            }
            return this.GetFrameByNumber(frameNum).scores.Guest;
        }
        
        /// <summary>
        /// With a shootout, the total adds the extra-time final score to the last frame's score
        /// (the same value GetPenaltyHomeScore returns). So 2-2 after extra time and 4-3 on
        /// penalties gives 6 against 5. It needs an EXTRA_TIME entry whenever PENALTY_TIME exists.
        /// </summary>
        public int GetTotalHomeScore()
        {
            if (this.gameFrames.ContainsKey(TimeNumber.PENALTY_TIME))
            {
                return this.gameFrames[TimeNumber.EXTRA_TIME][this.gameFrames[TimeNumber.EXTRA_TIME].Count - 1].scores.Home + this.GetFrameByNumber(this.TottalCountFrame).scores.Home;
            }
            return this.GetFrameByNumber(this.TottalCountFrame).scores.Home;
        }
        
        public int GetTotalGuestScore()
        {
            if (this.gameFrames.ContainsKey(TimeNumber.PENALTY_TIME))
            {
                return this.gameFrames[TimeNumber.EXTRA_TIME][this.gameFrames[TimeNumber.EXTRA_TIME].Count - 1].scores.Guest + this.GetFrameByNumber(this.TottalCountFrame).scores.Guest;
            }
            return this.GetFrameByNumber(this.TottalCountFrame).scores.Guest;
        }
        
        /// <summary>
        /// The shootout score from the last frame, or -1 when the match had no shootout.
        /// </summary>
        public int GetPenaltyHomeScore()
        {
            return (!this.gameFrames.ContainsKey(TimeNumber.PENALTY_TIME)) ? -1 : this.GetFrameByNumber(this.TottalCountFrame).scores.Home;
        }
        
        public int GetPenaltyGuestScore()
        {
            return (!this.gameFrames.ContainsKey(TimeNumber.PENALTY_TIME)) ? -1 : this.GetFrameByNumber(this.TottalCountFrame).scores.Guest;
        }
        
        /// <summary>
        /// Home shootout attempts of that frame; null when it is not a PenaltyShootoutFrame.
        /// </summary>
        public List<bool> GetHomePenaltyShootoutAtFrame(int frameNum)
        {
            Frame frameByNumber = this.GetFrameByNumber(frameNum);
            if (frameByNumber as PenaltyShootoutFrame != null)
            {
                return (frameByNumber as PenaltyShootoutFrame).homeTeamAttempts;
            }
            return null;
        }
        
        public List<bool> GetOpponentPenaltyShootoutAtFrame(int frameNum)
        {
            Frame frameByNumber = this.GetFrameByNumber(frameNum);
            if (frameByNumber as PenaltyShootoutFrame != null)
            {
                return (frameByNumber as PenaltyShootoutFrame).guestTeamAttempts;
            }
            return null;
        }
        
        /// <summary>
        /// Compares totals that include any shootout, so a match decided on penalties is not a dead
        /// heat.
        /// </summary>
        public bool DeadHeat
        {
            get
            {
                return this.GetTotalHomeScore() == this.GetTotalGuestScore();
            }
        }
        
        /// <summary>
        /// Finds the first period, in _gameInfo order, whose end plus added minutes reaches the
        /// minute. With 2 added minutes in the first half, minute 47 is FIRST and minute 48 falls
        /// to SECOND_TIME. Minutes beyond every period keep the last period from gameFrames.
        /// </summary>
        public TimeNumber GetTimeNumberByMinute(int minute)
        {
            TimeNumber lastTimeNumberInMatch = this.GetLastTimeNumberInMatch();
            foreach (KeyValuePair<TimeNumber, TimeInfo> keyValuePair in this._gameInfo)
            {
                if (minute <= keyValuePair.Value.endMainTime + keyValuePair.Value.addedMinutes)
                {
                    lastTimeNumberInMatch = keyValuePair.Key;
                    break;
                }
            }
            return lastTimeNumberInMatch;
        }
        
        /// <summary>
        /// 0 when the chosen period has no timing info.
        /// </summary>
        public int GetTotalAdditionalMinutesByMinute(int minute)
        {
            TimeNumber timeNumberByMinute = this.GetTimeNumberByMinute(minute);
            return (!this._gameInfo.ContainsKey(timeNumberByMinute)) ? 0 : this._gameInfo[timeNumberByMinute].addedMinutes;
        }
        
        /// <summary>
        /// Sums per-period statistics with StatisticInfo's + operator, starting from an empty
        /// instance.
        /// </summary>
        public StatisticInfo GetAllStatisticInfo()
        {
            StatisticInfo statisticInfo = new StatisticInfo();
            foreach (KeyValuePair<TimeNumber, StatisticInfo> keyValuePair in this._gameStatistic)
            {
                statisticInfo += keyValuePair.Value;
            }
            return statisticInfo;
        }
        
        /// <summary>
        /// Uses the list filtered in AddTime, so it is empty for periods loaded only by
        /// AddAllTimes.
        /// </summary>
        public List<GameEvent> GetAllGameEvents()
        {
            List<GameEvent> list = new List<GameEvent>();
            foreach (KeyValuePair<TimeNumber, List<GameEvent>> keyValuePair in this._gameEvents)
            {
                list.AddRange(keyValuePair.Value);
            }
            return list;
        }
        
        public Dictionary<Player, List<GameEvent>> GetHomeTeamEvents()
        {
            return this.GetEventsByPlayers(MonoBehaviourSingleton<ViewerController>.Instance.HomeTeam);
        }
        
        public Dictionary<Player, List<GameEvent>> GetHomeSubstitudesEvents()
        {
            return this.GetEventsByPlayers(MonoBehaviourSingleton<ViewerController>.Instance.HomeSubstitudes);
        }
        
        public Dictionary<Player, List<GameEvent>> GetGuestTeamEvents()
        {
            return this.GetEventsByPlayers(MonoBehaviourSingleton<ViewerController>.Instance.GuestTeam);
        }
        
        public Dictionary<Player, List<GameEvent>> GetGuestSubstitudesEvents()
        {
            return this.GetEventsByPlayers(MonoBehaviourSingleton<ViewerController>.Instance.GuestSubstitudes);
        }
        
        /// <summary>
        /// Every listed player gets an entry, even with no events; a player listed twice shares one
        /// entry. An event is filed under its first footballer only when that player is in the
        /// list.
        /// </summary>
        private Dictionary<Player, List<GameEvent>> GetEventsByPlayers(List<Player> _listFootballers)
        {
            Dictionary<Player, List<GameEvent>> eventsByPlayer = new Dictionary<Player, List<GameEvent>>();
            foreach (Player player in _listFootballers)
            {
                eventsByPlayer[player] = new List<GameEvent>();
            }
            foreach (KeyValuePair<TimeNumber, List<GameEvent>> keyValuePair in this._gameEvents)
            {
                foreach (GameEvent gameEvent in keyValuePair.Value)
                {
                    if (eventsByPlayer.ContainsKey((Player)gameEvent.FirstFootballer))
                    {
                        eventsByPlayer[(Player)gameEvent.FirstFootballer].Add(gameEvent);
                    }
                    // A second yellow that names a second footballer is also listed under him.
                    if (gameEvent.EventType == GameEventType.SecondYellowCard && gameEvent.SecondFootballer != null && eventsByPlayer.ContainsKey((Player)gameEvent.SecondFootballer))
                    {
                        eventsByPlayer[(Player)gameEvent.SecondFootballer].Add(gameEvent);
                    }
                }
            }
            return eventsByPlayer;
        }
        
        /// <summary>
        /// A fixed label; no state is included.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[ViewerDataController]", new object[0]);
        }
    }
}

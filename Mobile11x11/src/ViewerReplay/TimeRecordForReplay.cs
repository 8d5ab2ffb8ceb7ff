/*
 * Builds a serialisable replay of a whole match. MatchRecordForReplay captures both teams and
 * keeps one TimeRecordForReplay per period, each holding converted frames and statistics. The
 * binary layout is a match header, the home team, the guest team, then a period count followed by
 * each period's TimeNumber and record. PENALTY_TIME selects the shootout subclasses, both for the
 * period record and for its frames, when converting from live data and when reading a stream.
 * FinalScore and PenaltyScore are derived from the statistics scores of whichever periods are
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Library11x11;
using Mobile11x11;
using Viewer;

namespace ViewerReplay
{
    public class TimeRecordForReplay
    {
        private byte _addedMinutes;
        private TimeNumber _timeNumber;
        private List<FrameForReplay> _frames;
        private StatisticsForReplay _stats;

        public TimeRecordForReplay(TimeRecord source)
        {
            _addedMinutes = source.AddedMinutes;
            _timeNumber = source.TimeNumber;
            _frames = new List<FrameForReplay>();
            // For a penalty period, the foreach casts each source frame to PenaltyShootoutFrame. A
            // frame of any other type throws InvalidCastException.
            if (_timeNumber == TimeNumber.PENALTY_TIME)
            {
                foreach (PenaltyShootoutFrame frame in source.Frames)
                    _frames.Add(new PenaltyShootoutFrameForReplay(frame));
            }
            else
            {
                foreach (Frame frame in source.Frames)
                    _frames.Add(new FrameForReplay(frame));
            }
            // Statistics are converted once per period, after the frames.
            _stats = new StatisticsForReplay(source.Stats);
        }
        /// <summary>
        /// Reads the layout Serialize writes: the added-minutes byte, the period number as Int32,
        /// the frame count, the frames, then the statistics.
        /// </summary>
        public TimeRecordForReplay(System.IO.BinaryReader br)
        {
            _addedMinutes = br.ReadByte();
            _timeNumber = (TimeNumber)br.ReadInt32();
            _frames = new List<FrameForReplay>();
            int n = br.ReadInt32();
            // Frames carry no type tag, so the period number alone decides which frame class
            // parses the stream. Choosing the wrong one would desynchronise every later read.
            if (_timeNumber == TimeNumber.PENALTY_TIME)
            {
                for (int i = 0; i < n; i++)
                {
                    _frames.Add(new PenaltyShootoutFrameForReplay(br));
                }
            }
            else
            {
                for (int i = 0; i < n; i++)
                {
                    _frames.Add(new FrameForReplay(br));
                }
            }
            _stats = new StatisticsForReplay(br);
        }

        public byte AddedMinutes { get { return _addedMinutes; } }
        public TimeNumber TimeNumber { get { return _timeNumber; } }
        public List<FrameForReplay> Frames { get { return _frames; } }
        public StatisticsForReplay Stats { get { return _stats; } }

        /// <summary>
        /// The period number is written before the frames because the reader needs it to choose the
        /// frame class.
        /// </summary>
        public virtual void Serialize(System.IO.BinaryWriter bw)
        {
            bw.Write(_addedMinutes);
            bw.Write((int)_timeNumber);
            bw.Write(_frames.Count);
            foreach (FrameForReplay frame in _frames)
                frame.Serialize(bw);
            _stats.Serialize(bw);
        }
    }

    /// <summary>
    /// The record for the shootout period. It keeps the attempt lists at period level in addition
    /// to those in its frames.
    /// </summary>
    public class PenaltyShootoutRecordForReplay : TimeRecordForReplay
    {
        private List<bool> _homeTeamAttempts;
        private List<bool> _guestTeamAttempts;

        /// <summary>
        /// The base constructor converts the frames, treating them as shootout frames only when the
        /// source's TimeNumber is PENALTY_TIME. The attempt lists are then copied.
        /// </summary>
        public PenaltyShootoutRecordForReplay(PenaltyShootoutRecord source) :
            base(source as TimeRecord)
        {
            _homeTeamAttempts = new List<bool>(source.homeTeamAttempts);
            _guestTeamAttempts = new List<bool>(source.guestTeamAttempts);
        }
        /// <summary>
        /// The base constructor reads the period header, frames and statistics first, so the
        /// attempt lists follow the statistics in the stream.
        /// </summary>
        public PenaltyShootoutRecordForReplay(System.IO.BinaryReader br) :
            base(br)
        {
            _homeTeamAttempts = new List<bool>();
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                _homeTeamAttempts.Add(br.ReadBoolean());
            }
            _guestTeamAttempts = new List<bool>();
            n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                _guestTeamAttempts.Add(br.ReadBoolean());
            }
        }

        public List<bool> HomeTeamAttempts { get { return _homeTeamAttempts; } }
        public List<bool> GuestTeamAttempts { get { return _guestTeamAttempts; } }

        /// <summary>
        /// The attempt lists are written after everything the base writes, matching the reader's
        /// order.
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter bw)
        {
            base.Serialize(bw);
            bw.Write(_homeTeamAttempts.Count);
            foreach (bool res in _homeTeamAttempts)
                bw.Write(res);
            bw.Write(_guestTeamAttempts.Count);
            foreach (bool res in _guestTeamAttempts)
                bw.Write(res);
        }
    }

    /// <summary>
    /// Collects a whole match for replay: the match type, two opaque info integers, the field
    /// index, both teams and a record per period keyed by TimeNumber.
    /// </summary>
    public class MatchRecordForReplay
    {
        private eMatchType _matchType;
        private int _matchInfo1;
        private int _matchInfo2;
        private int _fieldIndex;
        private TeamForReplay _homeTeam;
        private TeamForReplay _guestTeam;
        private bool _localTeamIsHome;
        /// <summary>
        /// Holds at most one record per period. AddTime and the reader both key it by TimeNumber.
        /// </summary>
        private Dictionary<TimeNumber, TimeRecordForReplay> _allTimes;

        /// <summary>
        /// Decides which side is home from DataController.Instance.LocalTeamIsHome. The local team
        /// is built from the global state, the opponent from CurrentMatch. _localTeamIsHome and
        /// _fieldIndex are not set here: they stay false and 0 until assigned through their
        /// properties, and those stored values are what Serialize writes.
        /// </summary>
        public MatchRecordForReplay(eMatchType type, int info1, int info2)
        {
            _matchType = type;
            _matchInfo1 = info1;
            _matchInfo2 = info2;
            _allTimes = new Dictionary<TimeNumber, TimeRecordForReplay>();
            if (DataController.Instance.LocalTeamIsHome)
            {
                _homeTeam = new TeamForReplay(Globals.Instance.State.Team, Globals.Instance.State);
                _guestTeam = new TeamForReplay(Globals.Instance.State.CurrentMatch.Opponent);
            }
            else
            {
                _homeTeam = new TeamForReplay(Globals.Instance.State.CurrentMatch.Opponent);
                _guestTeam = new TeamForReplay(Globals.Instance.State.Team, Globals.Instance.State);
            }
        }
        /// <summary>
        /// The read order must mirror Serialize: type, both info values, home flag, field index,
        /// home team, guest team, then the periods.
        /// </summary>
        public MatchRecordForReplay(System.IO.BinaryReader br)
        {
            _matchType = (eMatchType)br.ReadInt32();
            _matchInfo1 = br.ReadInt32();
            _matchInfo2 = br.ReadInt32();
            _localTeamIsHome = br.ReadBoolean();
            _fieldIndex = br.ReadInt32();
            _homeTeam = new TeamForReplay(br);
            _guestTeam = new TeamForReplay(br);
            _allTimes = new Dictionary<TimeNumber, TimeRecordForReplay>();
            // The period count is read once when the loop starts. Each iteration then reads a
            // period number followed by its record.
            for (int n = br.ReadInt32(), i = 0; i < n; i++)
            {
                TimeNumber time = (TimeNumber)br.ReadInt32();
                // The key read from the stream decides the record class, because the record itself
                // carries no separate type tag.
                if (time == TimeNumber.PENALTY_TIME)
                    _allTimes[time] = new PenaltyShootoutRecordForReplay(br);
                else
                    _allTimes[time] = new TimeRecordForReplay(br);
            }
        }

        public eMatchType MatchType { get { return _matchType; } }
        public int MatchInfo1 { get { return _matchInfo1; } }
        public int MatchInfo2 { get { return _matchInfo2; } }
        public int FieldIndex { get { return _fieldIndex; } set { _fieldIndex = value; } }
        public TeamForReplay HomeTeam { get { return _homeTeam; } }
        public TeamForReplay GuestTeam { get { return _guestTeam; } }
        public bool LocalTeamIsHome { get { return _localTeamIsHome; } set { _localTeamIsHome = value; } }
        public Dictionary<TimeNumber, TimeRecordForReplay> AllTimes { get { return _allTimes; } }
        /// <summary>
        /// A FIRST record must exist, or the indexer throws KeyNotFoundException. EXTRA_TIME takes
        /// priority over SECOND_TIME, which takes priority over FIRST. For example, if the stored
        /// FIRST record's statistics show 1:0 and SECOND_TIME's show 2:1, with no extra time, the
        /// result is 2:1.
        /// </summary>
        public Scores FinalScore
        {
            get
            {
                Scores scores = _allTimes[TimeNumber.FIRST].Stats.Scores;
                if (_allTimes.ContainsKey(TimeNumber.EXTRA_TIME))
                    scores = _allTimes[TimeNumber.EXTRA_TIME].Stats.Scores;
                else if (_allTimes.ContainsKey(TimeNumber.SECOND_TIME))
                    scores = _allTimes[TimeNumber.SECOND_TIME].Stats.Scores;
                return scores;
            }
        }
        public Scores PenaltyScore
        {
            get
            {
                // -1:-1 is returned when there was no shootout.
                Scores penaltyScores = new Scores(-1, -1);
                if (_allTimes.ContainsKey(TimeNumber.PENALTY_TIME))
                {
                    Scores preScores = FinalScore;
                    Scores curScores = _allTimes[TimeNumber.PENALTY_TIME].Stats.Scores;
                    // The shootout result is the penalty period's score minus FinalScore. For
                    // example, a final score of 2:2 and penalty statistics of 6:5 give 4:3.
                    penaltyScores = new Scores(curScores.Home - preScores.Home, curScores.Guest - preScores.Guest);
                }
                return penaltyScores;
            }
        }

        /// <summary>
        /// Dictionary.Add throws if a record for the same period has already been added. A penalty
        /// period is converted through the shootout subclass.
        /// </summary>
        public void AddTime(TimeRecord time)
        {
            if (time.TimeNumber == TimeNumber.PENALTY_TIME)
                _allTimes.Add(time.TimeNumber, new PenaltyShootoutRecordForReplay(time as PenaltyShootoutRecord));
            else
            {
                UnityEngine.Debug.LogFormat("<color=red>Add Time To Save time.TimeNumber = {0}</color>" , time.TimeNumber);
                _allTimes.Add(time.TimeNumber, new TimeRecordForReplay(time));
            }
        }
        /// <summary>
        /// Searches the home team first, then the guest team, and returns the first footballer
        /// whose Id matches, or null if none does.
        /// </summary>
        public FootballerForReplay FootballerById(byte id)
        {
            foreach (FootballerForReplay footballer in _homeTeam.PlayerTeam)
                if (footballer.Id == id)
                    return footballer;
            foreach (FootballerForReplay footballer in _guestTeam.PlayerTeam)
                if (footballer.Id == id)
                    return footballer;
            return null;
        }

        public void Serialize(System.IO.BinaryWriter bw)
        {
            bw.Write((int)_matchType);
            bw.Write(_matchInfo1);
            bw.Write(_matchInfo2);
            bw.Write(_localTeamIsHome);
            bw.Write(_fieldIndex);
            _homeTeam.Serialize(bw);
            _guestTeam.Serialize(bw);
            bw.Write(_allTimes.Count);
            // Periods are written in dictionary enumeration order. The reader stores each one
            // under its own key, so that order does not affect lookups after loading.
            foreach (KeyValuePair<TimeNumber, TimeRecordForReplay> pair in _allTimes)
            {
                bw.Write((int)pair.Key);
                pair.Value.Serialize(bw);
            }
        }
    }
}

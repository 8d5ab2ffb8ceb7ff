/*
 * Gives the replay viewer read access to a loaded MatchRecordForReplay. The periods in AllTimes
 * are laid end to end, in the dictionary's enumeration order, as one global frame sequence. Most
 * methods map a global frame number to a period and a local frame by summing frame counts. Init
 * must run first: it stores the record, precomputes key events with global frame numbers, and
 * splits each side into on-field players and substitutes. Current-frame queries read the position
 * from ReplayTimeController.
 */
using UnityEngine;
using System.Collections.Generic;
using Library11x11;
using Viewer.GameEvents;
using Viewer.UI;
using Mobile11x11;
using Selravex.UI;

namespace ViewerReplay
{
	public class ReplayDataController : MonoBehaviourSingleton<ReplayDataController>, IViewerDataController
	{
		/// <summary>
		/// Period lengths in seconds: 2700 is 45 minutes, 5400 is 90 minutes (both halves), and
		/// 1800 is 30 minutes of extra time.
		/// </summary>
		private const int matchFirtsTimeMaxSeconds = 2700;
		private const int matchSecondTimeMaxSeconds = 5400;
		private const int extraTimeMaxSeconds = 1800;

		private MatchRecordForReplay _matchRecord;
		private List<FootballerForReplay> _homeTeam, _homeSubstitudes, _guestTeam, _guestSubstitudes;

		public ReplayDataController() : base(false) {}

		public StatisticsForReplay MatchFinalStatistic
		{
			get { return _matchRecord.AllTimes [LastTimeinMatch].Stats; }
		}

		/// <summary>
		/// Index of the last global frame, which is total frames minus one; for example, periods of
		/// 100 and 120 frames give 219.
		/// </summary>
		public int TottalCountFrame
		{
			get 
			{  
				int count = 0;
				foreach (var item in _matchRecord.AllTimes) 
				{
					count += item.Value.Frames.Count;
				}
				return count - 1;
			}
		}
		private List<GameEventAtFrame> _gameEvents;

		/// <summary>
		/// Keeps results, injuries, cards and substitutions here; GetEventsByFootballers reads this
		/// list.
		/// </summary>
		public void Init(MatchRecordForReplay record)
		{
			_matchRecord = record;

			_gameEvents = new List<GameEventAtFrame>();
			int globalFrameNum = 0;
			foreach (var time in _matchRecord.AllTimes) 
			{
				for (int frameNum = 0; frameNum < time.Value.Frames.Count ; frameNum++) 
				{	
					foreach(var gEvents in time.Value.Frames[frameNum].GameEvents)
					{	
						switch (gEvents.EventType)
						{
						case GameEventType.GAMEPLAY_RESULT:
						case GameEventType.LightInjury:
						case GameEventType.YellowCard:
						case GameEventType.RedCard:
						case GameEventType.SecondYellowCard:
						case GameEventType.Substitution:
							// Adding globalFrameNum, the sum of earlier periods' frame counts,
							// turns the local index into a global one.
							_gameEvents.Add(new GameEventAtFrame((GameEventForReplay) gEvents, frameNum + globalFrameNum));
							break;

						default:
							break;
						}
					}
				}
				globalFrameNum += time.Value.Frames.Count;
			}
			_homeTeam = new List<FootballerForReplay>();
			_homeSubstitudes = new List<FootballerForReplay>();
			List<FootballerForReplay> _team = _matchRecord.HomeTeam.PlayerTeam;
			for (int i = 0; i < _team.Count; i++) 
			{
				// Every player whose position is not SUBSTITUTE goes to the on-field list.
				if (_team[i].PositionOnField != Positions.SUBSTITUTE)
				{
					_homeTeam.Add (_team[i]);
				} 
				else 
				{
					_homeSubstitudes.Add (_team[i]);
				}
			}

			_guestTeam = new List<FootballerForReplay>();
			_guestSubstitudes = new List<FootballerForReplay>();
			_team = _matchRecord.GuestTeam.PlayerTeam;
			for (int i = 0; i < _team.Count; i++) 
			{
				if (_team[i].PositionOnField != Positions.SUBSTITUTE)
				{
					_guestTeam.Add (_team[i]);
				} 
				else 
				{
					_guestSubstitudes.Add (_team[i]);
				}
			}
		}

		#region Time

		/// <summary>
		/// Returns the match clock for a frame in seconds from kickoff. The period's seconds are
		/// interpolated between this frame and the next by FrameBias and truncated. Values over the
		/// period length are capped, with addMinute set to that period's AddedMinutes, and earlier
		/// periods are added as an offset. For example, a second half with frames at 1000 and 1010
		/// and bias 0.5 gives 1005 + 2700 = 3705. A first-half value of 2800 gives 2700 plus
		/// AddedMinutes.
		/// </summary>
		public int GetGameSeconds(int frame, out int addMinute)
		{
			int seconds = 0;
			TimeNumber timeNum = GetTimeNumberByNumberFrame(frame);
			int addedMinutes = _matchRecord.AllTimes[timeNum].AddedMinutes;
			addMinute = 0;
			// On the last frame the next frame is the same one, so interpolation never reads past
			// the end.
			int nextFrame = frame + 1 > ReplayTimeController.Instance.TottalCountGameFrame ? frame : frame + 1;
			int periodSeconds = (int)Mathf.Lerp (GetFrameByNumber (frame).CurrentSeconds, GetFrameByNumber (nextFrame).CurrentSeconds, ReplayTimeController.Instance.FrameBias);

			switch (timeNum)
			{
			case TimeNumber.FIRST:
				if (periodSeconds > matchFirtsTimeMaxSeconds)
				{
					seconds = matchFirtsTimeMaxSeconds;
					addMinute = addedMinutes;
				}
				else
				{
					seconds = periodSeconds;
				}
				break;
			case TimeNumber.SECOND_TIME:
				if (periodSeconds > matchFirtsTimeMaxSeconds)
				{
					seconds = matchFirtsTimeMaxSeconds;
					addMinute = addedMinutes;
				}
				else
				{
					seconds = periodSeconds;
				}
				seconds += matchFirtsTimeMaxSeconds; //offset for second half of match
				break;
			case TimeNumber.EXTRA_TIME:
				if (periodSeconds > extraTimeMaxSeconds)
				{
					seconds = extraTimeMaxSeconds;
					addMinute = addedMinutes;
				}
				else
				{
					seconds = periodSeconds;
				}
				seconds += matchSecondTimeMaxSeconds;//offset for both halves of match
				break;
			// During penalties the clock is fixed at 7200, the end of extra time, and addMinute
			// stays 0.
			case TimeNumber.PENALTY_TIME:
				seconds = extraTimeMaxSeconds;
				seconds += matchSecondTimeMaxSeconds;//offset for both halves of match + offset for first half extra time
				break;

			default:
				break;
			}
			return seconds;
		}

		/// <summary>
		/// Walks cumulative frame counts, and the first period whose running total exceeds frame
		/// owns it. With counts 100 and 120, frame 99 falls in the first period and frame 100 in
		/// the second. Past the end the result is PENALTY_TIME even if no such period is recorded.
		/// </summary>
		public TimeNumber GetTimeNumberByNumberFrame(int frame)
		{
			int index = 0;
			foreach(var time in _matchRecord.AllTimes)
			{
				index += time.Value.Frames.Count;
				if(index > frame)
				{
					return time.Key;
				}
			}
			return TimeNumber.PENALTY_TIME;
		}

		/// <summary>
		/// Reads AllTimes by key, so a frame past the end maps to PENALTY_TIME and throws if that
		/// period is absent.
		/// </summary>
		public int GetAdditionalMinutesByFrame(int frame)
		{
			TimeNumber timeNum = GetTimeNumberByNumberFrame(frame);
			return _matchRecord.AllTimes[timeNum].AddedMinutes;
		}
		#endregion

		/// <summary>
		/// Same cumulative walk, subtracting earlier periods' frames; with counts 100 and 120,
		/// frame 130 returns the second period's frame 30. Returns null past the last frame.
		/// </summary>
		public FrameForReplay GetFrameByNumber(int numberFrame)
		{
			int index = 0;
			int localIndex = 0;
			foreach(var time in _matchRecord.AllTimes)
			{
				localIndex += time.Value.Frames.Count;
				if(localIndex > numberFrame)
				{
					int diference = numberFrame - index;
					return time.Value.Frames[diference];
				}
				index = localIndex;
			}
			return null;
		}

		/// <summary>
		/// The frame must be in range, since GetFrameByNumber's result is used directly.
		/// </summary>
		public bool HasFrameEvent(int frame,GameEventType eType)
		{
			List<AbstractGameEvent> list = GetFrameByNumber(frame).GameEvents;
			foreach (var item in list)
			{
				if(item.EventType == eType)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the first matching event in the frame; gameEvent is null when none matches.
		/// </summary>
		public bool HasFrameEvent(int frame, GameEventType eType, out AbstractGameEvent gameEvent)
		{
			List<AbstractGameEvent> list = GetFrameByNumber(frame).GameEvents;
			foreach (var item in list)
			{
				if (item.EventType == eType)
				{
					gameEvent = item;
					return true;
				}
			}
			gameEvent = null;
			return false; 
		}

		/// <summary>
		/// Rebuilt on each call and wider than the list from Init, since penalties and
		/// tournament-winner events are included.
		/// </summary>
		public List<GameEventAtFrame> GetAllVisibleGameEvents()
		{
			List<GameEventAtFrame> tmpList = new List<GameEventAtFrame>();
			int globalFrameNum = 0;
			foreach (var time in _matchRecord.AllTimes) 
			{
				for (int frameNum = 0; frameNum < time.Value.Frames.Count ; frameNum++)
				{	
					foreach(var gEvents in time.Value.Frames[frameNum].GameEvents)
					{	
						switch (gEvents.EventType)
						{
						case GameEventType.GAMEPLAY_RESULT:
						case GameEventType.LightInjury:
						case GameEventType.YellowCard:
						case GameEventType.RedCard:
						case GameEventType.SecondYellowCard:
						case GameEventType.PENALTY:
						case GameEventType.Substitution:
						case GameEventType.TURNAMENT_WINNER:
							tmpList.Add(new GameEventAtFrame((GameEventForReplay) gEvents, frameNum + globalFrameNum));
							break;
						default:
							break;
						}
					}
				}
				globalFrameNum += time.Value.Frames.Count;
			}
			return tmpList;
		}

		/// <summary>
		/// Collects card, injury and penalty events from the start of the match. The check runs
		/// after a frame's events are added, so with toFrame 5 the events of frame 6 are included
		/// before returning.
		/// </summary>
		public List<GameEventAtFrame> GetAllShirtGameEvents(int toFrame)
		{
			List<GameEventAtFrame> tmpList = new List<GameEventAtFrame>();
			int globalFrameNum = 0;
			foreach (var time in _matchRecord.AllTimes) 
			{
				for (int frameNum = 0; frameNum < time.Value.Frames.Count ; frameNum++) 
				{	
					foreach(var gEvents in time.Value.Frames[frameNum].GameEvents)
					{	
						switch (gEvents.EventType)
						{
						case GameEventType.LightInjury:
						case GameEventType.YellowCard:
						case GameEventType.RedCard:
						case GameEventType.SecondYellowCard:
						case GameEventType.PENALTY:
							tmpList.Add(new GameEventAtFrame((GameEventForReplay) gEvents, frameNum + globalFrameNum));
							break;
						default:
							break;
						}
					}
					if (frameNum + globalFrameNum > toFrame)
						return tmpList;
				}
				globalFrameNum += time.Value.Frames.Count;
			}
			return tmpList;
		}

		public List<GameEventAtFrame> GetAllGameEvents()
		{
			return _gameEvents;
		}

		public TeamForReplay GetPlayerTeam 
		{
			get { return _matchRecord.HomeTeam; }
		}

		public TeamForReplay GetOpponentTeam 
		{
			get { return _matchRecord.GuestTeam; }
		}

		public FootballerForReplay GetFootballer (byte Id)
		{
			return _matchRecord.FootballerById (Id);
		}

		/// <summary>
		/// Formats Home:Guest; in the penalty period the numbers come from the final score instead
		/// of the current frame.
		/// </summary>
		public string GetCurScore (){
			if (GetCurrentTimeNumber () == TimeNumber.PENALTY_TIME)
				return string.Format ("{0}:{1}", GetFinalScores ().Home, GetFinalScores ().Guest);
			return string.Format ("{0}:{1}", GetFrameByNumber (ReplayTimeController.Instance.Frame).Scores.Home,
				GetFrameByNumber (ReplayTimeController.Instance.Frame).Scores.Guest);
		}

		public Scores GetFinalScores ()
		{
			return _matchRecord.FinalScore;
		}

		public Scores GetPenaltyScore ()
		{
			return _matchRecord.PenaltyScore;
		}

		/// <summary>
		/// Same walk as GetTimeNumberByNumberFrame, using the replay's current frame.
		/// </summary>
		public TimeNumber GetCurrentTimeNumber ()
		{
			int index = ReplayTimeController.Instance.Frame;
			int seekIndex = 0;
			foreach (var item in _matchRecord.AllTimes) 
			{
				seekIndex += item.Value.Frames.Count;
				if (seekIndex > index) 
				{
					return item.Key;
				}
			}
			return TimeNumber.PENALTY_TIME;
		}

		/// <summary>
		/// Returns the 1-based position, within that period, of the last frame holding a StartTime
		/// event, or -1 when the period is absent or has none. StartTime only in the period's first
		/// frame gives 1.
		/// </summary>
		public int GetStartTimeFrame (TimeNumber time)
		{
			int startTimeFrame = -1;
			if (!_matchRecord.AllTimes.ContainsKey (time)) 
			{
				return startTimeFrame;
			}
			int frameSeeker = 1;
			foreach (var frame in _matchRecord.AllTimes [time].Frames) 
			{
				foreach (var gameEvent in frame.GameEvents) 
				{
					if (gameEvent.EventType == GameEventType.StartTime) 
					{
						startTimeFrame = frameSeeker;
					}
				}
				frameSeeker++;
			}
			return startTimeFrame;
		}

		public Dictionary<TimeNumber, TimeRecordForReplay> GetAllTimes()
		{
			return _matchRecord.AllTimes;
		}

		/// <summary>
		/// Last key in enumeration order, or SECOND_TIME when AllTimes is empty;
		/// MatchFinalStatistic reads this period's stats.
		/// </summary>
		public TimeNumber LastTimeinMatch
		{
			get
			{
				TimeNumber curTime = TimeNumber.SECOND_TIME; 
				foreach (var item in _matchRecord.AllTimes) 
				{
					curTime = item.Key;
				}
				return curTime;
			}
		}

		/// <summary>
		/// Returns null unless the frame is a penalty shootout frame.
		/// </summary>
		public List<bool> GetHomePenaltyShootoutAtFrame(int frameNum)
		{
			FrameForReplay curFrame = GetFrameByNumber (frameNum);
			Debug.Log(curFrame.GetType());
			if (curFrame is PenaltyShootoutFrameForReplay)
			{
				return (curFrame as PenaltyShootoutFrameForReplay).HomeTeamAttempts;
			}
			return null;
		}

		public List<bool> GetOpponentPenaltyShootoutAtFrame(int frameNum)
		{
			FrameForReplay curFrame = GetFrameByNumber (frameNum);
			if (curFrame is PenaltyShootoutFrameForReplay)
			{
				return (curFrame as PenaltyShootoutFrameForReplay).GuestTeamAttempts;
			}
			return null;
		}

		#region ReplayCards

		public Dictionary<FootballerForReplay, List<GameEventForReplay>> GetHomeTeamEvents()
		{
			return GetEventsByFootballers (_homeTeam);
		}

		public Dictionary<FootballerForReplay, List<GameEventForReplay>> GetHomeSubstitudesEvents()
		{
			return GetEventsByFootballers (_homeSubstitudes);
		}
			
		public Dictionary<FootballerForReplay, List<GameEventForReplay>> GetGuestTeamEvents()
		{
			return GetEventsByFootballers (_guestTeam);
		}

		public Dictionary<FootballerForReplay, List<GameEventForReplay>> GetGuestSubstitudesEvents()
		{
			return GetEventsByFootballers (_guestSubstitudes);
		}

		/// <summary>
		/// Maps each given player to the events from Init's list that name them. Every event counts
		/// for its first footballer, and substitutions also count for the second. Players with no
		/// events get an empty list, and events for players outside the list are skipped.
		/// </summary>
		private Dictionary<FootballerForReplay, List<GameEventForReplay>> GetEventsByFootballers(List<FootballerForReplay> _listFootballers)
		{
			Dictionary<FootballerForReplay, List<GameEventForReplay>> _res =
				new Dictionary<FootballerForReplay, List<GameEventForReplay>>();

			foreach (FootballerForReplay c in _listFootballers)
			{
				_res[c] = new List<GameEventForReplay>();
			}
			foreach (GameEventAtFrame current in _gameEvents)
			{
				FootballerForReplay firstFootballer = _matchRecord.FootballerById(current.gEvent.FirstFootballerId);
				if (_res.ContainsKey(firstFootballer))
				{
					_res[firstFootballer].Add(current.gEvent);
				}
				if (current.gEvent.EventType == GameEventType.Substitution)
				{
					FootballerForReplay secondFootballer = _matchRecord.FootballerById(current.gEvent.SecondFootballerId);
					if (_res.ContainsKey(secondFootballer))
					{
						_res[secondFootballer].Add(current.gEvent);
					}
				}
			}
			return _res;
		}
		#endregion
		#region ReplayParamMethod

		public eMatchType MatchType { get { return _matchRecord.MatchType; } } 
		public int MatchInfo1 { get { return _matchRecord.MatchInfo1; } }
		public int MatchInfo2 { get { return _matchRecord.MatchInfo2; } }
		//field index used in game
		public int FieldIndex { get { return _matchRecord.FieldIndex; } }

		#endregion
	}
}

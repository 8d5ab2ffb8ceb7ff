/*
 * Builds the client-side model of a PvP knockout tournament from a server schedule.
 * PVPTournamentScheduleInfo walks the playoff match tree from its root. It turns each match into a
 * PVPTournamentPair grouped by stage, and records the user's latest match and latest finished
 * match as PVPTournamentUsetState objects. PVPTournamentData takes those lists, the state map and
 * the user states to pick the current stage and to decide whether the tournament is over for the
 * user. Its other constructor builds empty placeholder stages from parameters alone.
 */
using System;
using System.Collections.Generic;
using selrizo.pvp;
using Mobile11x11;
using UnityEngine;

/// <summary>
/// Snapshot of the user's own match: its stage, its match state, whether the user lost by score or
/// technically, and who they faced.
/// </summary>
public class PVPTournamentUsetState
{
	public eTourStage userStage;

	public MatchState userMatchState;

	public bool isUserLose;

	public bool isTechLose;

	public PVPTournamentParticipant opponent;

	/// <summary>
	/// The score check runs only for finished matches, but a technical loss on the user's side
	/// counts as a loss in any state. If neither team is the player, opponent stays null and only
	/// the score check can set isUserLose.
	/// </summary>
	public PVPTournamentUsetState(PVPTournamentPair PairData, eTourStage stage, MatchState state)
	{
		userStage = stage;
		userMatchState = state;
		if (userMatchState == MatchState.FINISHED)
		{
			CheckIsUserlosed(PairData);
		}
		if (PairData.Team0 != null && PairData.Team0.IsPlayer)
		{
			opponent = PairData.Team1;
			isUserLose |= PairData.Team0TechLoss;
			isTechLose = PairData.Team0TechLoss;
		}
		else if (PairData.Team1 != null && PairData.Team1.IsPlayer)
		{
			opponent = PairData.Team0;
			isUserLose |= PairData.Team1TechLoss;
			isTechLose = PairData.Team1TechLoss;
		}
	}

	/// <summary>
	/// Compares score plus penalty score and marks a loss only when the player's side is strictly
	/// lower: 2+0 against 1+3 gives 2 &lt; 4, a loss, while equal totals are not a loss. The flag
	/// is OR-ed, so a loss once recorded is never cleared, and the accumulated value is returned.
	/// </summary>
	public bool CheckIsUserlosed(PVPTournamentPair pair)
	{
		isUserLose |= ((pair.Team0 != null && pair.Team0.IsPlayer && pair.Score0 + pair.PenaltyScore0 < pair.Score1 + pair.PenaltyScore1) ? true : false);
		isUserLose |= ((pair.Team1 != null && pair.Team1.IsPlayer && pair.Score1 + pair.PenaltyScore1 < pair.Score0 + pair.PenaltyScore0) ? true : false);
		return isUserLose;
	}

	/// <summary>
	/// Equal only when loss flag, match state, stage and opponent ProfileId all match; a state with
	/// a null opponent equals no state, itself included.
	/// </summary>
	public override bool Equals(object obj)
	{
		PVPTournamentUsetState other = obj as PVPTournamentUsetState;
		if (other != null && other.isUserLose == isUserLose && other.userMatchState == userMatchState && other.userStage == userStage && other.opponent != null && opponent != null && other.opponent.ProfileId == opponent.ProfileId)
		{
			return true;
		}
		return false;
	}
}

/// <summary>
/// Tournament as shown to the user: stage order, per-stage state, the inherited _podStages lists,
/// and a current stage derived from them.
/// </summary>
public class PVPTournamentData : TournamentData
{
	public Dictionary<eTourStage, MatchState> StagesState = new Dictionary<eTourStage, MatchState>();

	public PvPTournamentParamItem Parm;

	private List<eTourStage> _stages;

	private eTourStage _currentStage;

	public bool IsFinished { get; private set; }

	public int ParticipantCount { get; private set; }

	public PVPTournamentUsetState UserCurrentState { get; private set; }

	public PVPTournamentUsetState UserFinishedState { get; private set; }

	public bool UpdateData { get; private set; }

	public List<eTourStage> Stages
	{
		get
		{
			return _stages;
		}
	}

	public eTourStage CurrentStage
	{
		get
		{
			return _currentStage;
		}
	}

	/// <summary>
	/// Placeholder tournament whose stages are built empty and marked FINISHED; UpdateData stays
	/// false because no schedule data is loaded.
	/// </summary>
	public PVPTournamentData(PvPTournamentParamItem parm)
	{
		Parm = parm;
		InitTournament();
		UpdateData = false;
	}

	/// <summary>
	/// Keeps the info object's stage list, state map and pod list by reference instead of building
	/// new ones.
	/// </summary>
	public PVPTournamentData(PvPTournamentParamItem parm, PVPTournamentScheduleInfo info)
	{
		Parm = parm;
		_stages = info.GetStagesList;
		StagesState = info.GetStagesState;
		_podStages = info.GetPodList;
		ParticipantCount = info.ParticipantCount;
		UpdateData = true;
		// Takes the first stage in play order (the stages list, first stage first) that isn't
		// finished. If all are finished, _currentStage keeps its default value.
		foreach (eTourStage stage in _stages)
		{
			if (StagesState[stage] != MatchState.FINISHED)
			{
				_currentStage = stage;
				break;
			}
		}
		UserCurrentState = info._userCurrentState;
		UserFinishedState = info._userFinishedState;
		// The tournament is over for the user once their last finished match was the final, or
		// once their latest match is a loss, which includes a technical loss in any match state.
		if ((UserFinishedState != null && UserFinishedState.userStage == eTourStage.E_FINAL) || (UserCurrentState != null && UserCurrentState.isUserLose))
		{
			IsFinished = true;
		}
	}

	/// <summary>
	/// Expects StagesState to hold none of these stages yet, because Add throws on a repeated key,
	/// so a second call on the same object fails. The enum's member count is used as a number: with
	/// 3 stages and a 7-member enum the first stage is value 7 - 3 - 1 = 3, and the loop adds
	/// stages 3, 4 and 5.
	/// </summary>
	public void InitTournament()
	{
		_stages = new List<eTourStage>();
		int stageCount = Parm.ToursParams.StageCount;
		eTourStage stage = (eTourStage)(Enum.GetValues(typeof(eTourStage)).Length - stageCount - 1);
		for (int i = 1; i <= stageCount; i++)
		{
			PodList<BasePod> podList = new PodList<BasePod>();
			StagesState.Add(stage, MatchState.FINISHED);
			podList.Stage = stage;
			_stages.Add(stage);
			_podStages.Add(podList);
			stage++;
		}
		IsFinished = false;
	}

	/// <summary>
	/// Returns the first pod list tagged with the stage, or null if none is.
	/// </summary>
	public PodList<BasePod> GetStagePods(eTourStage stage)
	{
		return _podStages.Find((PodList<BasePod> item) => item.Stage == stage);
	}

	/// <summary>
	/// A stage absent from StagesState counts as not complete.
	/// </summary>
	public bool IsStageComplete(eTourStage stage)
	{
		if (StagesState.ContainsKey(stage))
		{
			return StagesState[stage] == MatchState.FINISHED;
		}
		return false;
	}

	/// <summary>
	/// Returns -1 when no parameters were set.
	/// </summary>
	public int GetTourID()
	{
		if (Parm != null)
		{
			return Parm.id;
		}
		return -1;
	}

	/// <summary>
	/// The user's pair in the current stage, or null when the stage has no pods or no pod has the
	/// player; a found pod that is not a PVPTournamentPair makes the cast throw.
	/// </summary>
	public PVPTournamentPair PlayerPod
	{
		get
		{
			if (Pods == null)
			{
				return null;
			}
			return (PVPTournamentPair)Pods.Find((BasePod p) => p.HasPlayer);
		}
	}

	/// <summary>
	/// Looked up again on each access. When every stage is finished, CurrentStage is the enum
	/// default, and the result is whichever pod list carries that stage, possibly null.
	/// </summary>
	public PodList<BasePod> Pods
	{
		get
		{
			return GetStagePods(CurrentStage);
		}
	}
}

/// <summary>
/// One match between two participants. Index 0 of the base's participant, score and penalty lists
/// is Team0 and index 1 is Team1, an order the constructor sets up.
/// </summary>
public class PVPTournamentPair : BasePod
{
	protected bool _team0TechLoss;

	protected bool _team1TechLoss;

	public PVPTournamentParticipant Team0
	{
		get
		{
			return (PVPTournamentParticipant)_participants[0];
		}
		set
		{
			_participants[0] = value;
		}
	}

	public PVPTournamentParticipant Team1
	{
		get
		{
			return (PVPTournamentParticipant)_participants[1];
		}
		set
		{
			_participants[1] = value;
		}
	}

	public MatchState State { get; set; }

	public bool Team0TechLoss
	{
		get
		{
			return _team0TechLoss;
		}
		set
		{
			_team0TechLoss = value;
		}
	}

	public bool Team1TechLoss
	{
		get
		{
			return _team1TechLoss;
		}
		set
		{
			_team1TechLoss = value;
		}
	}

	public int Score0
	{
		get
		{
			return _score[0];
		}
		set
		{
			_score[0] = value;
		}
	}

	public int Score1
	{
		get
		{
			return _score[1];
		}
		set
		{
			_score[1] = value;
		}
	}

	public int PenaltyScore0
	{
		get
		{
			return _penaltyScore[0];
		}
		set
		{
			_penaltyScore[0] = value;
		}
	}

	public int PenaltyScore1
	{
		get
		{
			return _penaltyScore[1];
		}
		set
		{
			_penaltyScore[1] = value;
		}
	}

	/// <summary>
	/// Score plus penalty; before Init both parts are -1, so this gives -2.
	/// </summary>
	public int TotalSore0
	{
		get
		{
			return Score0 + PenaltyScore0;
		}
	}

	public int TotalSore1
	{
		get
		{
			return Score1 + PenaltyScore1;
		}
	}

	public bool isComplete
	{
		get
		{
			return State == MatchState.FINISHED;
		}
	}

	/// <summary>
	/// Either team may be null when a participant id is not in the schedule. Scores and penalties
	/// start at -1 until Init fills them, and HasPlayer is true when either team is the player.
	/// </summary>
	public PVPTournamentPair(PVPTournamentParticipant t0, PVPTournamentParticipant t1)
	{
		_participants.Add(t0);
		_hasPlayer = false;
		if (t0 != null)
		{
			_hasPlayer = t0.IsPlayer;
		}
		_score.Add(-1);
		_penaltyScore.Add(-1);
		_participants.Add(t1);
		if (t1 != null && !_hasPlayer)
		{
			_hasPlayer = t1.IsPlayer;
		}
		_score.Add(-1);
		_penaltyScore.Add(-1);
	}

	/// <summary>
	/// Maps the match's team1 and team2 onto Team0 and Team1. A technical loss is flagged only for
	/// finished matches, when score plus the penalty clamped to at least 0 is below zero. Score -1
	/// with penalty 5 gives 4, so no loss, while score -1 with penalty -3 gives -1 + 0 = -1, a
	/// loss.
	/// </summary>
	public void Init(PvPTournamentMatch _matchData)
	{
		Score0 = _matchData.team1.score;
		Score1 = _matchData.team2.score;
		PenaltyScore0 = _matchData.team1.penalty;
		PenaltyScore1 = _matchData.team2.penalty;
		State = _matchData.state;
		Team0TechLoss = _matchData.state == MatchState.FINISHED && Score0 + Mathf.Clamp(PenaltyScore0, 0, int.MaxValue) < 0;
		Team1TechLoss = _matchData.state == MatchState.FINISHED && Score1 + Mathf.Clamp(PenaltyScore1, 0, int.MaxValue) < 0;
	}
}

/// <summary>
/// Converts a server schedule into stage lists, pods and the user's states for PVPTournamentData.
/// </summary>
public class PVPTournamentScheduleInfo
{
	private Dictionary<long, PVPTournamentParticipant> participant;

	protected List<PodList<BasePod>> podData;

	protected eTourStage _completedStage;

	protected List<eTourStage> stages;

	protected Dictionary<eTourStage, MatchState> stagesState;

	public PVPTournamentUsetState _userCurrentState;

	public PVPTournamentUsetState _userFinishedState;

	public List<eTourStage> GetStagesList
	{
		get
		{
			return stages;
		}
	}

	public List<PodList<BasePod>> GetPodList
	{
		get
		{
			return podData;
		}
	}

	public Dictionary<eTourStage, MatchState> GetStagesState
	{
		get
		{
			return stagesState;
		}
	}

	public int ParticipantCount
	{
		get
		{
			return participant.Count;
		}
	}

	public PVPTournamentScheduleInfo(PvPTournamentSchedule data)
	{
		podData = new List<PodList<BasePod>>();
		stagesState = new Dictionary<eTourStage, MatchState>();
		participant = new Dictionary<long, PVPTournamentParticipant>();
		_completedStage = eTourStage.E_UNDEFINED;
		stages = new List<eTourStage>();
		// A repeated profile id keeps its last entry.
		foreach (PvPTournamentParticipant item in data.participants)
		{
			participant[item.profile_id] = new PVPTournamentParticipant(item.display_name, (int)item.profile_id, Utils.ShirtToKitInfo(item.tshirt));
		}
		ProcessMatchData(data.playoff);
	}

	/// <summary>
	/// Walks the match tree depth-first, handling each match before its first_prev subtree and then
	/// its second_prev subtree. Each newly met stage is inserted at the front of stages, so stages
	/// met deeper in the tree come first and the root's stage comes last.
	/// </summary>
	private void ProcessMatchData(PvPTournamentMatch match)
	{
		eTourStage stage = Utils.StageToTourStage(match.stage);
		PodList<BasePod> podList = podData.Find((PodList<BasePod> a) => a.Stage == stage);
		PVPTournamentPair pair = null;
		if (podList == null)
		{
			podList = new PodList<BasePod>();
			podData.Add(podList);
		}
		if (!stages.Contains(stage))
		{
			stages.Insert(0, stage);
		}
		// A stage starts NOT_STARTED and becomes FINISHED as soon as any one of its matches is
		// finished; later unfinished matches in that stage do not revert it.
		if (!stagesState.ContainsKey(stage))
		{
			stagesState.Add(stage, MatchState.NOT_STARTED);
		}
		if (stagesState.ContainsKey(stage) && match.state == MatchState.FINISHED)
		{
			stagesState[stage] = match.state;
		}
		podList.Stage = stage;
		PVPTournamentParticipant team = null;
		PVPTournamentParticipant team2 = null;
		UnityEngine.Debug.Log("<color=gray>Player1: " + (int)match.team1.profile_id + " vs Player2:" + (int)match.team2.profile_id + " Score1:" + match.team1.score + " Score2:" + match.team2.score + " Penalty1:" + match.team1.penalty + " Penalty2:" + match.team2.penalty + " --- " + stage + " " + match.state + "</color>");
		// An id missing from the participant map leaves that team null, which the pair accepts.
		if (participant.ContainsKey(match.team1.profile_id))
		{
			team = participant[match.team1.profile_id];
		}
		if (participant.ContainsKey(match.team2.profile_id))
		{
			team2 = participant[match.team2.profile_id];
		}
		pair = new PVPTournamentPair(team, team2);
		pair.Init(match);
		// A match is handled before the matches that fed into it, so the first pair met with the
		// player is kept as the current state. If that match is finished, the same object also
		// serves as the finished state.
		if (_userCurrentState == null && pair.HasPlayer)
		{
			_userCurrentState = new PVPTournamentUsetState(pair, stage, match.state);
			if (match.state == MatchState.FINISHED)
			{
				_userFinishedState = _userCurrentState;
			}
			UnityEngine.Debug.Log("<color=green>User Current State in PVPTournamentPair: Stage:" + match.stage + " State: " + match.state + " Is lose:" + _userCurrentState.isUserLose + " Is TechLose:" + _userCurrentState.isTechLose + "</color>");
		}
		// Otherwise the first finished pair with the player met later in the walk becomes the
		// finished state.
		if (_userFinishedState == null && pair.HasPlayer && match.state == MatchState.FINISHED)
		{
			_userFinishedState = new PVPTournamentUsetState(pair, stage, match.state);
			UnityEngine.Debug.Log("<color=green>User Last Finished State in PVPTournamentPair: Stage:" + match.stage + " State: " + match.state + " Is lose:" + _userFinishedState.isUserLose + " Is TechLose:" + _userFinishedState.isTechLose + "</color>");
		}
		podList.Add(pair);
		if (match.first_prev != null)
		{
			ProcessMatchData(match.first_prev);
		}
		if (match.second_prev != null)
		{
			ProcessMatchData(match.second_prev);
		}
	}
}

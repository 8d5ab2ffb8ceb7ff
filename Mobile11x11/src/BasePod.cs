/*
 * Tracks the teams in one pod, with a score and a penalty score for each team, held in parallel
 * lists that share indexes. In BaseWTPod, AddParticipant appends to all three lists together and
 * records whether the user's team is among the entries, and the score accessors find a team by its
 * list position. AutoPlay settles a pod without the user by drawing goals from the two teams'
 * skill totals.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Mobile11x11;
using Selravex;

public class BasePod {

	public BasePod () {
		_participants = new List<BaseTeamInfo>();
		_score = new List<int>();
		_penaltyScore = new List<int>();
	}

	public List<BaseTeamInfo> Participants {
		get { return _participants; }
	}
	
	public bool HasPlayer {
		get { return _hasPlayer; }
	}

	public int Count {
		get {
			if (_participants != null) {
				return _participants.Count;
			}
			// -1 marks a missing list, which keeps it distinct from an empty pod.
			return -1;
		}
	}
	
	protected List<BaseTeamInfo> _participants;
	protected List<int> _score;
	protected List<int> _penaltyScore;
	
	protected bool _hasPlayer;

	public virtual void Init() {}
}

public class BaseWTPod : BasePod {

	public BaseWTPod() {}

	public BaseParticipant GetParticipant(int index) {
		var res = _participants[index];
		// Yields null for an entry that is not a BaseParticipant.
		return res != null ? res as BaseParticipant : null;
	}

	public virtual BaseParticipant GetPlayer() {
		// Every entry must be a BaseParticipant or the cast throws. Returns null when no entry is
		// the user's team.
		return (BaseParticipant)_participants.Find(tp => ((BaseParticipant)tp).IsPlayer);
	}
	
	public virtual BaseParticipant GetOpponent() {
		return null;
	}

	public virtual void AddParticipant(BaseParticipant participant) {
		_participants.Add(participant);
		_score.Add(0);
		// Penalty scores start at -1 rather than 0.
		_penaltyScore.Add(-1);
		_hasPlayer |= participant.IsPlayer;
	}

	public virtual int GetScore(BaseParticipant participant) {
		// The participant must be in the pod, because IndexOf returns -1 otherwise and the list
		// indexer throws; the other score accessors follow the same rule.
		int index = _participants.IndexOf(participant);
		return _score[index];
	}

	public virtual int GetPenaltyScore(BaseParticipant participant) {
		int index = _participants.IndexOf(participant);
		return _penaltyScore[index];
	}

	public virtual void SetScore(BaseParticipant participant, int value) {
		int index = _participants.IndexOf(participant);
		_score[index] = value;
	}

	public virtual void SetPenaltyScore(BaseParticipant participant, int value) {
		int index = _participants.IndexOf(participant);
		_penaltyScore[index] = value;
	}

	public virtual BaseParticipant GetWinner() {
		return null;
	}

	public virtual void AutoPlay(bool canBeDraw = false) {
		if (HasPlayer == false) {
			int skillSumFirstTeam = 0;
			int skillSumSecondTeam = 0;
			int firstTeamGoals = 0;
			int secondTeamGoals = 0;

			BaseParticipant firstParticipant = GetParticipant(0);
			BaseParticipant secondParticipant = GetParticipant(1);
			
			firstParticipant.TeamList.ForEach(p => {skillSumFirstTeam += p.SummarySkill;});
			secondParticipant.TeamList.ForEach(p => {skillSumSecondTeam += p.SummarySkill;});

			
			// The int overload excludes its upper bound, so there are 3 to 7 chances in total,
			// split by skill share. Example: skill totals of 600 and 400 with 5 chances give 3 and
			// 2 chances.
			int goalsSum = UnityEngine.Random.Range(3, 8);
			int numberOfGoalsFirst = Mathf.RoundToInt((float)goalsSum * (float)skillSumFirstTeam / (skillSumFirstTeam + skillSumSecondTeam));
			int numberOfGoalsSecond = Mathf.RoundToInt((float)goalsSum * (float)skillSumSecondTeam / (skillSumFirstTeam + skillSumSecondTeam));
			float probToScoreFirst = (float)skillSumFirstTeam / (float)(skillSumFirstTeam + skillSumSecondTeam);
			float probToScoreSecond = (float)skillSumSecondTeam / (float)(skillSumFirstTeam + skillSumSecondTeam);
			
			var rnd = new SelravexRandom();
			
			for (int i = 0; i < numberOfGoalsFirst; ++i) {
				float value = rnd.randomFloat();
				// A chance counts as a goal when the roll is below the team's share.
				// Example: shares of 0.6 and 0.4 make each chance score with roughly 60% and 40%
				// likelihood, assuming rolls in [0,1).
				if (value < probToScoreFirst)
					firstTeamGoals++;
			}
			for (int i = 0; i < numberOfGoalsSecond; ++i) {
				float value = rnd.randomFloat();
				if (value < probToScoreSecond)
					secondTeamGoals++;
			}
			// When draws are not allowed, a tie goes to the stronger side by one goal. With equal
			// totals the second team gets the goal.
			if (!canBeDraw && firstTeamGoals == secondTeamGoals) {
				if (skillSumFirstTeam > skillSumSecondTeam)
					firstTeamGoals++;
				else
					secondTeamGoals++;
			}

			SetScore(firstParticipant, firstTeamGoals);
			SetScore(secondParticipant, secondTeamGoals);
		}
	}
}

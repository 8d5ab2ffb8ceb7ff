/*
 * Tracks a team's standing in one championship division: points, games, wins, draws, losses and
 * goals. Init loads these from server data, and ChampionshipPod.ProcessResults updates them.
 * GetTeamSkill adds the team's own summands to the skill of the progression level named by its
 * configured division's Skill.
 */
using UnityEngine;

namespace Mobile11x11
{
	public class ChampionshipParticipant : BaseParticipant
	{
		protected int _score;
		protected int _gamesPlayed;
		protected int _wins;
		protected int _loses;
		protected int _draws;
		protected int _scoredGoals;
		protected int _allowedGoals;

		/// <summary>
		/// Records the owning DivisionData and marks the match type as championship; SetMatchType
		/// can override it later.
		/// </summary>
		public ChampionshipParticipant (DivisionData data, ParmCountryTeam team, bool plr = false) : base(team, plr)
		{
			Division = data;
			_type = eMatchType.CHAMPIONSHIP;
		}

		public DivisionData Division { get; set; }

		#region +++++ GETTERS/SETTERS ++++++
		public int Score
		{
			get { return _score; }
			set { _score = value; }
		}

		/// <summary>
		/// Positive when more goals were scored than allowed, e.g. 7 scored and 4 allowed gives 3.
		/// It is the tie-breaker on equal Score in DivisionData.
		/// </summary>
		public int GoalsDifference
		{
			get { return _scoredGoals - _allowedGoals; }
		}

		public int GamesPlayed
		{
			get { return _gamesPlayed; }
			set { _gamesPlayed = value; }
		}

		public int Wins
		{
			get { return _wins; }
			set { _wins = value; }
		}
		
		public int Loses
		{
			get { return _loses; }
			set { _loses = value; }
		}

		public int Draws
		{
			get { return _draws; }
			set { _draws = value; }
		}

		public int ScoredGoals
		{
			get { return _scoredGoals; }
			set { _scoredGoals = value; }
		}
		
		public int AllowedGoals
		{
			get { return _allowedGoals; }
			set { _allowedGoals = value; }
		}
		#endregion

		public void Init(selrizo.Participant info)
		{
			_score = info.score;
			_wins = info.wins;
			_loses = info.loses;
			_draws = info.draws;
			_scoredGoals = info.scored_goals;
			_allowedGoals = info.allowed_goals;

			// Games played is derived rather than read: 4 wins, 2 losses and 1 draw give 7.
			_gamesPlayed = _wins + _loses + _draws;
			if(_needToInitRoster) InitRoster();
		}

		public override int GetTeamSkill ()
		{
			int teamSkill = Team.SkillSummand + Team.AdditionalSkillSummand;
			// The configured division with this Number must exist, and so must a progression for
			// its Skill level, because both lookup results are dereferenced directly.
			Division div = Singleton<Globals>.Instance.Parms.ChampionshipParms.Divisions.Find(d => d.Number == Division.Number);
			int level = div.Skill;
			int progressionSkill = (int)Singleton<Globals>.Instance.Parms.ChampionshipParms.GetProgression(level).Skill;
			return progressionSkill + teamSkill; // division's skill 
		}

		public void SetMatchType(eMatchType type)
		{
			_type = type;
		}
	}
}

/*
 * Represents a championship fixture between two participants in a given tour, plus MatchResult, a
 * plain record of one played match. Init adds the participants and scores in order, so Team0 and
 * Team1 are valid only after two participants are present. ProcessResults applies the stored score
 * to both teams' table entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Mobile11x11
{
	public class ChampionshipPod : BaseWTPod
	{
		protected int _tour;

		public ChampionshipPod ()
		{}

		#region +++++ GETTERS/SETTERS ++++++
		public ChampionshipParticipant Team0
		{
			get { return (ChampionshipParticipant)_participants[0]; }
		}
		
		public ChampionshipParticipant Team1
		{
			get { return (ChampionshipParticipant)_participants[1]; }
		}

		public int Tour
		{
			get { return _tour; }
			set { _tour = value; }
		}
		#endregion

		public void Init(ChampionshipParticipant team0, ChampionshipParticipant team1, int team0_score, int team1_score, bool hasPlayer, int tour)
		{
			_participants.Add(team0);
			_participants.Add(team1);
			_hasPlayer = hasPlayer;
			_score = new List<int>();
			_score.Add(team0_score);
			_score.Add(team1_score);
			_tour = tour;
		}

		/// <summary>
		/// Each call adds the result again, so it must run once per match. A draw gives each side 1
		/// point; otherwise the winner gets 3 and the loser none. For example, 2-1 gives Team0 3
		/// points and a win, and gives Team1 a loss.
		/// </summary>
		public void ProcessResults ()
		{
			Team0.GamesPlayed++;
			Team1.GamesPlayed++;
			int score0 = GetScore(Team0); 
			int score1 = GetScore(Team1); 
			Team0.ScoredGoals += score0;
			Team0.AllowedGoals += score1;
			Team1.ScoredGoals += score1;
			Team1.AllowedGoals += score0;
			ChampionshipParticipant winner = score0 >= score1 ? Team0 : Team1;
			ChampionshipParticipant looser = score0 < score1 ? Team0 : Team1;
			if (score0 == score1)
			{
				Team0.Score += 1;
				Team0.Draws += 1;
				Team1.Score += 1;
				Team1.Draws += 1;
			}
			else
			{
				winner.Score += 3;
				winner.Wins += 1;
				looser.Loses += 1;
			}
		}

		/// <summary>
		/// Returns the second participant when the first is the player and the first otherwise, so
		/// a pod without the player yields Team0.
		/// </summary>
		public override BaseParticipant GetOpponent ()
		{
			return (BaseParticipant)(_participants[0].IsPlayer ? _participants[1] : _participants[0]);
		}
	}

	public class MatchResult
	{
		public MatchResult ()
		{
		}

		public BaseParticipant Team0 { get; set; }

		public BaseParticipant Team1 { get; set; }
		
		public int Team0Score { get; set; }
		
		public int Team1Score { get; set; }
		
		public int TourNumber { get; set; }
		
		public System.DateTime Date { get; set; }
	}
}

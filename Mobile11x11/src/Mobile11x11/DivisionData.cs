/*
 * Keeps the client-side state of the player's championship division: participants, the scheduled
 * pods of every tour, the current tour and the countdown until the next match. InitDivisionChamp
 * rebuilds it from a server Championship in a fixed order. It builds participants first, then a
 * sorted copy, then pods for each scheduled tour, then scores, because pods look participants up
 * by name and scores look pods up by tour. Play and SkipTimeoutForBoosters send requests to the
 * server. Rewards come from the division configuration and from the progression level matching the
 * division's Skill.
 */
using Library11x11;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mobile11x11
{
	public class DivisionData
	{
		/// <summary>
		/// Raw server participant list from the last InitDivisionChamp, kept alongside the built
		/// ChampionshipParticipant objects.
		/// </summary>
		protected List<selrizo.Participant> _newParticipant;
		protected Division _division;
		protected List<ChampionshipPod> _pods;
		/// <summary>
		/// Pods of CurrentTour. It is null until InitDivisionChamp and is refreshed there and in
		/// UpdateTour.
		/// </summary>
		protected List<ChampionshipPod> _currentTourPods;
		protected List<ChampionshipParticipant> _participants;
		/// <summary>
		/// Same participants as _participants, ordered best first. Player rank and end rewards are
		/// read from this list.
		/// </summary>
		protected List<ChampionshipParticipant> _sortedParticipants;

		protected int _currentTour;
		protected int _number;
		/// <summary>
		/// Countdown until the next match, decreased by Update; zero or less means no wait is
		/// running.
		/// </summary>
		protected float _nextMatchTimeLeft;
		/// <summary>
		/// Number of refreshes bought during the current wait. It selects the next refresh price
		/// and resets to zero when the countdown runs out.
		/// </summary>
		protected int _refreshCount;
		protected bool _isFinished;

		public bool BoughtMatch;

		public DivisionData (Division division)
		{
			_division = division;
			_participants = new List<ChampionshipParticipant> ();
			_pods = new List<ChampionshipPod> ();
			_currentTour = 0;
			_number = division.Number;
			_isFinished = false;
		}

		#region +++++ GETTERS/SETTERS ++++++
		public List<selrizo.Participant> NewParticipants
		{
			get { return _newParticipant; }
		}

		public List<ChampionshipPod> Pods
		{
			get { return _pods; }
		}

		public List<ChampionshipPod> CurrentTourPods
		{
			get { return _currentTourPods; }
		}

		public List<ChampionshipParticipant> Participants
		{
			get { return _participants; }
		}

		public List<ChampionshipParticipant> SortedParticipants
		{
			get { return _sortedParticipants; }
		}

		public int CurrentTour
		{
			get { return _currentTour; }
			set { _currentTour = value; }
		}

		public int Number
		{
			get { return _number; }
		}

		public float NextMatchTimeLeft
		{
			get { return _nextMatchTimeLeft; }
		}

		public int RefreshCount
		{
			get { return _refreshCount; }
		}

		public bool IsFinished
		{
			get { return _isFinished; }
			set { _isFinished = value; }
		}
		#endregion

		/// <summary>
		/// Replaces pods, participants and tour state from the server.
		/// </summary>
		public void InitDivisionChamp (selrizo.Championship champ)
		{
			_pods.Clear();
			_participants.Clear();
			_currentTour = champ.current_tour;
			_isFinished = champ.finished;
			BoughtMatch = champ.bought_match;
			_newParticipant = champ.participants;

			Debug.Log("champ.next_match_time = " + Selravex.Utils.GlobalTimer.UnixTimeStampToDateTime(Utils.ConvertServerTimeFromMs(champ.next_match_time)));
			// The countdown and refresh count change only when the server sends a positive next
			// match time; otherwise the previous values stay. A time already past clamps to zero.
			if(champ.next_match_time > 0)
			{
				_nextMatchTimeLeft = Mathf.Max(Utils.ConvertServerTimeFromMs(champ.next_match_time) - Singleton<Globals>.Instance.GetSelravexTime(), 0f);
				_refreshCount = champ.refresh_cnt;
			}
			ParseParticipants(champ.participants);

			// A new list is built on every init, so the sorted view never keeps participants from
			// an earlier one.
			_sortedParticipants = new List<ChampionshipParticipant>();
			_sortedParticipants.AddRange(_participants);
			SortParticipants();
			
			// Pod tours are numbered 1, 2, … by position in the schedule, while the results loop
			// below looks pods up by tour_number, so the two numberings must agree.
			int idx = 1;
			foreach(selrizo.Tour tour in champ.schedule)
			{
				CreatePods(tour, idx);
				idx++;
			}


			foreach(selrizo.Tour tour in champ.schedule)
			{
				ParseResults(tour.tour_number, tour.match);
			}

			_currentTourPods = _pods.FindAll(p => p.Tour == CurrentTour);
		}

		/// <summary>
		/// dt must be in the same unit as the countdown. When the countdown crosses zero, the
		/// refresh count resets and CHAMPIONSHIP_QUANTITY_RESET fires once; later calls do nothing
		/// until a new time arrives.
		/// </summary>
		public void Update (float dt)
		{
			if (_nextMatchTimeLeft > 0)
			{
				_nextMatchTimeLeft -= dt;
				if (_nextMatchTimeLeft <= 0)
				{
					_refreshCount = 0;
					EventManager.Instance.callEvent(InGameEvent.CHAMPIONSHIP_QUANTITY_RESET,null);
				}
			}
		}

		/// <summary>
		/// Ends the wait at once and fires the same event as Update, but leaves _refreshCount
		/// unchanged.
		/// </summary>
		public void ResetNextMatchTime()
		{
				_nextMatchTimeLeft = 0;
				EventManager.Instance.callEvent(InGameEvent.CHAMPIONSHIP_QUANTITY_RESET,null);
		}

		/// <summary>
		/// Price of the next refresh, indexed by how many were already bought, e.g. GetNextPrice(0)
		/// before the first purchase.
		/// </summary>
		public int GetNextRefreshPrice()
		{
			return Singleton<Globals>.Instance.Parms.ChampionshipParms.RefreshPrice.GetNextPrice(_refreshCount);
		}


		protected void ParseResults(int tour, List<selrizo.Match> matches)
		{
			foreach(selrizo.Match m in matches)
			{
				AddMatchResult(tour, m);
			}
		}

		/// <summary>
		/// Each team name in the schedule must match a parsed participant, since both teams are
		/// read for IsPlayer.
		/// </summary>
		protected void CreatePods(selrizo.Tour tour, int tourNum)
		{
			foreach(selrizo.Match m in tour.match)
			{
				ChampionshipPod pod = new ChampionshipPod();
				ChampionshipParticipant team0 = Participants.Find(p => p.Name == m.team0);
				ChampionshipParticipant team1 = Participants.Find(p => p.Name == m.team1);
				if(team0 == null || team1 == null) Debug.LogWarning("ChampionshipParticipant not found !!!");
				pod.Init(team0,team1,m.team0_score,m.team1_score,team0.IsPlayer || team1.IsPlayer, tourNum);
				_pods.Add(pod);
			}
		}

		public List<ChampionshipPod> GetPods(int tour)
		{
			return _pods.FindAll(p => p.Tour == tour);
		}

		/// <summary>
		/// When the division is finished, all pods count as completed; otherwise only those of
		/// tours before the current one do. Reversing puts the latest tour first, e.g. with tour 3
		/// current, tour 2 pods come before tour 1 pods.
		/// </summary>
		public List<ChampionshipPod> GetCompletedPods()
		{
			List<ChampionshipPod> res = _isFinished ? new List<ChampionshipPod>(_pods) : _pods.FindAll(p => p.Tour < _currentTour);
			res.Reverse();
			return res;
		}

		/// <summary>
		/// Includes the current tour's pods, which are still to be played.
		/// </summary>
		public List<ChampionshipPod> GetUpcomingPods()
		{
			return _isFinished ? new List<ChampionshipPod>() : _pods.FindAll(p => p.Tour >= _currentTour);
		}

		protected void GetCurTourPods()
		{
			_currentTourPods = _pods.FindAll(p => p.Tour == CurrentTour);
		}

		/// <summary>
		/// Round-robin rotation: participant 0 stays fixed while the others shift by tour-1 places,
		/// wrapping within indices 1 to Count-1; the list is then folded so first meets last. With
		/// A, B, C, D and tour 2, B moves to index 2, C to 3 and D wraps to 1, giving A, D, B, C
		/// and the pairs A–C and D–B.
		/// </summary>
		protected List<ChampionshipPod> CreatePods(int tour)
		{
			List<ChampionshipPod> pods = new List<ChampionshipPod>();
			int idx = 0;
			List<ChampionshipParticipant> tempList = new List<ChampionshipParticipant>(_participants);
			for(int i = 1; i < _participants.Count; i++)
			{
				int maxIdx = _participants.Count - 1;
				idx = i + tour - 1;
				if(idx > maxIdx) idx -= maxIdx;
				tempList[idx] = _participants[i];
			}

			int count = tempList.Count;
			int half = tempList.Count / 2;
			
			for(int i = 0; i < half; i++)
			{
				ChampionshipPod pod = new ChampionshipPod();
				pod.AddParticipant(tempList[i]);
				pod.AddParticipant(tempList[count - 1 - i]);
				pod.Tour = tour;

				pods.Add(pod);
			}
			
			return pods;
		}

		/// <summary>
		/// Null before the first init; otherwise the first current-tour pod that involves the
		/// player, or null if there is none.
		/// </summary>
		public ChampionshipPod PlayerPod
		{
			get { return CurrentTourPods == null ? null : CurrentTourPods.Find(p => p.HasPlayer); }
		}

		protected void AddParticipant(selrizo.Participant _participant)
		{
			string teamName = _participant.name;
			bool isPlayer = _participant.is_player;

			// The player's participant gets no configured team. Other participants are matched by
			// name within this division's Teams and get null if no team matches.
			ParmCountryTeam team = isPlayer ? null : _division.Teams.Find(t => t.Name == teamName);
			
			ChampionshipParticipant participant = new ChampionshipParticipant(this, team, isPlayer);
			participant.Init(_participant);

			_participants.Add(participant);
		}

		protected void ParseParticipants(List<selrizo.Participant> _participants)
		{
			foreach(selrizo.Participant p in _participants)
			{
				AddParticipant(p);
			}
		}

		public ChampionshipParticipant GetParticipant(string teamName)
		{
			return _participants == null ? null : _participants.Find(p => p.Name == teamName);
		}

		/// <summary>
		/// Only sends the current tour's result to the server; no local standings, tour or timer
		/// change here. If no participant is the player, self_team_name is left unset.
		/// </summary>
		public void Play(int playerScore, int opponentScore, string opponentName)
		{
			selrizo.ChampionshipMatchResult result = new selrizo.ChampionshipMatchResult();
			result.tour_number = _currentTour;
			result.self_team_score = playerScore;
			result.opponent_team_score = opponentScore;
			foreach(ChampionshipParticipant p in _participants)
			{
				if(p.IsPlayer)
				{
					result.self_team_name = p.Name;
					break;
				}
			}
			result.opponent_team_name = opponentName;

			SFSllxll.Instance.RequestCompleteChampionshipTour(result);
		}

		/// <summary>
		/// Victory money adds the stadium and VIP money bonuses to the configured win reward, while
		/// draw and loss use the configured value alone. Match experience does not come from the
		/// pods: AwardManager computes it with the championship XpMultiplier for every result type,
		/// while other result types leave money and manager experience at zero.
		/// </summary>
		public void GetCurrentMatchPrize(eMatchResultType resultType, out int money, out int xp, out int mxp)
		{
			money = 0;
			xp = 0;
			mxp = 0;
			switch (resultType)
			{
			case eMatchResultType.E_VICTORY:
				money = _division.DivisionReward.WinReward.Money + Singleton<Globals>.Instance.State.StadiumUpgrades.MoneyBonus
					+ Singleton<Globals>.Instance.State.VipRank.MoneyBonus;
				mxp = _division.DivisionReward.WinReward.ManagerExp;
				break;
			case eMatchResultType.E_DRAW:
				money = _division.DivisionReward.DrawReward.Money;
				mxp = _division.DivisionReward.DrawReward.ManagerExp;
				break;
			case eMatchResultType.E_LOSE:
				money = _division.DivisionReward.LoseReward.Money;
				mxp = _division.DivisionReward.LoseReward.ManagerExp;
				break;
			}
			xp = Singleton<AwardManager>.Instance.CalcAwardXP(resultType, Singleton<Globals>.Instance.Parms.ChampionshipParms.XpMultiplier);
		}

		/// <summary>
		/// CompareParticipants orders ascending, so reversing puts the highest Score first, with
		/// goal difference breaking ties. Teams equal on both keys get no guaranteed order, because
		/// List.Sort is unstable.
		/// </summary>
		protected void SortParticipants()
		{
			_sortedParticipants.Sort(CompareParticipants);
			_sortedParticipants.Reverse();
		}

		/// <summary>
		/// A single round robin of Count participants has Count-1 tours. Once CurrentTour reaches
		/// Count, the division finishes and the end reward is paid. For example, with 4 teams,
		/// advancing past tour 3 ends it.
		/// </summary>
		protected void UpdateTour()
		{
			CurrentTour += 1;
			if (CurrentTour < _participants.Count)
			{
				GetCurTourPods();
			}
			else
			{
				IsFinished = true;
				_currentTourPods.Clear();
				GiveEndDivisionReward();
			}
		}

		protected void GiveEndDivisionReward()
		{
			RewardPod reward = GetEndDivisionReward();
			// All four currencies are credited in one chain, including any that are zero.
			Singleton<Globals>.Instance.State.Resources.AddResourceCount(eCurrency.E_MONEY, reward.Money).
				AddResourceCount(eCurrency.E_BOOST, reward.Boosters).AddResourceCount(eCurrency.E_XP, reward.Exp).
					AddResourceCount(eCurrency.E_MANAGER_XP, reward.ManagerExp);
		}

		/// <summary>
		/// Finds the pod of that tour that holds both names, then writes the server scores by
		/// position onto the pod's Team0 and Team1. A match whose pod is absent only logs a
		/// warning.
		/// </summary>
		protected void AddMatchResult(int tour, selrizo.Match match)
		{
			string team0Name = match.team0;
			string team1Name = match.team1;
			List<ChampionshipPod> pods = GetPods(tour);
			ChampionshipPod pod = pods.Find(p => p.Participants.Find(pl => pl.Name == team0Name) != null && p.Participants.Find(pl => pl.Name == team1Name) != null);

			if(pod != null)
			{
				pod.SetScore(pod.Team0, match.team0_score);
				pod.SetScore(pod.Team1, match.team1_score);
			}
			else Debug.LogWarning("AddMatchResult Pod not found !!!!!");
		}

		public List<ChampionshipPod> GetPodsByTour(int tour)
		{
			if(tour > _participants.Count - 1) return null;
			return GetPods(tour);
		}

		/// <summary>
		/// Returns 1 when a ranks above b, meaning more points or equal points with a better goal
		/// difference; returns 0 only when both keys are equal.
		/// </summary>
		protected int CompareParticipants(ChampionshipParticipant a, ChampionshipParticipant b)
		{
			if (a.Score > b.Score) return 1;
			if (a.Score == b.Score && a.GoalsDifference > b.GoalsDifference) return 1;
			if (a.Score == b.Score && a.GoalsDifference == b.GoalsDifference) return 0;
			return -1;
		}

		/// <summary>
		/// Requests an extra match from the server and counts the purchase locally at once, which
		/// raises the next refresh price.
		/// </summary>
		public void SkipTimeoutForBoosters()
		{
			SFSllxll.Instance.RequestBuyChampionshipMatch();
			_refreshCount++;
		}

		/// <summary>
		/// Uses the player's 1-based rank in the sorted table. Ranks 1 and 2 get the first and
		/// second prizes, the last two ranks get the last-place prize, and the ranks between get
		/// the other prize. With 8 teams, ranks 7 and 8 both take LastPlaceReward; with 3 teams,
		/// rank 2 gets SecondPlaceReward because that test comes first.
		/// </summary>
		public RewardPod GetEndDivisionReward()
		{
			ChampParmProgression progress = Singleton<Globals>.Instance.Parms.ChampionshipParms.GetProgression(_division.Skill);
			int count = _sortedParticipants.Count;
			int position = GetPlayerPosition();
			if (position == 1) return progress.FirstPlaceReward;
			if (position == 2) return progress.SecondPlaceReward;
			if (position >= count-1) return progress.LastPlaceReward;
			return progress.OtherPlaceReward;
		}

		/// <summary>
		/// Returns the player's 1-based rank, or -1 if no participant is the player. The table is
		/// sorted only at init, so the rank reflects the last server data.
		/// </summary>
		public int GetPlayerPosition()
		{
			for(int i = 0, n = _sortedParticipants.Count; i < n; i++)
			{
				if(_sortedParticipants[i].IsPlayer) return i+1;
			}
			return -1;
		}
	}
}

/*
 * Models a knockout tournament for one country as one list of two-team pods per stage. The pods
 * are built either by seeding the player at random into the first stage or by rebuilding from
 * saved match history. Play auto-plays every pair without the player and records the player's
 * score. It then collects each pair's winner, and GenerateStage pairs those winners in the next
 * stage once GotoNextStage has moved _stageIdx on. _stageIdx indexes both Country.Stages and
 * _podStages, so the two lists must stay aligned. Opponents get extra skill by how many rounds
 * away they meet the player, and rewards go to the shared game state.
 */
using System;
using System.Collections.Generic;

using selrizo;
using UnityEngine;

namespace Mobile11x11
{
	/// <summary>
	/// A list of pods tagged with the stage it holds; the list constructor copies the given items
	/// into the new list.
	/// </summary>
	public class PodList<T> : List<T> where T : BasePod
	{
		public PodList(List<T> list) : base(list){}
		public PodList(){}

		public eTourStage Stage { get; set; }
	}

	public class TournamentParticipant : BaseParticipant
	{
		/// <summary>
		/// plr flags the player's participant, which both callers in this class build with a null
		/// team.
		/// </summary>
		public TournamentParticipant(WTTournamentData data, int pod, ParmCountryTeam team, bool plr = false) : base(team, plr) 
		{
			Tournament = data;
		}

		public WTTournamentData Tournament { get; set; }

		/// <summary>
		/// Adds the team's base skill, its per-stage addition set by SetStageSkillSummands, and the
		/// tournament country's skill.
		/// </summary>
		public override int GetTeamSkill ()
		{
			int teamSumm = Team.SkillSummand + Team.AdditionalSkillSummand;
			int countrySumm = Tournament.Country.Skill;
			return countrySumm + teamSumm;
		}
	}

	public class TournamentPod : BaseWTPod
	{	
		protected WTTournamentData _tdata;
		/// <summary>
		/// Set by each subclass constructor to tell pairs from groups.
		/// </summary>
		protected eWTStageType _type;  
		protected eTourStage _stage;
		
		public TournamentPod()
		{
			_tdata = null;
			_stage = eTourStage.E_UNDEFINED;
		}

		public eTourStage Stage { get { return _stage; } set { _stage = value; } }
		public WTTournamentData Tournament { get { return _tdata; } set { _tdata = value; } }
	}

	public class TournamentPair : TournamentPod
	{	
		public TournamentPair() { _type = eWTStageType.E_PAIR; }

		/// <summary>
		/// Both getters assume the pair already holds two participants, added through
		/// AddParticipant.
		/// </summary>
		public TournamentParticipant Team0 { get { return (TournamentParticipant)_participants[0]; }}
		public TournamentParticipant Team1 { get { return (TournamentParticipant)_participants[1]; }}
		
		public override BaseParticipant GetOpponent()
		{
			// When neither side is the player this returns Team0.
			return Team0.IsPlayer ? Team1 : Team0;
		}

		public override BaseParticipant GetWinner()
		{
			int score0 = GetScore(Team0), score1 = GetScore(Team1);
			// A draw goes to the player, otherwise to Team1; auto-played pairs are expected to leave no tie.
			return (score0 > score1 || (score0 == score1 && Team0.IsPlayer)) ? Team0 : Team1;
		}
	}

	public class TournamentGroup : TournamentPod
	{	
		public TournamentGroup() { _type = eWTStageType.E_GROUP; }
	}

	public class TournamentData
	{	
		/// <summary>
		/// Position in Country.Stages of the stage being played; it reaches the stage count once
		/// the tournament is finished.
		/// </summary>
		protected int _stageIdx;
		/// <summary>
		/// Stage positions of the player's last played and last won match; -1 means none.
		/// </summary>
		protected int _lastPlayerPlayed;
		protected int _lastPlayerWon;
		
		protected eTourStage _completedStage;
		protected eTourStage _previousCompletedStage;

		/// <summary>
		/// One pod list per country stage, in the same order as Country.Stages.
		/// </summary>
		protected List<PodList<BasePod>> _podStages;

		public TournamentData()
		{
			_stageIdx = 0;
			_completedStage = eTourStage.E_UNDEFINED;
			_lastPlayerPlayed = -1;
			_lastPlayerWon = -1;
			_podStages = new List<PodList<BasePod>>();

		}
	}

	public class WTTournamentData : TournamentData
	{	
		protected int _countryId;
		protected WTParmCountry _countryParm;
		
		public WTTournamentData()
		{
			_countryId = -1;
			IsLost = false;
		}

		/// <summary>
		/// Turns the pods of the player's last played stage into WTMatch records holding both
		/// scores, penalties and team names, the shape CreateTournamentPair reads back. List.Find
		/// returns null when no stage list matches, so this expects WasPlayed to be true.
		/// </summary>
		public List<WTMatch> GetLastStageMatchesInfo()
		{
			List<WTMatch> matches = new List<WTMatch>();
			PodList<BasePod> pods = _podStages.Find(ps => ps.Stage == LastPlayerStage);
			
			foreach(BasePod p in pods)
			{
				TournamentPod tp = (TournamentPod)p;

				int score0 = tp.GetScore(tp.GetParticipant(0));
				int score1 = tp.GetScore(tp.GetParticipant(1));

				int pen0 = tp.GetPenaltyScore(tp.GetParticipant(0));
				int pen1 = tp.GetPenaltyScore(tp.GetParticipant(1));

				WTMatch match = new WTMatch();
				match.score0 = score0;
				match.score1 = score1;
				match.penalty0 = pen0;
				match.penalty1 = pen1;
				match.team0 = p.Participants[0].Name;
				match.team1 = p.Participants[1].Name;

				matches.Add(match);
			}
			return matches;
		}
		
		protected TournamentPair AddPair()
		{
			// Takes its stage from CurrentStage, so _stageIdx must already point at the stage
			// being filled.
			return new TournamentPair() {Tournament = this, Stage = CurrentStage};
		}

		protected TournamentPair CreateTournamentPair(int idx, WTMatch match, eTourStage stage)
		{
			// Teams are matched by name. A name missing from the country's teams leaves a null
			// team, and that participant becomes the player.
			ParmCountryTeam t0 = Country.Teams.Find(t => t.Name == match.team0);
			ParmCountryTeam t1 = Country.Teams.Find(t => t.Name == match.team1);
			
			TournamentParticipant tp0 = new TournamentParticipant(this, idx, t0, t0 == null);
			TournamentParticipant tp1 = new TournamentParticipant(this, idx, t1, t1 == null);

			Debug.Log("Init TP0: "+tp0.Name);
			Debug.Log("Init TP1: "+tp1.Name);
			
			TournamentPair pair = new TournamentPair();
			pair.Tournament = this;
			pair.Stage = stage;
			pair.AddParticipant(tp0);
			pair.AddParticipant(tp1);

			pair.SetScore(tp0, match.score0);
			pair.SetScore(tp1, match.score1);
			
			pair.SetPenaltyScore(tp0, match.penalty0);
			pair.SetPenaltyScore(tp1, match.penalty1);
			
			return pair;
		}
		
		/// <summary>
		/// Rebuilds a saved tournament. It fills every stage in the history with its matches,
		/// resumes at the last stage played and pairs that stage's winners into the next stage.
		/// History must hold at least one entry, since history[0] is read directly.
		/// </summary>
		public void InitTournament(Tournament tournamentInfo)
		{
			List<TournamentParticipant> pList = new List<TournamentParticipant>();
			Country = Globals.Instance.Parms.WorldTourParms.GetCountry(tournamentInfo.country);

			foreach (eTourStage stage in Country.Stages)
			{
				PodList<BasePod> pods = new PodList<BasePod>();
				pods.Stage = stage;
				_podStages.Add(pods);
			}

			eTourStage lastStage = eTourStage.E_UNDEFINED;

			// History stage numbers count back from the final, so ascending order puts the latest
			// played stage first; this makes history[0] the resume point below.
			tournamentInfo.history.Sort( (a,b) => {
				if (a.stage == b.stage) return 0;
				return a.stage > b.stage ? 1 : -1;
			} );

			foreach (TournamentHistory history in tournamentInfo.history)
			{
				// A history stage of 0 maps to E_FINAL, and 1 maps to the enum value just below
				// it.
				lastStage = (eTourStage)((int)eTourStage.E_FINAL - history.stage);
				
				int i = 0;
				foreach (WTMatch match in history.match)
				{
					PodList<BasePod> podList = GetStagePods(lastStage);
					TournamentPair pair = CreateTournamentPair(i, match, lastStage);
					podList.Add(pair);
					i ++;
				}
			}

			eTourStage lastPlayedStage = (eTourStage)((int)eTourStage.E_FINAL - tournamentInfo.history[0].stage);
			_stageIdx = _podStages.FindIndex(pl => pl.Stage == lastPlayedStage);
			// Both markers point at the resumed stage, so the player counts as having played and
			// won it.
			_lastPlayerPlayed = _stageIdx;
			_lastPlayerWon = _stageIdx;

			PodList<BasePod> playedPods = GetStagePods(lastPlayedStage);

			// Winners are collected in pod order, which GenerateStage turns into the next stage's
			// pairings.
			foreach (TournamentPair tp in playedPods)
			{
				pList.Add((TournamentParticipant)tp.GetWinner());
			}

			if(GotoNextStage())
			{
				GenerateStage(pList);
			}
			else
			{
				Globals.Instance.State.WorldTour.EndTournament();
			}
			
			SetStageSkillSummands();

			// Finds the next stage by adding one to the enum value. If the resumed stage was the
			// last one, nothing matches and the Init loop is skipped.
			PodList<BasePod> nextStagePods = _podStages.Find(ps => (int)ps.Stage == (int)lastPlayedStage+1);
			if (nextStagePods != null)
			foreach (TournamentPod tp in nextStagePods)
			{
				foreach(TournamentParticipant p in tp.Participants)
				{
					p.Init();
				}
			}

			// Earlier progress in this country; prize methods pay only for stages beyond it.
			PreviousCompletedStage = Globals.Instance.State.WorldTour.GetLastPassedStage(Country);
		}

		/// <summary>
		/// Starts a fresh tournament and needs Country set first. It builds the empty stage lists,
		/// then fills the first stage with PodCount*2 teams: the player at a random slot and the
		/// rest taken from Country.Teams in order.
		/// </summary>
		public void InitTournament()
		{
			foreach (eTourStage stage in Country.Stages)
			{
				PodList<BasePod> p = new PodList<BasePod>();
				p.Stage = stage;
				_podStages.Add(p);
			}

			_stageIdx = 0;
			int teamnum = PodCount(CurrentStage) * 2;
			// Random.Range with int arguments excludes the upper bound, so the slot is 0 to
			// teamnum-1.
			int playerindex = UnityEngine.Random.Range(0, teamnum);
			TournamentPair tp = null;

			for (int i = 0, ci = 0; i < teamnum; i ++)
			{
				// Every even slot opens a new pair, so slots 2k and 2k+1 share pod k. With
				// E_QUATER first and playerindex 5, pod 2 holds team 4 and the player, and teams 0
				// to 6 of Country.Teams are used.
				if((i % 2) == 0)
				{
					tp = AddPair();
					Pods.Add(tp);
				}
				
				TournamentParticipant tpar = null;
				if (i == playerindex)
				{
					tpar = new TournamentParticipant(this, i, null, true);
					tp.AddParticipant(tpar);
				}
				else
				{
					// ci advances only for non-player slots, so Country.Teams needs at least
					// teamnum - 1 entries.
					tpar = new TournamentParticipant(this, i, Country.Teams[ci], false);
					tp.AddParticipant(tpar);
					ci ++;
				}
			}

			SetStageSkillSummands();

			foreach (TournamentPod tp2 in Pods)
			{
				foreach(BaseParticipant p in tp2.Participants)
				{
					p.Init();
				}
			}

			PreviousCompletedStage = Globals.Instance.State.WorldTour.GetLastPassedStage(Country);
		}
		
		public void InitTournament(WTParmCountry country)
		{
			Country = country;
			InitTournament();
		}
		
		/// <summary>
		/// Gives every non-player in the current stage an AdditionalSkillSummand from
		/// Country.StageSkillSummands, chosen by how far through the bracket its slot sits from the
		/// player's.
		/// </summary>
		private void SetStageSkillSummands()
		{
			int teams = PodCount(CurrentStage) * 2;

			int playerIndex = 0;
			bool playerFound = false;

			//looking for player team index
			for (int i = 0, ci = Pods.Count; i < ci; i ++)
			{
				var p = Pods[i];
				if (p.HasPlayer)
				{
					for (int j = 0, cj = p.Count; j < cj; j ++)
					{
						TournamentParticipant tp = (TournamentParticipant)p.Participants[j];
						
						if (tp.IsPlayer)
						{
							// Flat slot number, pod index times pod size plus position; it stays 0
							// if no pod holds the player.
							playerIndex = cj * i + j;
							playerFound = true;
							break;
						}
					}
				}
				if (playerFound) {break;}
			}
			
			
			//Setup teams skill addition
			for (int i = 0, ci = Pods.Count; i < ci; i ++) {
				for (int j = 0; j < Pods[i].Participants.Count; j ++) {
					TournamentParticipant tp = (TournamentParticipant)Pods[i].Participants[j];
					// The slot number 2*i+j assumes two participants per pod, matching the pairs
					// this class builds.
					if(!tp.IsPlayer) 
					{
						//setup team skillAddition

						int index = GetSkillSummandIndex(playerIndex, 2 * i + j, teams);
						int skill = Country.StageSkillSummands[index];
						
						tp.Team.AdditionalSkillSummand = skill;
					}
				}
			}
		}
		
		private void InitPlayers()
		{
			for (int i = 0, ci = Pods.Count; i < ci; i ++) {
				for (int j = 0; j < Pods[i].Participants.Count; j ++) {
					((TournamentPod)Pods[i]).GetParticipant(j).Init();
				}
			}
		}
		
		/// <summary>
		/// Returns 0 for the player itself. Otherwise it starts at the last summand index and steps
		/// down once each time a halved slot range still keeps the player and slot i on the same
		/// side of its midpoint, so later-round opponents get later indexes. With teamnum 8 and
		/// player 5, slot 0 splits at 3.5 at once and gets Count-1, slot 6 splits at 5.5 and gets
		/// Count-2, and partner slot 4 splits only at 4.5, getting Count-3.
		/// </summary>
		private int GetSkillSummandIndex(int playerIndex, int i, int teamnum)
		{
			if(playerIndex == i) return 0;

			int index = Country.StageSkillSummands.Count - 1;
			int min = 0;
			int max = teamnum;

			int half = min + ((max - min) / 2);
			float mid = (half - 0.5f);

			// The product is positive only when both slots lie on the same side of mid, and the
			// loop runs while that holds.
			bool separeted = ((playerIndex - mid) * (i - mid)) > 0;
			while (separeted) 
			{
				if (playerIndex > mid) {
					min = half;
				} else {
					max = half; 
				}
				half = min + ((max - min) / 2);
				mid = (half - 0.5f);
				separeted = ((playerIndex - mid) * (i - mid)) > 0;
				
				index --;
				// Running out of summands logs a warning and falls back to index 0.
				if (index < 0) 
				{
					UnityEngine.Debug.LogWarning("SkillSummandIndex < 0");
					return 0;
				}
			}
			return index;
		}
		
		/// <summary>
		/// Empties each stage's pod list but keeps the lists themselves and Country. Progress
		/// markers are cleared, while PreviousCompletedStage is left as it was.
		/// </summary>
		public void Reset()
		{
			foreach(PodList<BasePod> p in _podStages)
			{
				p.Clear();
			}
			_stageIdx = 0;
			_lastPlayerWon = -1;
			_lastPlayerPlayed = -1;
			_completedStage = eTourStage.E_UNDEFINED;
			IsLost = false;
			UnityEngine.Debug.Log("Reset");
		}

		/// <summary>
		/// True once GotoNextStage has stepped past the last stage.
		/// </summary>
		public bool IsFinished { get { return _stageIdx >= Country.Stages.Count; } }
		
		public bool IsLost { get; set; }

		public bool WasPlayed { get { return LastPlayerStage != eTourStage.E_UNDEFINED; } }
		public bool IsLastStage { get { return _stageIdx == Country.Stages.Count - 1; } }
		public bool IsFirstStage { get { return _stageIdx == 0; } }

		public WTParmCountry Country { 
			get {return _countryParm;} 
			set {
				_countryId = value.CountryId;
				_countryParm = value;
			} 
		}
		public eTourStage CompletedStage { get { return _completedStage; } set { _completedStage = value; } }
		public eTourStage PreviousCompletedStage { get { return _previousCompletedStage; } set { _previousCompletedStage = value; } }
		/// <summary>
		/// First place needs a won final and second place a played but lost final; any other
		/// outcome is E_UNDEFINED.
		/// </summary>
		public eWTPlayerResult Result
		{
			get 
			{
				if (LastPlayerWon == eTourStage.E_FINAL)
				{
					return eWTPlayerResult.E_FIRST_PLACE;
				}
				else if (LastPlayerStage == eTourStage.E_FINAL)
				{
					return eWTPlayerResult.E_SECOND_PLACE;
				}
				else {return eWTPlayerResult.E_UNDEFINED;}
			}
		}
		public eTourStage CurrentStage
		{
			get {
				// A finished tournament reports E_FINAL rather than indexing past the stage list.
				return IsFinished ? eTourStage.E_FINAL : Country.Stages[_stageIdx];}
		}
		public eTourStage LastPlayerStage
		{
			// An index of -1, or one out of range, yields E_UNDEFINED.
			get {return (_lastPlayerPlayed >= 0 && _lastPlayerPlayed < Country.Stages.Count) ? Country.Stages[_lastPlayerPlayed] : eTourStage.E_UNDEFINED;}
		}
		public eTourStage LastPlayerWon
		{
			get {return (_lastPlayerWon >= 0 && _lastPlayerWon < Country.Stages.Count) ? Country.Stages[_lastPlayerWon] : eTourStage.E_UNDEFINED;}
		}

		/// <summary>
		/// True only for a stage in the country's list whose position comes before the current
		/// stage index.
		/// </summary>
		public bool IsStageComplete(eTourStage stage)
		{
			int idx = Country.Stages.IndexOf(stage);
			if (idx >=0)
			{
				if (_stageIdx > idx)
				{
					return true;
				}
			}
			return false;
		}

		public void UpdateCompletedStage()
		{
			PreviousCompletedStage = CompletedStage;
		}
		
		public void GetCurrentMatchPrize(out int money, out int xp)
		{
			// A player who won the stage last played gets a victory. When neither value is set,
			// both are E_UNDEFINED, and this also counts as a victory.
			eMatchResultType result = (LastPlayerStage == LastPlayerWon) ? eMatchResultType.E_VICTORY : eMatchResultType.E_LOSE;
			GetCurrentMatchPrize(result, out money, out xp);
		}

		public void GetCurrentMatchPrize(eMatchResultType result, out int money, out int xp)
		{
			xp = AwardManager.Instance.CalcAwardXP(result, 1f);
			// XP comes from the award manager with factor 1. Money is paid only for a victory and
			// is the sum of the stadium and VIP money bonuses.
			money = (result == eMatchResultType.E_VICTORY ? (Globals.Instance.State.StadiumUpgrades.MoneyBonus + Globals.Instance.State.VipRank.MoneyBonus) : 0);
		}

		/// <summary>
		/// Adds the prize of every country stage up to and including the last stage the player won.
		/// Boosters are given only for winning the final when the final was not already completed
		/// before.
		/// </summary>
		public void GetCurrentTournamentPrize(out int money, out int boosters)
		{
			money = 0;
			foreach (eTourStage s in Country.Stages)
			{
				if (s <= LastPlayerWon)
				{
					int m;
					GetStagePrize(s, out m);
					money += m;
				}
			}
			boosters = (LastPlayerWon == eTourStage.E_FINAL && PreviousCompletedStage != eTourStage.E_FINAL ? _countryParm.Boosters : 0);
		}

		public void GetStagePrize(eTourStage stage, out int money)
		{
			// Stages at or before PreviousCompletedStage pay nothing, so replaying a country pays
			// only for new progress.
			money = (PreviousCompletedStage < stage) ? Country.GetStagePrize(stage) : 0;
		}

		public TournamentPod PlayerPod { get { return Pods == null ? null : (TournamentPod)Pods.Find(p => p.HasPlayer); } }
		
		public PodList<BasePod> Pods { get { return GetStagePods(CurrentStage); } }
		
		/// <summary>
		/// Finds a stage's list through its position in Country.Stages; a stage the country lacks
		/// logs a warning and returns null.
		/// </summary>
		public PodList<BasePod> GetStagePods(eTourStage stage)
		{
			int idx = Country.Stages.IndexOf(stage);
			if (idx >= 0)
			{
				return _podStages[idx];
			}
			UnityEngine.Debug.LogWarning("Tournament Data. Stage is not defined");
			return null;
		}
		
		/// <summary>
		/// Resolves the current stage. Every pair without the player is auto-played, the player's
		/// result is written from the arguments, and each pair's winner moves into the next stage.
		/// After the last stage the tournament prize is awarded. The default arguments put the
		/// player's score below the opponent's, so they count as a loss.
		/// </summary>
		public void Play(int playerScore = -1, int opponentScore = 0, int penaltyPlayer = -1, int opponentPenalty = -1)
		{
			PodList<BasePod> pods = Pods;
			
			List<TournamentParticipant> participants = new List<TournamentParticipant>();
			
			foreach (TournamentPair pair in pods)
			{
				if (!pair.HasPlayer)
				{
					pair.AutoPlay();
				}
			}
			
			TournamentPod playerPod = PlayerPod;
			
			if (playerPod != null)
			{
				_lastPlayerPlayed = _stageIdx;
				// A draw counts as a win here, matching the tie rule in TournamentPair.GetWinner.
				if (playerScore >= opponentScore)
				{
					_lastPlayerWon = _stageIdx;
					// IndexOf gives -1 for E_UNDEFINED, so the first win always sets
					// CompletedStage; after that it only moves forward.
					if (_lastPlayerWon > Country.Stages.IndexOf(CompletedStage))
					{
						CompletedStage = LastPlayerWon;
					}
				}
				else
				{
					UnityEngine.Debug.Log("IsLost = true;");
					IsLost = true;
				}
				
				TournamentParticipant tp = (TournamentParticipant)playerPod.GetPlayer();
				TournamentParticipant tp2 = (TournamentParticipant)playerPod.GetOpponent();
				
				playerPod.SetScore(tp, playerScore);
				playerPod.SetScore(tp2, opponentScore);

				playerPod.SetPenaltyScore(tp, penaltyPlayer);
				playerPod.SetPenaltyScore(tp2, opponentPenalty);
				
				AwardPlayerMatch();
				
			}
			
			foreach (TournamentPair pair in pods)
			{
				participants.Add((TournamentParticipant)pair.GetWinner());
			}
			
			if (GotoNextStage())
			{
				GenerateStage(participants);
				// After a loss the player is no longer in the bracket. Play then recurses with
				// default scores and auto-plays each remaining stage until GotoNextStage returns
				// false.
				if (playerScore < opponentScore)
				{
					if (_stageIdx <= Country.Stages.Count - 1)
					{
						Play();
					}
				}
			}
			else
			{
				AwardPlayerTournament();
				Globals.Instance.State.WorldTour.EndTournament();
			}
		}
		
		/// <summary>
		/// Pairs participants in list order, 0 with 1 and 2 with 3, into the current stage's pods,
		/// so GotoNextStage must run first.
		/// </summary>
		protected void GenerateStage(List<TournamentParticipant> participants)
		{
			PodList<BasePod> pods = Pods;
			TournamentPair pair = null;
			for (int i = 0; i < participants.Count; i ++)
			{
				if((i % 2) == 0)
				{
					pair = AddPair();
					pods.Add(pair);
				}
				
				pair.AddParticipant(participants[i]);
			}
		}
		
		protected void AwardPlayerMatch()
		{
			UnityEngine.Debug.Log("<WorldTour> : In AwardPlayerMatch");
			
			int money = 0, xp = 0;
			GetCurrentMatchPrize(out money, out xp);

			Globals.Instance.State.Resources.AddResourceCount(eCurrency.E_MONEY, money);
			Globals.Instance.State.Resources.AddResourceCount(eCurrency.E_XP, xp);
			MonoBehaviourSingleton<ActionLogManager>.Instance.SaveAction(string.Format("Add reward from worldtour match money {0} xp {1}",money,xp));
		}
		
		protected void AwardPlayerTournament()
		{
			UnityEngine.Debug.Log("<WorldTour> : In AwardPlayerTournament");
			
			// Any LastPlayerWon value not listed here sets no medal.
			switch (LastPlayerWon)
			{
			case eTourStage.E_FINAL:
				Globals.Instance.State.WorldTour.SetMedal(Country, eMedal.E_MEDAL_GOLD);
				break;
			case eTourStage.E_SEMI:
				Globals.Instance.State.WorldTour.SetMedal(Country, eMedal.E_MEDAL_SILVER);
				break;
			case eTourStage.E_QUATER:
				Globals.Instance.State.WorldTour.SetMedal(Country, eMedal.E_MEDAL_QUATER);
				break;
			case eTourStage.E_EIGHTS:
				Globals.Instance.State.WorldTour.SetMedal(Country, eMedal.E_MEDAL_EIGHTS);
				break;
			case eTourStage.E_UNDEFINED:
				Globals.Instance.State.WorldTour.SetMedal(Country, eMedal.E_MEDAL_NONE);
				break;
			}
			
			int money = 0, boosters = 0;
			
			GetCurrentTournamentPrize(out money, out boosters);
			
			Globals.Instance.State.Resources.AddResourceCount(eCurrency.E_MONEY, money);
			Globals.Instance.State.Resources.AddResourceCount(eCurrency.E_BOOST, boosters);
			
			EventManager.Instance.callEvent(InGameEvent.WT_MEDAL_COUNT_CHANGE);
			MonoBehaviourSingleton<ActionLogManager>.Instance.SaveAction(string.Format("Add reward from worldtour money {0} booster {1}",money,boosters));
		}
		
		protected bool GotoNextStage()
		{
			// The index advances even when no stage remains, which makes IsFinished true.
			_stageIdx ++;
			if (_stageIdx < Country.Stages.Count)
			{
				return true;
			}
			return false;
		}
		
		protected void AutoPlay()
		{
			foreach(TournamentPod pod in Pods)
			{
				pod.AutoPlay();
			}
		}

		public void EndTournament()
		{
			Debug.Log("WT: EndTournament");
		}
		
		/// <summary>
		/// Pods per knockout stage, with two teams each; any other stage logs a warning and gives
		/// 0.
		/// </summary>
		public static int PodCount(eTourStage stage)
		{
			switch (stage)
			{
			case (eTourStage.E_EIGHTS) : return 8;
			case (eTourStage.E_QUATER) : return 4;
			case (eTourStage.E_SEMI) : return 2;
			case (eTourStage.E_FINAL) : return 1;
			default:
				UnityEngine.Debug.LogWarning("Tournament Data. PodCount. Stage is not defined");
				return 0;
			}
		}
	}
}

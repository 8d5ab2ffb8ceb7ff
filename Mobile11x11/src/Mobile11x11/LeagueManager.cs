/*
 * Keeps the player's PvP league state: league and division levels, points, penalty end time,
 * season dates and the sorted member list. Server events from EventManager update this state.
 * Season-end and league-change results are held in flags, which CoroutineCheck turns into a reward
 * request or a league-up dialog once the UI allows it. The reward and league-up dialogs then chain
 * through DIALOG_CLOSED into the heal dialogs and, after a lost PvP league match, a defeat dialog.
 * InitFromProfile loads the starting values and registers the manager for the season-finish
 * notification.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using selrizo;
using selrizo.pvp;
using Newtonsoft.Json;

namespace Mobile11x11
{
	public class LeagueManager : INotifiableInterface, ICoroutineInstance
	{
		public const int NOTIFICATION_DELAY = 3600; // 60 * 60 = 3600 seconds = 1 hour 
		public LeagueManager()
		{
			_mulct = 0;
			
			// Sets the league id to 0 so IsInitialized reads false until a league arrives from the
			// server or the profile.
			Deinitialize();
			
			EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_LEAGUE_RESPONSE, UpdateLeague);
			EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_LEAGUE_CHANGE, ChangeLeague);
			EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_SEASON_ASSIGN, UpdateSeason);
            EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_SEASON_END, EndSeason);
			EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_SEASON_REWARD_RECEIVED, ReceiveSeasonReward);
			EventManager.Instance.addEventListener(InGameEvent.UI_PVP_SEASON_REWARD_RECEIVED, UISeasonRewardDialog);
			EventManager.Instance.addEventListener(InGameEvent.UI_LEAGUE_UP_DIALOG, UILeagueChangeDialog);
		}
		
		#region Properties

			/// <summary>
			/// A league id of 0 means no league; EndSeason and the constructor both put it back to
			/// 0.
			/// </summary>
			public bool IsInitialized { get { return CurrentLeagueID > 0; } }
			
			public long CurrentLeagueID { get { return _leagueId; } }
			public int CurrentLeague { get { return _leagueLevel; } }
			public int CurrentDivisionLevel { get { return _divisionLevel; } }
			public int CurrentPoints { get { return _points; } }
			/// <summary>
			/// True whenever an end time is stored, even once that time has passed; only ResetMulct
			/// or the setter clear it.
			/// </summary>
			public bool IsPvPMulct { get { return _mulct > 0; } }
			/// <summary>
			/// The stored value and the server time are in milliseconds; dividing by 1000 gives
			/// seconds. An end time 90000 ms ahead reads 90. The setter stores the raw value, not
			/// seconds.
			/// </summary>
			public long MulctLeft { get { return (_mulct - Singleton<Globals>.Instance.TimeInfo.ServerTime)/1000; } set { _mulct = value; } }
			
			/// <summary>
			/// When the level has no parameters, falls back to the league whose division has the
			/// highest minimum at or below the current points.
			/// </summary>
			public LeagueParamsInfo.LeagueParam CurrentLeagueParam
			{
				get
				{
					LeagueParamsInfo.LeagueParam param = Singleton<Globals>.Instance.Parms.LeaguesInfo.GetLeagueParam(CurrentLeague);
					if (param == null)
					{
						param = Singleton<Globals>.Instance.Parms.LeaguesInfo.GetLeagueParam(Singleton<Globals>.Instance.Parms.LeaguesInfo.GetLeagueNumberByPoints(_points));
					}
					return param;
				}
			}
			
			public LeagueParamsInfo.LeagueParam NextLeagueParam
			{
				get
				{
					return Singleton<Globals>.Instance.Parms.LeaguesInfo.GetLeagueParam(CurrentLeague + 1);
				}
			}
			
			public List<PvPLeagueMember> CurrentLeagueMembers { get { return _leagueMembers; } }

			public LeagueParamsInfo.LeagueDivisionParam CurrentDivisionParam
			{
				get
				{
					return CurrentLeagueParam.GetDivisionById(CurrentDivisionLevel);
				}
			}
			
			public LeagueParamsInfo.LeagueDivisionParam NextDivisionParam
			{
				get
				{
					// Division ids count down toward the top of a league, so the next division up
					// is the current id minus 1; this is null when already in the top division.
					return CurrentLeagueParam.GetDivisionById(CurrentDivisionLevel - 1);
				}
			}
			
			public int MinimumPointsForNextLeague
			{	
				get
				{
                    // From the top division of a league this falls through to division 3 of the
                    // next league; if there is no next league the current division is used.
                    LeagueParamsInfo.LeagueParam nextLeague = NextLeagueParam;
                    var div = NextDivisionParam ?? (nextLeague != null ? nextLeague.GetDivisionById(3) : CurrentDivisionParam);
				   return div.MinimumPoints;
				}
			}			
			
			public long StartDate { get; set; }
			
			public long EndDate { get; set; }
			
			/// <summary>
			/// Seconds left until EndDate by server time; negative once the season has ended.
			/// </summary>
			public long TimeLeft { get { return (EndDate - Singleton<Globals>.Instance.TimeInfo.ServerTime)/1000; } }
		#endregion
		
		public void Init(PvPLeague league)
		{
			_leagueId = league.league_id;
			_leagueLevel = league.league_level;
			_divisionLevel = league.division_level;
			_leagueMembers = league.members;
            // Highest points first; equal points are ordered by profile id, highest first.
            _leagueMembers.Sort(
                delegate (PvPLeagueMember x, PvPLeagueMember y) 
                { 
                    return x.league_points == y.league_points ? y.profile_id.CompareTo(x.profile_id) : y.league_points.CompareTo(x.league_points); 
                } 
            );
		}
		
		public void InitFromProfile(PublicProfile profile)
		{
			ProfilePvPLeague pvpLeagueProf = profile.detailed_profile.pvp_league;
			
			// The penalty end time comes from the profile in server milliseconds and feeds
			// MulctLeft.
			_mulct = pvpLeagueProf.mulct_end;

			EndDate = profile.season_end_date;			
			_leagueId = pvpLeagueProf.league_id;
			_leagueLevel = pvpLeagueProf.league_level;
			_divisionLevel = pvpLeagueProf.division_level;
			_points = pvpLeagueProf.points;
			
			// Register ignores repeats, so loading the profile again adds no second notification
			// source.
			Singleton<LocalNotificationController>.Instance.Register(this);
			Debug.Log(string.Format("Inited from profile: Current League ({0}) CurrentPoints ({1}) SeasonEnd ({2})", CurrentLeagueID, CurrentPoints, profile.season_end_date)); 
		}
		
		public void ResetMulct()
		{
			_mulct = 0;
		}
		
		/// <summary>
		/// Called by LocalNotificationController; schedules the season-finish reminder TimeLeft
		/// seconds ahead, only when PvP league play is available.
		/// </summary>
		public void SetNotifications()
		{
			if (Singleton<Globals>.Instance.IsPvPLeagueAvailable()) // if unlocked
			{
				long delay = TimeLeft;
				string title = (string)Localization.Get("push_league_season_finish_title");
				string message = (string)Localization.Get("push_league_season_finish");
				
				Singleton<LocalNotificationController>.Instance.SetNotification(title, message, delay);
			}
		}
		
		public void SetChangeSeason(SeasonReward seasonReward, bool request)
		{
			_seasonReward = seasonReward;
			_seasonIsEnd = true;
			_seasonRewardReq = request;
		}
		
		public void AddPoints(int points)
		{
			_points += points;
			EventManager.Instance.callEvent(InGameEvent.PVP_RATING_COUNT_CHANGE, _points);
		}

		/// <summary>
		/// Yields one frame at a time until CheckUIFlags reports nothing is waiting on the UI.
		/// </summary>
		public IEnumerator CoroutineCheck()
		{
			Debug.Log("League CoroutineCheck BEGIN");

			do
			{
				yield return 0f;
			}
			while (!CheckUIFlags());

			Debug.Log("CheckUIFlags BREAK");
			Debug.Log("League CoroutineCheck END");
		}

		/// <summary>
		/// Returns false only when a league-change dialog is waiting and the UI is still mounting,
		/// so the coroutine tries again next frame. After a season end with a reward request, it
		/// sends the request and clears both season flags. After a season end without a request it
		/// returns true and leaves the flags set.
		/// </summary>
		protected bool CheckUIFlags()
		{
			if (_seasonIsEnd)
			{
				if (_seasonRewardReq)
				{
					if (_seasonRewardReq)
					{
						SFSllxll.Instance.RequestSeasonReward();
						_seasonRewardReq = false;
						_seasonIsEnd = false;
					}
				}
			}
			else if (_showLeagueChangeRequired)
			{
				if (!UIRoot11x11.MountingInProcess)
				{
					EventManager.Instance.callEvent(InGameEvent.UI_LEAGUE_UP_DIALOG, null);
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		#region SFS events

		/// <summary>
		/// Replaces league state from the payload and tells open league dialogs to refresh.
		/// </summary>
		protected void UpdateLeague(ExtentionBehaviour.CallEventArgs callEventArgs)
		{
			Debug.Log("League::UpdateLeague");
			PvPLeague newLeague = callEventArgs.Content as PvPLeague;			
			Init(newLeague);

			EventManager.Instance.callEvent(InGameEvent.UI_LEAGUE_DIALOG_UPDATE, null);
		}
		
		protected void ChangeLeague(ExtentionBehaviour.CallEventArgs callEventArgs)
		{
			Debug.Log("League::ChangeLeague");
			PvPLeague newLeague = callEventArgs.Content as PvPLeague;
			
			Init(newLeague);
			
			// Moving into league 1 never sets the league-change dialog flag.
			if (newLeague.league_level != 1) // 1 - Rookie
			{
				_showLeagueChangeRequired = true;
			}
		}
		
		protected void UpdateSeason(ExtentionBehaviour.CallEventArgs callEventArgs)
		{
			Debug.Log("League::UpdateSeason");
            
			PvpSeason season = callEventArgs.Content as PvpSeason;
			
			if (season != null)
				UpdateFromSeasonChange(season);
			else
				Debug.LogError("UpdateSeason error - season is NULL");
		}
	
		/// <summary>
		/// The reward is only requested when a league was active before the end. Deinitialize runs
		/// after that check because it sets the id to 0.
		/// </summary>
		protected void EndSeason(ExtentionBehaviour.CallEventArgs callEventArgs)
		{
            Debug.Log("EndSeason");
            Debug.Log("CurrentLeagueID " + CurrentLeagueID);
            if (CurrentLeagueID > 0)
            {
                SetChangeSeason(null, true);
            }

            Deinitialize();
            EventManager.Instance.callEvent(InGameEvent.UI_LEAGUE_DIALOG_UPDATE, null);
		}
		
		protected void Deinitialize()
		{
			_leagueId = 0;
			_leagueMembers = null;
		}
		#endregion
		
		#region Private
		private void UpdateFromSeasonChange(PvpSeason season)
		{
			Debug.Log("League::UpdateFromSeasonChange");
			StartDate = season.start_date;
			Debug.Log("UpdateFromSeasonChange " + season.finish_date); 
			EndDate = season.finish_date;
		}
		
		/// <summary>
		/// Adds each reward delta to the player's resources, replaces the points with the server
		/// total, then raises the UI event that UISeasonRewardDialog handles in this class.
		/// </summary>
		private void ReceiveSeasonReward(ExtentionBehaviour.CallEventArgs args)
		{
			SeasonReward reward = args.Content as SeasonReward;
			Singleton<Globals>.Instance.State.Resources.AddResourceCount(eCurrency.E_BOOST, reward.reward.boosters.delta)
													   .AddResourceCount(eCurrency.E_MONEY, reward.reward.money.delta)
													   .AddResourceCount(eCurrency.E_XP, reward.reward.xp.delta)
													   .AddResourceCount(eCurrency.E_MANAGER_XP, reward.reward.manager_xp.delta);
			_points = reward.points;
			
			EventManager.Instance.callEvent(InGameEvent.UI_PVP_SEASON_REWARD_RECEIVED, reward);
		}

		protected void UISeasonRewardDialog(ExtentionBehaviour.CallEventArgs callEventArgs)
		{
			Debug.Log("League::UISeasonEndDialog");

			SeasonReward reward = callEventArgs.Content as SeasonReward;

			LeagueFinishDialog.Show(reward);

			// When the league-up dialog is still pending, its own handler subscribes instead, so
			// ShowDialogs runs after the last of the two dialogs.
			if (!ShowLeagueChangeRequired)
			{
				EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, ShowDialogs);
			}

			// Clearing these makes EndSeasonDialogRequired false for the ShowDialogs check that
			// runs once the dialog closes.
			_seasonIsEnd = false;
			_seasonRewardReq = false;
		}

		protected void UILeagueChangeDialog(ExtentionBehaviour.CallEventArgs callEventArgs)
		{
			Debug.Log("League::UILeagueChangeDialog");
			
			LeagueUpDialog.Show();

			if (!EndSeasonDialogRequired)
			{
				EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, ShowDialogs);
			}

			_showLeagueChangeRequired = false;
		}        

		/// <summary>
		/// Reacts only to a null argument or the closing of a league-up or season-finish dialog,
		/// and removes its own listener each time it does. Once neither dialog is pending it shows
		/// the heal dialogs if needed, and ShowDefeatDialog follows when they close.
		/// </summary>
		public void ShowDialogs(ExtentionBehaviour.CallEventArgs arg = null)
		{
			if (arg == null || arg.Content is LeagueUpDialog || arg.Content is LeagueFinishDialog)
			{
				EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, ShowDialogs);

				if (!EndSeasonDialogRequired && !ShowLeagueChangeRequired)
				{
					if (Singleton<HealPlayersManager>.Instance.NeedToShow)
					{
						EventManager.Instance.addEventListener(InGameEvent.HEAL_DIALOGS_CLOSED, ShowDefeatDialog);
						Singleton<HealPlayersManager>.Instance.ShowHealDialogs();
					}
				}
			}
		}

        private void ShowDefeatDialog(ExtentionBehaviour.CallEventArgs arg)
        {
            EventManager.Instance.removeEventListener(InGameEvent.HEAL_DIALOGS_CLOSED, ShowDefeatDialog);
            // A null result means the position-training dependencies have no unmet requirement;
            // the defeat dialog is shown only then and only after a lost PvP league match.
            Dependency dep = Singleton<Globals>.Instance.GetFirstProblemDependency(Singleton<Globals>.Instance.Parms.MasterClassParms.TrainingParms[MasterClassType.POSITION_TRAINING].Dependencies);

            if (dep == null
                && Singleton<Globals>.Instance.State.CurrentMatch.Type == eMatchType.PVP_LEAGUE
                && Singleton<Globals>.Instance.State.CurrentMatch.ScorePlayer < Singleton<Globals>.Instance.State.CurrentMatch.ScoreOpponent)
            {
                DefeatDialog.Show();
            }
        }
		
		#endregion

		#region FIELDS
		protected long _leagueId;
		protected int _leagueLevel;
		protected int _divisionLevel;
		protected int _points;
		protected long _mulct;

		protected bool _seasonIsEnd;
		protected bool _showLeagueChangeRequired;
		
		protected SeasonReward _seasonReward;
		protected bool _seasonRewardReq;
		
		private List<PvPLeagueMember> _leagueMembers;
		#endregion

		/// <summary>
		/// True between a season end that asked for a reward and the reward request being sent or
		/// the reward dialog being shown.
		/// </summary>
		public bool EndSeasonDialogRequired { get { return _seasonIsEnd && _seasonRewardReq; } }
		public bool ShowLeagueChangeRequired { get { return _showLeagueChangeRequired; } }
	}
}

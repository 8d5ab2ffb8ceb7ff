/*
 * Keeps the player's visible daily and achievement quests in step with the server. InitFromProfile
 * builds both lists from the profile, and UpdateAllQuests or UpdatePaidQuest later merge server
 * changes. A countdown to the daily refresh is set from the server update time and reduced by
 * Update. Paid quest availability and price come from the counters together with QuestsParms, and
 * completed achievements are mirrored to Google Play.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using selrizo;

namespace Mobile11x11
{
	public class Quests
	{
		List<Quest> _dailyQuests;
		List<Quest> _achievementQuests;
		selrizo.Quests _profileQuests;

		/// <summary>
		/// Time left until the daily refresh. It is the server update time minus GetSelravexTime,
		/// reduced by Update and never below zero.
		/// </summary>
		double _timeLeft = 0.0;
		long _dailyUpdateTime = 0L;

		int _paidQuestsCount = 0;
		int _dailyPaidQuestsCount = 0;

		bool _questsUpdated = false;

		public Quests()
		{
			_achievementQuests = new List<Quest>();
			_dailyQuests = new List<Quest>();
		}

		public int PaidQuestsCount
		{
			get { return _paidQuestsCount; }
		}

		public int DailyPaidQuestsCount
		{
			get { return _dailyPaidQuestsCount; }
		}

		public bool QuestsUpdated
		{
			get{ return _questsUpdated; }
			set{ _questsUpdated = value; }
		}

		public void InitFromProfile( selrizo.DetailedProfile profile )
		{
			Debug.Log( "InitFromProfile QUEST" );
			_profileQuests = profile.quests;
			// A quest is skipped if it has no QuestInfo or is hidden. Every type other than DAILY
			// goes to the achievement list.
			foreach( var q in _profileQuests.quests )
			{
				QuestInfo qi = Globals.Instance.Parms.QuestsParms.GetInfoById( q.id );

				if( qi == null )
				{
					Debug.LogWarning( string.Format( "No quest info found with ID = {0}", q.id ) );
					continue;
				}

				if( !q.show )
				{
					continue;
				}

				if( q.type == QuestType.DAILY )
				{
					_dailyQuests.Add( new Quest( q, qi ) );
				}
				else
				{
					_achievementQuests.Add( new Quest( q, qi ) );
				}
			}

			UpdateGooglePlayAchievements();

			_dailyUpdateTime = Utils.ConvertServerTimeFromMs( profile.quests.update_time );
			_timeLeft = _dailyUpdateTime - Globals.Instance.GetSelravexTime();

			_paidQuestsCount = _profileQuests.paid;
			_dailyPaidQuestsCount = _profileQuests.dailyPaid;
		}

		public void UpdateAllQuests( selrizo.Quests newQuests )
		{
			//Update achievement quests
			foreach( var newItem in newQuests.quests )
			{
				// This pass only adds ACHIEVEMENT quests. Daily ones are merged afterwards by
				// UpdateDailyQuests on the same data.
				Quest currentQuest = _achievementQuests.Find( ( Quest a ) => { return a.Id == newItem.id; } );
				if( currentQuest != null )
				{
					if( newItem.show )
					{
						currentQuest.ReInit( newItem );
					}
					else
					{
						// RemoveQuest also lowers the paid count, but UpdateDailyQuests then
						// overwrites that count with the server value.
						RemoveQuest( currentQuest );
					}
				}
				else
				{
					QuestInfo qi = Globals.Instance.Parms.QuestsParms.GetInfoById( newItem.id );
					if( qi == null )
					{
						Debug.LogWarning( string.Format( "No info found for quest ID: {0}", newItem.id ) );
						continue;
					}

					if( newItem.show && newItem.type == QuestType.ACHIEVEMENT )
					{
						_achievementQuests.Add( new Quest( newItem, qi ) );
					}
				}
			}

			UpdateGooglePlayAchievements();
			UpdateDailyQuests( newQuests );
			// The flag stays set until a caller clears it. OnPurchaseQuest raises QUEST_UPDATE
			// only while it is set.
			_questsUpdated = true;
		}

		public void UpdateDailyQuests( selrizo.Quests newQuests )
		{
			//Update daily quests
			foreach( var newItem in newQuests.quests )
			{
				Quest currentQuest = _dailyQuests.Find( ( Quest a ) => { return a.Id == newItem.id; } );
				if( currentQuest != null )
				{
					if( newItem.show )
					{
						currentQuest.ReInit( newItem );
					}
					else
					{
						RemoveQuest( currentQuest );
					}
				}
				else
				{
					QuestInfo qi = Globals.Instance.Parms.QuestsParms.GetInfoById( newItem.id );
					if( qi == null )
					{
						Debug.LogWarning( string.Format( "No info found for quest ID: {0}", newItem.id ) );
						continue;
					}

					if( newItem.show && newItem.type == QuestType.DAILY )
					{
						_dailyQuests.Add( new Quest( newItem, qi ) );
					}
				}
			}

			// The countdown and both paid counters are replaced by the server values on every
			// call.
			_dailyUpdateTime = Utils.ConvertServerTimeFromMs( newQuests.update_time );
			_timeLeft = _dailyUpdateTime - Globals.Instance.GetSelravexTime();

			_dailyPaidQuestsCount = newQuests.dailyPaid;
			_paidQuestsCount = newQuests.paid;
		}

		/// <summary>
		/// Single-quest form of the daily merge. A missing QuestInfo returns early instead of
		/// skipping to the next quest.
		/// </summary>
		protected void UpdateDailyQuest( selrizo.Quest quest )
		{
			Quest currentQuest = _dailyQuests.Find( ( Quest a ) => { return a.Id == quest.id; } );
			if ( currentQuest != null )
			{
				if ( quest.show )
				{
					currentQuest.ReInit( quest );
				}
				else
				{
					RemoveQuest( currentQuest );
				}
			}
			else
			{
				QuestInfo qi = Globals.Instance.Parms.QuestsParms.GetInfoById( quest.id );
				if ( qi == null )
				{
					Debug.LogWarning( string.Format( "No info found for quest ID: {0}", quest.id ) );
					return;
				}

				if( quest.show && quest.type == QuestType.DAILY )
				{
					_dailyQuests.Add( new Quest( quest, qi ) );
				}
			}
		}

		public void UpdatePaidQuest( selrizo.Quest quest )
		{
			UpdateDailyQuest( quest );
		}

		public void Update( float dt )
		{
			// Clamped at zero so the countdown never shows negative time.
			_timeLeft -= dt;

			if ( _timeLeft <= 0.0 )
			{
				_timeLeft = 0.0;
			}
		}

		/// <summary>
		/// The list is chosen by the Type stored at the last ReInit. A paid quest also lowers the
		/// paid count.
		/// </summary>
		public void RemoveQuest( Quest quest )
		{
			if ( quest.Type == QuestType.DAILY )
			{
				_dailyQuests.Remove( quest );
			}
			else
			{
				_achievementQuests.Remove( quest );
			}

			if( quest.IsPaid )
			{
				_paidQuestsCount--;
			}
		}

		public void UpdateGooglePlayAchievements()
		{
			// Only completed achievements that have a Google id and are still locked are reported,
			// at full progress.
			if( PlayGamesPlatform.Instance.IsAuthenticated() )
			{
				foreach( var q in _achievementQuests )
				{
					if( q.Completed && !string.IsNullOrEmpty( q.GoogleId ) )
					{
						GooglePlayGames.BasicApi.Achievement instance = PlayGamesPlatform.Instance.GetAchievement( q.GoogleId );

						if( instance == null )
						{
							Debug.LogError( "GooglePlay achievement with id = " + q.GoogleId + " not found" );
							continue;
						}

						if( !instance.IsUnlocked )
						{
							PlayGamesPlatform.Instance.ReportProgress( q.GoogleId, 100.0, null );
						}
					}
				}
			}
		}

		public List<Quest> ActiveDailyQuests
		{ 
			get { return _dailyQuests; }
		}

		public List<Quest> ActiveAchievementQuests
		{ 
			get { return _achievementQuests; }
		}

		public long DailyUpdateTime
		{ 
			get { return _dailyUpdateTime; }
		}

		public double DailyQuestsTimeLeft
		{ 
			get { return _timeLeft; }
		}

		public bool IsPaidQuestsAvailable()
		{
			// Any unmet dependency blocks paid quests. Otherwise the count must stay below the
			// number of configured stages.
			var d = Globals.Instance.GetFirstProblemDependency( Globals.Instance.Parms.QuestsParms.PaidQuestDependencies );
			if( d != null )
			{
				return false;
			}

			return _paidQuestsCount < Globals.Instance.Parms.QuestsParms.PaidQuestsCount;
		}

		public int GetCurrentPaidQuestPrice()
		{
			// Prices the next purchase. After 2 daily purchases, the stage for count 3 is looked
			// up.
			PaidQuestStage pqs = Globals.Instance.Parms.QuestsParms.GetPaidQuestStage( _dailyPaidQuestsCount + 1 );
			return pqs != null ? pqs.Price : 0;
		}

		public void OnPurchaseQuest( PurchaseQuest pq )
		{
			if( pq != null )
			{
				// Records the purchase time for this quest id in Settings.
				Settings.Instance.SetQuestPurcaseTime( pq.id, Selravex.Utils.GlobalTimer.GetTime );

				if( _questsUpdated )
				{
					EventManager.Instance.callEvent( InGameEvent.QUEST_UPDATE, pq.id );
				}
			}
			else
			{
				Debug.LogWarning( "ERROR - OnPurchaseQuest, purchaseQuest == null" );
			}
		}
	}
}

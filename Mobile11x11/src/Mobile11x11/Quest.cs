/*
 * Client-side view of one quest. It combines the server data from selrizo.Quest with the static
 * QuestInfo. ReInit copies progress, completion and rewards, and builds localization keys from the
 * id. UpdateReplacements fills the format arguments for the name and description according to the
 * quest id. The constructor subscribes to Localization.LanguageSwitched, so localized arguments
 * are rebuilt whenever the language changes.
 */
using System;
using UnityEngine;
using Library11x11;
using selrizo;

namespace Mobile11x11
{
	public class Quest
	{
		string _name;
		object[] _nameReplacement;
		string _description;
		object[] _descriptionReplacement;

		/// <summary>
		/// Id, counters and other fixed data come from here, so it must be set before ReInit runs.
		/// </summary>
		QuestInfo _info;

		QuestType _type;
		long _rewardBoosters = 0;
		long _rewardMoney = 0;
		long _rewardUnionPoints = 0;
		long _rewardExp = 0;

		long _descriptionParam = 0;

		long _totalProgress = 1;
		long _rewardManagerExp = 0;
		long _currentProgress = 0;
		bool _complete = false;

		int _positionOnList = 0;

		public Quest( selrizo.Quest quest, QuestInfo info )
		{
			// This must come before ReInit, because UpdateReplacements reads Id through _info.
			_info = info;
			Localization.LanguageSwitched += OnLanguageSwitched;
			ReInit( quest );
		}

		/// <summary>
		/// Quest ids whose description arguments are built specially in UpdateReplacements.
		/// </summary>
		public static int BUILD_OFFICE_LEVEL1 = 13;
		public static int REMIND_SUBSCRIPTION = 29;
		public static int WIN_WITH_TACTICS = 37;
		public static int WIN_WITH_TACTICS_PAID = 47;
		public static int PVP_LEAGUE = 43;

		public void ReInit( selrizo.Quest quest )
		{
			// These keys use the id of the server quest, while the Id property returns the id from
			// QuestInfo.
			_name = string.Format( "quest_{0}_title", quest.id );
			_description = string.Format( "quest_{0}_desc", quest.id );
			_descriptionParam = quest.description_param;
			UpdateReplacements();

			_type = quest.type;
			_totalProgress = quest.total_progress;
			_currentProgress = quest.current_progress;
			_complete = quest.complete;
			// Each missing reward part gives 0; a present one contributes its delta.
			_rewardBoosters = quest.reward.boosters != null ? quest.reward.boosters.delta : 0;
			_rewardExp = quest.reward.xp != null ? quest.reward.xp.delta : 0;
			_rewardManagerExp = quest.reward.manager_xp != null ? quest.reward.manager_xp.delta : 0;
			_rewardUnionPoints = quest.reward.union_points != null ? quest.reward.union_points.delta : 0;
			_rewardMoney = quest.reward.money != null ? quest.reward.money.delta : 0;
		}

		/// <summary>
		/// For the quest ids without special handling, the name and description share a single
		/// array that holds the raw parameter.
		/// </summary>
		private void UpdateReplacements()
		{
			if ( this.Id == WIN_WITH_TACTICS || this.Id == WIN_WITH_TACTICS_PAID )
			{
				SetTacticsReplacement( _descriptionParam );
			}
			else if( this.Id == PVP_LEAGUE )
			{
				SetPvPLeagueReplacement( _descriptionParam );
			}
			else
			{
				_nameReplacement = new object[] { _descriptionParam };
				_descriptionReplacement = _nameReplacement;
			}
		}

		private void SetTacticsReplacement(long param)
		{
			string paramName = string.Empty;
			// The ranges decide the enum: up to 500 is GeneralTactic, 501 to 800 is AttackStyle,
			// and anything larger is TacklingStyle. A value that matches no case leaves paramName
			// empty.
			if( param <= 500)
			{
				GeneralTactic type = (GeneralTactic)param;
				switch( type )
				{
					case GeneralTactic.GT_ALL_IN_ATTACK:
						paramName = Localization.Get( "tactic_all_in_attack" );
						break;
					case GeneralTactic.GT_ATTACK:
						paramName = Localization.Get( "tactic_attack" );
						break;
					case GeneralTactic.GT_NORMAL:
						paramName = Localization.Get( "tactic_normal" );
						break;
					case GeneralTactic.GT_DEFENCE:
						paramName = Localization.Get( "tactic_defence" );
						break;			
					case GeneralTactic.GT_ALL_IN_DEFENCE:
						paramName = Localization.Get( "tactic_all_in_defence" );
						break;
				}
			}
			else if( param <= 800 )
			{
				AttackStyle type = (AttackStyle)param;
				switch( type )
				{
					case AttackStyle.AS_BALL_CONTROL:
						paramName = Localization.Get( "tactic_ball_control" );
						break;
					case AttackStyle.AS_NORMAL:
						paramName = Localization.Get( "tactic_balance" );
						break;
					case AttackStyle.AS_FAST_ATTACK:
						paramName = Localization.Get( "tactic_fast_attacks" );
						break;
				}
			}
			else
			{
				TacklingStyle type = (TacklingStyle)param;
				switch(type)
				{
					case TacklingStyle.TACKLE_PRESSING:
						paramName = Localization.Get( "tactic_pressing" );
						break;
					case TacklingStyle.TACKLE_NORMAL:
						paramName = Localization.Get( "tactic_balance" );
						break;
					case TacklingStyle.TACKLE_CAREFUL:
						paramName = Localization.Get( "tactic_careful_tackling" );
						break;
				}

			}

			_nameReplacement = new object[]{ paramName };
			_descriptionReplacement = new object[]{ paramName };

		}

		private void SetPvPLeagueReplacement(long leagueParam)
		{
			// The parameter packs league * 10 + division. For example, 42 gives league 4 and
			// division 2.
			long leagueId = leagueParam / 10;
			long division = leagueParam % 10;

			var league = Singleton<Globals>.Instance.Parms.LeaguesInfo.Stages.Find( p => p.LeagueNumber == leagueId );
			var divisionParam = league != null ? league.GetDivisionById( (int)division ) : null;

			// When no league matches, the previous replacements are left as they were.
			if( league != null )
			{
				string leagueName = Localization.Get( league.NameAlias );
				string divisionName = new string( 'I', (int)division );

				_nameReplacement = new object[] { leagueName, divisionName };
				_descriptionReplacement = _nameReplacement;
			}
		}

		/// <summary>
		/// Rebuilds the arguments so that localized tactic and league names follow the new
		/// language.
		/// </summary>
		private void OnLanguageSwitched()
		{
			UpdateReplacements();
		}

		public bool HasCounter
		{ 
			get { return _info.HasCounter; }
		}

		public bool IsPaid
		{
			get { return _info.IsPaid; }
		}

		public int Priority
		{
			get { return _info.Priority; }
		}

		public bool HasTimer
		{
			get { return _info.HasTimer; }
		}

		/// <summary>
		/// Quests without a counter report 0 or 1 depending on completion.
		/// </summary>
		public long CurrentProgress
		{
			get
			{
				if ( HasCounter )
				{
					return _currentProgress;
				}
				else
				{
					return Completed ? 1 : 0;
				}
			}
		}

		public long DescriptionParam
		{
			get { return _descriptionParam; }
		}

		public long TotalProgress
		{ 
			get { return _totalProgress; }
		}

		public int ProgressToShow
		{ 
			get { return _info.ProgressToShow; }
		}

		public bool Completed
		{ 
			get { return _complete; }
		}

		public long RewardBoosters
		{ 
			get { return _rewardBoosters; }
		}

		public long RewardMoney
		{ 
			get { return _rewardMoney; }
		}

		public long RewardUnionPoints
		{ 
			get { return _rewardUnionPoints; }
		}

		public long RewardExperience
		{ 
			get { return _rewardExp; }
		}

		public long RewardManagerExperience
		{ 
			get { return _rewardManagerExp; }
		}

		/// <summary>
		/// This comes from QuestInfo, not from the server quest.
		/// </summary>
		public int Id
		{ 
			get { return _info.Id; }
		}

		public string Name
		{ 
			get { return _name; }
		}


		public object[] NameReplacement
		{
			get { return _nameReplacement; }
		}

		public string Description
		{ 
			get { return _description; }
		}

		public object[] DescriptionReplacement
		{
			get { return _descriptionReplacement; }
		}

		public string TargetType
		{ 
			get { return _info.Target; }
		}

		public string Icon
		{ 
			get { return _info.Icon; }
		}

		public string GoogleId
		{
			get { return _info.GoogleId; }
		}

		public QuestType Type
		{ 
			get { return _type; }
		}
	}
}

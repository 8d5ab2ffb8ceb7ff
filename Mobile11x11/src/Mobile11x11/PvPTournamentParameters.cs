/*
 * Tournament configuration, scheduling and entry checks. PvPTournamentParameters holds the list of
 * tournaments and a schedule for each section. Each PvPTournamentSectionParam turns the time of
 * day from Selravex.Utils.GlobalTimer into a position inside a repeating cycle. Each
 * PvPTournamentParamItem decides its visibility, its entry problems and its prize amounts from the
 * player state in Globals. GetAvailableTours filters the items through IsTournamentVisible and
 * orders them by minimum manager level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mobile11x11
{
	/// <summary>
	/// Repeating schedule for one section, in seconds. Cycles of PeriodBetweenTournaments seconds
	/// begin StartDelayFromZero seconds after the time-of-day zero, and entry is open during the
	/// first FillingTime seconds of each cycle.
	/// </summary>
	public class PvPTournamentSectionParam
	{
		public ePvPTournSection SectionType;
		public int StartDelayFromZero;
		public int FillingTime;
		public int PeriodBetweenTournaments;
		public bool LastOpenState;

		/// <summary>
		/// Seconds since the current cycle began. With delay 3600, period 7200 and time 10:00
		/// (36000 s), the result is 32400 mod 7200 = 3600. Before the delay the value falls within
		/// the previous cycle.
		/// </summary>
		public int GetFullTime()
		{
			int SecondsFromZero = (int)Selravex.Utils.GlobalTimer.Now.TimeOfDay.TotalSeconds - StartDelayFromZero;
			// The added period and second modulo keep the result in the range 0 to period-1 when
			// SecondsFromZero is negative. For example, at 00:30 (1800 s) with delay 3600 and
			// period 7200, -1800 % 7200 is -1800, then (-1800 + 7200) % 7200 gives 5400. A period
			// of zero throws DivideByZeroException.
			return ( ( SecondsFromZero % PeriodBetweenTournaments ) + PeriodBetweenTournaments ) % PeriodBetweenTournaments;
		}

		public int GetOpenTime()
		{
			// Seconds left to join: with FillingTime 1800 and full time 600, the result is 1200.
			// It turns negative after filling ends.
			return FillingTime - GetFullTime();
		}

		public int GetCloseTime()
		{
			// Seconds until the next cycle starts. With the summary example, 7200 - 3600 gives
			// 3600.
			return PeriodBetweenTournaments - GetFullTime();
		}

		public bool IsItOpen()
		{
			// The comparison is inclusive, so at exactly FillingTime the section still counts as
			// open while GetOpenTime returns 0.
			return GetFullTime() <= FillingTime;
		}

		public int GetLastOpenTime()
		{
			int SecondsFromZero = (int)Selravex.Utils.GlobalTimer.Now.TimeOfDay.TotalSeconds - StartDelayFromZero;
			// Start of the current cycle, measured from the delay point rather than from zero.
			// With the summary example, 32400 - 3600 gives 28800. Before the delay the result is
			// negative: -1800 - 5400 gives -7200.
			return SecondsFromZero - ( ( SecondsFromZero % PeriodBetweenTournaments ) + PeriodBetweenTournaments ) % PeriodBetweenTournaments;
		}
	}

	/// <summary>
	/// Tour settings for one tournament. GetRewardByStage reads StagePrizes in reverse of the stage
	/// number.
	/// </summary>
	public class PvPTournamentParamToursItem
	{
		public int TourNum = 1;
		public string Name;
		public ePvPTournamentStageType StageType;
		public int StageCount;
		public List<int> StagePrizes = new List<int>();
		public int DelaySec;
		public int ForceIntoBuilderTimeSec;
	}

	/// <summary>
	/// UnlockId lists tournament ids that become unlocked once this tournament has wins (see
	/// IsUnlockByOtherTure). ManagerLevelMax is 0 unless it is set.
	/// </summary>
	public class PvPTournRequirements
	{
		public int ManagerLevelMin;
		public int ManagerLevelMax;
		public int VipLevel;
		public List<int> UnlockId = new List<int>();

		public PvPTournRequirements() { }

		public PvPTournRequirements( int minLvL, int maxLvL = 0, int VipLvL = 0 )
		{
			ManagerLevelMin = minLvL;
			ManagerLevelMax = maxLvL;
			VipLevel = VipLvL;
		}
	}

	public class PvPTournamentParamItem
	{
		public int id;
		public ePvPTournSection Section;
		public string NameAlias;
		public string Icon;
		public int EntryPrice;
		public int MaxCountParticipants;
		public PvPTournRequirements Requirements;
		public int BoosterPrize;
		public int CooldownMinutes;
		public PvPTournamentParamToursItem ToursParams;
		public int WinCount;

		public PvPTournamentParamItem()
		{
			ToursParams = new PvPTournamentParamToursItem();
		}

		public bool IsTournamentVisible()
		{
			// The tournament is visible when all of these hold: the player is at most two levels
			// below the minimum, or the tournament is unlocked; the player is within the maximum
			// level, or above it with no wins; and the VIP rank is met. It is also visible
			// whenever it is the current tournament. With ManagerLevelMin 10, a level-8 player
			// sees the tournament, but CheckRequirements still reports a level that is too low.
			if (
				( Globals.Instance.State.ManagerLevel >= Requirements.ManagerLevelMin - 2 ||
				IsUnlockByOtherTure() )
				&& (
				( Globals.Instance.State.ManagerLevel <= Requirements.ManagerLevelMax ||
				( Globals.Instance.State.ManagerLevel > Requirements.ManagerLevelMax && WinCount <= 0 ) )
				&& Globals.Instance.State.VipRank.Level >= Requirements.VipLevel ) ||
				Globals.Instance.State.PvPTournamentManager.CurrentTournamentsID == id )
				return true;

			return false;
		}

		public eShopProblems CheckRequirements()
		{
			// Problems are combined with |=, so several flags can come back together. E_NONE means
			// no problem was found.
			eShopProblems Result = eShopProblems.E_NONE;
			if ( Requirements.ManagerLevelMin > Globals.Instance.State.ManagerLevel && !IsUnlockByOtherTure() )
			{
				Result |= eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL;
			}
			// Going above the maximum level only blocks entry after at least one win in this
			// tournament.
			if ( Globals.Instance.State.ManagerLevel > Requirements.ManagerLevelMax && WinCount > 0 )
			{
				Result |= eShopProblems.E_TO_HIGH_MANAGER_LEVEL;
			}
			if ( Globals.Instance.State.VipRank.Level < Requirements.VipLevel )
			{
				Result |= eShopProblems.E_NOT_ENOUGH_VIP_LEVEL;
			}

			return Result;
		}

		/// <summary>
		/// Scans every configured tournament. Any one that has wins and lists this id in its
		/// UnlockId unlocks this one.
		/// </summary>
		bool IsUnlockByOtherTure()
		{
			foreach ( var TourParam in Globals.Instance.Parms.PvPTournamentParams.PvpTourItems )
			{
				if ( TourParam.WinCount > 0 && TourParam.Requirements.UnlockId.Contains( id ) )
				{
					return true;
				}
			}
			return false;
		}

		public int GetRewardByStage( eTourStage stage )
		{
			// A finished tournament pays the sum of the prizes, worked out by
			// GetFullRewardBeforeStage.
			if ( stage == eTourStage.E_FINISHED )
			{
				return GetFullRewardBeforeStage( stage );
			}

			// The index counts from the end: with 3 prizes and a stage value of 0, the index is 2.
			// Any index outside the list logs an error and returns -1.
			int StageIndex = ToursParams.StagePrizes.Count - Utils.GetStageToInt( stage ) - 1;
			if ( StageIndex >= 0 && StageIndex < ToursParams.StagePrizes.Count )
			{
				return ToursParams.StagePrizes[ StageIndex ];
			}

			Debug.LogError( "GetRewardByStage: out of range" );
			return -1;
		}

		public int GetFullRewardBeforeStage( eTourStage stage )
		{
			int StageIndex = ToursParams.StagePrizes.Count - Utils.GetStageToInt( stage ) - 1;
			// The upper bound is inclusive because StageIndex is used as an exclusive loop limit.
			// With prizes [10, 20, 30] and a stage value of 0, StageIndex is 2 and the sum is 10 +
			// 20 = 30.
			if ( StageIndex >= 0 && StageIndex <= ToursParams.StagePrizes.Count )
			{
				int Reward = 0;
				for ( int i = 0; i < StageIndex; ++i )
				{
					Reward += ToursParams.StagePrizes[ i ];
				}

				return Reward;
			}

			Debug.LogError( "GetFullRewardBeforeStage: out of range" );
			return -1;
		}
	}

	public class PvPTournamentParameters
	{
		public List<PvPTournamentParamItem> PvpTourItems;
		public Dictionary<ePvPTournSection, PvPTournamentSectionParam> PvPSectionParam;

		public int LeavePenaltyTime;

		public PvPTournamentParameters()
		{
			PvpTourItems = new List<PvPTournamentParamItem>();
			PvPSectionParam = new Dictionary<ePvPTournSection, PvPTournamentSectionParam>();
		}

		public PvPTournamentParamItem GetItemByID( int id )
		{
			// Returns the first item with a matching id, or null if none matches.
			return PvpTourItems.Find( ( a ) => { return ( a.id == id ); } );
		}

		public PvPTournamentSectionParam GetSectionParams( ePvPTournSection sectionType )
		{
			// An unknown section logs an error and returns null, so callers get null rather than
			// an exception.
			if ( PvPSectionParam.ContainsKey( sectionType ) )
			{
				return PvPSectionParam[ sectionType ];
			}

			Debug.LogError( "Tour Section not defined!" );
			return null;
		}

		public List<PvPTournamentParamItem> GetAvailableTours()
		{
			List<PvPTournamentParamItem> Items = new List<PvPTournamentParamItem>();
			foreach ( var item in PvpTourItems )
			{
				if ( item.IsTournamentVisible() )
				{
					Items.Add( item );
				}
			}

			// Orders the tournaments by ManagerLevelMin, lowest first. List.Sort is not stable, so
			// tournaments with equal minimums may come out in any order.
			Items.Sort( ( a, b ) =>
			{
				if ( a.Requirements.ManagerLevelMin > b.Requirements.ManagerLevelMin )
				{
					return 1;
				}
				if ( a.Requirements.ManagerLevelMin < b.Requirements.ManagerLevelMin )
				{
					return -1;
				}
				return 0;
			} );
			return Items;
		}
	}
}

/*
 * Enums and one interface for staff, medals, world tour zones and stages, buildings and upgrades,
 * currencies, shop failures, matches, packs, products, platforms and leagues. Most enums are
 * sequential from zero. eWTZones packs a region and a sub-region into one integer. eCurrency and
 * eShopProblems are flags that can be combined and tested bit by bit.
 */
using System;
using Library11x11;

public enum eNameFormat
{
	FULL_NAME,
	SHORT_NAME,
	LAST_NAME
}

namespace Mobile11x11
{
#region Commom ModelData
	public enum eStaff
	{
		E_BUILDER,
		E_COACH,
		E_PLAYER
	}

	public enum eMedal
	{
		E_MEDAL_NONE,
		E_MEDAL_GOLD,
		E_MEDAL_SILVER,
		E_MEDAL_QUATER,
		E_MEDAL_EIGHTS
	}

	public enum eWTStageType
	{
		E_GROUP,
		E_PAIR
	}

	public enum eWTPlayerResult
	{
		E_UNDEFINED,
		E_FIRST_PLACE,
		E_SECOND_PLACE
	}

	public enum eChampPlayerResult
	{
		E_UNDEFINED,
		E_FIRST_PLACE,
		E_SECOND_PLACE,
		E_SECOND_LAST_PLACE,
		E_LAST_PLACE
	}

	public enum ePlayerProcessType
	{
		E_READY,
		E_TRAINING
	}

	public enum eWTInfoPosition
	{
		E_TOP_LEFT,
		E_BOTTOM_LEFT,
		E_TOP_RIGHT,
		E_BOTTOM_RIGHT
	}
#endregion
	
	public enum eTourStage
	{
		E_UNDEFINED,
		E_EIGHTS,
		E_QUATER,
		E_SEMI,
		E_FINAL,
		E_FINISHED
	}

	/// <summary>
	/// The region index sits in bits 8 and up and the low bits mark European sub-zones.
	/// E_EAST_EUROPE is 0x700 | 0x01 = 1793, and shifting any European value right by 8 gives 7,
	/// the index of E_EUROPE. E_WORLD is 0.
	/// </summary>
	public enum eWTZones : int
	{
		E_WORLD = 0 , 
		E_OCEANIA 	= 1 << 8,
		E_ASIA 		= 2 << 8,
		E_NEAR_EAST = 3 << 8,
		E_AFRICA 	= 4 << 8,
		E_SOUTH_AMERICA = 5 << 8,
		E_NORTH_AMERICA = 6 << 8,
		E_EUROPE        = 7 << 8,
		E_EAST_EUROPE   = (7 << 8) | ( 1 << 0 ),
		E_SOUTH_EUROPE  = (7 << 8) | ( 1 << 1 ),
		E_WEST_EUROPE   = (7 << 8) | ( 1 << 2 ),
		E_NORTH_EUROPE  = (7 << 8) | ( 1 << 3 ),
		E_CENTRAL_EUROPE= (7 << 8) | ( 1 << 4 )
		}


#region Build/Upgrade Enums
	public enum eBuildResourceType 
	{
		E_NONE,
		E_RESOURCE_KEEPER,
		E_RESOURCE_GENERATOR
	}

	public enum eBuildingType
	{

		NONE,
		STADIUM,
		BASE,
		OFFICE,
		SHOP,
		RESTAURANT,
		PARKING,
		TRAINING_FIELD,
		POOL,
		GYM,
		SCHOOL,
		GUILD_HOUSE,
		MEDICAL_CENTRE,
		STAFF,
		HALL_OF_FAME,
		HOTEL,
		TICKET,
		UNKNOWN
	}
	
	public enum eBuildingSubType
	{
		 COMMON,
		 MARKET,
		 TRAINING,
		 UNIONPOINTS
	}

	public enum eStadiumUpgrade
	{
		Grass,
		Watering,
		Drainage,
		ArmChairs,
		VipBoxes,
		Elevator,
		CommentaryCabin,
		Camera,
		Billboards,
		Scoreboard,
		Sound,
		Light,
		Illumination,
		Museum,
		Emergency,
		Roof
	}

	public enum eBuildProcessType
	{
		E_IDLE,
		E_UPGRADING 
	}
#endregion


	/// <summary>
	/// Each change method returns an IResourceManager, so calls can be chained, for example adding
	/// money and then subtracting boosters in one expression. Amounts are long.
	/// </summary>
	public interface IResourceManager
	{
		long GetResourceCount(eCurrency currency);
		IResourceManager SubResourceCount(eCurrency currency, long value);
		IResourceManager AddResourceCount(eCurrency currency, long value);
		IResourceManager SetResourceCount(eCurrency currency, long value);

	}

	/// <summary>
	/// Each currency has one bit, so several can be combined: E_MONEY | E_XP is 3. E_NONE is 0 and
	/// matches no single currency.
	/// </summary>
	[Flags]
	public enum eCurrency
	{
		E_NONE				= 0,
		E_MONEY				= 1 << 0,
		E_XP				= 1 << 1,
		E_BOOST				= 1 << 2,
		E_MANAGER_XP		= 1 << 3,
		E_FANS				= 1 << 4,
		E_PVP_RATING		= 1 << 5,
		E_UNION_POINTS		= 1 << 6
	}

	/// <summary>
	/// Several problems can be reported at once by OR-ing bits: lacking both money and XP gives 2 |
	/// 4 = 6. E_NONE 0 means no problem, and bit 14 is the highest used.
	/// </summary>
	[Flags]
	public enum eShopProblems
	{
		E_NONE = 0,
		E_DEPENDENCY_ISSUE					= 1 << 0,
		E_NOT_ENOUGH_RESOURCES_MONEY		= 1 << 1,
		E_NOT_ENOUGH_RESOURCES_XP			= 1 << 2,
		E_NOT_ENOUGH_BOOSTERS				= 1 << 3,
		E_NOT_ENOUGH_BUILDER				= 1 << 4,
		E_NOT_ENOUGH_SPACE_FOR_PLAYER		= 1 << 5,
		E_UPGRADE_NOT_FOUND					= 1 << 6,
		E_NOT_ENOUGH_MANAGER_LEVEL          = 1 << 7,
		E_NOT_ENOUGH_VIP_LEVEL              = 1 << 8,
		E_NOT_ENOUGH_COACH              	= 1 << 9,
		E_NOT_ENOUGH_VETERAN              	= 1 << 10,
		E_NOT_ENOUGH_DOCTOR              	= 1 << 11,
		E_NOT_ENOUGH_SURGEON              	= 1 << 12,
		E_TO_HIGH_MANAGER_LEVEL				= 1 << 13,
		E_NOT_ENOUGH_RESOURCES_UNION_POINTS	= 1 << 14
	}

	/// <summary>
	/// Common match state enum.
	/// </summary>
	public enum eMatchState
	{
		/// <summary>
		/// Is default status when match is created
		/// </summary>
		NORMAL 				= 0,
		/// <summary>
		/// Match is finished
		/// </summary>
		FINISHED			= 1,
		/// <summary>
		/// Match is cancelled
		/// </summary>
		CANCELLED			= 2,
		/// <summary>
		/// Match is decided by technical win
		/// </summary>
		TECHNICAL_WIN		= 3
	}

	public enum eMatchResultType
	{
		E_VICTORY,
		E_DRAW,
		E_LOSE
	}

	public enum ePackLabelType
	{
		NONE,
		MOST_POPULAR,
		BEST_PRICE
	}

	public enum ePackType
	{
		CONSUMABLE,
		SUBSCRIPTION,
		THREE_KICKERS,
		TAPJOY,
		KEEPER
	}
	/// <summary>
	/// Numbering starts at 1, so default(eProductType) is 0 and matches no named member.
	/// </summary>
	public enum eProductType
	{
		Consumable			= 1,
		Nonconsumable		= 2,
		SubscriptionAuto	= 3,
		SubscriptionFree	= 4,
		SubscriptionNonRenewing = 5
	}

	public enum eSubscriptionType
	{
		NONE,
		BOOSTER
	}

	public enum ePlatform
	{
		NONE,
		iOS,
		Android,
		Simulator,
		WinPhone,
		WinStore
	}
	
    public enum eLeagueResult
    {
        E_LEAGUE_NONE,
        E_LEAGUE_UP,
        E_LEAGUE_DOWN,
        E_LEAGUE_STAY
    }

    public enum eAwardType
    {
        E_WORLD_TOUR_MATCH,
        E_WORLD_TOUR_FINAL,
        E_PVP_MATCH
    }

	/// <summary>
	/// NONE is last with value 7, so default(eMatchType) is WORLD_TOUR, not NONE.
	/// </summary>
	public enum eMatchType 
	{
		WORLD_TOUR,
		CHAMPIONSHIP,
		CHAMPIONSHIP_REPLAY,
		PVP_TOURNAMENT,
		PVP_LEAGUE,
		FAKE_PVP_LEAGUE,
		DUEL,
		NONE
	}
}

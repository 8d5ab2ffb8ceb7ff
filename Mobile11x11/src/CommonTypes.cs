/*
 * Shared enumerations for CDN platforms, comparison operators, encyclopedia image kinds, list
 * filters, expression object and variable kinds, alliance roles, game and UI states, notifications
 * and rarity. Most are plain sequential enums numbered from zero in declaration order, so
 * inserting or reordering members shifts any stored or transmitted integer values. eAllianceRoles
 * is the one flags enum, whose role values are built from permission bits.
 */
using System;

public enum CDNType
{
	Android,
	iOS,
	OSX,
	Web,
	Win,
	Common
}

public enum CompareType
{
	COMPARE_NONE,
	COMPARE_EQUAL,
	COMPARE_GREATER,
	COMPARE_GREATER_EQUAL,
	COMPARE_LESS,
	COMPARE_LESS_EQUAL
}

public enum EncyclopediaImageType
{
	None,
	ScreenshotTexture,
	ScreenshotSprite,
	CommonWithMipmaps,
	Common,
	MatchCentre,
	Specialists,
	MasterClass,
	STADIUM,
	BASE,
	OFFICE,
	SHOP,
	TRAINING_FIELD,
	PARKING,
	HOTEL,
	RESTAURANT,
	GUILD_HOUSE,
	TICKET,
	MEDICAL_CENTRE
}

public enum FilterGroup
{
	Players,
	Quests,
	Championship
}

public enum FilterType
{
	eAll,
	eGk,
	eDefence,
	eMidfield,
	eAttack,
	eAllQuests,
	eDailyQuests,
	eAchievements,
	eTable,
	eResults,
	eFixtures
}

public enum FootballerRole
{
	FreeKick,
	Corner,
	Penalty
}

public enum ObjectType
{
	TYPE_VALUE,
	TYPE_FUNCTION,
	TYPE_VARIABLE,
	TYPE_SEPARATOR
}

public enum PromoType
{
	DOUBLE_BOOSTERS,
	EURO,
	THREE_KICKERS,
	MINIPACK
}

public enum VariableType
{
	VARIABLE_NONE,
	VARIABLE_STRING,
	VARIABLE_NUMBER
}

/// <summary>
/// Each role is the union of the permission bits below it: E_ADMIN 3 is F_MODERATION 1 plus
/// F_ADMINISTRATION 2, and E_OWNER 7 adds F_OWNERSHIP 4, so a bitwise test for moderation succeeds
/// for moderators, admins and owners. E_ANTICIPANT 8 is a separate bit that owner does not include.
/// E_MEMBER and F_BASIC are both 0, so HasFlag on either is true for every value.
/// </summary>
[Flags]
public enum eAllianceRoles
{
	E_MEMBER = 0,
	E_MODERATOR = 1,
	E_ADMIN = 3,
	E_OWNER = 7,
	E_ANTICIPANT = 8,
	F_BASIC = 0,
	F_MODERATION = 1,
	F_ADMINISTRATION = 2,
	F_OWNERSHIP = 4,
	F_ANTICIPANT = 8
}

public enum eBundleDependencyType
{
	Building,
	GameState
}

/// <summary>
/// Values run from E_UNDEFINED 0 to E_PVP_TOURNMENT_SCHEDULE 32 by position, so new states belong
/// at the end if numeric values are persisted.
/// </summary>
public enum eGameState
{
	E_UNDEFINED,
	E_START,
	E_PLATFORM_AUTH,
	E_BUNDLE_DOWNLOAD,
	E_CDN_ACCESS,
	E_LOAD_PARAMETERS,
	E_CHOOSE_LOBBY,
	E_LOADING,
	E_INIT,
	E_RESTORE_MATCH,
	E_MAIN_SCREEN,
	E_MATCH_VIEW,
	E_TEAM_BUILDER,
	E_TEAM_TACTICS,
	E_TEAM_SUBSTITUTION,
	E_PLAYER_LIST,
	E_TRANSFER,
	E_PAYMENT,
	E_UPGRADE_DIALOG,
	E_WORLD_TOUR,
	E_WT_ZONE,
	E_WT_SUBZONE,
	E_WT_TOURNMENT,
	E_PVP_LEAGUE,
	E_CHAMPIONSHIP,
	E_CHAMPIONSHIP_REPLAY,
	E_TEST_SCENE,
	E_REPLAY_VIEW,
	E_MASTERCLASS,
	E_MATCH_CENTRE,
	E_PVP_TOURS_LIST,
	E_PVP_TOURNMENT,
	E_PVP_TOURNMENT_SCHEDULE
}

public enum eNotificationType
{
	E_NOTIF_CONSTRUCTION,
	E_NOTIF_TRAINING,
	E_NOTIF_RESOURCES_OVERFLOW
}

public enum eRarity
{
	REGULAR,
	SILVER,
	GOLD,
	PURPLE,
	BLACK
}

public enum eStateType
{
	E_DEFAULT,
	E_SCENE,
	E_MAIN_DIALOG,
	E_VIEWER_DIALOG
}

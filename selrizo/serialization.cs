/*
 * Declares enums as protobuf-net contracts, so each member goes on the wire as the integer in its
 * ProtoEnum Value, under the name in its Name. None of these types holds state or logic. Changing
 * a Value changes the number that gets serialized for that member. Some enums are bit sets rather
 * than plain lists: Position packs two small numbers above a one-bit base position, and each Role
 * value is a union of Permissions bits.
 */
using System.IO;
using ProtoBuf;

namespace selrizo
{
	/// <summary>
	/// CURRENT is the only member, so it is the only ProtocolVersion value this code can name; the
	/// integer serialized for it is 169.
	/// </summary>
	[ProtoContract(Name = "ProtocolVersion")]
	public enum  ProtocolVersion {
		[ProtoEnum(Name = "CURRENT", Value = 169)] CURRENT = 169,
	}

	/// <summary>
	/// The values run from 0 to 5, so default(PackType) is CONSUMABLE and an unset value cannot be
	/// told apart from it.
	/// </summary>
	[ProtoContract(Name = "PackType")]
	public enum  PackType {
		[ProtoEnum(Name = "CONSUMABLE", Value = 0)] CONSUMABLE = 0,
		[ProtoEnum(Name = "NON_CONSUMABLE", Value = 1)] NON_CONSUMABLE = 1,
		[ProtoEnum(Name = "SUBSCRIPTION", Value = 2)] SUBSCRIPTION = 2,
		[ProtoEnum(Name = "THREE_KICKERS", Value = 3)] THREE_KICKERS = 3,
		[ProtoEnum(Name = "TAPJOY", Value = 4)] TAPJOY = 4,
		[ProtoEnum(Name = "KEEPER", Value = 5)] KEEPER = 5,
	}

	[ProtoContract(Name = "Position")]
	public enum  Position {
		/// <summary>
		/// UNDEFINED_POSITION has no bits set and is also default(Position).
		/// </summary>
		[ProtoEnum(Name = "UNDEFINED_POSITION", Value = 0)] UNDEFINED_POSITION = 0,
		/// <summary>
		/// Each base position is a different power of two from 1 to 32768, filling bits 0 to 15. No
		/// two share a bit, so a set of base positions fits in one int by OR.
		/// </summary>
		[ProtoEnum(Name = "GK", Value = 1)] GK = 1,
		[ProtoEnum(Name = "LD", Value = 2)] LD = 2,
		[ProtoEnum(Name = "CD", Value = 4)] CD = 4,
		[ProtoEnum(Name = "RD", Value = 8)] RD = 8,
		[ProtoEnum(Name = "LWD", Value = 16)] LWD = 16,
		[ProtoEnum(Name = "DM", Value = 32)] DM = 32,
		[ProtoEnum(Name = "RWD", Value = 64)] RWD = 64,
		[ProtoEnum(Name = "LM", Value = 128)] LM = 128,
		[ProtoEnum(Name = "CM", Value = 256)] CM = 256,
		[ProtoEnum(Name = "RM", Value = 512)] RM = 512,
		[ProtoEnum(Name = "LW", Value = 1024)] LW = 1024,
		[ProtoEnum(Name = "AM", Value = 2048)] AM = 2048,
		[ProtoEnum(Name = "RW", Value = 4096)] RW = 4096,
		[ProtoEnum(Name = "LF", Value = 8192)] LF = 8192,
		[ProtoEnum(Name = "CF", Value = 16384)] CF = 16384,
		[ProtoEnum(Name = "RF", Value = 32768)] RF = 32768,
		/// <summary>
		/// A composite value is its base position plus the first name digit times 65536 plus the
		/// second name digit times 1048576. For example, CD_1_2 = 4 + 65536 + 2097152 = 2162692.
		/// Masking with 65535 gives back the base position, (v &gt;&gt; 16) &amp; 15 gives the
		/// first digit, and v &gt;&gt; 20 gives the second.
		/// </summary>
		[ProtoEnum(Name = "CD_1_2", Value = 2162692)] CD_1_2 = 2162692,
		[ProtoEnum(Name = "DM_1_2", Value = 2162720)] DM_1_2 = 2162720,
		[ProtoEnum(Name = "CM_1_2", Value = 2162944)] CM_1_2 = 2162944,
		[ProtoEnum(Name = "AM_1_2", Value = 2164736)] AM_1_2 = 2164736,
		[ProtoEnum(Name = "CF_1_2", Value = 2179072)] CF_1_2 = 2179072,
		/// <summary>
		/// Each _2_2 value is its _1_2 value plus 65536, for example 2228228 - 2162692 = 65536,
		/// because only the first digit changed.
		/// </summary>
		[ProtoEnum(Name = "CD_2_2", Value = 2228228)] CD_2_2 = 2228228,
		[ProtoEnum(Name = "DM_2_2", Value = 2228256)] DM_2_2 = 2228256,
		[ProtoEnum(Name = "CM_2_2", Value = 2228480)] CM_2_2 = 2228480,
		[ProtoEnum(Name = "AM_2_2", Value = 2230272)] AM_2_2 = 2230272,
		[ProtoEnum(Name = "CF_2_2", Value = 2244608)] CF_2_2 = 2244608,
		/// <summary>
		/// The _x_3 group starts from 3 × 1048576 = 3145728. For example, CF_3_3 = 16384 + 3 ×
		/// 65536 + 3145728 = 3358720.
		/// </summary>
		[ProtoEnum(Name = "CD_1_3", Value = 3211268)] CD_1_3 = 3211268,
		[ProtoEnum(Name = "DM_1_3", Value = 3211296)] DM_1_3 = 3211296,
		[ProtoEnum(Name = "CM_1_3", Value = 3211520)] CM_1_3 = 3211520,
		[ProtoEnum(Name = "AM_1_3", Value = 3213312)] AM_1_3 = 3213312,
		[ProtoEnum(Name = "CF_1_3", Value = 3227648)] CF_1_3 = 3227648,
		[ProtoEnum(Name = "CD_2_3", Value = 3276804)] CD_2_3 = 3276804,
		[ProtoEnum(Name = "DM_2_3", Value = 3276832)] DM_2_3 = 3276832,
		[ProtoEnum(Name = "CM_2_3", Value = 3277056)] CM_2_3 = 3277056,
		[ProtoEnum(Name = "AM_2_3", Value = 3278848)] AM_2_3 = 3278848,
		[ProtoEnum(Name = "CF_2_3", Value = 3293184)] CF_2_3 = 3293184,
		[ProtoEnum(Name = "CD_3_3", Value = 3342340)] CD_3_3 = 3342340,
		[ProtoEnum(Name = "DM_3_3", Value = 3342368)] DM_3_3 = 3342368,
		[ProtoEnum(Name = "CM_3_3", Value = 3342592)] CM_3_3 = 3342592,
		[ProtoEnum(Name = "AM_3_3", Value = 3344384)] AM_3_3 = 3344384,
		[ProtoEnum(Name = "CF_3_3", Value = 3358720)] CF_3_3 = 3358720,
	}

	[ProtoContract(Name = "MatchType")]
	public enum  MatchType {
		/// <summary>
		/// The values start at 1, so default(MatchType), which is 0, is not a named member.
		/// </summary>
		[ProtoEnum(Name = "WORLD_TOUR", Value = 1)] WORLD_TOUR = 1,
		[ProtoEnum(Name = "CHAMPIONSHIP", Value = 2)] CHAMPIONSHIP = 2,
		[ProtoEnum(Name = "PVP_LEAGUE", Value = 3)] PVP_LEAGUE = 3,
		[ProtoEnum(Name = "PVP_TOURNAMENT", Value = 4)] PVP_TOURNAMENT = 4,
	}

	[ProtoContract(Name = "Role")]
	public enum  Role {
		/// <summary>
		/// ADMIN 49168 = ASSIGN_ROLES 32768 + CHEATING 16384 + VIEW_LOGS 16 from Permissions, so it
		/// carries all three permission bits.
		/// </summary>
		[ProtoEnum(Name = "ADMIN", Value = 49168)] ADMIN = 49168,
		/// <summary>
		/// TESTER 16400 = CHEATING 16384 + VIEW_LOGS 16, so it lacks only the ASSIGN_ROLES bit.
		/// </summary>
		[ProtoEnum(Name = "TESTER", Value = 16400)] TESTER = 16400,
		/// <summary>
		/// USER_CAN_VIEW_LOGS is exactly the VIEW_LOGS bit and USER has no bits at all. As a
		/// result, (role &amp; permission) != 0 tells whether a role carries a permission, for
		/// example 16400 &amp; 32768 = 0 for TESTER.
		/// </summary>
		[ProtoEnum(Name = "USER_CAN_VIEW_LOGS", Value = 16)] USER_CAN_VIEW_LOGS = 16,
		[ProtoEnum(Name = "USER", Value = 0)] USER = 0,
	}

	[ProtoContract(Name = "MasterClassType")]
	public enum  MasterClassType {
		/// <summary>
		/// The values start at 0, so default(MasterClassType) is PERK_TRAINING.
		/// </summary>
		[ProtoEnum(Name = "PERK_TRAINING", Value = 0)] PERK_TRAINING = 0,
		[ProtoEnum(Name = "POSITION_TRAINING", Value = 1)] POSITION_TRAINING = 1,
		[ProtoEnum(Name = "TALENT_TRAINING", Value = 2)] TALENT_TRAINING = 2,
	}

	[ProtoContract(Name = "TrainingError")]
	public enum  TrainingError {
		/// <summary>
		/// The codes run without gaps from 10101 to 10118. They do not overlap RequestErrorCode
		/// 10000 or RejectedReason 10201 to 10212, so a numeric code matches a member of at most
		/// one of these three enums.
		/// </summary>
		[ProtoEnum(Name = "UNKNOWN_KICKER", Value = 10101)] UNKNOWN_KICKER = 10101,
		[ProtoEnum(Name = "NOT_ENOUGH_COACHES", Value = 10102)] NOT_ENOUGH_COACHES = 10102,
		[ProtoEnum(Name = "NO_COACHES_AT_ALL", Value = 10103)] NO_COACHES_AT_ALL = 10103,
		[ProtoEnum(Name = "KICKER_ALREADY_IN_TRAINING", Value = 10104)] KICKER_ALREADY_IN_TRAINING = 10104,
		[ProtoEnum(Name = "FREE_SKILL_POINTS", Value = 10105)] FREE_SKILL_POINTS = 10105,
		[ProtoEnum(Name = "NOT_ENOUGH_SKILL_POINTS", Value = 10106)] NOT_ENOUGH_SKILL_POINTS = 10106,
		[ProtoEnum(Name = "KICKER_TRAINING_NOT_IN_PROGRESS", Value = 10107)] KICKER_TRAINING_NOT_IN_PROGRESS = 10107,
		[ProtoEnum(Name = "ALREADY_HAS_COMBINATION", Value = 10108)] ALREADY_HAS_COMBINATION = 10108,
		[ProtoEnum(Name = "NOT_ALLOWED_COMBINATION", Value = 10109)] NOT_ALLOWED_COMBINATION = 10109,
		[ProtoEnum(Name = "COULD_NOT_CHANGE_KICKER_NUMBER", Value = 10110)] COULD_NOT_CHANGE_KICKER_NUMBER = 10110,
		[ProtoEnum(Name = "NOT_ENOUTH_KICKER_LVL", Value = 10111)] NOT_ENOUTH_KICKER_LVL = 10111,
		[ProtoEnum(Name = "NOT_ENOUTH_KICKER_TALENT", Value = 10112)] NOT_ENOUTH_KICKER_TALENT = 10112,
		[ProtoEnum(Name = "REACHED_MAX_PERKS_CNT", Value = 10113)] REACHED_MAX_PERKS_CNT = 10113,
		[ProtoEnum(Name = "REACHED_MAX_TALENT", Value = 10114)] REACHED_MAX_TALENT = 10114,
		[ProtoEnum(Name = "LIST_OF_ALLOWED_POSITIONS_IS_EMPTY", Value = 10115)] LIST_OF_ALLOWED_POSITIONS_IS_EMPTY = 10115,
		[ProtoEnum(Name = "NOT_YET_FINISHED_MASTER_CLASS", Value = 10116)] NOT_YET_FINISHED_MASTER_CLASS = 10116,
		[ProtoEnum(Name = "NOT_MASTER_CLASS_FOR_COMPLETION", Value = 10117)] NOT_MASTER_CLASS_FOR_COMPLETION = 10117,
		[ProtoEnum(Name = "OVERFLOW_PERKS_LIMIT", Value = 10118)] OVERFLOW_PERKS_LIMIT = 10118,
	}

	[ProtoContract(Name = "Stage")]
	public enum  Stage {
		/// <summary>
		/// UNDEFINED is 0 and default(Stage). From FINAL at 1, the number rises by one per round
		/// down to EIGHTS at 4.
		/// </summary>
		[ProtoEnum(Name = "UNDEFINED", Value = 0)] UNDEFINED = 0,
		[ProtoEnum(Name = "FINAL", Value = 1)] FINAL = 1,
		[ProtoEnum(Name = "SEMI", Value = 2)] SEMI = 2,
		[ProtoEnum(Name = "QUARTER", Value = 3)] QUARTER = 3,
		[ProtoEnum(Name = "EIGHTS", Value = 4)] EIGHTS = 4,
	}

	[ProtoContract(Name = "RequestErrorCode")]
	public enum  RequestErrorCode {
		/// <summary>
		/// PROFILE_NOT_FOUND 10000 is the only member and sits below the TrainingError and
		/// RejectedReason ranges.
		/// </summary>
		[ProtoEnum(Name = "PROFILE_NOT_FOUND", Value = 10000)] PROFILE_NOT_FOUND = 10000,
	}

	[ProtoContract(Name = "InjuryType")]
	public enum  InjuryType {
		/// <summary>
		/// NONE is 1, not 0, so default(InjuryType) is an unnamed value that is different from
		/// NONE.
		/// </summary>
		[ProtoEnum(Name = "NONE", Value = 1)] NONE = 1,
		[ProtoEnum(Name = "PLAYABLE", Value = 2)] PLAYABLE = 2,
		[ProtoEnum(Name = "LIGHT", Value = 3)] LIGHT = 3,
		[ProtoEnum(Name = "HEAVY", Value = 4)] HEAVY = 4,
	}

	[ProtoContract(Name = "KickerPosition")]
	public enum  KickerPosition {
		/// <summary>
		/// These are four plain values from 1 to 4, not bits like Position, so they cannot be
		/// combined with OR. default(KickerPosition) is not named.
		/// </summary>
		[ProtoEnum(Name = "GOALKEEPER", Value = 1)] GOALKEEPER = 1,
		[ProtoEnum(Name = "DEFENDER", Value = 2)] DEFENDER = 2,
		[ProtoEnum(Name = "MIDFIELDER", Value = 3)] MIDFIELDER = 3,
		[ProtoEnum(Name = "FORWARDS", Value = 4)] FORWARDS = 4,
	}

	[ProtoContract(Name = "Platform")]
	public enum  Platform {
		/// <summary>
		/// The values run from 1 to 5, and 0 has no member.
		/// </summary>
		[ProtoEnum(Name = "WEB_MAC", Value = 1)] WEB_MAC = 1,
		[ProtoEnum(Name = "WEB_WIN", Value = 2)] WEB_WIN = 2,
		[ProtoEnum(Name = "ANDROID", Value = 3)] ANDROID = 3,
		[ProtoEnum(Name = "IOS", Value = 4)] IOS = 4,
		[ProtoEnum(Name = "EDITOR", Value = 5)] EDITOR = 5,
	}

	[ProtoContract(Name = "ReplyToJoin")]
	public enum  ReplyToJoin {
		/// <summary>
		/// The two replies are 1 and 2, and 0 has no member.
		/// </summary>
		[ProtoEnum(Name = "APPROVED", Value = 1)] APPROVED = 1,
		[ProtoEnum(Name = "REJECTED", Value = 2)] REJECTED = 2,
	}

	[ProtoContract(Name = "QuestType")]
	public enum  QuestType {
		[ProtoEnum(Name = "DAILY", Value = 1)] DAILY = 1,
		[ProtoEnum(Name = "ACHIEVEMENT", Value = 2)] ACHIEVEMENT = 2,
	}

	[ProtoContract(Name = "Permissions")]
	public enum  Permissions {
		/// <summary>
		/// Each permission is a single bit (16, 16384, 32768). They do not overlap, and Role builds
		/// its values from sums of them.
		/// </summary>
		[ProtoEnum(Name = "CHEATING", Value = 16384)] CHEATING = 16384,
		[ProtoEnum(Name = "ASSIGN_ROLES", Value = 32768)] ASSIGN_ROLES = 32768,
		[ProtoEnum(Name = "VIEW_LOGS", Value = 16)] VIEW_LOGS = 16,
	}

	[ProtoContract(Name = "ResourceType")]
	public enum  ResourceType {
		/// <summary>
		/// The values run from 1 to 4 with no zero member.
		/// </summary>
		[ProtoEnum(Name = "MONEY", Value = 1)] MONEY = 1,
		[ProtoEnum(Name = "XP", Value = 2)] XP = 2,
		[ProtoEnum(Name = "BOOSTERS", Value = 3)] BOOSTERS = 3,
		[ProtoEnum(Name = "UNION_POINTS", Value = 4)] UNION_POINTS = 4,
	}

	[ProtoContract(Name = "ProfileStatus")]
	public enum  ProfileStatus {
		/// <summary>
		/// The values are 1 and 2, so default(ProfileStatus) is neither OFFLINE nor ONLINE.
		/// </summary>
		[ProtoEnum(Name = "OFFLINE", Value = 1)] OFFLINE = 1,
		[ProtoEnum(Name = "ONLINE", Value = 2)] ONLINE = 2,
	}

	[ProtoContract(Name = "PerkType")]
	public enum  PerkType {
		/// <summary>
		/// The values run without gaps from 0 to 17, so default(PerkType) is PENALTIST.
		/// </summary>
		[ProtoEnum(Name = "PENALTIST", Value = 0)] PENALTIST = 0,
		[ProtoEnum(Name = "CORNER_MASTER", Value = 1)] CORNER_MASTER = 1,
		[ProtoEnum(Name = "FREEKICK_MASTER", Value = 2)] FREEKICK_MASTER = 2,
		[ProtoEnum(Name = "TERRIBLE_SHOT", Value = 3)] TERRIBLE_SHOT = 3,
		[ProtoEnum(Name = "PLAYMAKER", Value = 4)] PLAYMAKER = 4,
		[ProtoEnum(Name = "DRIBBLE_MASTER", Value = 5)] DRIBBLE_MASTER = 5,
		[ProtoEnum(Name = "INTERCEPTOR_MASTER", Value = 6)] INTERCEPTOR_MASTER = 6,
		[ProtoEnum(Name = "TACKLING_MASTER", Value = 7)] TACKLING_MASTER = 7,
		[ProtoEnum(Name = "GK_ONE_ON_ONE_MASTER", Value = 8)] GK_ONE_ON_ONE_MASTER = 8,
		[ProtoEnum(Name = "GK_PENALTY_MASTER", Value = 9)] GK_PENALTY_MASTER = 9,
		[ProtoEnum(Name = "GK_CORNER_MASTER", Value = 10)] GK_CORNER_MASTER = 10,
		[ProtoEnum(Name = "GK_FREEKICK_MASTER", Value = 11)] GK_FREEKICK_MASTER = 11,
		[ProtoEnum(Name = "SPRINTER", Value = 12)] SPRINTER = 12,
		[ProtoEnum(Name = "GK_KICK_FROM_GOAL_MASTER", Value = 13)] GK_KICK_FROM_GOAL_MASTER = 13,
		[ProtoEnum(Name = "GK_JUMP_MASTER", Value = 14)] GK_JUMP_MASTER = 14,
		[ProtoEnum(Name = "STRUGGLE_MASTER", Value = 15)] STRUGGLE_MASTER = 15,
		[ProtoEnum(Name = "HEADER", Value = 16)] HEADER = 16,
		[ProtoEnum(Name = "TARGET_MAN", Value = 17)] TARGET_MAN = 17,
	}

	[ProtoContract(Name = "SpecialistType")]
	public enum  SpecialistType {
		/// <summary>
		/// The values run from 1 to 6, so default(SpecialistType) is not a named member.
		/// </summary>
		[ProtoEnum(Name = "BUILDER", Value = 1)] BUILDER = 1,
		[ProtoEnum(Name = "COACH", Value = 2)] COACH = 2,
		[ProtoEnum(Name = "SCOUT", Value = 3)] SCOUT = 3,
		[ProtoEnum(Name = "VETERAN", Value = 4)] VETERAN = 4,
		[ProtoEnum(Name = "DOCTOR", Value = 5)] DOCTOR = 5,
		[ProtoEnum(Name = "SURGEON", Value = 6)] SURGEON = 6,
	}

	[ProtoContract(Name = "RejectedReason")]
	public enum  RejectedReason {
		/// <summary>
		/// The codes run without gaps from 10201 to 10212, in their own range apart from the
		/// TrainingError codes.
		/// </summary>
		[ProtoEnum(Name = "NOT_ENOUGH_MANAGER_LEVEL", Value = 10201)] NOT_ENOUGH_MANAGER_LEVEL = 10201,
		[ProtoEnum(Name = "NOT_ENOUGH_GOLD_MEDALS", Value = 10202)] NOT_ENOUGH_GOLD_MEDALS = 10202,
		[ProtoEnum(Name = "WRONG_STAGE", Value = 10203)] WRONG_STAGE = 10203,
		[ProtoEnum(Name = "CURRENT_CHAMPIONSHIP_IS_NOT_FINISHED", Value = 10204)] CURRENT_CHAMPIONSHIP_IS_NOT_FINISHED = 10204,
		[ProtoEnum(Name = "CHAMPIONSHIP_IS_NOT_STARTED", Value = 10205)] CHAMPIONSHIP_IS_NOT_STARTED = 10205,
		[ProtoEnum(Name = "WRONG_TOUR_NUMBER", Value = 10206)] WRONG_TOUR_NUMBER = 10206,
		[ProtoEnum(Name = "BAD_REQUEST", Value = 10207)] BAD_REQUEST = 10207,
		[ProtoEnum(Name = "NEXT_MATCH_TIME", Value = 10208)] NEXT_MATCH_TIME = 10208,
		[ProtoEnum(Name = "ALREADY_HAS_BOUGHT_MATCH", Value = 10209)] ALREADY_HAS_BOUGHT_MATCH = 10209,
		[ProtoEnum(Name = "COULD_NOT_FIND_SPECIALIST", Value = 10210)] COULD_NOT_FIND_SPECIALIST = 10210,
		[ProtoEnum(Name = "NOT_ENOUGHT_SPECIALISTS", Value = 10211)] NOT_ENOUGHT_SPECIALISTS = 10211,
		[ProtoEnum(Name = "APPS_FLYER_PARSE_EXCEPTION", Value = 10212)] APPS_FLYER_PARSE_EXCEPTION = 10212,
    }
}

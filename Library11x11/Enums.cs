using System;

namespace Library11x11
{
	/// <summary>
	/// Places on the pitch. The sixteen single places are bit flags with the values of
	/// selrizo.Position (GK = 1 ... STR = 32768); a slot of a line is the place plus its index in
	/// bits 16-19 and the line's count in bits 20-23 (see Position.Generate). Replays and the
	/// server store the numbers.
	/// </summary>
	[Flags]
	public enum Positions
	{
		NONE = 0,
		GK = 1,
		DL = 2,
		DC = 4,
		DR = 8,
		DML = 16,
		DMC = 32,
		DMR = 64,
		ML = 128,
		MC = 256,
		MR = 512,
		AML = 1024,
		AMC = 2048,
		AMR = 4096,
		STL = 8192,
		STC = 16384,
		STR = 32768,
		/// <summary>On the bench: no place bit, slot bits or count bits, as the builders leave a reserve (NONE) and the wire sends it (UNDEFINED_POSITION).</summary>
		SUBSTITUTE = NONE,
		/// <summary>Marks a place of the secondary scheme in a saved arrangement.</summary>
		SCHEME_SECONDARY = 1 << 25,
		/// <summary>Masks: GROUP keeps the slot bits, CLEAR_NUM and CLEAR_COUNT drop the index or the count.</summary>
		GROUP = 0x00FF0000,
		CLEAR_NUM = unchecked((int)0xFFF0FFFF),
		CLEAR_COUNT = unchecked((int)0xFF0FFFFF),
	}

	/// <summary>
	/// Skills in the order of selrizo.Skill's fields; a goalkeeper has ONE_ON_ONE..POSITIONING and
	/// ATHLETICISM, a field player TACKLING..ATHLETICISM.
	/// </summary>
	public enum Skill
	{
		ONE_ON_ONE = 0,
		REACTION = 1,
		GK_TECHNICAL = 2,
		POSITIONING = 3,
		TACKLING = 4,
		PASSING = 5,
		SHOOTING = 6,
		DRIBBLING = 7,
		ATHLETICISM = 8,
	}

	/// <summary>Perks, numbered as selrizo.PerkType.</summary>
	public enum Perk
	{
		/// <summary>No perk (a name the generator does not know).</summary>
		NULL = -1,
		PENALTIST = 0,
		CORNER_MASTER = 1,
		FREEKICK_MASTER = 2,
		TERRIBLE_SHOT = 3,
		PLAYMAKER = 4,
		DRIBBLE_MASTER = 5,
		INTERCEPTOR_MASTER = 6,
		TACKLING_MASTER = 7,
		GK_ONE_ON_ONE_MASTER = 8,
		GK_PENALTY_MASTER = 9,
		GK_CORNER_MASTER = 10,
		GK_FREEKICK_MASTER = 11,
		SPRINTER = 12,
		GK_KICK_FROM_GOAL_MASTER = 13,
		GK_JUMP_MASTER = 14,
		STRUGGLE_MASTER = 15,
		HEADER = 16,
		TARGET_MAN = 17,
	}

	public enum TeamType
	{
		HOME = 0,
		GUEST = 1,
	}

	/// <summary>A period of a match: two halves of 45 minutes, one extra time of 30, the shoot-out.</summary>
	public enum TimeNumber
	{
		FIRST = 0,
		SECOND_TIME = 1,
		EXTRA_TIME = 2,
		PENALTY_TIME = 3,
	}

	/// <summary>What happened at a frame. Replays store the numbers.</summary>
	public enum GameEventType
	{
		StartTime = 0,
		Goal = 1,
		SHOT = 2,
		HIT_ON_TARGET = 3,
		FOUL = 4,
		YellowCard = 5,
		SecondYellowCard = 6,
		RedCard = 7,
		LightInjury = 8,
		HeavyInjury = 9,
		Substitution = 10,
		PENALTY = 11,
		FreeKick = 12,
		PERK = 13,
		PLAY_SOUND = 14,
		END_MAIN_TIME = 15,
		ADD_ADDITIONAL_TIME = 16,
		TIME_OUT = 17,
		SHOOTOUT_GOAL = 18,
		SHOOTOUT_MISS = 19,
		// Raised by the client, not by the generator.
		REPLAY_SKIP_TIME = 20,
		WALKOVER = 21,
		GAMEPLAY_RESULT = Goal,
		TURNAMENT_WINNER = 23,
		BALL_TELEPORT = 24,
		OpponentGoal = 25,
		OpponentYellowCard = 26,
		OpponentCorner = 27,
		Replacement = 28,
		Injury = 29,
		CounterAttack = 30,
		HandToHand = 31,
		GameEvent_Warning = 32,
		GameEvent_Heal = 33,
	}

	public enum GeneralTactic
	{
		GT_ALL_IN_ATTACK = 0,
		GT_ATTACK = 1,
		GT_NORMAL = 2,
		GT_DEFENCE = 3,
		GT_ALL_IN_DEFENCE = 4,
	}

	public enum AttackStyle
	{
		AS_BALL_CONTROL = 0,
		AS_NORMAL = 1,
		AS_FAST_ATTACK = 2,
	}

	public enum TacklingStyle
	{
		TACKLE_PRESSING = 0,
		TACKLE_NORMAL = 1,
		TACKLE_CAREFUL = 2,
	}

	public enum MatchType
	{
		CUP = 0,
		FRIENDLY = 1,
	}

	public enum CurveType
	{
		DIRECT = 0,
		LEFT = 1,
		RIGHT = 2,
	}

	/// <summary>Gaits of a unit; the speed of each is in UnitSpeed.</summary>
	public enum RunningType
	{
		STAND = 0,
		WALK = 1,
		JOG = 2,
		RUN = 3,
		SPRINT = 4,
	}
}

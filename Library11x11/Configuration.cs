namespace Library11x11
{
	/// <summary>The generator's constants: pitch, time base, stamina, substitutions.</summary>
	public static class Configuration
	{
		/// <summary>Pitch size in metres; home attacks toward X = LENGTH in odd periods.</summary>
		public const double FIELD_LENGTH = 105;
		public const double FIELD_WIDTH = 68;
		public const double GOAL_WIDTH = 7.32;
		public const double GOAL_HEIGHT = 2.44;
		public const double PENALTY_AREA_DEPTH = 16.5;
		public const double PENALTY_AREA_WIDTH = 40.3;
		public const double PENALTY_SPOT = 11;

		/// <summary>A tick is a tenth of a second of motion; the clock of the match runs GAME_SECONDS_PER_TICK per tick.</summary>
		public const double TICK_SECONDS = 0.1;
		public const int GAME_SECONDS_PER_TICK = 1;
		/// <summary>Key frames per real second of playback: one frame a tick.</summary>
		public const int KEY_FRAMES_BY_REAL_SECOND = 10;

		/// <summary>Stamina lost per tick for each metre per second run.</summary>
		public const double StaminaLoseRatio = 0.0015;
		public const int MaxSubstitutions = 3;
		/// <summary>Each skill is this much lower off the footballer's own place.</summary>
		public const int OffPositionPenalty = 3;
	}

	/// <summary>How stamina and skill turn into skill penalties and speed factors.</summary>
	public static class SkillMods
	{
		/// <summary>No penalty above 60 stamina; below it one point of skill per 10 of stamina lost, e.g. 30 gives 3.</summary>
		public static double getSkillReduceByCurrentStamina(double stamina)
		{
			return GMath.Greater(stamina, 60) ? 0 : (60 - GMath.Max(stamina, 0)) / 10;
		}

		/// <summary>
		/// Full speed above 50 stamina, down to 0.7 at none; a footballer also tires slowly with
		/// the minutes he has played, 0.1% a minute.
		/// </summary>
		public static double getSpeedModByCurrentStamina(double stamina, int minutesOnField)
		{
			double byStamina = GMath.Greater(stamina, 50) ? 1 : 0.7 + 0.3 * GMath.Max(stamina, 0) / 50;
			return byStamina * (1 - 0.001 * minutesOnField);
		}

		/// <summary>Athleticism 10 runs at the base speed; each point above or below moves it 2%, within 0.8..1.25.</summary>
		public static double getSpeedModByCurrentSkill(double skill)
		{
			return Geometry.clamp(1 + (skill - 10) * 0.02, 0.8, 1.25);
		}
	}

	/// <summary>Chances of a result over the rest of the regular time.</summary>
	public class OutcomeProbabilities
	{
		public double winProbability;
		public double loseProbability;
	}

	/// <summary>
	/// The balance the generator steers results to: the stronger side (by summary skill of its
	/// eleven) wins more often, and the less time is left, the likelier a draw.
	/// </summary>
	public static class Autobalance
	{
		/// <summary>Summary skill of one eleven at which the odds move by e (about 2.7) to one.</summary>
		public const double SKILL_SCALE = 40;

		/// <summary>From `from` to the end of the regular time (FIRST: the 90 minutes), for the side of skill `own` against `opp`.</summary>
		public static OutcomeProbabilities getOutcomeProbabilities(int own, int opp, TimeNumber from)
		{
			double draw = from == TimeNumber.FIRST ? 0.26 : 0.4;
			double ownShare = 1 / (1 + GMath.Exp((opp - own) / SKILL_SCALE));
			OutcomeProbabilities p = new OutcomeProbabilities();
			p.winProbability = (1 - draw) * ownShare;
			p.loseProbability = (1 - draw) * (1 - ownShare);
			return p;
		}
	}
}

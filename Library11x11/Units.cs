using System.Collections.Generic;

namespace Library11x11
{
	public partial class Generator
	{
		/// <summary>Speeds of the gaits in metres per second, scaled by a footballer's speed factor.</summary>
		private class UnitSpeed
		{
			private static readonly double[] SPEEDS = { 0, 1.5, 3.5, 5.5, 7.5 };
			public const double SPRINTER_BONUS = 1.12;

			public double RunningSpeed { get; private set; }
			private double _angle;

			public double getSpeedByRunningType(RunningType runningType, double mod, bool sprinter)
			{
				return SPEEDS[(int)runningType] * mod * (sprinter ? SPRINTER_BONUS : 1);
			}

			public void setRunningSpeed(RunningType runningType, double mod)
			{
				RunningSpeed = SPEEDS[(int)runningType] * mod;
			}

			/// <summary>A share (0..1) of the sprint speed.</summary>
			public void setRunningSpeed(double percentage, double mod)
			{
				RunningSpeed = SPEEDS[(int)RunningType.SPRINT] * Geometry.clamp(percentage, 0, 1) * mod;
			}

			public void setZeroSpeed()
			{
				RunningSpeed = 0;
			}

			public void setSpeedAngle(double angle)
			{
				_angle = angle;
			}

			/// <summary>The direction of the last move, in radians from the X axis.</summary>
			public double getSpeedAngle()
			{
				return _angle;
			}
		}

		/// <summary>Skill changes that last a number of ticks (a knock, a booking).</summary>
		private class SkillsMods
		{
			private readonly Footballer _footballer;
			private readonly List<Pair<Skill, double>> _mods = new List<Pair<Skill, double>>();
			private readonly List<int> _ticksLeft = new List<int>();

			public SkillsMods(Footballer footballer)
			{
				_footballer = footballer;
			}

			public void add(Skill skill, double mod, int ticks)
			{
				_mods.Add(new Pair<Skill, double>(skill, mod));
				_ticksLeft.Add(ticks);
			}

			public double getMod(Skill skill)
			{
				double sum = 0;
				foreach (Pair<Skill, double> m in _mods)
					if (m.First == skill) sum += m.Second;
				return sum;
			}

			public void tick()
			{
				for (int i = _mods.Count - 1; i >= 0; i--)
				{
					if (--_ticksLeft[i] <= 0)
					{
						_mods.RemoveAt(i);
						_ticksLeft.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>Where the tactic puts a footballer: his base place, for a team attacking toward X = LENGTH.</summary>
		private class TacticPositions
		{
			public Coords basePosition = new Coords();
			/// <summary>Sideways shift of this slot from the place's centre (several footballers in one place).</summary>
			public Coords shiftFromPositionCoords;
		}

		/// <summary>Anything that runs on the pitch toward a waypoint, driven by its state.</summary>
		private abstract class Unit
		{
			public const int SCRIPT_TICKS = 5;

			protected TimeGenerator _generator;
			protected State _state;
			protected UnitSpeed _unitSpeed = new UnitSpeed();

			public Coords coords = new Coords();
			public Coords waypoint = new Coords();
			/// <summary>True while the unit plays out a kick; its state makes no decision then.</summary>
			public bool isScripted;
			private int _scriptedTicks;

			protected Unit(TimeGenerator generator)
			{
				_generator = generator;
			}

			internal virtual void setState(State newState)
			{
				_state = newState;
			}

			internal abstract double getSpeedByRunningType(RunningType runningType, double athletcismMod = 0, bool sprinter = false);
			internal abstract void setRunningType(RunningType runningType);
			internal abstract void setRunningSpeed(double percentage);

			internal void update()
			{
				if (isScripted)
				{
					if (++_scriptedTicks >= SCRIPT_TICKS)
					{
						isScripted = false;
						_scriptedTicks = 0;
					}
					return;
				}
				if (_state != null) _state.update();
			}

			/// <summary>One tick of motion toward the waypoint at the current running speed, keeping inside the pitch's surroundings.</summary>
			internal virtual void goToWaypoint()
			{
				double step = _unitSpeed.RunningSpeed * Configuration.TICK_SECONDS;
				if (GMath.Greater(step, 0) && GMath.Greater(coords.distanceTo(waypoint), 0))
					_unitSpeed.setSpeedAngle(GMath.Atan2(waypoint.Y - coords.Y, waypoint.X - coords.X));
				Coords next = Geometry.moveTowards(coords, waypoint, step);
				coords.X = Geometry.clamp(next.X, -3, Configuration.FIELD_LENGTH + 3);
				coords.Y = Geometry.clamp(next.Y, -3, Configuration.FIELD_WIDTH + 3);
			}
		}
	}
}

using System.Collections.Generic;

namespace Library11x11
{
	public partial class Generator
	{
		/// <summary>
		/// A side on the pitch: its order, its footballers on the pitch and on the bench, the
		/// direction it attacks and its team logic.
		/// </summary>
		private class TeamOnField
		{
			public readonly TimeGenerator generator;
			public readonly Order order;
			public readonly TeamType teamType;
			public readonly List<FootballerOnField> footballersOnField = new List<FootballerOnField>();
			/// <summary>Everyone who played in the period, in the order they came on.</summary>
			public readonly List<FootballerOnField> played = new List<FootballerOnField>();
			public readonly List<Footballer> bench = new List<Footballer>();
			public TeamOnField enemyTeam;
			public TeamLogic teamLogic;
			/// <summary>+1 when the team attacks toward X = LENGTH, -1 toward X = 0.</summary>
			public readonly int direction;
			public FootballerOnField lastPasser;

			public TeamOnField(TimeGenerator generator_, Order order_, int direction_)
			{
				generator = generator_;
				order = order_;
				teamType = order_.TeamType;
				direction = direction_;
				teamLogic = new TeamLogic(this);
			}

			public Tactic Tactic { get { return order.Tactic; } }

			public FootballerOnField addFootballer(Footballer footballer)
			{
				FootballerOnField f = new FootballerOnField(generator, this, footballer);
				footballersOnField.Add(f);
				played.Add(f);
				return f;
			}

			public FootballerOnField goalkeeper
			{
				get { return footballersOnField.Find(f => f.isGoalkeeper); }
			}

			/// <summary>The goal this team attacks.</summary>
			public Coords enemyGoal
			{
				get { return new Coords(direction > 0 ? Configuration.FIELD_LENGTH : 0, Configuration.FIELD_WIDTH / 2); }
			}

			public Coords ownGoal
			{
				get { return new Coords(direction > 0 ? 0 : Configuration.FIELD_LENGTH, Configuration.FIELD_WIDTH / 2); }
			}

			/// <summary>The pitch point at a depth up the pitch and a distance left (+) or right (-) of the middle, for this team, inside the pitch.</summary>
			public Coords fieldPoint(double depth, double side)
			{
				depth = Geometry.clamp(depth, 0.5, Configuration.FIELD_LENGTH - 0.5);
				side = Geometry.clamp(side, -Configuration.FIELD_WIDTH / 2 + 0.5, Configuration.FIELD_WIDTH / 2 - 0.5);
				return direction > 0 ? new Coords(depth, Configuration.FIELD_WIDTH / 2 + side) : new Coords(Configuration.FIELD_LENGTH - depth, Configuration.FIELD_WIDTH / 2 - side);
			}

			public bool inOwnBox(Coords c)
			{
				return GMath.Less(depth(c), Configuration.PENALTY_AREA_DEPTH) && GMath.Less(GMath.Abs(c.Y - Configuration.FIELD_WIDTH / 2), Configuration.PENALTY_AREA_WIDTH / 2);
			}

			public bool inEnemyBox(Coords c)
			{
				return enemyTeam.inOwnBox(c);
			}

			/// <summary>Whether the footballer goes for the ball carrier: the nearest field player of the team, and the second nearest too when the team presses.</summary>
			public bool isPresser(FootballerOnField f)
			{
				Coords ball = generator.CurrentState.ball.coords.flat();
				int nearer = 0;
				double d = f.coords.distanceTo(ball);
				foreach (FootballerOnField x in footballersOnField)
					if (x != f && !x.isGoalkeeper && GMath.Less(x.coords.distanceTo(ball), d)) nearer++;
				return nearer == 0 || (nearer == 1 && Tactic.TacklingStyle == TacklingStyle.TACKLE_PRESSING);
			}

			/// <summary>How far a point is up the pitch for this team: 0 at its own goal line, LENGTH at the enemy's.</summary>
			public double depth(Coords c)
			{
				return direction > 0 ? c.X : Configuration.FIELD_LENGTH - c.X;
			}

			public FootballerOnField nearestTo(Coords c, FootballerOnField except = null)
			{
				FootballerOnField best = null;
				double bestDist = double.MaxValue;
				foreach (FootballerOnField f in footballersOnField)
				{
					if (f == except) continue;
					double d = f.coords.distanceTo(c);
					if (GMath.Less(d, bestDist))
					{
						bestDist = d;
						best = f;
					}
				}
				return best;
			}

			/// <summary>The set-piece taker of the order for a side of the pitch, or the best at the skill when he is not on the pitch.</summary>
			public FootballerOnField taker(Footballer ordered, Skill skill)
			{
				FootballerOnField f = footballersOnField.Find(x => x.footballer == ordered);
				if (f != null) return f;
				foreach (FootballerOnField x in footballersOnField)
					if (!x.isGoalkeeper && (f == null || GMath.Greater(x.getCurrentSkill(skill), f.getCurrentSkill(skill)))) f = x;
				return f;
			}
		}

		/// <summary>
		/// A team's shape: the base places of the formation, moved with the ball and by the tactic,
		/// and the Voronoi edges of the enemy's footballers that the pass raters read.
		/// </summary>
		private class TeamLogic
		{
			/// <summary>Base places (depth from own goal line, sideways from the centre, + to the left) for a team attacking toward X = LENGTH.</summary>
			private static readonly Dictionary<Positions, Coords> PLACES = new Dictionary<Positions, Coords>();
			public const double SLOT_SPREAD = 12;

			private readonly TeamOnField _team;
			public List<VoronoiEdge> voronoiEdges = new List<VoronoiEdge>();

			static TeamLogic()
			{
				PLACES[Positions.GK] = new Coords(4, 0);
				PLACES[Positions.DL] = new Coords(22, 24);
				PLACES[Positions.DC] = new Coords(18, 0);
				PLACES[Positions.DR] = new Coords(22, -24);
				PLACES[Positions.DML] = new Coords(32, 20);
				PLACES[Positions.DMC] = new Coords(30, 0);
				PLACES[Positions.DMR] = new Coords(32, -20);
				PLACES[Positions.ML] = new Coords(44, 26);
				PLACES[Positions.MC] = new Coords(42, 0);
				PLACES[Positions.MR] = new Coords(44, -26);
				PLACES[Positions.AML] = new Coords(56, 22);
				PLACES[Positions.AMC] = new Coords(55, 0);
				PLACES[Positions.AMR] = new Coords(56, -22);
				PLACES[Positions.STL] = new Coords(64, 9);
				PLACES[Positions.STC] = new Coords(66, 0);
				PLACES[Positions.STR] = new Coords(64, -9);
			}

			public TeamLogic(TeamOnField team)
			{
				_team = team;
			}

			/// <summary>
			/// Gives each footballer on the pitch his base place. Footballers sharing one place
			/// spread sideways by their slot (or by their order when the slot is not given);
			/// a place that is none of the sixteen counts as central midfield.
			/// </summary>
			public void setupFormation()
			{
				List<FootballerOnField> list = _team.footballersOnField;
				for (int i = 0; i < list.Count; i++)
				{
					FootballerOnField f = list[i];
					Positions place = Position.GetPrimaryPosition(f.position);
					if (!PLACES.ContainsKey(place)) place = f.isGoalkeeper ? Positions.GK : Positions.MC;
					List<FootballerOnField> same = list.FindAll(x => placeOf(x) == place);
					int index = same.IndexOf(f);
					double shift = (index - (same.Count - 1) / 2.0) * SLOT_SPREAD;
					Coords b = PLACES[place];
					f.tacticPositions.basePosition = new Coords(b.X, b.Y);
					f.tacticPositions.shiftFromPositionCoords = new Coords(0, -shift);
				}
			}

			private static Positions placeOf(FootballerOnField f)
			{
				Positions place = Position.GetPrimaryPosition(f.position);
				return PLACES.ContainsKey(place) ? place : (f.isGoalkeeper ? Positions.GK : Positions.MC);
			}

			private double tacticShift()
			{
				switch (_team.Tactic.GeneralTactic)
				{
					case GeneralTactic.GT_ALL_IN_ATTACK: return 10;
					case GeneralTactic.GT_ATTACK: return 5;
					case GeneralTactic.GT_DEFENCE: return -5;
					case GeneralTactic.GT_ALL_IN_DEFENCE: return -10;
					default: return 0;
				}
			}

			private double attackPush()
			{
				switch (_team.Tactic.AttackStyle)
				{
					case AttackStyle.AS_FAST_ATTACK: return 20;
					case AttackStyle.AS_BALL_CONTROL: return 10;
					default: return 15;
				}
			}

			/// <summary>
			/// Where the footballer should stand now: his base place moved up with the ball, pushed
			/// up further when his team has it, and drawn sideways toward the ball.
			/// </summary>
			public Coords tacticalPosition(FootballerOnField f, bool attacking)
			{
				Coords ball = _generator_ball();
				double ballDepth = _team.depth(ball);
				double ballSide = _team.direction > 0 ? ball.Y - Configuration.FIELD_WIDTH / 2 : Configuration.FIELD_WIDTH / 2 - ball.Y;
				Coords b = f.tacticPositions.basePosition;
				Coords s = f.tacticPositions.shiftFromPositionCoords ?? new Coords();
				double x, y;
				if (f.isGoalkeeper)
				{
					x = Geometry.clamp(3 + ballDepth / 25, 2, 9);
					y = ballSide * 0.12;
				}
				else
				{
					x = b.X + (ballDepth - 45) * 0.5 + tacticShift() + (attacking ? attackPush() : 0);
					x = Geometry.clamp(x, 8, attacking ? 96 : 70);
					y = (b.Y + s.Y) * (attacking ? 0.95 : 0.8) + ballSide * 0.3;
				}
				return _team.fieldPoint(x, Geometry.clamp(y, -Configuration.FIELD_WIDTH / 2 + 2, Configuration.FIELD_WIDTH / 2 - 2));
			}

			/// <summary>The footballer's zone of play: 20 metres around his place.</summary>
			public Rectangle activeZone(FootballerOnField f, bool attacking)
			{
				Coords c = tacticalPosition(f, attacking);
				return new Rectangle(c.X - 20, c.Y - 20, c.X + 20, c.Y + 20);
			}

			private Coords _generator_ball()
			{
				return _team.generator.CurrentState.ball.coords.flat();
			}
		}
	}
}

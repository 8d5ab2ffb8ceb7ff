namespace Library11x11
{
	public partial class Generator
	{
		private partial class FootballerOnField
		{
			public const double PRESSURE_DISTANCE = 2.5;

			/// <summary>Ticks before this footballer may tackle again.</summary>
			public int tackleCooldown;

			public bool isGoalkeeper { get { return Position.GetPrimaryPosition(position) == Positions.GK; } }

			public bool isForward
			{
				get
				{
					Positions p = Position.GetPrimaryPosition(position);
					return p == Positions.STL || p == Positions.STC || p == Positions.STR || p == Positions.AML || p == Positions.AMC || p == Positions.AMR;
				}
			}

			public double speedAngle { get { return _unitSpeed.getSpeedAngle(); } }
			public double runningSpeed { get { return _unitSpeed.RunningSpeed; } }

			/// <summary>Leaves his man (the footballer he marked) free.</summary>
			internal void removeOpponent()
			{
				opponent = null;
			}

			/// <summary>Tries to fire a perk (chance 1/value, see PerksMods); a perk that fires shows in the frame and is spent at once.</summary>
			internal bool tryPerk(Perk perk, int value)
			{
				if (!perkMods.ContainsPerk(perk)) return false;
				bool fired;
				switch (perk)
				{
					case Perk.PENALTIST: fired = perkMods.tryActive_Penaltist(value); break;
					case Perk.CORNER_MASTER: fired = perkMods.tryActive_CornerMaster(value); break;
					case Perk.FREEKICK_MASTER: fired = perkMods.tryActive_FreekickMaster(value); break;
					case Perk.TERRIBLE_SHOT: fired = perkMods.tryActive_TerribleShot(value); break;
					case Perk.PLAYMAKER: fired = perkMods.tryActive_Playmaker(value); break;
					case Perk.TARGET_MAN: fired = perkMods.tryActive_TargetMan(value); break;
					case Perk.DRIBBLE_MASTER: fired = perkMods.tryActive_DribblerMaster(value); break;
					case Perk.INTERCEPTOR_MASTER: fired = perkMods.tryActive_InterceptorMaster(value); break;
					case Perk.TACKLING_MASTER: fired = perkMods.tryActive_TacklingMaster(value); break;
					case Perk.STRUGGLE_MASTER: fired = perkMods.tryActive_StruggleMaster(value); break;
					case Perk.HEADER: fired = perkMods.tryActive_Header(value); break;
					case Perk.SPRINTER: fired = perkMods.tryActive_Sprinter(value); break;
					case Perk.GK_ONE_ON_ONE_MASTER: fired = perkMods.tryActive_GK_OneOnOneMaster(value); break;
					case Perk.GK_PENALTY_MASTER: fired = perkMods.tryActive_GK_PenaltyMaster(value); break;
					case Perk.GK_CORNER_MASTER: fired = perkMods.tryActive_GK_CornerMaster(value); break;
					case Perk.GK_FREEKICK_MASTER: fired = perkMods.tryActive_GK_FreekickMaster(value); break;
					case Perk.GK_KICK_FROM_GOAL_MASTER: fired = perkMods.tryActive_GK_KickFromGoalMaster(value); break;
					case Perk.GK_JUMP_MASTER: fired = perkMods.tryActive_GK_JumpMaster(value); break;
					default: fired = false; break;
				}
				if (fired)
				{
					_generator.addEvent(new PerkEvent(footballer, perk, footballer.getPerkLevel(perk)));
					perkMods.deactivePerk(perk);
				}
				return fired;
			}

			/// <summary>
			/// A pass along the ground (in the air beyond 25 metres): it misses the point by up to
			/// four metres for the least skilled passer, and hits it exactly when the playmaker
			/// perk fires.
			/// </summary>
			internal void passTo(PassDecision pass)
			{
				System.Random rnd = _generator.Random;
				double error = tryPerk(Perk.PLAYMAKER, 8) ? 0 : 4 * (1 - Geometry.clamp(getCurrentSkill(Skill.PASSING) / 25, 0, 1));
				double a = rnd.NextDouble() * 2 * GMath.PI, e = rnd.NextDouble() * error;
				Coords3d to = new Coords3d(
					Geometry.clamp(pass.Point.X + GMath.Cos(a) * e, 0.5, Configuration.FIELD_LENGTH - 0.5),
					Geometry.clamp(pass.Point.Y + GMath.Sin(a) * e, 0.5, Configuration.FIELD_WIDTH - 0.5), 0);
				double dist = coords.distanceTo(to.flat());
				bool air = GMath.Greater(dist, 25);
				_generator.CurrentState.ball.kick(this, to, air ? 20 : DecisionSystem.PASS_SPEED, air ? dist / 8 : 0, CurveType.DIRECT, KickKind.PASS, pass.Receiver);
				_generator.countPass(team);
				team.lastPasser = this;
				isScripted = true;
				setAttaсkingState();
			}

			/// <summary>Clears the ball high and long up the pitch, to nobody.</summary>
			internal void knockBallAway()
			{
				System.Random rnd = _generator.Random;
				Coords to = team.fieldPoint(team.depth(coords) + 30 + rnd.NextDouble() * 15, (rnd.NextDouble() - 0.5) * (Configuration.FIELD_WIDTH - 6));
				Coords3d target = new Coords3d(Geometry.clamp(to.X, 1, Configuration.FIELD_LENGTH - 1), Geometry.clamp(to.Y, 1, Configuration.FIELD_WIDTH - 1), 0);
				_generator.CurrentState.ball.kick(this, target, 22, 7, CurveType.DIRECT, KickKind.CLEARANCE);
				isScripted = true;
				setAttaсkingState();
			}

			/// <summary>Runs with the ball toward the enemy goal, turning away from a defender right in front.</summary>
			internal void dribble()
			{
				Coords goal = team.enemyGoal;
				double angle = GMath.Atan2(goal.Y - coords.Y, goal.X - coords.X);
				FootballerOnField enemy = team.enemyTeam.nearestTo(coords);
				if (enemy != null && GMath.Less(enemy.coords.distanceTo(coords), 5))
				{
					double toEnemy = GMath.Atan2(enemy.coords.Y - coords.Y, enemy.coords.X - coords.X);
					if (GMath.Less(GMath.Abs(GMath.Sin(toEnemy - angle)), 0.5))
						angle += GMath.Greater(GMath.Sin(toEnemy - angle), 0) ? -0.8 : 0.8;
				}
				waypoint = new Coords(Geometry.clamp(coords.X + 5 * GMath.Cos(angle), 1, Configuration.FIELD_LENGTH - 1),
					Geometry.clamp(coords.Y + 5 * GMath.Sin(angle), 1, Configuration.FIELD_WIDTH - 1));
				setRunningType(team.Tactic.AttackStyle == AttackStyle.AS_BALL_CONTROL ? RunningType.JOG : RunningType.RUN);
			}

			/// <summary>
			/// The choice on the ball. The goalkeeper plays it out. Near the goal the footballer
			/// may shoot (more often the nearer he is; long shots mostly with the terrible-shot
			/// perk); at the byline he crosses to a teammate in the box; under pressure he plays
			/// the safest pass; otherwise he passes forward as often as his team's attacking
			/// style asks, or runs on.
			/// </summary>
			internal void decideWithBall()
			{
				System.Random rnd = _generator.Random;
				if (isGoalkeeper)
				{
					makeReliablePass();
					return;
				}
				Coords goal = team.enemyGoal;
				double d = coords.distanceTo(goal);
				double wide = GMath.Abs(coords.Y - Configuration.FIELD_WIDTH / 2);
				double pShoot = GMath.Less(d, 11) ? 0.6 : GMath.Less(d, 17) ? 0.4 : GMath.Less(d, 27) ? (perkMods.ContainsPerk(Perk.TERRIBLE_SHOT) ? 0.25 : 0.15) : GMath.Less(d, 32) ? 0.04 : GMath.Less(d, 40) ? 0.01 : 0;
				if (GMath.Greater(wide, d * 0.8)) pShoot *= 0.3;
				// A side that a steered result needs a goal from tries its luck more often.
				pShoot = GMath.Min(pShoot * _generator.shotUrge(team), 0.9);
				if (rnd.NextDouble() < pShoot)
				{
					_generator.shoot(this, ShotSituation.OPEN_PLAY);
					return;
				}
				if (GMath.Greater(team.depth(coords), 86) && GMath.Greater(wide, 12) && rnd.NextDouble() < 0.6)
				{
					FootballerOnField target = null;
					foreach (FootballerOnField mate in team.footballersOnField)
						if (mate != this && team.inEnemyBox(mate.coords) && (target == null || GMath.Greater(mate.getCurrentSkill(Skill.SHOOTING), target.getCurrentSkill(Skill.SHOOTING))))
							target = mate;
					if (target != null)
					{
						crossTo(target);
						_generator.countPass(team);
						team.lastPasser = this;
						setAttaсkingState();
						return;
					}
				}
				FootballerOnField enemy = team.enemyTeam.nearestTo(coords);
				bool pressed = enemy != null && GMath.Less(enemy.coords.distanceTo(coords), PRESSURE_DISTANCE);
				double pForward = team.Tactic.AttackStyle == AttackStyle.AS_FAST_ATTACK ? 0.45 : team.Tactic.AttackStyle == AttackStyle.AS_BALL_CONTROL ? 0.3 : 0.38;
				if (pressed && rnd.NextDouble() < 0.7)
				{
					makeReliablePass();
					return;
				}
				if (rnd.NextDouble() < pForward)
				{
					team.teamLogic.voronoiEdges = _generator.CurrentState.decisionSystem.calcVoronoiForAllField(team.enemyTeam.footballersOnField);
					PassDecision pass = _generator.CurrentState.decisionSystem.getPassByEvaluatingFunction(this, _generator.CurrentState.decisionSystem.ratePassPointByDistanceToGate);
					if (pass != null && GMath.Greater(pass.Rating, 0.2))
					{
						passTo(pass);
						return;
					}
				}
				dribble();
			}
		}
	}
}

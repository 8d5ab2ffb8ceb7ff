/*
 * Wraps a Footballer for one match: it keeps per-match state such as stamina, stun and slow
 * counters, time on field, injury and the marked opponent. It turns the footballer's base skills,
 * plus skill and perk modifiers, into current skill values. getCurrentSkill feeds getSpeedMod,
 * which scales every speed change made through _unitSpeed. goToWaypoint drains stamina after each
 * move, which lowers later skill and speed values, and crosses and passes are handed to the ball
 * and decision system of the generator's current state.
 */
using System;
using System.Collections.Generic;

namespace Library11x11
{
	public partial class Generator
	{
		private partial class FootballerOnField : Unit
		{
			#region Constants

			/// <summary>
			/// Upper bound on the absolute difference between the cross direction and the running
			/// direction; below it the cross is sent with no curve.
			/// </summary>
			public const double MAX_ANGLE_TO_DIRECT_CROSS = 0.2;

			#endregion


			public Footballer footballer;
			public Positions position;
			public TeamOnField team;

			public TacticPositions tacticPositions = new TacticPositions();

			public Rectangle activeZone;

			/// <summary>
			/// While positive, each goToWaypoint call stops the unit and counts down one step
			/// instead of moving it.
			/// </summary>
			public int shockCount;

			public int slowpokeCount;

			/// <summary>
			/// Starts at the footballer's Stamina and drops on every moving step; lower values
			/// reduce both current skills and speed.
			/// </summary>
			public double stamina;

			public FootballerOnField opponent;

			public int decisecondsOnField;

			public bool isInjured;

			// Модификаторы навыков
			public SkillsMods skillsMods;

			// Модификаторы черт
			public PerksMods perkMods;

			public FootballerOnField(TimeGenerator generator, TeamOnField team_, Footballer footballer_)
				: base(generator)
			{
				// _generator has to be set before the closing setDefendingState call, because the
				// new state is built with it; every unit therefore starts in DefendingState.
				_generator = generator;
				team = team_;
				footballer = footballer_;
				position = footballer_.CurrentPositionOnField;
				shockCount = 0;
				slowpokeCount = 0;
				stamina = footballer.Stamina;
				activeZone = new Rectangle(0, 0, 0, 0);
				tacticPositions.shiftFromPositionCoords = new Coords();
				decisecondsOnField = 0;

				skillsMods = new SkillsMods(footballer_);
				perkMods = new PerksMods(footballer_, generator.Random);

				setDefendingState();
			}

			#region Skills

			/// <summary>
			/// Blends all skills into one value: the requested skill gets weight (fixed at 0.6 for
			/// TACKLING), and the other skills share the remainder equally. Skill and perk
			/// modifiers are then added, and the off-position and stamina penalties are subtracted.
			/// </summary>
			internal double getCurrentSkill(Skill skill, double weight = 0.8)
			{
				double tacklingWeight = 0.6;

				// Мод навыка: вне основной позиции = -3
				double posMod = Position.GetPrimaryPosition(footballer.CurrentPositionOnField) == footballer.Position ||
								Position.GetPrimaryPosition(footballer.CurrentPositionOnField) == footballer.CombinationPosition
								? 0.0 : 3.0;

				// Мод на текущую выносливость
				double staminaMod = SkillMods.getSkillReduceByCurrentStamina(stamina);

				double result = 0;
				List<Pair<Skill, int>> list = footballer.getSkillsList();
				// Example with weight 0.8 and five skills, requested skill 10 and the others 5:
				// 0.8*10 + 4*(0.2/4*5) = 8 + 1 = 9.
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].First == skill)
					{
						if (skill == Skill.TACKLING) result += tacklingWeight * list[i].Second;
						else result += weight * list[i].Second;
					}
					else
					{
						if (skill == Skill.TACKLING) result += (1 - tacklingWeight) / (list.Count - 1) * list[i].Second;
						else result += (1 - weight) / (list.Count - 1) * list[i].Second;
					}
				}

				result += skillsMods.getMod(skill) + perkMods.getSkillMod(skill);

				// The result never falls below 1, however large the penalties are, and has no
				// upper limit.
				return Geometry.clamp(result - posMod - staminaMod, 1, double.MaxValue);
			}

			/// <summary>
			/// Passes weight 1, so each term is that skill alone plus modifiers, except TACKLING,
			/// which keeps its fixed 0.6 blend; casting the index to Skill ties enum values to list
			/// positions.
			/// </summary>
			private double getCurrentAverageSkill()
			{
				List<Pair<Skill, int>> list = footballer.getSkillsList();
				double average = 0;
				for (int i = 0; i < list.Count; i++)
				{
					average += getCurrentSkill((Skill)i, 1);
				}
				return average / list.Count;
			}

			internal double getAverageSkill()
			{
				return footballer.getAverageSkill() + perkMods.AverageSkillMod;
			}

			#endregion

			#region States

			/// <summary>
			/// Null, and a state of the same runtime type as the current one, are ignored, so
			/// repeated calls do not rebuild the state. Switching from DefendingState to an
			/// AttackingState first drops the marked opponent.
			/// </summary>
			internal override void setState(State newState)
			{
				if (newState == null) return;

				if (_state == null || _state.GetType() != newState.GetType())
				{
					if (_state is DefendingState && newState is AttackingState)
					{
						removeOpponent();
					}

					base.setState(newState);
				}
			}

			internal void setAttaсkingState()
			{
				if (this == _generator.CurrentState.ball.ownerUnit)
				{
					setState(new WithBallState(_generator, this));
				}
				else
				{
					setState(new AttackingState(_generator, this));
				}
			}

			internal virtual void setDefendingState()
			{
				setState(new DefendingState(_generator, this));
			}

			#endregion

			#region Speed

			internal override double getSpeedByRunningType(RunningType runningType, double athletcismMod = 0, bool sprinter = false)
			{
				double mod = getSpeedMod(athletcismMod); // Мод - скорость зависит от выносливости и атлетизма
				return _unitSpeed.getSpeedByRunningType(runningType, mod, sprinter);
			}

			internal override void setRunningType(RunningType runningType)
			{
				double mod = getSpeedMod();
				_unitSpeed.setRunningSpeed(runningType, mod);
			}

			internal override void setRunningSpeed(double percentage)
			{
				double mod = getSpeedMod();
				_unitSpeed.setRunningSpeed(percentage, mod);
			}

			/// <summary>
			/// Product of a stamina factor, which also depends on the minute count, and an
			/// athleticism factor; athletcismMod is added to current athleticism before conversion.
			/// </summary>
			public double getSpeedMod(double athletcismMod = 0)
			{
				int timeOnField = getTimeOnField();
				double staminaValue = SkillMods.getSpeedModByCurrentStamina(stamina, timeOnField);
				double skill = getCurrentSkill(Skill.ATHLETICISM) + athletcismMod;
				double athleticismValue = SkillMods.getSpeedModByCurrentSkill(skill);
				return staminaValue * athleticismValue;
			}

			private int getTimeOnField()
			{
				// 600 deciseconds make a minute and the +1 makes the count one-based: 0 to 599
				// gives 1, while 1250 gives 2.08, truncated to 2, plus 1 = 3.
				return GMath.Floor(GMath.Truncate(decisecondsOnField / 600.0) + 1);
			}

			internal override void goToWaypoint()
			{
				// A stunned step does not move, does not tick skill modifiers and costs no
				// stamina.
				if (shockCount > 0)
				{
					_unitSpeed.setZeroSpeed();
					shockCount--;
				}
				else
				{
					if (slowpokeCount > 0)
					{
						slowpokeCount--;
					}
					skillsMods.tick();
					base.goToWaypoint();
					stamina -= _unitSpeed.RunningSpeed * Configuration.StaminaLoseRatio;
				}
			}
			#endregion

			internal void crossTo(FootballerOnField footballer)
			{
				Coords3d crossCoords = new Coords3d(_generator.CurrentState.ball.getCrossCoordsWithUnit(footballer, 4));
				crossCoords.Z = 1.2;

				CurveType curveType = getRequiredCurveType(crossCoords);

				_generator.CurrentState.ball.sendBallByAirTo(crossCoords, 4, curveType);
				// Clearing shockCount lets the crosser move again on the next step.
				shockCount = 0;
				isScripted = true;
			}

			/// <summary>
			/// Compares the direction from the unit to the target with the current running
			/// direction. Example: 1.0 against 0.9 differs by 0.1, below 0.2, so the cross is
			/// DIRECT; a difference of 0.5 has a positive sine and gives RIGHT, and -0.5 gives
			/// LEFT.
			/// </summary>
			private CurveType getRequiredCurveType(Coords3d crossCoords)
			{
				double crossAngle = GMath.Atan2(crossCoords.Y - coords.Y,
												crossCoords.X - coords.X);
				double runningAngle = _unitSpeed.getSpeedAngle();

				if (GMath.Less(GMath.Abs(crossAngle - runningAngle), MAX_ANGLE_TO_DIRECT_CROSS))
					return CurveType.DIRECT;
				else
					if (GMath.Greater(GMath.Sin(crossAngle - runningAngle), 0.0)) return CurveType.RIGHT;
					else return CurveType.LEFT;
			}

			internal void crossTo(Coords3d crossCoords)
			{
				// Unlike the footballer overload, this keeps the given height and leaves
				// shockCount and isScripted untouched.
				CurveType curveType = getRequiredCurveType(crossCoords);
				_generator.CurrentState.ball.sendBallByAirTo(crossCoords, 4, curveType);
			}

			internal void makeReliablePass()
			{
				// The attacking team's Voronoi edges are rebuilt from the enemy footballers before
				// any pass is rated. If no pass rates above zero by reliability, passes are rated
				// by distance to goal, and the ball is knocked away when neither rating finds one.
				_generator.CurrentState.teamAttack.teamLogic.voronoiEdges =
					_generator.CurrentState.decisionSystem.calcVoronoiForAllField(_generator.CurrentState.teamAttack.enemyTeam.footballersOnField);

				PassDecision pass = _generator.CurrentState.decisionSystem.getPassByEvaluatingFunction(
					this, _generator.CurrentState.decisionSystem.ratePassPointByReliability);

				if (pass == null || GMath.LessOrEqual(pass.Rating, 0))
				{
					pass = _generator.CurrentState.decisionSystem.getPassByEvaluatingFunction(
						this, _generator.CurrentState.decisionSystem.ratePassPointByDistanceToGate);

					if (pass == null || GMath.LessOrEqual(pass.Rating, 0))
					{
						knockBallAway();
					}
					else
					{
						passTo(pass);
					}
				}
				else
				{
					passTo(pass);
				}
			}
		}
	}
}

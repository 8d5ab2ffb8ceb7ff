namespace Library11x11
{
	public partial class Generator
	{
		/// <summary>What a footballer does each tick: it sets his waypoint and his gait.</summary>
		private abstract class State
		{
			protected readonly TimeGenerator _generator;
			protected readonly FootballerOnField _footballer;

			protected State(TimeGenerator generator, FootballerOnField footballer)
			{
				_generator = generator;
				_footballer = footballer;
			}

			public abstract void update();

			/// <summary>Runs to a point: sprinting when far, running, jogging, walking near it.</summary>
			protected void runTo(Coords to, bool hurry = false)
			{
				_footballer.waypoint = new Coords(to);
				double d = _footballer.coords.distanceTo(to);
				if (GMath.Less(d, 0.5)) _footballer.setRunningType(RunningType.STAND);
				else if (GMath.Less(d, 2)) _footballer.setRunningType(RunningType.WALK);
				else if (hurry) _footballer.setRunningType(GMath.Greater(d, 6) ? RunningType.SPRINT : RunningType.RUN);
				else _footballer.setRunningType(GMath.Greater(d, 10) ? RunningType.RUN : RunningType.JOG);
			}

			/// <summary>The loose ball (or a ball landing) is chased by the nearest of each side; true when this footballer chases it.</summary>
			protected bool chaseLooseBall()
			{
				Ball ball = _generator.CurrentState.ball;
				if (ball.ownerUnit != null) return false;
				if (ball.inFlight && ball.kind == KickKind.SHOT) return false;
				Coords spot = ball.inFlight ? ball.target.flat() : ball.coords.flat();
				if (ball.inFlight && ball.receiver == _footballer)
				{
					runTo(spot, true);
					return true;
				}
				if (_footballer.team.nearestTo(spot) != _footballer) return false;
				if (_footballer.isGoalkeeper && !_footballer.team.inOwnBox(spot)) return false;
				runTo(spot, true);
				return true;
			}
		}

		/// <summary>
		/// Without the ball: the goalkeeper guards the goal; the nearest in whose zone the ball is
		/// (two of them when pressing) attacks the carrier; the rest mark their opponent or hold
		/// their places.
		/// </summary>
		private class DefendingState : State
		{
			public DefendingState(TimeGenerator generator, FootballerOnField footballer) : base(generator, footballer) { }

			public override void update()
			{
				FootballerOnField f = _footballer;
				Ball ball = _generator.CurrentState.ball;
				if (chaseLooseBall()) return;
				Coords place = f.team.teamLogic.tacticalPosition(f, false);
				f.activeZone = f.team.teamLogic.activeZone(f, false);
				if (f.isGoalkeeper)
				{
					if (ball.inFlight && ball.kind == KickKind.SHOT) runTo(new Coords(place.X, Geometry.clamp(ball.target.Y, 30, 38)), true);
					else runTo(place);
					return;
				}
				Coords ballAt = ball.coords.flat();
				if (ball.ownerUnit != null && f.team.isPresser(f) && (f.activeZone.contains(ballAt) || GMath.Less(f.coords.distanceTo(ballAt), 12)))
				{
					runTo(ballAt, true);
					return;
				}
				if (f.opponent != null)
				{
					// Goal side of his man, two metres off, between him and the own goal.
					Coords man = f.opponent.coords, goal = f.team.ownGoal;
					double d = GMath.Max(man.distanceTo(goal), 0.1);
					Coords mark = new Coords(man.X + (goal.X - man.X) * 2 / d, man.Y + (goal.Y - man.Y) * 2 / d);
					runTo(new Coords((mark.X + place.X) / 2, (mark.Y + place.Y) / 2));
					return;
				}
				runTo(place);
			}
		}

		/// <summary>Without the ball in the team that has it: take the attacking place; forwards run in behind when the ball is in the last third.</summary>
		private class AttackingState : State
		{
			public AttackingState(TimeGenerator generator, FootballerOnField footballer) : base(generator, footballer) { }

			public override void update()
			{
				FootballerOnField f = _footballer;
				if (chaseLooseBall()) return;
				Coords place = f.team.teamLogic.tacticalPosition(f, true);
				f.activeZone = f.team.teamLogic.activeZone(f, true);
				Ball ball = _generator.CurrentState.ball;
				if (!f.isGoalkeeper && f.isForward && GMath.Greater(f.team.depth(ball.coords.flat()), 60))
				{
					Coords run = f.team.fieldPoint(96, (f.tacticPositions.basePosition.Y + (f.tacticPositions.shiftFromPositionCoords ?? new Coords()).Y) * 0.4);
					runTo(run, f.tryPerk(Perk.SPRINTER, 40));
					return;
				}
				runTo(place);
			}
		}

		/// <summary>On the ball: every few ticks the footballer chooses to shoot, cross, pass or run with it.</summary>
		private class WithBallState : AttackingState
		{
			public const int DECISION_TICKS = 4;
			private int _wait;

			public WithBallState(TimeGenerator generator, FootballerOnField footballer) : base(generator, footballer)
			{
				_wait = DECISION_TICKS;
			}

			public override void update()
			{
				FootballerOnField f = _footballer;
				if (--_wait > 0)
				{
					f.dribble();
					return;
				}
				_wait = DECISION_TICKS;
				f.decideWithBall();
			}
		}
	}
}

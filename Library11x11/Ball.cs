namespace Library11x11
{
	public partial class Generator
	{
		private enum KickKind { PASS, CROSS, SHOT, CLEARANCE }
		private enum ShotResult { NONE, GOAL, SAVED, PARRIED, OFF }

		/// <summary>
		/// The ball: at a footballer's feet, in flight toward a target (along a curve and an arc),
		/// or loose and rolling to a stop.
		/// </summary>
		private class Ball
		{
			public const double FRICTION = 0.93;
			public const double HEIGHT_TO_PLAY = 1.6;

			private readonly TimeGenerator _generator;
			public Coords3d coords = new Coords3d(Configuration.FIELD_LENGTH / 2, Configuration.FIELD_WIDTH / 2, 0);
			public Coords3d spin = new Coords3d(0, 0, 0);
			public FootballerOnField ownerUnit;
			public TeamOnField lastTouchTeam;
			public FootballerOnField kicker;

			public bool inFlight;
			public KickKind kind;
			public ShotResult shotResult;
			public FootballerOnField receiver;
			public Coords3d start, target;
			private int _flightTicks, _elapsed;
			private double _peak, _curve;
			private double _vx, _vy;

			public Ball(TimeGenerator generator)
			{
				_generator = generator;
			}

			public void stop(Coords at)
			{
				ownerUnit = null;
				inFlight = false;
				receiver = null;
				shotResult = ShotResult.NONE;
				_vx = _vy = 0;
				coords = new Coords3d(at.X, at.Y, 0);
				spin = new Coords3d(0, 0, 0);
			}

			public void takeBy(FootballerOnField f)
			{
				inFlight = false;
				receiver = null;
				shotResult = ShotResult.NONE;
				_vx = _vy = 0;
				ownerUnit = f;
				lastTouchTeam = f.team;
				followOwner();
			}

			private void followOwner()
			{
				double a = ownerUnit.speedAngle;
				coords = new Coords3d(ownerUnit.coords.X + 0.6 * GMath.Cos(a), ownerUnit.coords.Y + 0.6 * GMath.Sin(a), 0);
			}

			/// <summary>Kicks the ball from where it is to the target, at a mean speed (m/s), with an arc peak and a sideways curve.</summary>
			public void kick(FootballerOnField by, Coords3d to, double speed, double peak, CurveType curve, KickKind kind_, FootballerOnField receiver_ = null)
			{
				ownerUnit = null;
				kicker = by;
				lastTouchTeam = by.team;
				kind = kind_;
				receiver = receiver_;
				inFlight = true;
				start = new Coords3d(coords.X, coords.Y, coords.Z);
				target = to;
				double dist = start.flat().distanceTo(to.flat());
				_flightTicks = System.Math.Max(2, GMath.Round(dist / speed / Configuration.TICK_SECONDS));
				_elapsed = 0;
				_peak = peak;
				_curve = curve == CurveType.DIRECT ? 0 : (curve == CurveType.LEFT ? 1 : -1) * dist * 0.06;
				spin = new Coords3d(speed * 20, curve == CurveType.DIRECT ? 0 : _curve * 40, 0);
				_generator.sound(PlaySound.KICK, 0.6f);
			}

			/// <summary>A cross through the air: to the target, at the given speed, curved as asked.</summary>
			public void sendBallByAirTo(Coords3d to, double speed, CurveType curveType)
			{
				FootballerOnField by = ownerUnit ?? kicker;
				double dist = coords.flat().distanceTo(to.flat());
				kick(by, to, GMath.Max(speed * 4, 14), GMath.Max(2.5, dist / 6), curveType, KickKind.CROSS, receiver);
			}

			/// <summary>Where a cross of strength `speed` (the ball flies at 4 × speed m/s, 14 at least) meets a footballer running on: his point one flight time ahead. He becomes the cross's receiver.</summary>
			public Coords getCrossCoordsWithUnit(FootballerOnField footballer, double speed)
			{
				receiver = footballer;
				double dist = coords.flat().distanceTo(footballer.coords);
				double flightSeconds = dist / GMath.Max(speed * 4, 14);
				double a = footballer.speedAngle, v = footballer.runningSpeed;
				return new Coords(
					Geometry.clamp(footballer.coords.X + GMath.Cos(a) * v * flightSeconds, 1, Configuration.FIELD_LENGTH - 1),
					Geometry.clamp(footballer.coords.Y + GMath.Sin(a) * v * flightSeconds, 1, Configuration.FIELD_WIDTH - 1));
			}

			/// <summary>One tick: follow the owner, fly, or roll.</summary>
			public void update()
			{
				if (ownerUnit != null)
				{
					followOwner();
					return;
				}
				if (inFlight)
				{
					_elapsed++;
					double t = (double)_elapsed / _flightTicks;
					double dx = target.X - start.X, dy = target.Y - start.Y;
					double len = GMath.Max(GMath.Sqrt(dx * dx + dy * dy), 0.001);
					double side = _curve * 4 * t * (1 - t);
					coords = new Coords3d(
						start.X + dx * t - dy / len * side,
						start.Y + dy * t + dx / len * side,
						start.Z + (target.Z - start.Z) * t + _peak * 4 * t * (1 - t));
					if (_elapsed >= _flightTicks)
					{
						inFlight = false;
						// A pass keeps rolling a little past its point; anything else drops dead.
						double speed = kind == KickKind.PASS ? 1.5 : 1;
						_vx = dx / len * speed * Configuration.TICK_SECONDS;
						_vy = dy / len * speed * Configuration.TICK_SECONDS;
						_generator.ballArrived();
					}
					return;
				}
				coords = new Coords3d(coords.X + _vx, coords.Y + _vy, 0);
				_vx *= FRICTION;
				_vy *= FRICTION;
				spin = new Coords3d(spin.X * FRICTION, spin.Y * FRICTION, 0);
			}

			public bool isOut
			{
				get
				{
					return coords.X < 0 || coords.X > Configuration.FIELD_LENGTH || coords.Y < 0 || coords.Y > Configuration.FIELD_WIDTH;
				}
			}
		}
	}
}

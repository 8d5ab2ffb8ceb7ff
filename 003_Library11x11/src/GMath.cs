using System;

namespace Library11x11
{
	/// <summary>
	/// The maths the generator uses. Comparisons allow an epsilon, so both players of a PvP match,
	/// simulating the same seed, take the same branches.
	/// </summary>
	public static class GMath
	{
		public const double EPSILON = 1e-9;
		public const double PI = Math.PI;

		public static double Abs(double a) { return Math.Abs(a); }
		public static double Sqrt(double a) { return Math.Sqrt(a); }
		public static double Sin(double a) { return Math.Sin(a); }
		public static double Cos(double a) { return Math.Cos(a); }
		public static double Atan2(double y, double x) { return Math.Atan2(y, x); }
		public static double Truncate(double a) { return Math.Truncate(a); }
		public static int Floor(double a) { return (int)Math.Floor(a); }
		public static int Round(double a) { return (int)Math.Round(a, MidpointRounding.AwayFromZero); }
		public static double Min(double a, double b) { return a < b ? a : b; }
		public static double Max(double a, double b) { return a > b ? a : b; }
		public static double Exp(double a) { return Math.Exp(a); }

		public static bool Less(double a, double b) { return a < b - EPSILON; }
		public static bool Greater(double a, double b) { return a > b + EPSILON; }
		public static bool LessOrEqual(double a, double b) { return a <= b + EPSILON; }
		public static bool GreaterOrEqual(double a, double b) { return a >= b - EPSILON; }
		public static bool Equal(double a, double b) { return Math.Abs(a - b) <= EPSILON; }
	}

	public static class Geometry
	{
		public static double clamp(double value, double min, double max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public static double distance(Coords a, Coords b)
		{
			return a.distanceTo(b);
		}

		/// <summary>The point at distance `step` from `from` toward `to`, or `to` itself when nearer.</summary>
		public static Coords moveTowards(Coords from, Coords to, double step)
		{
			double d = from.distanceTo(to);
			if (GMath.LessOrEqual(d, step)) return new Coords(to);
			return new Coords(from.X + (to.X - from.X) * step / d, from.Y + (to.Y - from.Y) * step / d);
		}

		/// <summary>Distance from point p to the segment a-b, and in t the share of the segment where the nearest point lies.</summary>
		public static double distanceToSegment(Coords p, Coords a, Coords b, out double t)
		{
			double dx = b.X - a.X, dy = b.Y - a.Y;
			double len2 = dx * dx + dy * dy;
			t = GMath.Greater(len2, 0) ? clamp(((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2, 0, 1) : 0;
			return p.distanceTo(new Coords(a.X + t * dx, a.Y + t * dy));
		}
	}
}

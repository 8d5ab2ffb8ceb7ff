using System;

namespace Library11x11
{
	/// <summary>
	/// The maths the generator uses. Both players of a PvP match simulate the same seed on their
	/// own devices, so the results must not depend on the platform: the transcendental functions
	/// are computed here from +, -, * and / (exact in IEEE double on every platform) rather than
	/// by the runtime's library, and comparisons allow an epsilon.
	/// </summary>
	public static class GMath
	{
		public const double EPSILON = 1e-9;
		public const double PI = 3.141592653589793;
		private const double HALF_PI = PI / 2;
		private const double LN2 = 0.6931471805599453;
		private const double TAN_PI_8 = 0.41421356237309503;

		public static double Abs(double a) { return Math.Abs(a); }
		/// <summary>Square root is correctly rounded by IEEE 754, so the runtime's is the same everywhere.</summary>
		public static double Sqrt(double a) { return Math.Sqrt(a); }

		/// <summary>Sine: reduced to [-π/2, π/2], then its Taylor series to the 23rd power.</summary>
		public static double Sin(double a)
		{
			a -= 2 * PI * Math.Floor(a / (2 * PI) + 0.5);
			if (a > HALF_PI) a = PI - a;
			else if (a < -HALF_PI) a = -PI - a;
			double x2 = a * a, term = a, sum = a;
			for (int n = 1; n <= 11; n++)
			{
				term *= -x2 / ((2 * n) * (2 * n + 1));
				sum += term;
			}
			return sum;
		}

		public static double Cos(double a) { return Sin(a + HALF_PI); }

		/// <summary>Arc tangent: reduced by atan(t) = π/2 - atan(1/t) and atan(t) = π/4 + atan((t-1)/(t+1)) to |t| ≤ tan(π/8), then its series.</summary>
		private static double Atan(double t)
		{
			if (t < 0) return -Atan(-t);
			if (t > 1) return HALF_PI - Atan(1 / t);
			if (t > TAN_PI_8) return PI / 4 + Atan((t - 1) / (t + 1));
			double t2 = t * t, term = t, sum = t;
			for (int n = 1; n <= 20; n++)
			{
				term *= -t2;
				sum += term / (2 * n + 1);
			}
			return sum;
		}

		public static double Atan2(double y, double x)
		{
			if (x > 0) return Atan(y / x);
			if (x < 0) return y >= 0 ? Atan(y / x) + PI : Atan(y / x) - PI;
			return y > 0 ? HALF_PI : (y < 0 ? -HALF_PI : 0);
		}

		/// <summary>e^a as 2^k · e^r with |r| ≤ ln2/2, e^r by its series.</summary>
		public static double Exp(double a)
		{
			double k = Math.Floor(a / LN2 + 0.5);
			double r = a - k * LN2, term = 1, sum = 1;
			for (int n = 1; n <= 16; n++)
			{
				term *= r / n;
				sum += term;
			}
			return Math.ScaleB(sum, (int)k);
		}

		public static double Truncate(double a) { return Math.Truncate(a); }
		public static int Floor(double a) { return (int)Math.Floor(a); }
		public static int Round(double a) { return (int)Math.Round(a, MidpointRounding.AwayFromZero); }
		public static double Min(double a, double b) { return a < b ? a : b; }
		public static double Max(double a, double b) { return a > b ? a : b; }

		public static bool Less(double a, double b) { return a < b - EPSILON; }
		public static bool Greater(double a, double b) { return a > b + EPSILON; }
		public static bool LessOrEqual(double a, double b) { return a <= b + EPSILON; }
		public static bool Equal(double a, double b) { return Math.Abs(a - b) <= EPSILON; }
	}

	public static class Geometry
	{
		public static double clamp(double value, double min, double max)
		{
			return value < min ? min : (value > max ? max : value);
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

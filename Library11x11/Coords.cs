namespace Library11x11
{
	/// <summary>A point on the pitch in metres: X along the touchline (0..Field.LENGTH), Y across (0..Field.WIDTH).</summary>
	public class Coords
	{
		public double X { get; set; }
		public double Y { get; set; }

		public Coords() { }

		public Coords(double x, double y)
		{
			X = x;
			Y = y;
		}

		public Coords(Coords other) : this(other.X, other.Y) { }

		public double distanceTo(Coords other)
		{
			return GMath.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y));
		}
	}

	/// <summary>A point with height Z (metres above the grass), used for the ball and its spin.</summary>
	public class Coords3d
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }

		public Coords3d() { }

		public Coords3d(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public Coords3d(Coords flat) : this(flat.X, flat.Y, 0) { }

		public Coords flat()
		{
			return new Coords(X, Y);
		}
	}

	/// <summary>An axis-aligned area of the pitch, from (X1, Y1) to (X2, Y2).</summary>
	public class Rectangle
	{
		public double X1, Y1, X2, Y2;

		public Rectangle(int x1, int y1, int x2, int y2) : this((double)x1, y1, x2, y2) { }

		public Rectangle(double x1, double y1, double x2, double y2)
		{
			X1 = GMath.Min(x1, x2);
			Y1 = GMath.Min(y1, y2);
			X2 = GMath.Max(x1, x2);
			Y2 = GMath.Max(y1, y2);
		}

		public bool contains(Coords c)
		{
			return c.X >= X1 && c.X <= X2 && c.Y >= Y1 && c.Y <= Y2;
		}
	}
}

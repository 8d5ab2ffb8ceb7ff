// Stand-in for UnityEngine.Rect (Unity 5). Unity is a host that is not rebuilt: a plain stand-in; the maths is real.
namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 position { get { return new Vector2(x, y); } }
		public Vector2 size { get { return new Vector2(width, height); } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

		// Width or height may be negative, as in Unity.
		public bool Contains(Vector2 point)
		{
			return point.x >= Mathf.Min(xMin, xMax) && point.x < Mathf.Max(xMin, xMax)
				&& point.y >= Mathf.Min(yMin, yMax) && point.y < Mathf.Max(yMin, yMax);
		}

		public bool Contains(Vector3 point) { return Contains(new Vector2(point.x, point.y)); }

		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}
}

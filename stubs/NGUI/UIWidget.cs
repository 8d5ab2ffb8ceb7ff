// Stand-in for NGUI's UIWidget (outside code that can't be had): a rectangle with size, pivot,
// depth and colour, placed by its transform and anchors. Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	public delegate void OnDimensionsChanged();

	/// <summary>Called when the size changes.</summary>
	[System.NonSerialized] public OnDimensionsChanged onChange;

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	[SerializeField] protected float mAspectRatio = 1f;

	[System.NonSerialized] UIPanel mPanel;

	public int width
	{
		get { return mWidth; }
		set { SetDimensions(value, keepAspectRatio == AspectRatioSource.BasedOnWidth ? Mathf.RoundToInt(value / aspectRatio) : mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { SetDimensions(keepAspectRatio == AspectRatioSource.BasedOnHeight ? Mathf.RoundToInt(value * aspectRatio) : mWidth, value); }
	}

	/// <summary>Width over height: the current one while the size is free, else the one the size keeps.</summary>
	public float aspectRatio
	{
		get { return keepAspectRatio == AspectRatioSource.Free ? (float)mWidth / mHeight : mAspectRatio; }
		set { mAspectRatio = value; }
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public virtual void SetDimensions(int w, int h)
	{
		w = Mathf.Max(w, 2);
		h = Mathf.Max(h, 2);
		if (w == mWidth && h == mHeight) return;
		// Sides anchored on both ends move with the new size around the pivot, so the size holds.
		Vector2 po = pivotOffset;
		int dw = w - mWidth, dh = h - mHeight;
		if (leftAnchor.target != null && rightAnchor.target != null)
		{
			int left = Mathf.RoundToInt(dw * po.x);
			leftAnchor.absolute -= left;
			rightAnchor.absolute += dw - left;
		}
		if (bottomAnchor.target != null && topAnchor.target != null)
		{
			int bottom = Mathf.RoundToInt(dh * po.y);
			bottomAnchor.absolute -= bottom;
			topAnchor.absolute += dh - bottom;
		}
		mWidth = w;
		mHeight = h;
		MarkAsChanged();
		if (onChange != null) onChange();
	}

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>Changing the pivot keeps the rectangle where it is on screen.</summary>
	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot == value) return;
			Vector3 before = worldCorners[0];
			mPivot = value;
			Vector3 after = worldCorners[0];
			cachedTransform.position = cachedTransform.position + (before - after);
		}
	}

	/// <summary>Changes the pivot without moving the transform, so the rectangle moves around it.</summary>
	public Pivot rawPivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponentInParent<UIPanel>();
			return mPanel;
		}
	}

	/// <summary>Whether the widget is drawn: active, under a panel, and not clipped away by the panels above it.</summary>
	public bool isVisible { get { return NGUITools.GetActive(this) && panel != null && panel.IsVisible(this); } }

	public void RemoveFromPanel() { mPanel = null; }

	public virtual void MarkAsChanged() { }

	public void SetDirty() { MarkAsChanged(); }

	/// <summary>Called when the object's parent changed.</summary>
	public void ParentHasChanged() { mPanel = null; }

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}

	/// <summary>Bottom-left, top-left, top-right and bottom-right corners in the widget's own space.</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth;
			float y0 = -po.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; i++) c[i] = cachedTransform.TransformPoint(c[i]);
			return c;
		}
	}

	public override Vector3[] GetSides(Transform relativeTo)
	{
		Vector3[] c = worldCorners;
		Vector3[] sides = new Vector3[]
		{
			Vector3.Lerp(c[0], c[1], 0.5f),
			Vector3.Lerp(c[1], c[2], 0.5f),
			Vector3.Lerp(c[2], c[3], 0.5f),
			Vector3.Lerp(c[3], c[0], 0.5f),
		};
		return ToSpace(sides, relativeTo);
	}

	/// <summary>The widget's rectangle in relativeParent's space.</summary>
	public Bounds CalculateBounds(Transform relativeParent)
	{
		Vector3[] c = relativeParent == null ? localCorners : ToSpace(worldCorners, relativeParent);
		Bounds b = new Bounds(c[0], Vector3.zero);
		for (int i = 1; i < 4; i++) b.Encapsulate(c[i]);
		return b;
	}

	public Bounds CalculateBounds() { return CalculateBounds(null); }

	/// <summary>Anchors all four sides to the target's sides, keeping the current rectangle.</summary>
	public void SetAnchor(Transform t) { AnchorTo(t); }

	protected override void AnchorTo(Transform t)
	{
		leftAnchor.target = rightAnchor.target = topAnchor.target = bottomAnchor.target = t;
		if (t == null) return;
		leftAnchor.relative = bottomAnchor.relative = 0f;
		rightAnchor.relative = topAnchor.relative = 1f;
		Vector3[] target = GetTargetSides(t);
		Vector3 pos = cachedTransform.localPosition;
		Vector2 po = pivotOffset;
		float left = pos.x - po.x * mWidth, bottom = pos.y - po.y * mHeight;
		leftAnchor.absolute = Mathf.RoundToInt(left - target[0].x);
		rightAnchor.absolute = Mathf.RoundToInt(left + mWidth - target[2].x);
		bottomAnchor.absolute = Mathf.RoundToInt(bottom - target[3].y);
		topAnchor.absolute = Mathf.RoundToInt(bottom + mHeight - target[1].y);
	}

	protected override void OnAnchor()
	{
		Vector3 pos = cachedTransform.localPosition;
		Vector2 po = pivotOffset;
		float left = pos.x - po.x * mWidth, right = left + mWidth;
		float bottom = pos.y - po.y * mHeight, top = bottom + mHeight;

		bool l = leftAnchor.target != null, r = rightAnchor.target != null;
		if (l) left = HorizontalAnchor(leftAnchor);
		if (r) right = HorizontalAnchor(rightAnchor);
		if (l && !r) right = left + mWidth;
		if (r && !l) left = right - mWidth;

		bool b = bottomAnchor.target != null, t = topAnchor.target != null;
		if (b) bottom = VerticalAnchor(bottomAnchor);
		if (t) top = VerticalAnchor(topAnchor);
		if (b && !t) top = bottom + mHeight;
		if (t && !b) bottom = top - mHeight;

		int w = Mathf.Max(2, Mathf.RoundToInt(right - left));
		int h = Mathf.Max(2, Mathf.RoundToInt(top - bottom));
		Vector3 newPos = new Vector3(left + po.x * w, bottom + po.y * h, pos.z);
		if (newPos != pos) cachedTransform.localPosition = newPos;
		if (w != mWidth || h != mHeight)
		{
			mWidth = w;
			mHeight = h;
			MarkAsChanged();
			if (onChange != null) onChange();
		}
	}
}

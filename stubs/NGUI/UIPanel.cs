// Stand-in for NGUI's UIPanel, UIRoot and UIDrawCall (outside code that can't be had): a panel keeps
// its depth, alpha and clip region (which, when it clips, hides the widgets outside it); the root lists
// itself for the screens to find. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		SoftClip,
	}
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Vector4 mClipRange = Vector4.zero;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);

	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public bool softBorderPadding = true;
	public int sortingOrder;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>Centre (x, y) and size (z, w) of the clipped area before the offset; zero size means the whole screen.</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	/// <summary>The area the panel shows, in its own space.</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = mClipRange.z > 0f && mClipRange.w > 0f ? new Vector2(mClipRange.z, mClipRange.w) : NGUITools.screenSize;
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
		}
	}

	public float width { get { return finalClipRegion.z; } }
	public float height { get { return finalClipRegion.w; } }

	/// <summary>The panel that the object belongs to: its own or its nearest parent's.</summary>
	public static UIPanel Find(Transform trans)
	{
		return trans != null ? trans.GetComponentInParent<UIPanel>() : null;
	}

	/// <summary>Whether any of the widget lies inside the clip region of this panel and of each clipping panel above it.</summary>
	public bool IsVisible(UIWidget w)
	{
		Vector3[] c = w.worldCorners;
		foreach (UIPanel p in GetComponentsInParent<UIPanel>())
		{
			if (p.clipping == UIDrawCall.Clipping.None) continue;
			Vector4 cr = p.finalClipRegion;
			Vector3 a = p.cachedTransform.InverseTransformPoint(c[0]), b = p.cachedTransform.InverseTransformPoint(c[2]);
			if (Mathf.Max(a.x, b.x) < cr.x - cr.z * 0.5f || Mathf.Min(a.x, b.x) > cr.x + cr.z * 0.5f ||
				Mathf.Max(a.y, b.y) < cr.y - cr.w * 0.5f || Mathf.Min(a.y, b.y) > cr.y + cr.w * 0.5f) return false;
		}
		return true;
	}

	/// <summary>Widgets are drawn again on the next frame; nothing is drawn in the stand-in.</summary>
	public void Refresh() { }

	public override Vector3[] GetSides(Transform relativeTo)
	{
		Vector4 cr = finalClipRegion;
		float x0 = cr.x - cr.z * 0.5f, x1 = cr.x + cr.z * 0.5f;
		float y0 = cr.y - cr.w * 0.5f, y1 = cr.y + cr.w * 0.5f;
		Transform t = cachedTransform;
		Vector3[] sides = new Vector3[]
		{
			t.TransformPoint(new Vector3(x0, cr.y)),
			t.TransformPoint(new Vector3(cr.x, y1)),
			t.TransformPoint(new Vector3(x1, cr.y)),
			t.TransformPoint(new Vector3(cr.x, y0)),
		};
		return ToSpace(sides, relativeTo);
	}

	/// <summary>How far content with these local bounds must move to sit inside the clipped area: content larger than
	/// the area must cover it, smaller content must stay within it.</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		Vector2 areaMin = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
		Vector2 areaMax = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
		if (softBorderPadding && clipping == UIDrawCall.Clipping.SoftClip)
		{
			areaMin += mClipSoftness;
			areaMax -= mClipSoftness;
		}
		return new Vector3(Constrain(min.x, max.x, areaMin.x, areaMax.x), Constrain(min.y, max.y, areaMin.y, areaMax.y), 0f);
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		float lo, hi;
		if (max - min > areaMax - areaMin)
		{
			lo = areaMax - max;
			hi = areaMin - min;
		}
		else
		{
			lo = areaMin - min;
			hi = areaMax - max;
		}
		return Mathf.Clamp(0f, lo, hi);
	}

	/// <summary>Anchors move and size the clipped area.</summary>
	protected override void OnAnchor()
	{
		Vector3 pos = cachedTransform.localPosition;
		Vector4 cr = finalClipRegion;
		float left = pos.x + cr.x - cr.z * 0.5f, right = left + cr.z;
		float bottom = pos.y + cr.y - cr.w * 0.5f, top = bottom + cr.w;

		bool l = leftAnchor.target != null, r = rightAnchor.target != null;
		if (l) left = HorizontalAnchor(leftAnchor);
		if (r) right = HorizontalAnchor(rightAnchor);
		if (l && !r) right = left + cr.z;
		if (r && !l) left = right - cr.z;

		bool b = bottomAnchor.target != null, t = topAnchor.target != null;
		if (b) bottom = VerticalAnchor(bottomAnchor);
		if (t) top = VerticalAnchor(topAnchor);
		if (b && !t) top = bottom + cr.w;
		if (t && !b) bottom = top - cr.w;

		mClipRange = new Vector4((left + right) * 0.5f - pos.x - mClipOffset.x, (bottom + top) * 0.5f - pos.y - mClipOffset.y,
			Mathf.Max(2f, right - left), Mathf.Max(2f, top - bottom));
	}
}

public class UIRoot : MonoBehaviour
{
	/// <summary>Every enabled root.</summary>
	public static List<UIRoot> list = new List<UIRoot>();

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }

	/// <summary>Screen pixels per UI unit for a screen of this height; the stand-in root is pixel-perfect.</summary>
	public float GetPixelSizeAdjustment(int height) { return 1f; }

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = go != null ? go.GetComponentInParent<UIRoot>() : null;
		return root != null ? root.GetPixelSizeAdjustment(Screen.height) : 1f;
	}
}

// Stand-in for NGUI's UIRect (outside code that can't be had): the common base of widgets and
// panels, holding the four anchors that tie a rectangle's sides to other objects.
using System.Linq;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side's anchor: a point between the target's two opposite sides (relative, 0 to 1) plus a pixel offset.</summary>
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			Set(relative, absolute);
		}
	}

	public enum AnchorUpdate
	{
		OnEnable,
		OnUpdate,
		None,
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	[System.NonSerialized] protected bool mStarted;
	[System.NonSerialized] bool mAnchorsPending;
	[System.NonSerialized] Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public bool isAnchored
	{
		get { return leftAnchor.target != null || rightAnchor.target != null || topAnchor.target != null || bottomAnchor.target != null; }
	}

	/// <summary>The nearest rectangle above this one in the hierarchy.</summary>
	public UIRect parent
	{
		get
		{
			// The nearest rect above, active or not, as NGUITools.FindInParents finds it.
			Transform p = cachedTransform.parent;
			return p != null ? p.GetComponentsInParent<UIRect>(true).FirstOrDefault() : null;
		}
	}

	public abstract float alpha { get; set; }

	/// <summary>Left, top, right and bottom midpoints of the rectangle, in relativeTo's space (world space without one).</summary>
	public abstract Vector3[] GetSides(Transform relativeTo);

	protected static Vector3[] ToSpace(Vector3[] world, Transform relativeTo)
	{
		if (relativeTo != null)
			for (int i = 0; i < world.Length; i++) world[i] = relativeTo.InverseTransformPoint(world[i]);
		return world;
	}

	/// <summary>The sides of an anchor target in this rectangle's parent space; a target that is no rectangle is a point.</summary>
	protected Vector3[] GetTargetSides(Transform target)
	{
		Transform parentTrans = cachedTransform.parent;
		UIRect rect = target.GetComponent<UIRect>();
		if (rect != null) return rect.GetSides(parentTrans);
		Vector3 p = parentTrans != null ? parentTrans.InverseTransformPoint(target.position) : target.position;
		return new Vector3[] { p, p, p, p };
	}

	protected float HorizontalAnchor(AnchorPoint anchor)
	{
		Vector3[] sides = GetTargetSides(anchor.target);
		return Mathf.Lerp(sides[0].x, sides[2].x, anchor.relative) + anchor.absolute;
	}

	protected float VerticalAnchor(AnchorPoint anchor)
	{
		Vector3[] sides = GetTargetSides(anchor.target);
		return Mathf.Lerp(sides[3].y, sides[1].y, anchor.relative) + anchor.absolute;
	}

	/// <summary>Moves and resizes the rectangle to follow its anchors.</summary>
	public void UpdateAnchors()
	{
		mAnchorsPending = false;
		if (isAnchored) OnAnchor();
	}

	public void ResetAndUpdateAnchors()
	{
		UpdateAnchors();
	}

	protected abstract void OnAnchor();

	/// <summary>Anchors all four sides to the object's sides (none with null).</summary>
	public void SetAnchor(GameObject go) { AnchorTo(go != null ? go.transform : null); }

	/// <summary>Anchors the sides to the object's sides with these pixel offsets.</summary>
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.Set(t, 0f, left);
		bottomAnchor.Set(t, 0f, bottom);
		rightAnchor.Set(t, 1f, right);
		topAnchor.Set(t, 1f, top);
		ResetAndUpdateAnchors();
	}

	protected virtual void AnchorTo(Transform t)
	{
		leftAnchor.target = rightAnchor.target = topAnchor.target = bottomAnchor.target = t;
	}

	protected virtual void OnEnable()
	{
		if (updateAnchors == AnchorUpdate.OnEnable) mAnchorsPending = true;
	}

	protected void Start()
	{
		mStarted = true;
		OnStart();
		UpdateAnchors();
	}

	protected void Update()
	{
		if (updateAnchors == AnchorUpdate.OnUpdate || mAnchorsPending) UpdateAnchors();
		OnUpdate();
	}

	protected virtual void OnStart() { }

	protected virtual void OnUpdate() { }
}

// Stand-in for NGUI's UIScrollView, SpringPanel, SpringPosition and UICenterOnChild (outside code that
// can't be had): a scroll view moves its content under its panel's clip region, keeps it within bounds
// and keeps its scroll bars in step; springs move objects towards a target over the frames.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
	}

	public enum ShowCondition
	{
		Always,
		OnlyIfNeeded,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	/// <summary>The point of the content that ResetPosition puts on the same point of the view.</summary>
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public UIProgressBar verticalScrollBar;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;

	[System.NonSerialized] public OnDragNotification onDragStarted;
	[System.NonSerialized] public OnDragNotification onMomentumMove;
	[System.NonSerialized] public OnDragNotification onStoppedMoving;

	[System.NonSerialized] protected Vector3 mMomentum = Vector3.zero;
	[System.NonSerialized] protected bool mDragging;
	[System.NonSerialized] UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public bool isDragging { get { return mDragging; } }

	public Vector3 currentMomentum
	{
		get { return mMomentum; }
		set { mMomentum = value; }
	}

	/// <summary>Bounds of the content in the scroll view's own space.</summary>
	public virtual Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	/// <summary>The shown area, in the scroll view's own space, less the soft edges.</summary>
	Rect viewArea
	{
		get
		{
			Vector4 cr = panel.finalClipRegion;
			Vector2 soft = panel.clipping == UIDrawCall.Clipping.SoftClip ? panel.clipSoftness : Vector2.zero;
			return new Rect(cr.x - cr.z * 0.5f + soft.x, cr.y - cr.w * 0.5f + soft.y, cr.z - soft.x * 2f, cr.w - soft.y * 2f);
		}
	}

	public virtual bool shouldMoveVertically { get { return canMoveVertically && bounds.size.y > viewArea.height + 0.5f; } }

	/// <summary>Moves the content by this amount; the shown area stays where it is on screen.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
		UpdateScrollbars();
	}

	/// <summary>Puts the content's pivot point (contentPivot) on the same point of the shown area.</summary>
	public void ResetPosition()
	{
		Bounds b = bounds;
		Rect view = viewArea;
		Vector2 po = NGUIMath.GetPivotOffset(contentPivot);
		Vector3 move = Vector3.zero;
		if (canMoveHorizontally) move.x = (view.xMin + po.x * view.width) - (b.min.x + po.x * b.size.x);
		if (canMoveVertically) move.y = (view.yMin + po.y * view.height) - (b.min.y + po.y * b.size.y);
		mMomentum = Vector3.zero;
		if (move.x != 0f || move.y != 0f) MoveRelative(move);
		else UpdateScrollbars();
	}

	/// <summary>Brings the content back within the shown area, at once or with a spring; false when it was within.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		Bounds b = bounds;
		Vector3 constraint = panel.CalculateConstrainOffset(new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.max.y));
		if (!canMoveHorizontally) constraint.x = 0f;
		if (!canMoveVertically) constraint.y = 0f;
		if (constraint.sqrMagnitude <= 0.01f) return false;
		if (instant)
		{
			MoveRelative(constraint);
			mMomentum = Vector3.zero;
		}
		else SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f).strength = 8f;
		return true;
	}

	public void UpdatePosition() { UpdateScrollbars(); }

	/// <summary>Sets the scroll bars to where the shown area is in the content and how much of it shows.</summary>
	public virtual void UpdateScrollbars()
	{
		Bounds b = bounds;
		Rect view = viewArea;
		if (verticalScrollBar != null)
		{
			float extra = b.size.y - view.height;
			UIScrollBar sb = verticalScrollBar as UIScrollBar;
			if (sb != null) sb.barSize = b.size.y > 0f ? Mathf.Clamp01(view.height / b.size.y) : 1f;
			verticalScrollBar.value = extra > 0f ? Mathf.Clamp01((b.max.y - view.yMax) / extra) : 0f;
		}
	}

	/// <summary>Momentum left by a drag carries the content on and dies down; then the content is brought back within bounds.</summary>
	void LateUpdate()
	{
		if (mDragging || mMomentum.sqrMagnitude <= 0.0001f) return;
		Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, 9f, Time.deltaTime);
		if (!canMoveHorizontally) offset.x = 0f;
		if (!canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		MoveRelative(offset);
		if (onMomentumMove != null) onMomentumMove();
		if (mMomentum.sqrMagnitude <= 0.0001f)
		{
			mMomentum = Vector3.zero;
			RestrictWithinBounds(false);
			if (onStoppedMoving != null) onStoppedMoving();
		}
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	[System.NonSerialized] public OnFinished onFinished;

	/// <summary>Moves the panel's object towards the target; its clip offset moves the other way, so the shown area stays.</summary>
	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringFactor(strength, Time.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			co.x -= after.x - before.x;
			co.y -= after.y - before.y;
			panel.clipOffset = co;
		}
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null) sv.UpdateScrollbars();

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	/// <summary>Springs the panel's object to the local position; listeners of an earlier spring are dropped.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	/// <summary>The spring whose onFinished is running.</summary>
	public static SpringPosition current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	[System.NonSerialized] public OnFinished onFinished;

	void Update()
	{
		Vector3 after = Vector3.Lerp(transform.localPosition, target, NGUIMath.SpringFactor(strength, Time.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		transform.localPosition = done ? target : after;
		if (!done) return;
		enabled = false;
		if (onFinished == null) return;
		SpringPosition before = current;
		current = this;
		try
		{
			onFinished();
		}
		finally
		{
			current = before;
		}
	}

	/// <summary>Springs the object to the local position.</summary>
	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	[System.NonSerialized] public SpringPanel.OnFinished onFinished;
	[System.NonSerialized] public OnCenterCallback onCenter;

	[System.NonSerialized] GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	/// <summary>Springs the scroll view above this object so that the target comes to the middle of the shown area.</summary>
	public void CenterOn(Transform target)
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (target == null || sv == null || sv.panel == null) return;
		Transform pt = sv.panel.cachedTransform;
		Vector4 cr = sv.panel.finalClipRegion;
		Vector3 offset = pt.InverseTransformPoint(target.position) - new Vector3(cr.x, cr.y, 0f);
		if (sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		if (sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		offset.z = 0f;

		mCenteredObject = target.gameObject;
		SpringPanel.Begin(sv.panel.gameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}

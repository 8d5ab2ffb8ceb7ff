// Stand-in for NGUI's UIEventListener, UIEventTrigger, UIForwardEvents, UIFollowTarget and
// UIDragScrollView (outside code that can't be had): components that turn the event messages an
// object gets into delegate calls, forward them, or follow another object.
using System.Collections.Generic;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	[System.NonSerialized] public VoidDelegate onClick;
	[System.NonSerialized] public VoidDelegate onDoubleClick;
	[System.NonSerialized] public BoolDelegate onHover;
	[System.NonSerialized] public BoolDelegate onPress;
	[System.NonSerialized] public VectorDelegate onDrag;
	[System.NonSerialized] public VoidDelegate onDragOut;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragOut(GameObject go) { if (onDragOut != null) onDragOut(gameObject); }

	/// <summary>The object's listener, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UIEventTrigger : MonoBehaviour
{
	/// <summary>The trigger whose list is running.</summary>
	public static UIEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	void OnClick() { Run(onClick); }

	void OnDoubleClick() { Run(onDoubleClick); }

	void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }

	void Run(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = null;
		}
	}
}

public class UIForwardEvents : MonoBehaviour
{
	/// <summary>The object that gets this object's events.</summary>
	public GameObject target;

	void Forward(string funcName, object obj)
	{
		if (target != null && target != gameObject) target.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	void OnClick() { Forward("OnClick", null); }
	void OnDoubleClick() { Forward("OnDoubleClick", null); }
	void OnHover(bool isOver) { Forward("OnHover", isOver); }
	void OnPress(bool isPressed) { Forward("OnPress", isPressed); }
	void OnDrag(Vector2 delta) { Forward("OnDrag", delta); }
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;

	/// <summary>Puts the object where the target shows on screen.</summary>
	void LateUpdate()
	{
		if (target == null || gameCamera == null || uiCamera == null) return;
		Vector3 pos = uiCamera.ScreenToWorldPoint(gameCamera.WorldToScreenPoint(target.position));
		pos.z = 0f;
		transform.position = pos;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	/// <summary>The scroll view that drags on this object move; the nearest one above it without one.</summary>
	public UIScrollView scrollView;

	void Start()
	{
		if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>();
	}

	/// <summary>A press on the object holds its scroll view: the view stops gliding.</summary>
	void OnPress(bool pressed)
	{
		if (pressed && scrollView != null) scrollView.currentMomentum = Vector3.zero;
	}
}

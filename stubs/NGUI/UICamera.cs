// Stand-in for NGUI's UICamera (outside code that can't be had): raises the screen-resize event when
// the screen size changes and the mouse-move event when the mouse moves, and delivers the clicks that
// the host hands it (Click) as NGUI does: the generic onPress/onClick listeners first, then
// OnPress/OnClick messages to the clicked object; a press held over frames (Press, Release) ends a drag.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller,
	}

	/// <summary>One pointer: where it is, how far it moved since it was pressed, and the objects it touches.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 totalDelta;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
	}

	public delegate void OnScreenResize();
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void MoveDelegate(Vector2 delta);

	public static OnScreenResize onScreenResize;
	public static VoidDelegate onClick;
	public static BoolDelegate onPress;
	public static MoveDelegate onMouseMove;

	public static ControlScheme currentScheme = ControlScheme.Touch;
	public static MouseOrTouch currentTouch;
	public static GameObject hoveredObject;
	public static Camera currentCamera;
	public static RaycastHit lastHit;
	public static Vector3 lastWorldPosition = Vector3.zero;

	public float mouseClickThreshold = 10f;
	public float touchClickThreshold = 40f;

	static readonly List<UICamera> sList = new List<UICamera>();
	static int sScreenWidth = -1;
	static int sScreenHeight = -1;
	static Vector2 sLastMouse;
	static GameObject sLastClicked;
	static float sLastClickTime = -1f;

	/// <summary>The ray from the camera through the current pointer: the stand-in's view looks along +z at the
	/// world point tapped.</summary>
	public static Ray currentRay
	{
		get
		{
			Vector3 pos = currentTouch != null ? lastWorldPosition : Vector3.zero;
			return new Ray(pos - Vector3.forward * 1000f, Vector3.forward);
		}
	}

	void OnEnable()
	{
		if (!sList.Contains(this)) sList.Add(this);
		if (currentCamera == null) currentCamera = GetComponent<Camera>();
		if (sScreenWidth < 0)
		{
			sScreenWidth = Screen.width;
			sScreenHeight = Screen.height;
			sLastMouse = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
	}

	void OnDisable()
	{
		sList.Remove(this);
	}

	void Update()
	{
		if (sList.Count == 0 || sList[0] != this) return;
		if (Screen.width != sScreenWidth || Screen.height != sScreenHeight)
		{
			sScreenWidth = Screen.width;
			sScreenHeight = Screen.height;
			if (onScreenResize != null) onScreenResize();
		}
		Vector2 mouse = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (mouse != sLastMouse)
		{
			Vector2 delta = mouse - sLastMouse;
			sLastMouse = mouse;
			if (onMouseMove != null) onMouseMove(delta);
		}
	}

	/// <summary>The UI camera that sees objects on this layer: the stand-in has one UI camera, which sees all layers.</summary>
	public static UICamera FindCameraForLayer(int layer)
	{
		return sList.Count > 0 ? sList[0] : null;
	}

	public static bool IsHighlighted(GameObject go)
	{
		return go != null && hoveredObject == go;
	}

	/// <summary>Sends an event to the object, after the generic listener of that event.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (funcName == "OnPress" && onPress != null) onPress(go, (bool)obj);
		else if (funcName == "OnClick" && onClick != null) onClick(go);
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A tap on the object, as the host's input gives it: press, release, click (and double click after
	/// a click just before), at the object's place or, where it covers another one (an overlay), at that one's.
	/// Objects with a disabled collider get nothing.</summary>
	public static void Click(GameObject go, GameObject at = null)
	{
		if (go == null || !go.activeInHierarchy) return;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return;

		MouseOrTouch touch = new MouseOrTouch();
		touch.current = touch.pressed = go;
		touch.pos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		currentTouch = touch;
		hoveredObject = go;
		lastWorldPosition = (at != null ? at : go).transform.position;
		try
		{
			Notify(go, "OnPress", true);
			Notify(go, "OnPress", false);
			Notify(go, "OnClick", null);
			// A second click on the same object within a quarter second is also a double click.
			bool twice = sLastClicked == go && Time.time - sLastClickTime < 0.25f;
			sLastClicked = twice ? null : go;
			sLastClickTime = Time.time;
			if (twice) Notify(go, "OnDoubleClick", null);
		}
		finally
		{
			currentTouch = null;
		}
	}

	/// <summary>A press on the object that the host's input holds over the frames that follow, until Release:
	/// the touch stays current and over the object.</summary>
	public static void Press(GameObject go)
	{
		currentTouch = new MouseOrTouch();
		currentTouch.current = currentTouch.pressed = go;
		currentTouch.pos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		Hover(go);
		Notify(go, "OnPress", true);
	}

	/// <summary>The held touch let go over the object: the object dragged, if any, gets OnDragEnd, the one pressed
	/// OnPress(false), the one under the touch OnDrop.</summary>
	public static void Release(GameObject over)
	{
		MouseOrTouch touch = currentTouch;
		Hover(over);
		if (touch.dragged != null) Notify(touch.dragged, "OnDragEnd", null);
		Notify(touch.pressed, "OnPress", false);
		Notify(over, "OnDrop", touch.dragged);
		currentTouch = null;
	}

	/// <summary>The touch over the object: the ray through its place hits its collider.</summary>
	static void Hover(GameObject go)
	{
		hoveredObject = go;
		lastWorldPosition = go.transform.position;
		foreach (RaycastHit hit in Physics.RaycastAll(currentRay))
			if (hit.collider.gameObject == go) lastHit = hit;
	}
}

/*
 * Runs a side panel that slides between two x positions taken from its TweenPosition's from and to
 * values. Dragging the button moves the panel within those limits; on release the tween carries it
 * to one side, chosen by swipe direction or by a click toggle. The arrow sprite's flip, refreshed
 * every frame, marks whether the panel is at the right position and backs isChatOpen.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;

public class LeftMenu : Module11x11
{
	/// <summary>
	/// Total horizontal drag, in adjusted units, at or above which a release counts as a swipe.
	/// </summary>
	private const float minDeltaForSwipe = 3.0f;
	private static LeftMenu _instance;
	
	private SelravexUISprite _menuButtonSprite;
	private SelravexUISprite _menuButtonArrow;
	private UIWidget _content;
	private TweenPosition _tweenPos;
	private float maxTotalDeltaForClick;
	private Vector3 tweenLeftPos;
	private Vector3 tweenRightPos;	
	private bool isClick = true;
	private float dragDelta;
	private float dragTotalDelta;


	public static LeftMenu Instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	// Use this for initialization
	void Start()
	{
		_menuButtonSprite = Elements.Get<SelravexUISprite>("btn");
		_menuButtonArrow = Elements.Get<SelravexUISprite>("arrow");
		_content = Elements.Get<UIWidget>("content");
		_tweenPos = GetComponent<TweenPosition>();

		_tweenPos.method = UITweener.Method.EaseInOut; 
		_tweenPos.AddOnFinished(UpdateButton);

		// Captured before any press, because onPressButton later overwrites the tween's from
		// value.
		tweenLeftPos = _tweenPos.from;
		tweenRightPos = _tweenPos.to;

		UICamera camera = UICamera.FindCameraForLayer(gameObject.layer);
		// A drag whose running total exceeds this threshold no longer counts as a click.
		maxTotalDeltaForClick = (UICamera.currentScheme == UICamera.ControlScheme.Mouse)? camera.mouseClickThreshold : camera.touchClickThreshold;
		
		UIEventListener.Get(_menuButtonSprite.gameObject).onDrag += onDragButton;
		UIEventListener.Get(_menuButtonSprite.gameObject).onPress += onPressButton;
		UIEventListener.Get(_menuButtonSprite.gameObject).onClick += onClickButton;

		SelravexUtils.AdjustDepth(_content.gameObject, 900, true);
		SelravexUtils.AdjustDepth(_menuButtonSprite.gameObject, 900, true);
	}
	
	public bool isChatOpen
	{
		get { return _menuButtonArrow.flip == UIBasicSprite.Flip.Horizontally; }
	}
	
	public void UpdateButton()
	{
		// Flips the arrow only while the panel sits at the right position.
		if(_tweenPos.value == tweenRightPos)
			_menuButtonArrow.flip = UIBasicSprite.Flip.Horizontally;
		else
			_menuButtonArrow.flip = UIBasicSprite.Flip.Nothing;
	}
	
	void Update()
	{
		UpdateButton();
	}


	private void onDragButton(GameObject go, Vector2 delta)
	{
		// Scales the screen delta by the UI root's pixel-size adjustment so it matches the panel's
		// local units.
		delta.x *= UIRoot.GetPixelSizeAdjustment(gameObject);
		
		dragDelta = delta.x;
		dragTotalDelta += delta.x;
		
		if (isClick)
		{
			// Once the threshold is passed the gesture stays a non-click for the rest of this
			// press.
			isClick = Mathf.Abs(dragTotalDelta) <= maxTotalDeltaForClick;
		}
		
		Vector3 pos = transform.localPosition;
		pos.x += delta.x;
		if(pos.x < tweenLeftPos.x) pos.x = tweenLeftPos.x;
		else if(pos.x > tweenRightPos.x) pos.x = tweenRightPos.x;
		transform.localPosition = pos;
	}

	public void ShowChat()
	{
		// Simulates a press and release with no drag, which takes the click branch and opens the
		// panel.
		if(!isChatOpen) {
			onPressButton(null, true);
			onPressButton(null, false);
		}
	}
	
	private void onPressButton(GameObject go, bool isPressed)
	{
		if (isPressed)
		{
			dragTotalDelta = 0;
			dragDelta = 0;
			isClick = true;
		}
		else
		{
			// Starts the tween from wherever the drag left the panel.
			_tweenPos.from = transform.localPosition;
			_tweenPos.ResetToBeginning();
			
			// Swipe
			if (Mathf.Abs(dragTotalDelta) >= minDeltaForSwipe)
			{
				_tweenPos.to = (dragTotalDelta < 0) ? tweenLeftPos : tweenRightPos;
			}
			// Click
			else
			{
				// With isClick true this toggles: a panel past half of the right x goes left,
				// otherwise right; with isClick false it snaps to the nearer side, so past the
				// midpoint it goes right.
				_tweenPos.to = (isClick == (transform.localPosition.x > tweenRightPos.x/2)) ? tweenLeftPos : tweenRightPos;	
			}			
			
			_tweenPos.PlayForward();
		}
	}
	
	private void onClickButton(GameObject go)
	{
		SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1f);
	}
}

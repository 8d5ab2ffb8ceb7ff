/*
 * A popup hint that wraps loaded content in a resizable background, follows a target object and
 * fades in and out through a TweenAlpha. Content is added with AddContent, which leaves it
 * inactive; the generic overload triggers Refresh one frame later, which activates it, measures it
 * in UpdateSize, places the hint at the target through SetPosition and CorrectPosition, and then
 * shows it. Hide plays the fade backwards, and OnTweenEnd destroys the object at the end of that
 * reverse play. Update keeps the hint on a moving target and closes it on a click or when the
 * target leaves its scroll view's visible rectangle.
 */
using System;
using System.Collections;
using UnityEngine;
using Selravex.UI;

public class BaseHint : MonoBehaviour
{
    /// <summary>
    /// Horizontal aligns the content to the left pad and centres it vertically; Vertical aligns it
    /// to the bottom pad and centres it horizontally. UpdateBgPosition clamps along x for Vertical
    /// and along y for Horizontal.
    /// </summary>
    public enum Layout { Horizontal, Vertical }

    [SerializeField] protected SelravexUISprite _bg;
    [SerializeField] protected UIPanel _panel;
    [SerializeField] protected TweenAlpha _alphaTween;

    /// <summary>
    /// Margins between the background's edges and the padded content; UpdateSize adds them to the
    /// background's size and uses them to place the content.
    /// </summary>
    [SerializeField] protected int BgPadLeft;
    [SerializeField] protected int BgPadRight;
    [SerializeField] protected int BgPadBottom;
    [SerializeField] protected int BgPadTop;
    /// <summary>
    /// Limits on how far UpdateBgPosition may slide the background to keep it on screen, each
    /// widened by half of any growth over the starting size.
    /// </summary>
    [SerializeField] protected int BgMaxShift;
    [SerializeField] protected int BgMinShift;
    
    /// <summary>
    /// Seconds before auto-hide. It is read only once, in Start, so changes made after Start have
    /// no effect.
    /// </summary>
    [NonSerialized] public int ShowTime = 5;
    /// <summary>
    /// Extra space around the measured content bounds, applied before the background pads.
    /// </summary>
    [NonSerialized] public int ContentPadLeft = 46;
    [NonSerialized] public int ContentPadRight = 46;
    [NonSerialized] public int ContentPadBottom = 28;
    [NonSerialized] public int ContentPadTop = 38;
    /// <summary>
    /// Added to the content's widget depths after the hint is brought forward, so the content draws
    /// above the background.
    /// </summary>
    [NonSerialized] public int ContentDepthAdjust = 200;
    /// <summary>
    /// Screen-edge margins for UpdateBgPosition: the background is kept this far inside the UI
    /// root's screen size.
    /// </summary>
    [NonSerialized] public int RootPadLeft;
    [NonSerialized] public int RootPadRight;
    [NonSerialized] public int RootPadBottom;
    [NonSerialized] public int RootPadTop;

    /// <summary>
    /// Refresh calls BeforeRefresh after activating the content and before sizing, and calls
    /// OnRefresh after sizing and the depth changes.
    /// </summary>
    [NonSerialized] public Action OnRefresh;
    [NonSerialized] public Action BeforeRefresh;
    /// <summary>
    /// ShowOnRefresh lets a caller run Refresh without fading in, AutoHide starts the ShowTime
    /// timer, and HideOnClick arms the click check in Update.
    /// </summary>
    [NonSerialized] public bool ShowOnRefresh = true;
    [NonSerialized] public bool AutoHide = true;
    [NonSerialized] public bool HideOnClick = true;
    public Layout HintLayout;

    protected GameObject _content;
    /// <summary>
    /// The object the hint follows, the offset in that object's local space, and its last seen
    /// world position, which Update uses to detect movement.
    /// </summary>
    protected GameObject targetObject;
    protected Vector3 lastTargetPosition;
    protected Vector3 targetLocalPosition = Vector3.zero;
    /// <summary>
    /// World-space rectangle of the enclosing scroll view's clip region, tested only when
    /// SetPosition has set _checkViewRect.
    /// </summary>
    protected Rect viewRect;
    protected bool _checkViewRect;
    protected bool _checkClick;
    /// <summary>
    /// Set once UpdateSize has run; HeaderHint waits for it before clamping the background.
    /// </summary>
    protected bool sizeUpdated;
    /// <summary>
    /// The part of an off-screen overflow that the background could not absorb within its shift
    /// limits, left for subclasses to apply to the whole hint.
    /// </summary>
    protected float _additionalGlobalShift;

    /// <summary>
    /// Background size and position captured in Start, used as the baseline for resizing and
    /// clamping.
    /// </summary>
    protected int startBgWidth;
    protected int startBgHeight;
    protected Vector3 startBgPos;

    /// <summary>
    /// Auto-hide coroutine, created in Start, started by Refresh and cleared by Hide.
    /// </summary>
    protected IEnumerator HideHintCoroutine;
    protected WaitForSeconds WaitInstruction;

    public UIPanel Panel
    {
        get { return _panel; }
    }

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        
        // Created here, after Awake, so a subclass Awake that changes ShowTime (HeaderHint sets 2)
        // still takes effect.
        WaitInstruction = new WaitForSeconds(ShowTime);
        HideHintCoroutine = DelayedHide();

        // Captured before any UpdateSize call changes the background.
        startBgWidth = _bg.width;
        startBgHeight = _bg.height;
        startBgPos = _bg.transform.localPosition;
    }

    public virtual GameObject AddContent(string prefabPath)
    {
        // Parented under the background so it moves with it, and kept inactive until Refresh.
        _content = Selravex.SelravexUtils.AddChild(_bg.gameObject, prefabPath);
        _content.gameObject.SetActive(false);
        return _content;
    }

    public virtual T AddContent<T>(string prefabPath) where T : Component
    {
        T res = AddContent(prefabPath).GetComponent<T>();
        // Refresh waits one frame, so the caller can configure the returned component and the
        // hint's options before Refresh measures and shows it.
        StartCoroutine(RefreshNextFrame());
        return res;
    }

    public void SetContentPad(int left, int right, int bottom, int top)
    {
        ContentPadLeft = left;
        ContentPadRight = right;
        ContentPadBottom = bottom;
        ContentPadTop = top;
    }

    protected IEnumerator RefreshNextFrame()
    {
        yield return null;
        
        Refresh();
    }

    protected virtual void Refresh()
    {
        // Activates the content that AddContent left inactive before the callbacks and measuring
        // run.
        _content.gameObject.SetActive(true);
        
        if (BeforeRefresh != null)
        {
            BeforeRefresh();
        }

        // Sizing and placement run before BringForward and the depth change, so OnRefresh sees the
        // final geometry and depths.
        UpdateSize();
        Selravex.SelravexUtils.BringForward(gameObject);
        NGUITools.AdjustDepth(_content, ContentDepthAdjust);
        if (OnRefresh != null)
        {
            OnRefresh();
        }

        if (AutoHide)
        {
            StartCoroutine(HideHintCoroutine);
        }

        // Click-to-hide is armed only now, so a press made before the refresh never closes the
        // hint.
        _checkClick = HideOnClick;
        
        if (ShowOnRefresh)
        {
            Show();
        }
    }

    public virtual void Show()
    {
        _alphaTween.PlayForward();
    }

    /// <summary>
    /// Measures the content relative to its own transform and adds padding. It moves the content so
    /// the padded box starts at the background pads on the layout's main axis and is centred on the
    /// other axis, then sizes the background to fit. Example: bounds x from -50 to 50 with content
    /// pads of 46 give left -96 and right 96. With background pads of 10 on each side, the
    /// background becomes 212 wide, and for Horizontal the content x becomes 10 - (-96) = 106.
    /// </summary>
    public virtual void UpdateSize()
    {
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(_content.transform);
        float left = bounds.min.x - ContentPadLeft;
        float bottom = bounds.min.y - ContentPadBottom;
        float right = bounds.max.x + ContentPadRight;
        float top = bounds.max.y + ContentPadTop;
        _content.transform.localPosition = new Vector3(Mathf.Round(HintLayout == Layout.Horizontal ? BgPadLeft - left : (BgPadLeft - BgPadRight - right - left) / 2f), 
                                                            Mathf.Round(HintLayout == Layout.Vertical ? BgPadBottom - bottom : (BgPadBottom - BgPadTop - top - bottom) / 2f));

        _bg.width = (int)(right - left + BgPadLeft + BgPadRight);
        _bg.height = (int)(top - bottom + BgPadTop + BgPadBottom);
        sizeUpdated = true;
        
        // Re-applies the target position now that the size has changed.
        SetPosition();
    }

    /// <summary>
    /// Called with a target to attach the hint, or with no arguments to re-place it at the stored
    /// target. It does nothing until a target has been set.
    /// </summary>
    public virtual void SetPosition(GameObject target = null, Vector3 localPosition = new Vector3(), bool findClippingPanel = false)
    {        
        if (target != null)
        {
            targetObject = target;
            targetLocalPosition = localPosition;
            lastTargetPosition = target.transform.position;
            if (findClippingPanel)
            {
                // The nearest UIScrollView above the target supplies the view rectangle. Its
                // panel's base clip region is a centre (x, y) and a size (z, w), shifted by the
                // clip offset, and its two corners are converted to world space.
                UIScrollView scroll = target.GetComponentInParent<UIScrollView>();
                if (scroll != null)
                {
                    Vector3 p1 = scroll.gameObject.transform.TransformPoint(scroll.panel.baseClipRegion.x - scroll.panel.baseClipRegion.z / 2 + scroll.panel.clipOffset.x,
                                                                            scroll.panel.baseClipRegion.y - scroll.panel.baseClipRegion.w / 2 + scroll.panel.clipOffset.y, 0);
                    Vector3 p2 = scroll.gameObject.transform.TransformPoint(scroll.panel.baseClipRegion.x + scroll.panel.baseClipRegion.z / 2 + scroll.panel.clipOffset.x,
                                                                            scroll.panel.baseClipRegion.y + scroll.panel.baseClipRegion.w / 2 + scroll.panel.clipOffset.y, 0);
					// Only world x and y are kept, matching the position tested against the
					// rectangle.
					viewRect = new Rect(p1.x, p1.y, p2.x - p1.x, p2.y - p1.y);
                    _checkViewRect = true;
                }
            }
        }

        if (targetObject != null)
        {
            CorrectPosition();

            // A hint already outside the view is destroyed at once, without fading.
            if (_checkViewRect && !viewRect.Contains(transform.position))
            {
                StopAllCoroutines();
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Puts the hint's origin at the target's local offset, in world space; subclasses extend this.
    /// </summary>
    protected virtual void CorrectPosition()
    {
        transform.position = targetObject.transform.TransformPoint(targetLocalPosition);
    }

    /// <summary>
    /// Resets the background to its starting position, then slides it along one axis to keep it
    /// inside the UI root minus the root pads. The passed limits replace the defaults only when
    /// both are non-zero. The slide is capped by the limits, and any excess is stored in
    /// _additionalGlobalShift.
    /// </summary>
    protected virtual void UpdateBgPosition(int minShift = 0, int maxShift = 0)
    {
        _bg.transform.localPosition = startBgPos;
        // Background origin in the UI root's space. The formulas below treat the screen as running
        // from minus to plus half of ScreenWidth or ScreenHeight in this space.
        Vector3 relativeBgPos = _bg.transform.TransformPoint(SelravexUIRoot.Instance.transform, Vector3.zero);
        if (HintLayout != Layout.Horizontal)
        {
            int minX = (minShift != 0 && maxShift != 0) ? minShift :
                BgMinShift - (_bg.width - startBgWidth) / 2;
            int maxX = (minShift != 0 && maxShift != 0) ? maxShift :
                BgMaxShift + (_bg.width - startBgWidth) / 2;

            // Room between the background's right side (origin plus half its width) and the right
            // screen limit; a negative value means an overflow on the right. Example: ScreenWidth
            // 1000, width 400, origin x 400 and zero pads give 300 - 400 = -100. With minX -60,
            // the background moves 60 to the left and -40 is stored as the extra shift.
            float xDif = (SelravexUIRoot.Instance.ScreenWidth - _bg.width) / 2 - relativeBgPos.x + BgPadRight - RootPadRight;
            _additionalGlobalShift = 0;
            if (xDif < 0)
            {
                if (minX > xDif)
                {
                    _additionalGlobalShift = xDif - minX;
                    xDif = minX;
                }
            }
            else
            {
                // When the right side fits, this checks the overflow past the left limit; a
                // positive value moves the background right, by at most maxX.
                xDif = (_bg.width - SelravexUIRoot.Instance.ScreenWidth) / 2 - relativeBgPos.x - BgPadLeft + RootPadLeft;
                if (xDif > 0)
                {
                    if (maxX < xDif)
                    {
                        _additionalGlobalShift = xDif - maxX;
                        xDif = maxX;
                    }
                }
                else
                {
                    // Fits on both sides, so there is no move.
                    xDif = 0;
                }
            }

            if (xDif != 0)
            {
                // The shifted root-space point is converted back into the background's space, and
                // only its x component is added to the local position.
                relativeBgPos = SelravexUIRoot.Instance.transform.TransformPoint(_bg.transform, relativeBgPos + Vector3.right * xDif);
                _bg.transform.localPosition += Vector3.right * relativeBgPos.x;
            }
        }
        else
        {	
            // Same clamping on the vertical axis. The top limit is checked first, and the bottom
            // limit only when the top fits.
            int minY = (minShift != 0 && maxShift != 0) ? minShift :
                BgMinShift - (_bg.height - startBgHeight) / 2;
            int maxY = (minShift != 0 && maxShift != 0) ? maxShift :
                BgMaxShift + (_bg.height - startBgHeight) / 2;
                
            float yDif = (SelravexUIRoot.Instance.ScreenHeight - _bg.height) / 2 - relativeBgPos.y + BgPadTop - RootPadTop;
			_additionalGlobalShift = 0;
			if (yDif < 0)
			{
				if (minY > yDif)
				{
					_additionalGlobalShift = yDif - minY;
					yDif = minY;
				}
			}
			else
			{
				yDif = (_bg.height - SelravexUIRoot.Instance.ScreenHeight) / 2 - relativeBgPos.y - BgPadBottom + RootPadBottom;
				if (yDif > 0)
				{
					if (maxY < yDif)
					{
						_additionalGlobalShift = yDif - maxY;
						yDif = maxY;
					}
				}
				else
				{
					yDif = 0;
				}
			}
			
            if (yDif != 0)
            {
                relativeBgPos = SelravexUIRoot.Instance.transform.TransformPoint(_bg.transform, relativeBgPos + Vector3.up * yDif);
                _bg.transform.localPosition += Vector3.up * relativeBgPos.y;
            }
        }
    }

    public float AdditionalGlobalShift
    {
        get { return _additionalGlobalShift; }
    }

    /// <summary>
    /// Waits ShowTime seconds using the instruction built in Start, then starts the fade out.
    /// </summary>
    protected IEnumerator DelayedHide()
    {
        yield return WaitInstruction;
        Hide();
    }

    public virtual void Hide()
    {
        // Also cancels a pending auto-hide or a refresh that is still waiting for its frame.
        StopAllCoroutines();
        HideHintCoroutine = null;
        _alphaTween.PlayReverse();
    }

    /// <summary>
    /// Removes the hint at once, skipping the fade.
    /// </summary>
    public virtual void Clear()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Destroys the hint only when the tween is playing in reverse, as in the fade out started by
    /// Hide; the end of the fade in leaves the hint alive.
    /// </summary>
    public virtual void OnTweenEnd()
    {
        if (_alphaTween.direction == AnimationOrTween.Direction.Reverse)
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        // Nothing is checked while the alpha tween is running in a direction other than forward,
        // as during the fade out.
        if (_alphaTween.enabled && _alphaTween.direction != AnimationOrTween.Direction.Forward) { return; }
        
        // Any left-button press anywhere closes the hint; the flag is cleared first, so Hide runs
        // only once.
        if (_checkClick && Input.GetMouseButtonDown(0))
        {
            _checkClick = false;
            Hide();
        }
        else if (lastTargetPosition != targetObject.transform.position)
        {
            // Position is recomputed only when the target has moved. Leaving the view here fades
            // the hint out, whereas SetPosition destroys it.
            lastTargetPosition = targetObject.transform.position;
            CorrectPosition();

            if (_checkViewRect && !viewRect.Contains(transform.position))
            {
                Hide();
            }
        }
    }

    /// <summary>
    /// Sets the alpha tween's start delay, which postpones the next fade.
    /// </summary>
    public void AddShowDelay(float delay)
    {
        _alphaTween.delay = delay;
    }
}

using UnityEngine;

/// <summary>
/// Scroll view that lets content be dragged past its edges by at most Top, Bottom, Left or Right
/// before pinning it there.
/// </summary>
public class SelravexUIScrollView : UIScrollView
{
    /// <summary>
    /// Force reset position next frame, if this instance is active
    /// </summary>
    public bool ForceResetPosition { get; set; }

    /// <summary>
    /// Offset constrain position. Include all offset values in panel
    /// </summary>
    public Vector3 CurrentConstrainOffset { get; private set; }
    /// <summary>
    /// Minimal size on top view area needed in screen space
    /// </summary>
    public float Top;
    /// <summary>
    /// Minimal size on bottom view area needed in screen space
    /// </summary>
    public float Bottom;
    /// <summary>
    /// Minimal size on left view area needed in screen space
    /// </summary>
    public float Left;
    /// <summary>
    /// Minimal size on right view area needed in screen space
    /// </summary>
    public float Right;

    protected void Update()
    {
        // The reset waits until the view is active. The flag stays set while the view is inactive.
        if (ForceResetPosition && NGUITools.GetActive(this))
        {
            ResetPosition();
            ForceResetPosition = false;
        }

        if (isDragging)
        {
            UIPanel panel = this.panel;

            // Distance the content must move to fit the clip area. It is recomputed on every
            // dragged frame.
            CurrentConstrainOffset = panel.CalculateConstrainOffset(bounds.min, bounds.max);

            Vector3 clipOffset = panel.clipOffset;
            Vector3 localPos = transform.localPosition;
            if (movement != Movement.Horizontal)
            {
                if (CurrentConstrainOffset.y > Top)
                {
                    // Example: an offset of 30 with Top at 10 moves the content by 20. The clip
                    // offset moves the opposite way, so the visible area stays put and the
                    // overshoot stays at 10. Zeroing momentum stops the drag from pushing past the
                    // limit again.
                    localPos.y += CurrentConstrainOffset.y - Top;
                    clipOffset.y -= CurrentConstrainOffset.y - Top;
                    transform.localPosition = localPos;
                    panel.clipOffset = clipOffset;
                    Vector3 momentum = currentMomentum;
                    momentum.y = 0;
                    currentMomentum = momentum;
                }
                else if (CurrentConstrainOffset.y < -Bottom)
                {
                    localPos.y += CurrentConstrainOffset.y + Bottom;
                    clipOffset.y -= CurrentConstrainOffset.y + Bottom;
                    transform.localPosition = localPos;
                    panel.clipOffset = clipOffset;
                    Vector3 momentum = currentMomentum;
                    momentum.y = 0;
                    currentMomentum = momentum;
                }
            }
            if (movement != Movement.Vertical)
            {
                if (CurrentConstrainOffset.x > Right)
                {
                    localPos.x += CurrentConstrainOffset.x - Right;
                    clipOffset.x -= CurrentConstrainOffset.x - Right;
                    transform.localPosition = localPos;
                    panel.clipOffset = clipOffset;
                    Vector3 momentum = currentMomentum;
                    momentum.x = 0;
                    currentMomentum = momentum;
                }
                else if (CurrentConstrainOffset.x < -Left)
                {
                    localPos.x += CurrentConstrainOffset.x + Left;
                    clipOffset.x -= CurrentConstrainOffset.x + Left;
                    transform.localPosition = localPos;
                    panel.clipOffset = clipOffset;
                    Vector3 momentum = currentMomentum;
                    momentum.x = 0;
                    currentMomentum = momentum;
                }
            }
        }
    }

    [System.NonSerialized]
    public float GridItemHideTime = 0.75f;
    private UIGrid _grid = null;

    /// <summary>
    /// fade out the grid item, then destroy it
    /// </summary>
    public void RemoveItemSmoothly(GameObject gridItem)
    {
        // Fades alpha to 0 over GridItemHideTime, then calls OnHideItem.
        TweenAlpha.Begin(gridItem, GridItemHideTime, 0).AddOnFinished(new EventDelegate.Callback(OnHideItem));
    }

    private void OnHideItem()
    {
        // UITweener.current is the tweener that just finished, so this destroys the faded item.
        NGUITools.Destroy(UITweener.current.gameObject);

        if (_grid == null)
        {
            _grid = GetComponentInChildren<UIGrid>();
        }

        if (_grid != null)
        {
            // Reposition may move the remaining items with SpringPosition. Only the first enabled
            // spring is subscribed, so bounds are restricted once after the move.
            _grid.Reposition();
            var grid_items = _grid.GetChildList();
            //subscribe to the first active spring target
            foreach (Transform item in grid_items)
            {
                SpringPosition spring = item.GetComponent<SpringPosition>();
                if (spring != null && spring.enabled)
                {
                    // Notify the listener when the spring finishes
                    spring.onFinished += onFinishSpringPosition;
                    break;
                }
            }
        }
        else
        {
            // Without a grid there is no animation to wait for, so bounds are restricted at once.
            RestrictWithinBounds(false);
        }
    }

    private void onFinishSpringPosition()
    {
        SpringPosition spring = SpringPosition.current;
        // Unsubscribing here makes each removal trigger at most one restrict.
        spring.onFinished -= onFinishSpringPosition;
        RestrictWithinBounds(false);
    }
}

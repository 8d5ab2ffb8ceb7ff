/*
 * A slider that maps a value in StartValue..EndValue onto its 0..1 fill, either at once or
 * animated. With SmoothUpdate on, two tweens run side by side, one for the fill fraction and one
 * for the number, and OnSmoothChange copies both into the slider each step and raises
 * OnSmoothUpdate when the rounded number changes. An optional clipping panel can reveal the
 * foreground: UpdateBarPanelClipping centres its clip region on the background, and ForceUpdate
 * turns a non-filled sprite's draw region into the panel's clip offset and size.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class ProgressBar : UISlider
{
    [SerializeField, HideInInspector]
    protected UIPanel mBarPanel;
    [NonSerialized]
    public float StartValue;
    [NonSerialized]
    public float EndValue = 100;
    [NonSerialized]
    public Action OnSmoothUpdate;
    [NonSerialized]
    public float UpdateTime = 1;
    [NonSerialized]
    public bool UpdateValueToInt = true;

    protected bool _smoothUpdate;
    protected double _currentValue;

    public TweenDoubleValue baseValueTween;
    public TweenDoubleValue valueTween;

    [SerializeField, HideInInspector]
    protected int mBarPanelDepthAdjust = 1;

    protected override void OnStart()
    {
        base.OnStart();

        if (mBarPanel != null)
        {
            // Depth comes from the nearest panel at or above the bar panel's parent, plus the
            // adjustment, so the bar draws over its container.
            mBarPanel.depth = mBarPanel.transform.parent.GetComponentInParent<UIPanel>().depth + mBarPanelDepthAdjust;
        }
    }

    public int BarPanelDepthAdjust
    {
        get
        {
            return mBarPanelDepthAdjust;
        }
        set
        {
            mBarPanelDepthAdjust = value;
        }
    }

    public UIPanel BarPanel
    {
        get
        {
            return mBarPanel;
        }
        set
        {
            mBarPanel = value;
        }
    }

    public virtual int Width
    {
        get
        {
            return backgroundWidget.width;
        }
        set
        {
            SetSize(value);
        }
    }

    public virtual int Height
    {
        get
        {
            return backgroundWidget.height;
        }
        set
        {
            SetSize(0, value);
        }
    }

    public virtual void SetSize(int width = 0, int height = 0)
    {
        // Zero means leave that side unchanged, which is how Width and Height each set one side
        // only.
        if (width != 0)
        {
            backgroundWidget.width = width;
        }

        if (height != 0)
        {
            backgroundWidget.height = height;
        }

        UpdateBarPanelClipping();
    }

    [ContextMenu("Update clipping position by background pivot")]
    protected virtual void UpdateBarPanelClipping()
    {
        if (mBarPanel)
        {
            if (backgroundWidget == null)
            {
                Debug.LogWarning("Progressbar clipping position is not updated, set Background Widget or update clipping manually");
                return;
            }

            foregroundWidget.UpdateAnchors();

            Vector4 region = mBarPanel.baseClipRegion;
            // Centres the clip region on the background whatever its pivot; e.g. width 200 with a
            // left pivot (x offset 0) gives region.x 100.
            region.x = Mathf.CeilToInt(backgroundWidget.width * (0.5f - backgroundWidget.pivotOffset.x));
            region.y = Mathf.CeilToInt(backgroundWidget.height * (0.5f - backgroundWidget.pivotOffset.y));
            mBarPanel.baseClipRegion = region;
        }
    }

    public virtual double CurrentValue
    {
        get
        {
            return _currentValue;
        }
        set
        {
            float val;
            // An empty range acts as a step: at or below StartValue is empty, anything above is
            // full.
            if (StartValue == EndValue)
            {
                val = (float)value <= StartValue ? 0 : 1;
            }
            else
            {
                // Example: range 0..50 and value 35 give a fill of 0.7.
                val = ((float)value - StartValue) / (EndValue - StartValue);
            }

            if (SmoothUpdate)
            {
                // The first smooth change creates both tweens and syncs the slider at once; later
                // changes replay the same tweens.
                if (baseValueTween == null)
                {
                    baseValueTween = TweenDoubleValue.BeginNewTween(gameObject, UpdateTime, this.value, Mathf.Clamp01(val));
                    valueTween = TweenDoubleValue.BeginNewTween(gameObject, UpdateTime, (float)_currentValue, (float)value, OnSmoothChange);
                    OnSmoothChange();
                }
                else
                {
                    // Starting from a running tween's current value lets an interrupted animation
                    // continue from what is on screen.
                    baseValueTween.PlayForward(baseValueTween.enabled ? (float)baseValueTween.value : this.value, Mathf.Clamp01(val));
                    valueTween.PlayForward(valueTween.enabled ? (float)valueTween.value : (float)_currentValue, (float)value);
                }
            }
            else
            {
                _currentValue = value;
                this.value = val;
            }
        }
    }

    public double RealValue
    {
        get
        {
            if (SmoothUpdate && valueTween != null)
            {
                // While smoothing, this is the target of the number tween, not the value shown
                // mid-animation.
                return valueTween.to;
            }
            else
            {
                return _currentValue;
            }
        }
    }

    public bool SmoothUpdate
    {
        get
        {
            return _smoothUpdate;
        }
        set
        {
            if (baseValueTween != null && _smoothUpdate && !value)
            {
                // The flag is cleared before assigning CurrentValue so the setter takes the direct
                // branch and jumps to the tween's target instead of starting a new tween.
                _smoothUpdate = value;
                valueTween.enabled = false;
                baseValueTween.enabled = false;
                CurrentValue = valueTween.to;
            }

            _smoothUpdate = value;
        }
    }

    protected virtual void OnSmoothChange()
    {
        // Rounds toward the start of the range: in a rising range 34.7 shows as 34, in a falling
        // one as 35.
        double total = UpdateValueToInt ? (StartValue < EndValue ? Math.Floor(valueTween.value) : Math.Ceiling(valueTween.value)) : valueTween.value;
        value = (float)baseValueTween.value;
        // Listeners fire only when the shown number changes, not on every tween step.
        if (_currentValue != total)
        {
            _currentValue = total;
            if (OnSmoothUpdate != null)
            {
                OnSmoothUpdate();
            }
        }
    }

    public override void ForceUpdate()
    {
        UIBasicSprite foregroundSprite = foregroundWidget as UIBasicSprite;
        // Fill direction and invert are saved and put back after base.ForceUpdate, so the sprite
        // keeps the values it had.
        UIBasicSprite.FillDirection fillDirection = foregroundSprite.fillDirection;
        bool inverted = foregroundSprite.invert;
        base.ForceUpdate();
        foregroundSprite.fillDirection = fillDirection;
        foregroundSprite.invert = inverted;

        // Filled sprites shrink by themselves; other sprite types are cut by the panel instead.
        if (mBarPanel != null && foregroundSprite != null && foregroundSprite.type != UIBasicSprite.Type.Filled)
        {
            foregroundWidget.UpdateAnchors();

            // drawRegion holds left, bottom, right and top fractions; e.g. (0, 0, 0.6, 1) gives
            // offsetX -0.4 and offsetY 0.
            float offsetX = foregroundSprite.drawRegion.x + foregroundSprite.drawRegion.z - 1;
            float offsetY = foregroundSprite.drawRegion.y + foregroundSprite.drawRegion.w - 1;

            // With width 100 that example gives a clip offset x of -20.4 and a clip width of 1 +
            // 0.6 * 101 = 61.6, about the left 60 percent.
            mBarPanel.clipOffset = new Vector2(offsetX * (foregroundWidget.width + 2) / 2, offsetY * (foregroundWidget.height + 2) / 2);
            Vector4 region = mBarPanel.baseClipRegion;
            region.z = 1 + (1 - Math.Abs(offsetX)) * (foregroundWidget.width + 1);
            region.w = 1 + (1 - Math.Abs(offsetY)) * (foregroundWidget.height + 1);
            mBarPanel.baseClipRegion = region;

            // The sprite is then drawn whole, so only the panel does the cutting.
            foregroundSprite.drawRegion = new Vector4(0, 0, 1, 1);
        }
    }
}

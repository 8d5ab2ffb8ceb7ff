/*
 * Shows one skill of a player as a progress bar whose range tops out at 50, with a name label and
 * a value label. Setting Type, normally through SetData after the player is stored, picks the
 * skill, widens the range by the player's extra skill, moves the labels and calls UpdateData. With
 * extra skill the bar is drawn twice: a second panel and foreground take the full skill value
 * first, and one frame later the primary bar is restored and set to the value without the extra,
 * with the label reading as a sum. In difference mode the label shows the gain instead, carried
 * across a wrap from full back to start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mobile11x11;
using Library11x11;

[ExecuteInEditMode]
public class PlayerProgressBar : ProgressBar
{
    /// <summary>
    /// Top of the range without extra skill; the Type setter adds any extra skill on top of it.
    /// </summary>
    private const int MAX_SKILL_VALUE = 50;

    public enum ValueType
    {
        Tackling,
        Passing,
        Athleticism,
        Shooting,
        Technical,
        OneOnOne,
        Reaction,
        GkTechnical,
        Positioning
    }

    [HideInInspector, SerializeField]
    private UIPanel mSecondBarPanel;

    [SerializeField, HideInInspector]
    protected UIWidget mSecondForeground;

    [HideInInspector, SerializeField]
    private UIPanel mDataPanel;

    [SerializeField, HideInInspector]
    private Selravex.UI.SelravexUILabel mLabelText;

    [HideInInspector, SerializeField]
    private Selravex.UI.SelravexUILabel mLabelValue;

    private Player _player;

    private ValueType _type;

    private Skill _skillType;

    private bool _showDifference;

    /// <summary>
    /// Value before the latest assignment; UpdateTextValue subtracts it to get the gain shown in
    /// difference mode.
    /// </summary>
    private double previousValue;

    private EventDelegate OnTweenCompleteDelegate;

    /// <summary>
    /// Gain made before the bar wrapped from EndValue to StartValue, added into the difference
    /// text; SetData resets it.
    /// </summary>
    private double addedValue;

    /// <summary>
    /// Anchor offsets captured in Awake so the Type setter can restore the layout when the player
    /// has no extra skill.
    /// </summary>
    private int _defaultValueLeftAnchor;

    private int _defaultTextRightAnchor;

    private void Awake()
    {
        EndValue = MAX_SKILL_VALUE;

        _defaultValueLeftAnchor = mLabelValue.leftAnchor.absolute;
        _defaultTextRightAnchor = mLabelText.rightAnchor.absolute;

        OnTweenCompleteDelegate = new EventDelegate(OnTweenComplete);
        // One-shot, so OnTweenComplete runs only for the tween it was added to in SetupForPoints.
        OnTweenCompleteDelegate.oneShot = true;
    }

    protected override void OnStart()
    {
        base.OnStart();

        if (mSecondBarPanel != null)
        {
            // The second bar, which holds the value including the extra, sits one depth below the
            // primary bar, so the primary fill is drawn over it.
            mSecondBarPanel.depth = mBarPanel.depth - 1;
        }
        // Labels go above the bars; without a bar panel they go two depths above the background's
        // panel.
        mDataPanel.depth = (mBarPanel != null) ? mBarPanel.depth + 1 : backgroundWidget.panel.depth + 2;

        // Tweened changes skip the text refresh in the CurrentValue override, so the label is
        // refreshed here on each whole-number step of the tween.
        OnSmoothUpdate += UpdateTextValue;
    }

    public bool ShowDifference
    {
        get
        {
            return _showDifference;
        }
        set
        {
            _showDifference = value;
            // Turning the mode on hides the value label until UpdateTextValue finds a nonzero gain
            // to show.
            mLabelValue.gameObject.SetActive(!value);
            if (!_showDifference)
            {
                UpdateTextValue();
            }
        }
    }

    public override double CurrentValue
    {
        set
        {
            // When the bar goes from full back to start, as OnTweenComplete does, the baseline
            // becomes the start so the gain counts from zero on the new pass; otherwise the old
            // value is the baseline.
            previousValue = (CurrentValue == this.EndValue && value == this.StartValue) ? this.StartValue : CurrentValue;
            base.CurrentValue = value;
            if (!SmoothUpdate)
            {
                UpdateTextValue();
            }
        }
    }

    protected void UpdateTextValue()
    {
        if (_showDifference)
        {
            // Example: baseline 0, current 3 and 5 carried from the pass before the wrap give
            // "+8".
            double totalTimeValue = this._currentValue - previousValue + addedValue;
            if (totalTimeValue != 0)
            {
                mLabelValue.text = "+" + totalTimeValue;
                mLabelValue.gameObject.SetActive(true);
            }
        }
        else if (mFG != mSecondForeground)
        {
            // Reached only while the second foreground is not current, so the label is not written
            // between UpdateData and SetBarValue; e.g. value 35 with extra 5 reads "35+5".
            int additionalValue = _player.GetExtraSkill(_skillType);
            if (additionalValue != 0)
            {
                mLabelValue.text = _currentValue.ToString() + "+" + additionalValue;
            }
            else
            {
                mLabelValue.text = _currentValue.ToString();
            }
        }
    }

    public string TextAlias
    {
        set
        {
            mLabelText.Alias = value;
        }
    }

    public ValueType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;

            switch (_type)
            {
                case ValueType.Tackling:
                    mLabelText.Alias = "tackling";
                    _skillType = Skill.TACKLING;
                    break;
                case ValueType.Passing:
                    mLabelText.Alias = "passing";
                    _skillType = Skill.PASSING;
                    break;
                case ValueType.Athleticism:
                    mLabelText.Alias = "athleticism";
                    _skillType = Skill.ATHLETICISM;
                    break;
                case ValueType.Shooting:
                    mLabelText.Alias = "shooting";
                    _skillType = Skill.SHOOTING;
                    break;
                case ValueType.Technical:
                    mLabelText.Alias = "technical";
                    // The Technical type reads the DRIBBLING skill.
                    _skillType = Skill.DRIBBLING;
                    break;
                case ValueType.OneOnOne:
                    mLabelText.Alias = "one_on_one";
                    _skillType = Skill.ONE_ON_ONE;
                    break;
                case ValueType.Reaction:
                    mLabelText.Alias = "reaction";
                    _skillType = Skill.REACTION;
                    break;
                case ValueType.GkTechnical:
                    mLabelText.Alias = "gk_technical";
                    _skillType = Skill.GK_TECHNICAL;
                    break;
                case ValueType.Positioning:
                    mLabelText.Alias = "positioning";
                    _skillType = Skill.POSITIONING;
                    break;
            }

            // With extra skill the range grows by it (extra 5 gives a top of 55) and both labels
            // move to fixed offsets that leave room for the longer "value+extra" text.
            int extraSkillValue = _player.GetExtraSkill(_skillType);
            if (extraSkillValue != 0)
            {
                EndValue = MAX_SKILL_VALUE + extraSkillValue;

                mLabelValue.leftAnchor.absolute = -135;
                mLabelValue.UpdateAnchors();

                mLabelText.rightAnchor.absolute = -145;
                mLabelText.UpdateAnchors();
            }
            else
            {
                EndValue = MAX_SKILL_VALUE;

                mLabelValue.leftAnchor.absolute = _defaultValueLeftAnchor;
                mLabelValue.UpdateAnchors();

                mLabelText.rightAnchor.absolute = _defaultTextRightAnchor;
                mLabelText.UpdateAnchors();
            }

            // Reads _player, so the player must already be set; SetData assigns it before Type.
            UpdateData();
        }
    }

    public void UpdateData()
    {
        // Example with skill 40 and extra 5: the second bar is set to 40 of 55, then SetBarValue
        // puts the primary bar at 35 one frame later.
        int additionalValue = _player.GetExtraSkill(_skillType);
        if (additionalValue != 0)
        {
            // The primary panel and foreground are swapped out so the next clipping update and
            // CurrentValue assignment act on the second bar; the saved pair goes to SetBarValue.
            UIPanel panel = BarPanel;
            UIWidget foreground = foregroundWidget;
            BarPanel = mSecondBarPanel;
            foregroundWidget = mSecondForeground;
            UpdateBarPanelClipping();
            CurrentValue = _player.getSkill(_skillType);
            StartCoroutine(SetBarValue(CurrentValue - additionalValue, panel, foreground));
        }
        else
        {
            CurrentValue = _player.getSkill(_skillType);
        }
    }

    private System.Collections.IEnumerator SetBarValue(double val, UIPanel p, UIWidget w)
    {
        // Waiting one frame lets the second bar's assignment take effect before the primary panel
        // and foreground are restored.
        yield return null;
        BarPanel = p;
        foregroundWidget = w;
        // Sets the order under the labels: data panel on top, then the primary bar, then the
        // second bar.
        mBarPanel.depth = mDataPanel.depth - 1;
        mSecondBarPanel.depth = mDataPanel.depth - 2;
        UpdateBarPanelClipping();
        CurrentValue = val;
    }

    /// <summary>
    /// Switches the bar to the points look and moves it to the given points, tinting the foreground
    /// green only when it is still plain white.
    /// </summary>
    private void SetupForPoints(int points)
    {
        mLabelText.rightAnchor.absolute = -155;
        mLabelValue.leftAnchor.absolute = -135;

        (backgroundWidget as Selravex.UI.SelravexUISprite).spriteName = "progressbar_bg2";
        (foregroundWidget as Selravex.UI.SelravexUISprite).spriteName = "progressbar_white";
        if ((foregroundWidget as Selravex.UI.SelravexUISprite).color == Color.white)
        {
            (foregroundWidget as Selravex.UI.SelravexUISprite).color = new Color32(157, 209, 36, 255);
        }

        // A target below the current value is shown as a gain past the top: the bar animates to
        // full, then OnTweenComplete wraps it to the start and continues.
        if (_smoothUpdate && CurrentValue > points)
        {
            CurrentValue = EndValue;
            valueTween.AddOnFinished(OnTweenCompleteDelegate);
        }
        else
        {
            bool oldSmooth = SmoothUpdate;
            // An equal target is applied with smoothing off, which ends any running tween at its
            // target instead of replaying it.
            if (CurrentValue == points)
            {
                SmoothUpdate = false;
            }
            CurrentValue = points;
            SmoothUpdate = oldSmooth;
        }
    }

    private void OnTweenComplete()
    {
        // Records the gain of the pass that just reached full, so the difference text keeps it
        // after the wrap.
        addedValue = CurrentValue - previousValue;

        // Turning smoothing off snaps any tween to its end, so the jump to StartValue is applied
        // at once before UpdateData animates to the current skill.
        SmoothUpdate = false;
        CurrentValue = StartValue;
        SmoothUpdate = true;

        UpdateData();
    }

    public void SetData(Player player, ValueType type)
    {
        // Clears carried gain so a new player's difference starts at zero; the player is set
        // before Type because the Type setter reads it.
        addedValue = 0;
        _player = player;
        Type = type;
    }

    public Player Player
    {
        get
        {
            return _player;
        }
    }
}

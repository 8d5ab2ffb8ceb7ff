/*
 * A popup dialog that sizes its background around the content, the buttons table and the title,
 * and that animates opening and closing. CreateDialog sets the button padding, picks the
 * background as the tween target and sets the sounds. Showing starts a short scale pop and a fade.
 * When the fade ends, the dialog either calls OnShow or destroys itself, depending on the fade's
 * direction or target. UpdateSize centers the padded content in the padded background and raises
 * it by half the button height. SetSize then positions the buttons and sets the background size.
 * MinWidth and MinHeight set lower limits on that size.
 */
using UnityEngine;
using System;
using Selravex.UI;

public class MainDialog : BaseDialog
{
    private const float scaleTweenDelay = 0.03f;

    protected MainDialogScript dialogScript;

    protected TweenScale scaleTween;
    protected TweenAlpha alphaTween;

    protected GameObject tweenTarget;

    protected float dialogButtonsHeight;

    [NonSerializedAttribute]
    public int MinWidth = 0;
    [NonSerializedAttribute]
    public int MaxWidth = int.MaxValue;
    [NonSerializedAttribute]
    public int MinHeight = 0;
    [NonSerializedAttribute]
    public int MaxHeight = int.MaxValue;

    protected override void Init()
    {
        this.dialogPrefabPath = GlobalVars.MainDialogPath;
    }

    protected override void CreateDialog()
    {
        this.ShowAnimation = true;

        // These button paddings are set before base.CreateDialog runs.
        this.ButtonsPadHor = 120;
        this.ButtonsPadBottom = 65;

        base.CreateDialog();

        this.dialogScript = this.dlgScript as MainDialogScript;

        if (this.dialogScript.Bg != null)
        {
            this.tweenTarget = this.dialogScript.Bg.gameObject;
        }

        this.openSound = GlobalVars.SoundDialogOpen;
        this.closeSound = GlobalVars.SoundDialogClose;
    }

    protected override void ShowDialogAnimation()
    {
        this.StartTweens(true);
    }

    protected virtual void StartTweens(bool showDlg)
    {
        // Scales the target up to 1.1 after a small delay. OnScaleTweenEnd then plays the tween
        // back, which gives a brief pop.
        this.scaleTween = TweenScale.Begin(this.tweenTarget, 0.08f, new Vector3(1.1f, 1.1f, 1.1f));
        this.scaleTween.delay = MainDialog.scaleTweenDelay;
        this.scaleTween.SetOnFinished(new EventDelegate.Callback(this.OnScaleTweenEnd));
        // When showing, the fade goes to alpha 1. When closing, it goes to alpha 0, and
        // OnAlphaTweenEnd treats a target of 0 as the signal to destroy the dialog.
        this.alphaTween = TweenAlpha.Begin(this.tweenTarget, 0.2f, (!showDlg) ? 0f : 1f);
        this.alphaTween.SetOnFinished(new EventDelegate.Callback(this.OnAlphaTweenEnd));
    }

    [ContextMenu("UpdateSize")]
    public override void UpdateSize()
    {
        if (this.content == null)
        {
            Debug.LogWarning("Dialog content is null. UpdateSize() return.");
            return;
        }

        this.CorrectButtonsPositions();

        Vector4 btnsBounds = this.GetButtonsBounds();

        // Resets the content to the origin first, so the measured bounds do not include an offset
        // from an earlier layout.
        this.content.transform.localPosition = Vector3.zero;

        Bounds contentBounds = NGUIMath.CalculateRelativeWidgetBounds(this.content.transform);

        float minCX = contentBounds.min.x - this.ContentPadLeft;
        float minCY = contentBounds.min.y - this.ContentPadBottom;
        float maxCX = contentBounds.max.x + this.ContentPadRight;
        float maxCY = contentBounds.max.y + this.ContentPadTop;

        // Centers the padded content box within the padded background area. For example, bounds
        // from -50 to 150, BgPadLeft 20 and BgPadRight 10 give x = (20 - 10 - 150 + 50) / 2 = -45.
        // The content then spans -95..105, centered at 5, which is the middle of the padded area.
        // Half of dialogButtonsHeight lifts the content above the buttons.
        this.content.transform.localPosition = new Vector3(
            Mathf.Round((this.dialogScript.BgPadLeft - this.dialogScript.BgPadRight - maxCX - minCX) / 2),
            Mathf.Round((this.dialogScript.BgPadBottom - this.dialogScript.BgPadTop - maxCY - minCY + this.dialogButtonsHeight) / 2)
        );

        Vector2 contentSize = new Vector2(maxCX - minCX, maxCY - minCY);

        this.SetSize(contentSize);

        this.gameObject.UpdateAnchors();
    }

    /// <summary>
    /// Returns the padded button bounds as (minX, minY, maxX, maxY). The top of the buttons gets no
    /// padding. As a side effect it updates dialogButtonsHeight. With no buttons it returns zeros
    /// and leaves dialogButtonsHeight unchanged.
    /// </summary>
    protected virtual Vector4 GetButtonsBounds()
    {
        Vector4 bounds = new Vector4();
        if (this.dialogScript.ButtonsTable.transform.childCount > 0)
        {
            Bounds buttonsBounds = NGUIMath.CalculateRelativeWidgetBounds(this.dialogScript.ButtonsTable.transform);

            bounds.x = buttonsBounds.min.x - this.ButtonsPadHor;
            bounds.y = buttonsBounds.min.y - this.ButtonsPadBottom;
            bounds.z = buttonsBounds.max.x + this.ButtonsPadHor;
            bounds.w = buttonsBounds.max.y;

            this.dialogButtonsHeight = bounds.w - bounds.y;
        }

        return bounds;
    }

    protected virtual void SetSize(Vector2 size)
    {
        Vector4 btnsBounds = this.GetButtonsBounds();

        float dlgHeight = size.y + this.dialogButtonsHeight + this.dialogScript.BgPadTop + this.dialogScript.BgPadBottom;
        // The extra height needed to reach MinHeight. Half of it moves the buttons further down,
        // so they stay at the bottom of the taller background.
        float dhDelta = Mathf.Max(0, this.MinHeight - dlgHeight);

        this.dialogScript.ButtonsTable.transform.localPosition = new Vector3(
            Mathf.Round((this.dialogScript.BgPadLeft - this.dialogScript.BgPadRight - btnsBounds.z - btnsBounds.x) / 2),
            Mathf.Round((this.dialogScript.BgPadBottom - this.dialogScript.BgPadTop - btnsBounds.w - btnsBounds.y - size.y - dhDelta) / 2)
        );

        // The width is the largest of MinWidth, the padded content, the padded buttons and the
        // padded title. The title counts only when the dialog has no tabs.
        this.dialogScript.Bg.width = (int)Mathf.Max(new float[]
        {
            this.MinWidth,
            size.x + this.dialogScript.BgPadLeft + this.dialogScript.BgPadRight,
            btnsBounds.z - btnsBounds.x + this.dialogScript.BgPadLeft + this.dialogScript.BgPadRight,
            (this.tabContents == null) ? (this.dialogScript.Title.width + this.dialogScript.TitlePadHor * 2) : 0
        });

        this.dialogScript.Bg.height = (int)Mathf.Max(this.MinHeight, dlgHeight);
    }

    protected virtual void OnAlphaTweenEnd()
    {
        // A Reverse direction comes from replaying the tweens in DestroyDialog. A target of 0
        // comes from StartTweens(false). Either way the fade has just hidden the dialog.
        if (this.alphaTween.direction == AnimationOrTween.Direction.Reverse || this.alphaTween.to == 0)
        {
            this.DestroyDialogNow(false);
        }
        else
        {
            this.OnShow();
        }
    }

    protected virtual void OnScaleTweenEnd()
    {
        // Only the end of the forward pop starts the reverse, so the reverse tween finishing does
        // not loop the animation.
        if (this.scaleTween.direction == AnimationOrTween.Direction.Forward)
        {
            this.scaleTween.delay = 0f;
            this.scaleTween.PlayReverse();
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        if (this.ShowAnimation == false)
        {
            this.dlgScript.Bg.alpha = 1f;
        }

        if (this.OnShowDialog != null)
        {
            this.OnShowDialog(this);
        }
    }

    public override void ShowContentPreloader()
    {
        base.ShowContentPreloader();

        this.contentPreloaderPanel.transform.localPosition = new Vector3(
            Mathf.RoundToInt((this.dialogScript.BgPadLeft - this.dialogScript.BgPadRight) / 2f),
            Mathf.RoundToInt((this.dialogScript.BgPadBottom - this.dialogScript.BgPadTop) / 2f)
        );
    }

    public override void DestroyDialog(GameObject go = null)
    {
        this.DestroyingInProgress = true;

        // If no show tween has been created yet, new fade-out tweens are started. Otherwise the
        // existing tweens are replayed, and the reverse fade leads to destruction in
        // OnAlphaTweenEnd.
        if (this.scaleTween == null)
        {
            this.StartTweens(false);
        }
        else
        {
            this.scaleTween.delay = MainDialog.scaleTweenDelay;
            this.scaleTween.PlayForward();
            this.alphaTween.PlayReverse();
        }
    }

    public void ShowCloseButton(bool active)
    {
		this.dialogScript.CloseBtn.gameObject.SetActive(active);
    }
}

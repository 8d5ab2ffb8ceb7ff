/*
 * Runs a fullscreen dialog that always animates. The background fades in over 0.2 s after a
 * one-frame delay. OnShow then deactivates other modules, fires OnShowDialog and marks the dialog
 * safe for mounting. DestroyDialog flags the dialog as closing, may close the other dialogs,
 * reactivates modules and calls GameManager.GoBack, whose callback fades the background out. The
 * end of the fade calls DestroyDialogNow. The back button closes only this dialog.
 */
using System;
using Selravex;
using UnityEngine;

public class FullscreenDialog : BaseDialog
{
    protected FullscreenDialogScript dialogScript;

    protected UIWidget contentWidget;

    [NonSerialized]
    public bool deactivateModulesOnShow = true;

    [NonSerialized]
    public bool closeAllDialogsOnDestroy = true;

    protected TweenAlpha alphaTween;

    protected bool safeForMount = false;

    public string backSound;

    protected override void Init()
    {
        dialogPrefabPath = GlobalVars.FullscreenDialogPath;
    }

    protected override void Start()
    {
        base.Start();
        Utils.UpdateAnchors(gameObject);
    }

    protected override void CreateDialog()
    {
        // Forced on, so showing always goes through the deferred fade and OnAlphaTweenEnd.
        ShowAnimation = true;
        (Module as Module11x11).fullscreenModule = true;
        base.CreateDialog();

        dialogScript = dlgScript as FullscreenDialogScript;

        if (dialogScript.BackBtn != null)
        {
            EventDelegate.Add(dialogScript.BackBtn.onClick, OnBackBtnClick);
            EventDelegate.Add(dialogScript.BackBtn.onClick, new EventDelegate(PlayBackSound));
        }

        // Set after base creation, so any sounds assigned earlier are replaced.
        openSound = GlobalVars.SoundFoldUnfoldWindow;
		closeSound = GlobalVars.SoundFoldUnfoldWindow;
		backSound = GlobalVars.SoundFoldUnfoldWindow;
    }
	
	protected void PlayBackSound()
	{
		if (!string.IsNullOrEmpty(backSound))
		{
			SoundManager.Instance.PlayFX(backSound);
		}
	}
	
    protected override void OnRefresh()
    {
        base.OnRefresh();

        if (dialogScript.BackBtn != null)
        {
            // The back button is shown only when closing would take all dialogs down and
            // ShowBackButton allows it.
            dialogScript.BackBtn.gameObject.SetActive(closeAllDialogsOnDestroy && ShowBackButton);
        }

        dialogScript.TopRightButtonsTable.Reposition();
    }

    protected override void ShowDialogAnimation()
    {
        alphaTween = TweenAlpha.Begin(dialogScript.Bg.gameObject, 0.2f, 1f);
        alphaTween.delay = 0.01f;
        alphaTween.SetOnFinished(OnAlphaTweenEnd);
    }

    protected override GameObject AddContent(string prefabPath)
    {
        contentWidget = base.AddContent(prefabPath).GetComponent<UIWidget>();

        if (contentWidget != null)
        {
            contentWidget.updateAnchors = UIRect.AnchorUpdate.OnEnable;

            // Insets the content from the background by the title box anchors, then the background
            // pads, then the content pads on each side.
            contentWidget.SetAnchor(dialogScript.Bg.gameObject, dialogScript.TitleBox.leftAnchor.absolute + dialogScript.BgPadLeft + ContentPadLeft,
                                                      -dialogScript.TitleBox.topAnchor.absolute + dialogScript.BgPadBottom + ContentPadBottom,
                                                       dialogScript.TitleBox.rightAnchor.absolute - dialogScript.BgPadRight - ContentPadRight,
                                                       dialogScript.TitleBox.bottomAnchor.absolute - dialogScript.BgPadTop - ContentPadTop);
        }
        else
        {
            Debug.LogWarning("Dialog content is not an UIWidget. Anchors are not set.");
        }

        return content;
    }

    protected virtual void OnAlphaTweenEnd()
    {
        // A reversed tween or one heading to 0 means the fade-out has ended, so the dialog is
        // destroyed. Otherwise the fade-in has ended and OnShow runs.
        if (alphaTween.direction == AnimationOrTween.Direction.Reverse || alphaTween.to == 0)
        {
            DestroyDialogNow();
        }
        else
        {
            OnShow();
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        if (!ShowAnimation)
        {
            dlgScript.Bg.alpha = 1f;
        }

        if (deactivateModulesOnShow)
        {
            Utils.DeactivateModules();
        }

        if (OnShowDialog != null)
        {
            OnShowDialog(this);
        }

        safeForMount = true;
    }

    protected bool IsSafeForMount()
    {
        return safeForMount;
    }

    public override void ShowContentPreloader()
    {
        base.ShowContentPreloader();

        // Division binds first, so BgPadLeft 40 with BgPadRight 20 gives x = 40 − 10 = 30.
        contentPreloaderPanel.transform.localPosition = new Vector3(Mathf.RoundToInt(dialogScript.BgPadLeft - dialogScript.BgPadRight / 2),
                                                                    Mathf.RoundToInt(dialogScript.BgPadBottom - dialogScript.BgPadTop / 2));
    }

    public virtual void OnBackBtnClick()
    {
        dialogPanel.gameObject.AdjustSortingOrder(1, 5000);
        // Cleared so that DestroyDialog skips DestroyOtherDialogs and closes only this dialog.
        closeAllDialogsOnDestroy = false;
        DestroyDialog();
    }

    public override void DestroyDialog(GameObject go = null)
    {
        DestroyingInProgress = true;

        if (closeAllDialogsOnDestroy)
        {
            DestroyOtherDialogs();
        }

        Utils.ActivateModules();

        GameManager.Instance.GoBack(true, Module, OnSetBackState);
    }

    /// <summary>
    /// If no show tween exists, a new fade to 0 is started. Otherwise the existing tween plays in
    /// reverse with no delay, and both paths end in OnAlphaTweenEnd.
    /// </summary>
    private void OnSetBackState(object data)
    {
        if (alphaTween == null)
        {
            alphaTween = TweenAlpha.Begin(dialogScript.Bg.gameObject, 0.2f, 0f);
            alphaTween.SetOnFinished(OnAlphaTweenEnd);
        }
        else
        {
            alphaTween.delay = 0;
            alphaTween.PlayReverse();
        }
    }

    public override void GoBack()
    {
        if (CloseOnBack)
        {
            // An active back button's handlers run, which closes only this dialog. Otherwise the
            // base cancel/no/close order applies.
            if (dialogScript.BackBtn != null && dialogScript.BackBtn.gameObject.activeSelf)
            {
                EventDelegate.Execute(dialogScript.BackBtn.onClick);
            }
            else
            {
                base.GoBack();
            }
        }
    }
}

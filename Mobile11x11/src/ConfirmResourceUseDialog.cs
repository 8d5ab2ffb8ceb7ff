/*
 * Asks the user to confirm spending a resource on one of three actions: refreshing the transfer
 * list, regenerating stamina or skipping a championship wait. Show mounts the dialog, whose Awake
 * builds the title, content, cancel button and continue button. Init then stores the type and an
 * optional callback, fills the content and relabels the continue button. Clicking continue runs
 * the attempt for that type and then calls the callback, whatever the attempt's outcome.
 */
using System;

public class ConfirmResourceUseDialog : MainDialog
{
    private ConfirmResourceUseContent _confirmResourceUseContent;
    private DialogButton _btnContinue;
    private ConfirmType _type;
    private Action _action;

    public enum ConfirmType
    {
        Transfer,
        Stamina,
        Championship
    }

    public ConfirmResourceUseDialog()
    {
    }

    public static ConfirmResourceUseDialog Show(ConfirmResourceUseDialog.ConfirmType type, Action action = null)
    {
        ConfirmResourceUseDialog dialog = SelravexUIRoot.Instance.Mount<ConfirmResourceUseDialog>("confirm_resource_use_dialog", null);
        // Init uses the content and continue button that Awake creates, so Awake must have run by
        // the time Mount returns.
        dialog.Init(type, action);
        return dialog;
    }

    protected override void Awake()
    {
        base.Awake();
        this.CreateDialog();
        this.Title = "attention";
        this._confirmResourceUseContent = this.AddContent<ConfirmResourceUseContent>(GlobalVars.ConfirmResourceUseContentPath);
        this.ShowCloseButton(false);
        this.SetContentPad(200, 200, 63, 63);
        this._btnContinue = Utils.CreateDialogButton();
        this._btnContinue.Type = ButtonType.DialogGreen;
        EventDelegate.Add(this._btnContinue.Button.onClick, OnContinueClick);
        DialogButton cancelButton = Utils.CreateDialogButton();
        cancelButton.Type = ButtonType.DialogBlue;
        cancelButton.Label.Alias = "cancel_vip";
        cancelButton.AdjustWidthToLabel(60, 0);
        this.AddButtons(cancelButton, this._btnContinue);
        (this.dlgScript as BaseDialogScript).ButtonsTable.padding.x=15f;
    }

    protected void Init(ConfirmType type, Action action)
    {
        this._type = type;
        this._action = action;
        // The content shows details for the same type that later picks the action on click.
        this._confirmResourceUseContent.Init(type);
        switch (type)
        {
            case ConfirmType.Championship:
                this._btnContinue.Label.Alias = "skip_championship";
                break;
            case ConfirmType.Stamina:
                this._btnContinue.Label.Alias = "regen_stamina";
                break;
            case ConfirmType.Transfer:
                this._btnContinue.Label.Alias = "update_transfer";
                break;
        }
        // The button is resized after its label alias changes, and the row is re-laid out next so
        // the new width is taken into account.
        this._btnContinue.AdjustWidthToLabel(60, 0);
        this.CorrectButtonsPositions();
    }

    private void OnContinueClick()
    {
        switch (_type)
        {
            case ConfirmType.Championship:
                TrySkipChampionship();
                break;
            case ConfirmType.Stamina:
                TryRegenStamina();
                break;
            case ConfirmType.Transfer:
                TryUpdateTransfer();
                break;
        }

        // This runs after both success and failure, so the callback cannot assume the resource was
        // spent.
        if (_action != null)
            _action();
    }

    private void TryRegenStamina()
    {
        // A click sound plays only on success; on failure nothing else happens here.
        if (Utils.TryRegenTeamStamina())
            SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1);
    }

    private void TrySkipChampionship()
    {
        Mobile11x11.eShopProblems result;
        // The price checked is the division's next refresh price; on failure the reason in result
        // is shown in a problem dialog.
        if (Singleton<Mobile11x11.Globals>.Instance.CkChampionshipMatchByBoost(Singleton<Mobile11x11.Globals>.Instance.State.Championship.CurrentDivision.GetNextRefreshPrice(), out result))
        {
            SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1);
            Singleton<Mobile11x11.Globals>.Instance.State.Championship.CurrentDivision.SkipTimeoutForBoosters();
        }
        else
        {
            Utils.ShowProblemDialog(result, 0f, true, null);
        }
    }

    private void TryUpdateTransfer()
    {
        Mobile11x11.eShopProblems result;
        if (Singleton<Mobile11x11.Globals>.Instance.CkUpdateTransferByBoost(Singleton<Mobile11x11.Globals>.Instance.State.Transfer.GetNextRefreshPrice(), out result))
        {
            SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1);

            // The preloader is shown here and is not hidden in this method.
            Preloader.Instance.Show(string.Empty);
            StartCoroutine(RefreshTransfer());
        }
        else
        {
            Utils.ShowProblemDialog(result, 0f, true, null);
        }
    }

    private System.Collections.IEnumerator RefreshTransfer()
    {
        // ForceGeneration waits one frame, so it runs after the preloader has been shown.
        yield return null;
        Singleton<Mobile11x11.Globals>.Instance.State.Transfer.ForceGeneration();
    }
}

/*
 * Builds the VIP shortage dialog entirely in Awake, so mounting it through Show is enough to
 * display it. Awake fills the content panel, hides the close button and adds a cancel button and a
 * green raise button. The raise button's handler switches the game to the payment state.
 */
using UnityEngine;

public class NotEnoughVipDialog : MainDialog
{   
    private NotEnoughVipContent _notEnoughVipContent;

    /// <summary>
    /// Returns the mounted instance, which Awake has already filled in.
    /// </summary>
    public static NotEnoughVipDialog Show()
    {
        return SelravexUIRoot.Instance.Mount<NotEnoughVipDialog>("not_enough_vip_dialog");
    }

    protected override void Awake()
    {
        base.Awake();

        CreateDialog();

        Title = "attention";

        _notEnoughVipContent = AddContent<NotEnoughVipContent>(GlobalVars.NotEnoughVipContentPath);
        _notEnoughVipContent.Init();

        ShowCloseButton(false);

        SetContentPad(200, 200, 63, 63);

        DialogButton continueButton = Utils.CreateDialogButton();
        continueButton.Type = ButtonType.DialogGreen;
        continueButton.Label.Alias = "vip_raise";
        continueButton.AdjustWidthToLabel(60, 0);
        EventDelegate.Add(continueButton.Button.onClick, OnContinueClick);

        DialogButton cancelButton = Utils.CreateDialogButton();
        cancelButton.Type = ButtonType.DialogBlue;
        cancelButton.Label.Alias = "cancel_vip";
        cancelButton.AdjustWidthToLabel(60, 0);

        AddButtons(new DialogButton[] { cancelButton, continueButton });

        (dlgScript as BaseDialogScript).ButtonsTable.padding.x = 15;
    }

    private void OnContinueClick()
    {
        GameManager.Instance.SetState(eGameState.E_PAYMENT, null);
    }
}

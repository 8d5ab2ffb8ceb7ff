/*
 * Confirmation dialog for buying a player from a transfer slot. Show mounts the dialog and then
 * calls Init, which needs the content and price button that Awake creates. Init fills both from
 * the slot, and a click on the green button hands the stored slot to BuyPlayerFromTransfer.
 */
using Mobile11x11;

public class ConfirmTransferDialog : MainDialog
{
    private ConfirmTransferContent _confirmTransferContent;
    /// <summary>
    /// Kept as a field because Init later rewrites its label with the slot's price.
    /// </summary>
    private DialogButton _btnMoney;
    /// <summary>
    /// Set only by Init and read again at click time.
    /// </summary>
    private TransferSlot _transferSlot;

    public ConfirmTransferDialog()
    {
    }

    public static ConfirmTransferDialog Show(TransferSlot slot)
    {
        ConfirmTransferDialog dialog = SelravexUIRoot.Instance.Mount<ConfirmTransferDialog>("confirm_transfer_dialog", null);
        dialog.Init(slot);
        return dialog;
    }

    protected override void Awake()
    {
        base.Awake();
        this.CreateDialog();
        this.Title = "confirm_transfer_title";
        this._confirmTransferContent = this.AddContent<ConfirmTransferContent>(GlobalVars.ConfirmTransferContentPath);
        this.SetContentPad(60, 100, 60, 40);
        this.ShowCloseButton(false);
        DialogButton cancelButton = Utils.CreateDialogButton();
        cancelButton.Label.Alias = "cancel";
        cancelButton.Type = ButtonType.DialogBlue;
        this._btnMoney = Utils.CreateDialogButton();
        this._btnMoney.Type = ButtonType.DialogGreen;
        EventDelegate.Add(this._btnMoney.Button.onClick, new EventDelegate.Callback(this.ConfirmTransfer));
        this._btnMoney.Label.Alias = "image_value58";
        this._btnMoney.Label.fontSize = 54;
        this.AddButtons(cancelButton, this._btnMoney);
    }

    /// <summary>
    /// Price icon follows the slot's price type: tickets show the booster icon, anything else shows
    /// money.
    /// </summary>
    protected void Init(TransferSlot slot)
    {
        this._transferSlot = slot;
        this._confirmTransferContent.Init(this._transferSlot);
        // For example, a BOOSTERS slot priced 5 passes "booster_icon_big" and 5 to Format.
        this._btnMoney.Label.Format((this._transferSlot.PriceType==selrizo.ResourceType.BOOSTERS ? "booster_icon_big" : "money_icon_big"), this._transferSlot.Price);
        // Called after Format because the money button label has just changed.
        this.CorrectButtonsPositions();
    }

    private void ConfirmTransfer()
    {
        // Uses the slot stored by Init; a click before Init would pass null.
        Singleton<Globals>.Instance.BuyPlayerFromTransfer(_transferSlot);
    }
}

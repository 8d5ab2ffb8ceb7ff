/// <summary>
/// Asks the user to confirm selling a player. Show mounts the dialog and calls Init, which stores
/// the player and fills the content that Awake built. Only the sell button gets a handler here; it
/// passes the stored player to SellPlayerFromList.
/// </summary>
public class ConfirmSellDialog : MainDialog
{
    private ConfirmSellContent _confirmSellContent;
    private Mobile11x11.Player _player;

    public ConfirmSellDialog()
    {
    }

    public static ConfirmSellDialog Show(Mobile11x11.Player player)
    {
        ConfirmSellDialog dialog = SelravexUIRoot.Instance.Mount<ConfirmSellDialog>("confirm_sell_dialog", null);
        dialog.Init(player);
        return dialog;
    }

    protected override void Awake()
    {
        base.Awake();
        this.CreateDialog();
        this.Title = "sell_player";
        this._confirmSellContent = this.AddContent<ConfirmSellContent>(GlobalVars.ConfirmSellContentPath);
        this.SetContentPad(60, 60, 60, 40);
        this.ShowCloseButton(false);
        DialogButton cancelButton = Utils.CreateDialogButton();
        cancelButton.Label.Alias = "cancel";
        cancelButton.Type = ButtonType.DialogBlue;
        DialogButton sellButton = Utils.CreateDialogButton();
        sellButton.Type = ButtonType.DialogGreen;
        EventDelegate.Add(sellButton.Button.onClick, new EventDelegate.Callback(this.ConfirmSell));
        sellButton.Label.Alias = "sell";
        this.AddButtons(cancelButton, sellButton);
    }

    protected void Init(Mobile11x11.Player player)
    {
        _player = player;
        _confirmSellContent.Init(_player);
    }

    private void ConfirmSell()
    {
        // This uses the player that Init stored, so it depends on Init having run first.
        Singleton<Mobile11x11.Globals>.Instance.SellPlayerFromList(this._player);
    }
}

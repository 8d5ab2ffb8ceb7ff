/*
 * Fullscreen dialog with two tabs, one for buying players and one for selling the player's own. On
 * show, it either asks the server for a new transfer list or fires the TRANSFER tutorial trigger
 * at once. When it asks, it shows the global preloader, which TransferContent hides when the list
 * arrives, and waits for SFS_TRANSFER_GENERATED before firing the trigger.
 */
using Mobile11x11;
using UnityEngine;

public class TransferDialog : FullscreenTabsDialog
{
    private TransferContent transferContent;
    private TransferSaleContent transferSaleContent;

    public static TransferDialog Show(int tabIndex)
    {
        // Mount can return null; in that case no tab index is set and null is returned.
        TransferDialog dialog = SelravexUIRoot.Instance.Mount<TransferDialog>("transfer_dialog", null);
        if (dialog != null)
        {
            dialog.DefaultTabIndex = tabIndex;
        }
        return dialog;
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();
        transferContent = AddTabsContent<TransferContent>(GlobalVars.TransferContentPath, "purchase_players", "menu_transfer");
        // Init gives the purchase tab this dialog, which the tab needs for its preloader and for
        // switching tabs.
        transferContent.Init(this);
        transferSaleContent = AddTabsContent<TransferSaleContent>(GlobalVars.TransferSaleContentPath, "sale_players", "menu_transfer");
    }

    protected override void OnShow()
    {
        base.OnShow();
        if ((Singleton<Globals>.Instance.IsTransferAvailable() && Singleton<Globals>.Instance.State.Transfer.UpdateTime == 0) || MonoBehaviourSingleton<TutorialController>.Instance.ChainForType(eTutorChain.TRANSFER_FINISH).Active)
        {
            Preloader.Instance.Show(string.Empty, null);
            EventManager.Instance.addEventListener(InGameEvent.SFS_TRANSFER_GENERATED, OnTransferGenerated);
            SFSllxll.Instance.RequestTransferInit();
        }
        else
        {
            MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.TRANSFER);
        }
    }

    void OnTransferGenerated(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        // Removing itself first makes the trigger fire once per request.
        EventManager.Instance.removeEventListener(InGameEvent.SFS_TRANSFER_GENERATED, OnTransferGenerated);
        MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.TRANSFER);
    }

    protected override void OnScreenResize()
    {
        base.OnScreenResize();
        if (transferContent != null)
        {
            transferContent.OnScreenResize();
        }
        if (transferSaleContent != null)
        {
            transferSaleContent.OnScreenResize();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Other listeners learn of the close through TRANSFER_DIALOG_CLOSE.
        EventManager.Instance.callEvent(InGameEvent.TRANSFER_DIALOG_CLOSE, null);
    }
}

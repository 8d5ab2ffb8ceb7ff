/*
 * Euro promo body: adds a "transfer" button that goes to the transfer screen and closes the owning
 * dialog.
 */
using UnityEngine;

using Selravex.UI;
using Selravex.Utils;

using Mobile11x11;

public class PromoEuro2016Content : PromoContent 
{
    [SerializeField]
    private DialogButtonCreator _transferBtnCreator;

    private void Start()
    {
        DialogButton transferBtn = _transferBtnCreator.CreateButton();
        transferBtn.Label.Alias = "transfer";
    }

    public void OnTransferClick()
    {
        Utils.GoToTransfer();
        Dialog.DestroyDialog();
    }

}

/*
 * Dialog for founding an alliance, mounted by name through Show. Awake builds the frame, the
 * content panel and a single green button that shows the booster price. The click keeps the dialog
 * open and calls the content's Create only when the player has enough boosters; otherwise it shows
 * a shop problem dialog with the price.
 */
using Mobile11x11;
using UnityEngine;

public class CreateAllianceDialog : MainDialog
{
    public CreateAllianceDialogContent _content;

    public static void Show()
    {
        SelravexUIRoot.Instance.Mount("create_guild_dialog");
    }

    protected override void Awake()
    {
        base.Awake();

		CreateDialog();

		Title = "guild_creation_title";	

		_content = AddContent<CreateAllianceDialogContent>(GlobalVars.CreateAllianceDialogContent);
        // The content panel receives a back-reference to this dialog.
        _content.Dlg = this;
		SetContentPad(60, 60, 50, 50);

		DialogButton btnCreate = Utils.CreateDialogButton();
        // The dialog stays open after the click, including when the booster check fails.
        btnCreate.CloseDialogOnClick = false;
        btnCreate.Type = ButtonType.DialogGreen;
        btnCreate.Label.Alias = "image_value58";
        btnCreate.Label.Format("booster_icon_big", Mobile11x11.Globals.Instance.Parms.AllianceParam.CreateBoosterPrice);
        btnCreate.Sound = null;
        EventDelegate.Add(btnCreate.Button.onClick, OnCreateBtnClick);

		DialogButton[] btns = { btnCreate };
		AddButtons(btns);
    }

    void OnCreateBtnClick()
    {
        Debug.Log("----------------- create guild -------------");
        // The check uses >=, so holding exactly the price is enough: with a price of 50 and 50
        // boosters, creation proceeds.
        if (Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST) >= Globals.Instance.Parms.AllianceParam.CreateBoosterPrice)
        {
            _content.Create();
        }
        else
        {
            Utils.ShowProblemDialog(eShopProblems.E_NOT_ENOUGH_BOOSTERS, Globals.Instance.Parms.AllianceParam.CreateBoosterPrice);
        }
    }
}

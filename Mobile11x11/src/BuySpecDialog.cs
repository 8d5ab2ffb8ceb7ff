/*
 * Shows a purchase dialog that upgrades one kind of specialist for booster currency. Show mounts
 * the dialog, picks a title by type and calls Init. Awake builds the content area, a cancel button
 * and a buy button, and Init fills them with the type's details and next-level price. Clicking buy
 * upgrades the staff and deducts the price stored by Init.
 */
using System;
using UnityEngine;
using selrizo;
using Mobile11x11;

public class BuySpecDialog : MainDialog
{
    SpecialistType _type;
    int _buyPrice;
    BuySpecContent _buySpecContent;

    DialogButton _buyButton;

    public static BuySpecDialog Show( SpecialistType specType )
    {
        BuySpecDialog dialog = SelravexUIRoot.Instance.Mount<BuySpecDialog>( "buy_spec_dialog", null );

        // Show sets the title after Mount returns. A type with no branch here leaves whatever
        // title the dialog already has.
        if ( specType == SpecialistType.BUILDER )
        {
            dialog.Title = "builder_buy_dialog_title";
        }
        else if ( specType == SpecialistType.COACH )
        {
            dialog.Title = "coach_buy_dialog_title";
        }
        else if ( specType == SpecialistType.VETERAN )
        {
            dialog.Title = "veteran_buy_dialog_title";
        }
        else if ( specType == SpecialistType.DOCTOR )
        {
            dialog.Title = "doctor_buy_dialog_title";
        }
        else if ( specType == SpecialistType.SURGEON )
        {
            dialog.Title = "surgeon_buy_dialog_title";
        }
        else if ( specType == SpecialistType.SCOUT )
        {
            dialog.Title = "scout_buy_dialog_title";
        }


        dialog.Init( specType );

        return dialog;
    }

    protected override void Awake()
    {
        base.Awake();

        CreateDialog();
        Title = "insufficient_spec_dialog_title";

        _buySpecContent = AddContent<BuySpecContent>( GlobalVars.BuySpecContentPath );

        DialogButton cancelButton = Utils.CreateDialogButton();
        cancelButton.Label.Alias = "cancel_vip";
        cancelButton.Type = ButtonType.DialogBlue;
        cancelButton.Width = 510;
        cancelButton.Label.fontSize = 55;

        _buyButton = Utils.CreateDialogButton();
        _buyButton.Label.Alias = "image_value58";
        _buyButton.Type = ButtonType.DialogGreen;
        _buyButton.Width = 510;
        _buyButton.Label.fontSize = 55;

        EventDelegate.Add( _buyButton.Button.onClick, OnBuyClick );

        AddButtons( cancelButton, _buyButton );
    }

    public void Init( SpecialistType specType )
    {
        _type = specType;

        _buySpecContent.SetType( specType );

        // The price is read once here. OnBuyClick charges this stored value even if the next-level
        // price changes before the click.
        _buyPrice = Globals.Instance.State.Staff.GetStaff( _type ).GetNextLevelUpgradePrice();

        _buyButton.Label.Format( "booster_icon_big", _buyPrice );

        SetContentPad( 240, 240, 40, 40 );
    }

    private void OnBuyClick()
    {
        // The upgrade is applied before the currency is subtracted.
        Globals.Instance.State.Staff.UpgradeStaff( _type );
        Globals.Instance.State.Resources.SubResourceCount( eCurrency.E_BOOST, _buyPrice );
    }
}

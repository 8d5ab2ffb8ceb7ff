/*
 * Dialog shown when a shop action is blocked, with a title and buttons chosen by the problem
 * flags. Show mounts it, and Init sets the title, rewires the buy button for some cases, then
 * passes need and the flags to AvailabilityContent in that order.
 */
using System;
using Mobile11x11;
using UnityEngine;

public class AvailabilityDialog : MainDialog
{
    private AvailabilityContent availabilityContent;
    private DialogButton btnPayments;

    #region Unity lifecycle

    protected override void Awake()
    {
        base.Awake();

        CreateDialog();

        availabilityContent = AddContent<AvailabilityContent>(GlobalVars.AvailabilityContentPath);
        SetContentPad(130, 130, 70, 100);

        // dialog buttons

        btnPayments = Utils.CreateDialogButton();
        btnPayments.Type = ButtonType.DialogGreen;
        // Sound is cleared on both buttons.
        btnPayments.Sound = null;
        EventDelegate.Add(btnPayments.Button.onClick, OnPaymentsClick);
        btnPayments.Label.Alias = "buy";

        var btnFreeBoosters = Utils.CreateDialogButton();
        btnFreeBoosters.Type = ButtonType.DialogBlue;
        btnFreeBoosters.Sound = null;
        EventDelegate.Add(btnFreeBoosters.Button.onClick, OnFreeBoostersClick);        
        btnFreeBoosters.Label.Alias = "boosters_free";

        // Free boosters is passed first and buy second.
        AddButtons(btnFreeBoosters, btnPayments);
    }
    
    private void OnPaymentsClick()
    {
        GameManager.Instance.SetState(eGameState.E_PAYMENT);
    }

    private void OnFreeBoostersClick()
    {
        Utils.ShowTapjoy();
    }

    /// <summary>
    /// Wired to the buy button only in the VIP case.
    /// </summary>
    void OnVipInfoClick ()
    {
        VipInfoDialog.Show();
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Uses the same flag priority as AvailabilityContent so the title matches the content. The VIP
    /// case turns the buy button into a VIP info link. Builder or coach shortages remove its
    /// payment handler and relabel it "ok", adding no other handler here.
    /// </summary>
    private void Init(Mobile11x11.eShopProblems type, float need)
    {
        if ((type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_BOOSTERS) != 0)
        {
            Title = "availability_bonus_title";
        }
        // Не хватает вип левела
        else if ((type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_VIP_LEVEL) != 0)
        {
            Title = "attention";
            EventDelegate.Remove(btnPayments.Button.onClick, OnPaymentsClick);
            EventDelegate.Add(btnPayments.Button.onClick, OnVipInfoClick);
            btnPayments.Label.Alias = "more_info";
        }
        // Не хватает строителей или тренеров
        else if((type & eShopProblems.E_NOT_ENOUGH_BUILDER) != 0 || (type & eShopProblems.E_NOT_ENOUGH_COACH) != 0)
        {
            Title = "attention";
            EventDelegate.Remove(btnPayments.Button.onClick, OnPaymentsClick);
            btnPayments.Label.Alias = "ok";
        }
        else if ((type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) != 0)
        {
            Title = "availability_money_title";
        }

        else if ((type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_XP) != 0)
        {
            Title = "availability_xp_title";
        }

        // need must be set before Type, because the Type setter reads it for the VIP layout.
        availabilityContent.need = need;
        availabilityContent.Type = type;
    }

    /// <summary>
    /// Returns null when mounting fails, in which case Init is not run.
    /// </summary>
    public static AvailabilityDialog Show(Mobile11x11.eShopProblems type, float need = 0)
    {
        var dlg = SelravexUIRoot.Instance.Mount<AvailabilityDialog>("availability_dialog");
        if (dlg != null)
            dlg.Init(type, need);

        return dlg;
    }
    #endregion
}

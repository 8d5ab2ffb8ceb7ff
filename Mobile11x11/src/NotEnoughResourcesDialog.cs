/*
 * Mounts the not-enough-resources dialog and wires up its content panel and single green buy
 * button. Both Show overloads mount the prefab and, if that succeeds, call the matching
 * CreateDialog. CreateDialog sets the title, adds NotEnoughResourcesContent, hands it this dialog
 * and the callback, initialises it and adds the button. A click goes through ByResourcesBtnClick
 * to the content's ByResources, and the content keeps the button so it can disable it.
 */
using UnityEngine;

public class NotEnoughResourcesDialog : MainDialog
{
    private NotEnoughResourcesContent notEnoughResourcesContent;

    /// <summary>
    /// _object may be a Building, Player or StadiumUpgradeParm; any other type leaves the content
    /// uninitialised.
    /// </summary>
    public static void Show(Mobile11x11.eShopProblems problem, object _object, System.Action onExchange)
    {
        NotEnoughResourcesDialog ds = SelravexUIRoot.Instance.Mount<NotEnoughResourcesDialog>("not_enough_resources_dialog");

        if (ds != null)
        {
            ds.CreateDialog(problem, _object, onExchange);
        }
    }

    /// <summary>
    /// Returns the mounted dialog, or null if mounting failed.
    /// </summary>
    public static NotEnoughResourcesDialog Show(Mobile11x11.eCurrency type, long value, string alias, System.Action onExchange)
    {
        NotEnoughResourcesDialog ds = SelravexUIRoot.Instance.Mount<NotEnoughResourcesDialog>("not_enough_resources_dialog");

        if (ds != null)
        {
            ds.CreateDialog(type, value, alias, onExchange);
        }

        return ds;
    }
    
    protected void CreateDialog(Mobile11x11.eShopProblems problem, object _object, System.Action onExchange)
    {
        CreateDialog();

        // Titles compare problem for equality, while the content tests single flags, so a combined
        // problem set gets no title here.
        if (problem == Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY)
        {
            Title = "not_enough_resources_money_title";
        }
        else if (problem == Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_XP)
        {
            Title = "not_enough_resources_xp_title";
        }
        else if (problem == Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_UNION_POINTS)
        {
            Title = "not_enough_resources_unionpoints_title";
        }


        SetContentPad(80, 80, 80, 80);
        notEnoughResourcesContent =  AddContent<NotEnoughResourcesContent>(GlobalVars.NotEnoughResourcesContentPath);
        notEnoughResourcesContent.Dlg = this;
        notEnoughResourcesContent.OnExchange = onExchange;

        Debug.Log(_object.GetType().ToString());

        // Casts are tried in the order Building, Player, StadiumUpgradeParm, and the first match
        // chooses the Init overload.
        Mobile11x11.Building building = _object as Mobile11x11.Building;

        if (building != null)
        {
            notEnoughResourcesContent.Init(problem, building);
        }
        else
        {
            Mobile11x11.Player player = _object as Mobile11x11.Player;

            if (player != null)
            {
                notEnoughResourcesContent.Init(problem, player);
            }
            else
            {
                Mobile11x11.StadiumUpgradeParm stadiumUpgradeParm = _object as Mobile11x11.StadiumUpgradeParm;

                if (stadiumUpgradeParm != null)
                {
                    notEnoughResourcesContent.Init(problem, stadiumUpgradeParm);
                }
            }
        }

        DialogButton dlgButton = Utils.CreateDialogButton();
        dlgButton.Type = ButtonType.DialogGreen;
        // No button sound here; ByResources plays the click sound itself, and only when the
        // purchase goes ahead.
        dlgButton.Sound = null;
        EventDelegate.Add(dlgButton.Button.onClick, ByResourcesBtnClick);
        // The dialog stays open on click because the content closes it after a failed booster
        // check or a successful exchange.
        dlgButton.CloseDialogOnClick = false;
        dlgButton.Label.Alias = "not_enough_resources_btn_text";
        AddButtons(new DialogButton[] { dlgButton });

        // Assigned once the button exists, so ByResources can disable it while the request is
        // pending.
        notEnoughResourcesContent.DlgBtn = dlgButton;
    }

    protected void CreateDialog(Mobile11x11.eCurrency type, long value, string alias, System.Action onExchange)
    {
        CreateDialog();

        if (type == Mobile11x11.eCurrency.E_MONEY)
        {
            Title = "not_enough_resources_money_title";
        }
        else if (type == Mobile11x11.eCurrency.E_XP)
        {
            Title = "not_enough_resources_xp_title";
        }
        else if (type == Mobile11x11.eCurrency.E_UNION_POINTS)
        {
            Title = "not_enough_resources_unionpoints_title";
        }
        
        // Smaller padding than the problem-based layout; this variant also keeps the button's
        // default sound.
        SetContentPad(30, 30, 30, 30);

        notEnoughResourcesContent = AddContent<NotEnoughResourcesContent>(GlobalVars.NotEnoughResourcesContentPath);
        notEnoughResourcesContent.Dlg = this;
        notEnoughResourcesContent.OnExchange = onExchange;
        notEnoughResourcesContent.Init(type, value, alias);

        DialogButton dlgButton = Utils.CreateDialogButton();
        dlgButton.Type = ButtonType.DialogGreen;
        EventDelegate.Add(dlgButton.Button.onClick, ByResourcesBtnClick);
        dlgButton.CloseDialogOnClick = false;
        dlgButton.Label.Alias = "not_enough_resources_btn_text";
        AddButtons(new DialogButton[] { dlgButton });

        notEnoughResourcesContent.DlgBtn = dlgButton;
    }

    public void ByResourcesBtnClick()
    {
        notEnoughResourcesContent.ByResources();
    }


}

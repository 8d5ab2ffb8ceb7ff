/*
 * Builds the dialog that offers the stadium upgrade. It adds the construction content and a single
 * green "upgrade" button that closes the dialog and upgrades the first stadium.
 */
using System;
using Mobile11x11;

public class StadiumConstructionDialog : MainDialog
{
    public static void Show()
    {
        SelravexUIRoot.Instance.Mount<StadiumConstructionDialog>("stadium_construction_dialog");
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();

        Title = "upgrade_stadium_title";

        AddContent<StadiumConstructionContent>(GlobalVars.StadiumConstructionContentPath);

        var button = Utils.CreateDialogButton();
        button.Type = ButtonType.DialogGreen;
        EventDelegate.Add(button.Button.onClick, OnConstructionClick);
        button.Label.Alias = "upgrade";
        button.CloseDialogOnClick = true;
        AddButtons(button);

        SetContentPad(15,15,15,35);
    }

    private void OnConstructionClick()
    {
        // Looks the stadium up again at click time instead of keeping a reference from Awake.
        Globals.Instance.UpgradeBuilding(Globals.Instance.FindBuildingsWithType(eBuildingType.STADIUM)[0]);
    }
}

/*
 * Shows the statistics dialog with one green button labelled with the plain text "Reset game".
 * Pressing it calls Globals.Reset and then InitGame(false).
 */
using UnityEngine;
using Mobile11x11;

public class StatisticInfo : MainDialog
{
    public static void Show()
    {
        SelravexUIRoot.Instance.Mount("statistic_info_dialog");
    }


    protected override void Awake()
    {
        base.Awake();
        CreateDialog();

        AddContent<StatisticInfoContent>(GlobalVars.StatisticInfoContentPath);
        SetContentPad(20,20,60,40);

        DialogButton button = Utils.CreateDialogButton();
        button.Type = ButtonType.DialogGreen;
        EventDelegate.Add(button.Button.onClick, ResetGameButtonClick);

        button.Label.Type = global::Selravex.UI.SelravexUILabel.Types.Text;
        button.Label.text = "Reset game";

        DialogButton[] buttons = new DialogButton[]
        {
            button
        };

        AddButtons(buttons);
    }

    private void ResetGameButtonClick()
    {
        // Reset runs before InitGame, so InitGame works on the state that Reset leaves.
        Globals.Instance.Reset();
        Globals.Instance.InitGame(false);
    }
}

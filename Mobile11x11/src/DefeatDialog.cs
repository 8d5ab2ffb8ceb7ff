/*
 * Shows the defeat dialog at most once per throttle window. The window is 24 hours normally and 7
 * days once the player has dismissed it with the close button. Show checks the window, and Awake
 * builds the content and stamps the show time.
 */
using Mobile11x11;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class DefeatDialog : MainDialog
{
    private const int ShowCanceledIntervalDays = 7;
    private const int ShowIntervalHours = 24;

    private DefeatContent defeatContent;

    public static void Show()
    {
        // For example, if the dialog was last shown 3 days ago, it appears again only if it was
        // not dismissed; a dismissed one waits the full 7 days.
        if (Settings.Instance.DefeatInfoCanceled && Settings.Instance.LastDefeatInfoTime.AddDays(ShowCanceledIntervalDays) < GlobalTimer.Now ||
            !Settings.Instance.DefeatInfoCanceled && Settings.Instance.LastDefeatInfoTime.AddHours(ShowIntervalHours) < GlobalTimer.Now)
        {

            SelravexUIRoot.Instance.Mount<DefeatDialog>("defeat_dialog");
        }
    }

    protected override void Awake()
    {
        base.Awake();

        CreateDialog();
        Title = "lose";
        defeatContent = AddContent<DefeatContent>(GlobalVars.DefeatContent);
        defeatContent.Init(this);
		SetContentPad(40, 40, 50, 50);

        // The close hook is attached only when an earlier show time exists (not Unix time 0), so
        // closing the very first dialog does not switch to the 7-day interval.
        if (Settings.Instance.LastDefeatInfoTime != GlobalTimer.UnixTimeStampToDateTime(0))
        {
            EventDelegate.Add(dialogScript.CloseBtn.onClick, OnDialogClose);
        }

        // Stamped after the check above, which needs the previous value.
        Settings.Instance.LastDefeatInfoTime = GlobalTimer.Now;
    }

    void OnDialogClose()
    {
        // Cleared again by any of the specialist panel buttons.
        Settings.Instance.DefeatInfoCanceled = true;
    }
}

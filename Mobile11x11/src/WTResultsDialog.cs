/*
 * Shows the results of a world-tour tournament, a PvP tournament notification reward, or a won or
 * lost PvP tournament in one dialog. Awake builds the frame, adds the results content and a single
 * green "continue" button. Each Show overload mounts the same dialog, sets a title and gives its
 * data to the content, and the content keeps which kind was shown. On destroy the dialog may close
 * the tournament dialog and resume the tutorial, confirm a shown PvP notification, and ask for
 * user feedback after a PvP tournament that was not lost.
 */
using System;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

using Random = System.Random;

public class WTResultsDialog : MainDialog
{
    private WTResultsContent _resultsContent;

    public WTResultsDialog()
    {
    }

    public WTResultsContent Content
    {
        get { return _resultsContent; }
        set { _resultsContent = value; }
    }

    protected override void Awake()
    {
        base.Awake();

        CreateDialog();

        // Every Show overload writes into this content, so it is created here, before any data
        // arrives.
        Content = AddContent<WTResultsContent>(GlobalVars.WTResultsContentPath);

        DialogButton btn1 = Utils.CreateDialogButton();
        btn1.Type = ButtonType.DialogGreen;
        btn1.Label.Alias = "continue";

        AddButtons(btn1);

        SetContentPad(35, 35, 60, 35);
    }

    protected override void OnRefresh()
    {
        base.OnRefresh();

        // The dialog is resized only when its background grows past MaxHeight, so shorter results
        // keep their layout.
        if (dlgScript.Bg.height > MaxHeight)
        {
            UpdateSize();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if(TutorialController.Instance.IsBuildShop())
        {
            SelravexUIRoot.Instance.GetModuleComponent<WTTournamentDialog>().DestroyDialog();
           
            // Heal dialogs that the tournament dialog opened as these results closed take this
            // frame's mount, so the tutorial resumes once they are closed.
            TutorialController.Instance.OnTriggerAfterHealDialogs(eTutorTrigger.MAIN_GUI);
        }

        if(_resultsContent.Pvp_Notification != null)
        {
            SFSllxll.Instance.ConfirmPvPNotification();
        }

        // Only a PvP tournament result that was not lost, shown after the tutorial is finished,
        // asks for feedback; world-tour and notification results never do.
        if(TutorialController.Instance.IsFinished() && _resultsContent.PvPTournament != null && _resultsContent.PvPTournament.UserFinishedState.isUserLose == false)
        {
            UserFeedback.ShowMessage();
        }
    }

    public static WTResultsDialog Show(WTTournamentData tour)
    {

        WTResultsDialog dlg = SelravexUIRoot.Instance.Mount<WTResultsDialog>("wt_results_dialog");

        if (dlg != null)
        {
            var c = Globals.Instance.Parms.Countries.GetCountryById(tour.Country.CountryId);

            // The world-tour title is the country's localized name, while the other overloads set
            // an alias as the title.
            dlg.TitleText = c.GetLocalizedName();

            dlg.Content.Tournament = tour;
        }

        return dlg;
    }

    public static WTResultsDialog Show(selrizo.PvPTournamentNotification tourNotif)
    {
        WTResultsDialog dlg = SelravexUIRoot.Instance.Mount<WTResultsDialog>("wt_results_dialog");

        if (dlg != null)
        {
            dlg.Title = "reward";

            dlg._resultsContent.Pvp_Notification = tourNotif;
        }
 
        return dlg;
    }

    public static WTResultsDialog Show(PVPTournamentData tour)
    {

        WTResultsDialog dlg = SelravexUIRoot.Instance.Mount<WTResultsDialog>("wt_results_dialog");

        if (dlg != null)
        {
            // For example, isUserLose true gives the title alias "lose", and false gives "win".
            dlg.Title = tour.UserFinishedState.isUserLose ? "lose" : "win";

            dlg._resultsContent.PvPTournament = tour;

        }

        return dlg;
    }
}

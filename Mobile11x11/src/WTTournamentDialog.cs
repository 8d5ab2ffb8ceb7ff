/*
 * Dialog that hosts the tournament bracket content. Show mounts it and, when given no tournament,
 * falls back to the last one in the world-tour state. In that case the open sound, disabled in
 * Awake, is enabled only if the tournament is past its first stage and not finished. Init titles
 * the dialog with the country name, places a big flag beside the title and initializes the
 * content. OnShow shows the results dialog first for a finished tournament and delays the heal
 * dialogs until it closes; otherwise the heal dialogs appear at once and the tutorial trigger
 * waits for them.
 */
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using Mobile11x11;
using Selravex;
using UnityEngine;

public class WTTournamentDialog : WorldTourDialog
{

    private const int titleFlagPad = 50;

    private WTTournamentContent _tournamentContent;

    public WTTournamentDialog()
    {
    }  

    public static WTTournamentDialog Show(WTTournamentData tournament)
    {
        WTTournamentDialog dlg = SelravexUIRoot.Instance.Mount<WTTournamentDialog>("wt_tournament_dialog");

        if (dlg != null)
        {
            if (tournament == null)
            {
                tournament = Globals.Instance.State.WorldTour.LastTournament;

                if (!tournament.IsFirstStage && !tournament.IsFinished)
                {
                    dlg.openSound = GlobalVars.SoundDialogOpen;
                }
            }

            dlg.Init(tournament);
        }

        return dlg;
    }

    protected override void Awake()
    {
        base.Awake();    

        CreateDialog();        

        infoMenuAlias.Add("menu_world_tour");

        _tournamentContent = AddContent<WTTournamentContent>(GlobalVars.WTTournamentContentPath);

        openSound = null;   // disable dlg sound
    }

    protected override void OnScreenResize()
    {
        base.OnScreenResize();

        // Unity's implicit bool check skips forwarding when the content is missing or destroyed.
        if (_tournamentContent)
        {
            _tournamentContent.OnScreenResize();
        }
    }

    private void Init(WTTournamentData tour)
    {
        Country c = Globals.Instance.Parms.Countries.GetCountryById(tour.Country.CountryId);

        SetTitle(c);

        Flag flag = SelravexUtils.AddChild<Flag>(dialogScript.TitleBox.gameObject, GlobalVars.FlagBigPath);
        flag.FlagSprite.depth = NGUITools.CalculateNextDepth(dialogScript.TitleBox.gameObject);
        flag.CountryID = tour.Country.CountryId;
        Vector3 shift = new Vector3(0f, 0f, 1f);
        // The flag goes left of the centered title: a printed title width of 300 with a pad of 50
        // puts it at x = -175.
        shift.x = -(TitleLabelPrintedSize.x + titleFlagPad)/2f;
        flag.transform.localPosition = shift;
        flag.ShowingHint = false;

        // Both title anchors move right by half of the flag width plus the pad, so the flag and
        // text stay centered as a pair; a 100-wide flag gives 75.
        int shizX = Mathf.RoundToInt((flag.FlagSprite.width + titleFlagPad) / 2f);

        TitleLabel.leftAnchor.absolute += shizX; 
        TitleLabel.rightAnchor.absolute += shizX;

        _tournamentContent.Init(this, tour);
    }

    private void SetTitle (Country c)
    {
        if (c != null)
        {
            TitleText = c.GetLocalizedName();
        }
        else
        {
            // An unknown country gets an empty title.
            TitleText = string.Empty;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        if (_tournamentContent.Tournament.IsFinished)
        {
            WTResultsDialog.Show(_tournamentContent.Tournament);
            EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, ShowHealDialogs);
            TutorialController.Instance.OnTrigger(eTutorTrigger.WT_TOURNAMENT);
        }
        else
        {
            Singleton<HealPlayersManager>.Instance.ShowHealDialogs();
            TutorialController.Instance.OnTriggerAfterHealDialogs(eTutorTrigger.WT_TOURNAMENT);
        }
    }

    private void ShowHealDialogs(CallEventArgs arg)
    {
        // DIALOG_CLOSED fires for any dialog, so the listener stays until the results dialog
        // itself closes.
        if (arg.Content is WTResultsDialog)
        {
            EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, ShowHealDialogs);
            Singleton<HealPlayersManager>.Instance.ShowHealDialogs();             
        }
    }

}

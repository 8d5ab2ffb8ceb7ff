/*
 * Full-screen Match Centre dialog that hosts MatchCentreContent and passes screen resizes on to
 * it. Show mounts it and stores the requested eMCState. OnShow reads that state and opens the
 * league dialog on top for MC_LEAGUE_OPEN; any other non-default state only silences the open
 * sound.
 */
using UnityEngine;
using Selravex.UI;

public class MatchCentreDialog : FullscreenDialog
{
    public static MatchCentreDialog Show(eMCState state = eMCState.MC_NONE)
    {
        var dialog = SelravexUIRoot.Instance.Mount<MatchCentreDialog>("match_centre_dialog");
        dialog._state = state;

        // Only the default state plays the full-screen open sound; opening straight into a
        // sub-state is silent.
        if (state == eMCState.MC_NONE)
        {
            dialog.openSound = GlobalVars.SoundOpenFullScreenWindow;
        }
        else
        {
            dialog.openSound = null;
        }
        return dialog;
    }

    private const float DIALOG_OPEN_WAITING_TIME = 0.3f; // 300 мс

    private MatchCentreContent centreContent;
    /// <summary>
    /// Show assigns this only after Mount returns, so Awake cannot rely on it.
    /// </summary>
    private eMCState _state;

    protected override void Awake()
    {
        base.Awake();

        //create dialog
        CreateDialog();
        Title = "match_centre_dialog_title";
        infoMenuAlias.Add("menu_tournaments");
        //create dialog content
        centreContent = AddContent<MatchCentreContent>(GlobalVars.MatchCentrePath);

        closeSound = GlobalVars.SoundCloseFullScreenWindow;
        backSound = GlobalVars.SoundCloseFullScreenWindow;
    }

    protected override void OnShow()
    {
        base.OnShow();
        TutorialController.Instance.OnTrigger(eTutorTrigger.MATCH_CENTER);

        switch (_state)
        {
            case eMCState.MC_LEAGUE_OPEN:
                LeagueDialog.Show();
                break;
            default:

                break;
        }
    }

    protected override void OnScreenResize()
    {
        base.OnScreenResize();

        // Unity's object test also skips content that has been destroyed.
        if (centreContent)
        {
            centreContent.OnScreenResize();
        }
    }

}

public enum eMCState
{
    MC_NONE = 0,
    MC_LEAGUE_OPEN,
    MC_LEAGUE_MULCT,
}

/*
 * A full-screen dialog that holds the PvP tournament list and hides its back button while the
 * player is in a tournament. Awake subscribes to the join and leave events that hide and show the
 * button, and OnDestroy removes them. OnRefresh reapplies the hidden state from the tournament
 * manager. Once mounting is safe, it starts the league manager as a coroutine.
 */
using System.Collections;
using Mobile11x11;
using Selravex;
using UnityEngine;

public class PVPTournamentListDialog : FullscreenDialog
{
    private PVPTournamentListContent _tourListContent;

    public static PVPTournamentListDialog Show()
    {
		return SelravexUIRoot.Instance.Mount<PVPTournamentListDialog>("pvp_tournament_list_dialog", null);
	}

	protected override void Awake()
    {
		base.Awake();
        CreateDialog();
        Title = "pvp_tournament_dialog_title";

		infoMenuAlias.Add("menu_pvp_tournament");
		
		EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_JOIN, HideBackBtn);
		EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LEAVE, ShowBackBtn);
		
        // OnScreenResize checks for null because the content exists only after this line.
        _tourListContent = this.AddContent<PVPTournamentListContent>(GlobalVars.PVPTournamentListContentPath);

        StartCoroutine(CheckLeagueSeasonCoroutine());
    }

    protected override void OnScreenResize()
    {
        base.OnScreenResize();

        if(_tourListContent != null)
        {
            _tourListContent.OnScreenResize();
        }
    }

    private void HideBackBtn(ExtentionBehaviour.CallEventArgs arg)
    {
        (dlgScript as FullscreenDialogScript).BackBtn.gameObject.SetActive(false);
    }

    private void ShowBackBtn(ExtentionBehaviour.CallEventArgs arg)
    {
        (dlgScript as FullscreenDialogScript).BackBtn.gameObject.SetActive(true);
        (dlgScript as FullscreenDialogScript).TopRightButtonsTable.Reposition();
    }
    
    protected override void OnDestroy()
    {
	    EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_JOIN, HideBackBtn);
	    EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LEAVE, ShowBackBtn);
	    
        base.OnDestroy();
    }

    protected override void OnRefresh()
    {
        base.OnRefresh();

        // Hides the button from the manager's state, since the join event hides it only when it
        // fires while this dialog is listening.
        if (Globals.Instance.State.PvPTournamentManager.IsInTournament)
        {
            HideBackBtn(null);
        }
    }

    protected IEnumerator CheckLeagueSeasonCoroutine()
    {
        // WaitUntil checks IsSafeForMount each frame and resumes once it returns true.
        yield return new WaitUntil(IsSafeForMount);
        CheckLeagueSeason();
    }

    private void CheckLeagueSeason()
    {
        GameApp.Instance.StartCoroutineInstance(Globals.Instance.State.LeagueManager);
    }
}

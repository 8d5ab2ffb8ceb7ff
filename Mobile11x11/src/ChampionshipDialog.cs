/*
 * Fullscreen tabbed dialog for the championship. It shows ChampionshipContent on the first tab and
 * a bottom panel with continue and play buttons. When no division exists yet, ShowWithRequest
 * first asks the server for a schedule and waits for the scheduled event before switching game
 * state. Only tab 0 has content. Several flows hide the content panel behind a preloader until a
 * server event arrives, then rebuild or close the dialog. The static tab_index carries the chosen
 * tab across those state changes.
 */
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using Mobile11x11;
using Selravex;
using UnityEngine;

public class ChampionshipDialog : FullscreenTabsDialog
{
    private ChampionshipContent championshipContent;
    private ChampionshipBottom bottomContent;

    /// <summary>
    /// Static so the static event callbacks can read it after the dialog instance is gone.
    /// </summary>
    private static int tab_index = 0;

    public static void ShowWithRequest(int tabIndex)
    {
        if (Globals.Instance.IsChampionshipAvailable())
        {
            if (Globals.Instance.State.Championship.CurrentDivision == null)
            {
                tab_index = tabIndex;
                // OnChampionshipInited removes this listener itself, so it runs once per request.
                EventManager.Instance.addEventListener(InGameEvent.SFS_CHAMPIONSHIP_DIVISION_SCHEDULED, OnChampionshipInited);
                Preloader.Instance.Show(string.Empty);
                SFSllxll.Instance.RequestGenerateChampionshipSchedule();
            }
            else
            {
                GameManager.Instance.SetState(eGameState.E_CHAMPIONSHIP, tabIndex);
            }
        }
    }

    public static ChampionshipDialog Show(int tabIndex)
    {
        ChampionshipDialog championshipDialog = SelravexUIRoot.Instance.Mount<ChampionshipDialog>("championship_dialog", null);

        if (championshipDialog != null)
        {
            championshipDialog.DefaultTabIndex = tabIndex;
        }

        return championshipDialog;
    }

    private static void OnChampionshipInited(CallEventArgs callEventArgs)
    {
        EventManager.Instance.removeEventListener(InGameEvent.SFS_CHAMPIONSHIP_DIVISION_SCHEDULED, OnChampionshipInited);
        GameManager.Instance.SetState(eGameState.E_CHAMPIONSHIP, tab_index);
    }

    protected override void Awake()
    {
        base.Awake();

        SetContentPad(25, 25, 230, 25);
        TabButtonAutoSize = true;

        CreateDialog();

        // Only the first tab gets content; the other three have a null path, and SelectTab
        // redirects them.
        championshipContent = AddTabsContent<ChampionshipContent>(GlobalVars.ChampionshipContentPath, "CHAMPIONSHIP", "menu_championship");
        AddTabsContent(null, "championship_cup", "menu_championship");
        AddTabsContent(null, "championship_intercup", "menu_championship");
        AddTabsContent(null, "championship_champ_league", "menu_championship");

        bottomContent = SelravexUtils.AddChild<ChampionshipBottom>(dlgScript.ContentPanel.gameObject, GlobalVars.ChampionshipBottomPath);
        EventDelegate.Add(bottomContent.ContinueButton.Button.onClick, StartChamp);
        EventDelegate.Add(bottomContent.PlayButton.Button.onClick, PlayMatch);

        // Automatic anchor updates are switched off while the anchors are set by hand against the
        // dialog background. The bottom edge sits above the dialog's bottom box, bottom padding
        // and top content pad, and the top edge keeps the panel's current height above that bottom
        // edge.
        bottomContent.Bg.updateAnchors = UIRect.AnchorUpdate.None;
        bottomContent.Bg.leftAnchor.Set(dialogScript.Bg.transform, 0f, championshipContent.Widget.leftAnchor.absolute);
        bottomContent.Bg.rightAnchor.Set(dialogScript.Bg.transform, 1f, championshipContent.Widget.rightAnchor.absolute);
        bottomContent.Bg.bottomAnchor.Set(dialogScript.Bg.transform, 0f, (dialogScript as FullscreenTabsDialogScript).BgBox.bottomAnchor.absolute + dialogScript.BgPadBottom + ContentPadTop);
        bottomContent.Bg.topAnchor.Set(dialogScript.Bg.transform, 0f, bottomContent.Bg.bottomAnchor.absolute + bottomContent.Bg.height);
        bottomContent.Bg.ResetAndUpdateAnchors();

        EventManager.Instance.addEventListener(InGameEvent.SFS_BUY_CHAMPIONSHIP_MATCH, OnBuyChampionshipMatch);
    }

    protected override void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.SFS_BUY_CHAMPIONSHIP_MATCH, OnBuyChampionshipMatch);
        // StartChamp may have added this listener, and the dialog can be destroyed before the
        // schedule event arrives.
        EventManager.Instance.removeEventListener(InGameEvent.SFS_CHAMPIONSHIP_DIVISION_SCHEDULED, ReInitChampionship);
        base.OnDestroy();
    }

    protected override void OnScreenResize()
    {
        base.OnScreenResize();

        // championshipContent is assigned in Awake; while it is null, the extra resize work is
        // skipped.
        if (championshipContent != null)
        {
            BroadcastMessage("ResetAndUpdateAnchors", SendMessageOptions.DontRequireReceiver);
            championshipContent.OnScreenResize();
            bottomContent.CheckSize();
        }
    }

    protected override void OnRefresh()
    {
        base.OnRefresh();

        // A refresh recomputes the filter position, returns to the standings tab and shifts both
        // match lists.
        championshipContent.UpdateFilterPosition();
        championshipContent.SelectTab(FilterType.eTable);
        MoveScrollView();
        bottomContent.CheckSize();
    }

    private void MoveScrollView()
    {
        // Moves each list up by its panel's vertical clip softness, which
        // ChampionshipResultsTable.Init sets to 20.
        championshipContent.ResultsTable.ScrollView.MoveRelative(Vector3.up * championshipContent.ResultsTable.ScrollView.panel.clipSoftness.y);
        championshipContent.FixturesTable.ScrollView.MoveRelative(Vector3.up * championshipContent.FixturesTable.ScrollView.panel.clipSoftness.y);
    }

    public override void SelectTab(int index)
    {
        // Any other tab shows a coming-soon dialog, and the selection is forced back to tab 0.
        if (index != 0)
        {
            Utils.ShowComingSoonDialog(true);
        }
        base.SelectTab(0);
    }

    private void StartChamp()
    {
        // The listener is added before the request is sent. ReInitChampionship later rebuilds the
        // content, hides the preloader and restores the panel alpha.
        EventManager.Instance.addEventListener(InGameEvent.SFS_CHAMPIONSHIP_DIVISION_SCHEDULED, ReInitChampionship);
        SFSllxll.Instance.RequestGenerateChampionshipSchedule();
        dlgScript.ContentPanel.alpha = 0;
        ShowContentPreloader();
    }

    protected void PlayMatch()
    {
        // A match can be played if one was bought or if the wait has run out. Otherwise a purchase
        // at the next refresh price is offered, or the problem is shown.
        if (Globals.Instance.State.Championship.CurrentDivision.BoughtMatch || Globals.Instance.State.Championship.CurrentDivision.NextMatchTimeLeft <= 0)
        {
            Debug.Log(string.Format("Play championship match {0} {1}", Globals.Instance.State.Championship.OpponentTeam.Name, Globals.Instance.State.Championship.OpponentTeam.IsPlayer));
            Globals.Instance.State.CurrentMatch.Opponent = Globals.Instance.State.Championship.OpponentTeam;
            // When SetDebugMatchResult returns true, the team builder is skipped. The dialog then
            // hides its content and waits for the tour-completed event, except when DontShowViewer
            // is set and TeamIsValid is false.
            if (DebugUI.SetDebugMatchResult())
            {
                if (!DebugUI.DontShowViewer || DebugUI.TeamIsValid)
                {
                    EventManager.Instance.addEventListener(InGameEvent.SFS_CHAMPIONSHIP_TOUR_COMPLETED, OnDebugMatchResult);
                    dlgScript.ContentPanel.alpha = 0;
                    ShowContentPreloader();
                }
            }
            else
            {
                // Opens the team builder, with the championship state passed as the second
                // argument.
                GameManager.Instance.SetState(eGameState.E_TEAM_BUILDER, eGameState.E_CHAMPIONSHIP, false);
            }
        }
        else
        {
            eShopProblems shopProblems;
            // When the purchase check fails, shopProblems gives the reason, which is passed to the
            // problem dialog.
            if (Globals.Instance.CkChampionshipMatchByBoost(Globals.Instance.State.Championship.CurrentDivision.GetNextRefreshPrice(), out shopProblems))
            {
                ConfirmResourceUseDialog.Show(ConfirmResourceUseDialog.ConfirmType.Championship);
            }
            else
            {
                Utils.ShowProblemDialog(shopProblems, 0, true);
            }
        }
    }

    private void OnDebugMatchResult(CallEventArgs callEventArgs)
    {
        EventManager.Instance.removeEventListener(InGameEvent.SFS_CHAMPIONSHIP_TOUR_COMPLETED, OnDebugMatchResult);
        // The dialog is destroyed before the state change. The follow-up therefore runs in a
        // static DIALOG_CLOSED handler, which reads the current tab from the static tab_index.
        EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, OnCloseDialog);
        tab_index = selectedTabIndex;
        DestroyDialog(null);
    }

    private static void OnCloseDialog(CallEventArgs callEventArgs)
    {
        EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, OnCloseDialog);
        GameManager.Instance.SetState(eGameState.E_CHAMPIONSHIP, tab_index);
    }

    private void OnBuyChampionshipMatch(ExtentionBehaviour.CallEventArgs obj)
    {
        bottomContent.UpdatePlayButton();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Runs as a coroutine so the scroll happens one frame later.
        StartCoroutine(ScrollToPlayerRow());
        MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.CHAMPIONSHIP);

        // For a finished division, the heal dialogs wait until the finished dialog closes.
        if (Globals.Instance.State.Championship.CurrentDivision.IsFinished)
        {
            ChampionshipFinishedDialog.Show();
            EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, ShowHealDialogs);
        }
        else
        {
            HealPlayersManager.Instance.ShowHealDialogs();
        }
    }

    private System.Collections.IEnumerator ScrollToPlayerRow()
    {
        yield return null;
        championshipContent.ChampionshipTable.ScrollToPlayerRow(); 
    }

    private void ShowHealDialogs(CallEventArgs arg)
    {
        // DIALOG_CLOSED fires for any dialog; only the finished dialog's close removes the
        // listener and shows the heal dialogs.
        if (arg.Content is ChampionshipFinishedDialog)
        {
            EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, ShowHealDialogs);
            HealPlayersManager.Instance.ShowHealDialogs();
        }
    }

    protected void ReInitChampionship(CallEventArgs args)
    {
        // Rebuilds the tables and the bottom panel, then removes the preloader and makes the
        // content visible again.
        championshipContent.Reinit();
        bottomContent.Init();
        bottomContent.CheckSize();
        HideContentPreloader();
        dlgScript.ContentPanel.alpha = 1;
    }
}

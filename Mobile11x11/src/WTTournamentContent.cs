/*
 * Builds the bracket for a world-tour country tournament: a row of stage items across the
 * container, a vertical grid of pairing items under each stage, and a grid of fork connectors
 * before each stage after the first. Init creates all of these, plus the prize panel and the
 * next-opponent panel, then calls OnScreenResize. That call recomputes widths and ends with
 * stagesGrid.Reposition, whose callback OnStagesReposition puts the pod and fork grids under the
 * stage items. stagesList and stagePodsList are indexed like stages, and forksList[i] sits before
 * stage i+1. PlayWTMatch starts the player's match, warns once before a hard opponent and has
 * debug paths.
 */
using System.Collections.Generic;
using Selravex;
using Selravex.UI;
using UnityEngine;
using System;
using Mobile11x11;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;

public class WTTournamentContent : WTMapHolder
{
    /// <summary>
    /// Stage items are capped at the grid cell width minus this gap.
    /// </summary>
    private const int minStagePad = 30;
    /// <summary>
    /// Pod grids, the prize panel and the play panel are capped at the cell width minus this gap.
    /// </summary>
    private const int minPodsPad = 60;

    /// <summary>
    /// Subtracted from the container width before it is split into stage cells, and also from the
    /// vertical space given to pods.
    /// </summary>
    private const int stagesPadHor = 20;
    private const int podsPadVer = 20;
    /// <summary>
    /// Added to the shared vertical position of all pod and fork grids.
    /// </summary>
    private const int podsDy = 2;

    /// <summary>
    /// Smallest free width the play panel keeps beside the opponent name and the fixed flag and
    /// info widths.
    /// </summary>
    private const int nextOpponentPad = 40;

    [SerializeField]
    private UIWidget container;

    [SerializeField]
    private UIGrid stagesGrid;

    [SerializeField]
    private SelravexUISprite prizeContainer;

    [SerializeField]
    private SelravexUISprite prizeMedal;

    [SerializeField]
    private SelravexUILabel prizeLabel;

    [SerializeField]
    private SelravexUISprite playContainer;

    [SerializeField]
    private Flag nextOpponentFlag;

    [SerializeField]
    private SelravexUILabel nextOpponentLabel;

    [SerializeField]
    private SelravexUISprite nextOpponentInfo;

    [SerializeField]
    private SelravexUILabel nextOpponentDifficulty;

    [SerializeField]
    private DialogButtonCreator playBtnCreator;

    [SerializeField]
    private UIGrid stageDotsGrid;

    /// <summary>
    /// Owning dialog; its back handler serves as the exit action, and the debug path destroys it.
    /// </summary>
    private WorldTourDialog dialog;

    private DialogButton playButton;

    private WTTournamentData tournament;

    private List<eTourStage> stages;

    private List<TournamentStageItem> stagesList;

    private List<UIGrid> stagePodsList; 
    private List<UIGrid> forksList;
    /// <summary>
    /// Set in Init for hard and very hard opponents and cleared after the first warning, so a
    /// second press on play starts the match.
    /// </summary>
    private bool showHardOpponentWarning;

    public WTTournamentData Tournament
    {
        get { return tournament; }
    }

    public void Init(WorldTourDialog dlg, WTTournamentData tour)
    {
        dialog = dlg;

        tournament = tour;

        MapType = tournament.Country.Zone.ZoneType;

        playButton = playBtnCreator.CreateButton();

        stages = tournament.Country.Stages;

        TournamentStageItem lastStage = null;

        // For example, a container 1020 wide with 5 stages gives (1020 - 20) / 5 = 200 per cell.
        stagesGrid.cellWidth = (container.width - stagesPadHor) / (float)stages.Count;

        stagesList = new List<TournamentStageItem>();
        stagePodsList = new List<UIGrid>();
        forksList = new List<UIGrid>();

        // Holds the previous stage's pod cell height, which becomes the height of the next stage's
        // fork connectors.
        int topOffset = 0;

        for (int i = 0; i < stages.Count; i++)
        {
            lastStage = SelravexUtils.AddChild<TournamentStageItem>(stagesGrid.gameObject, GlobalVars.WTStageItemPath);
            lastStage.SetData(tournament, stages[i]);
            stagesList.Add(lastStage);

            // Stages without pods still get blank pair items, because SetData is called only when
            // pods exist, so the bracket keeps its shape.
            List<TournamentPod> pods = tournament.GetStagePods(stages[i]).ConvertAll(x => (TournamentPod)x);

            int podsCount = WTTournamentData.PodCount(stages[i]);

            UIGrid grid = NGUITools.AddChild<UIGrid>(container.gameObject);
            grid.arrangement = UIGrid.Arrangement.Vertical;
            grid.pivot = UIWidget.Pivot.Bottom;
            // The space from the container's bottom edge up to below the stage item is shared
            // among the pods. For example, with container height 600, grid y 250 and stage height
            // 60, (300 + 250 - 60 - 20) = 470, giving 117.5 per cell for 4 pods.
            grid.cellHeight = (container.height / 2f + stagesGrid.transform.localPosition.y - lastStage.Height - stagesPadHor) / podsCount;
            grid.cellWidth = lastStage.Width;

            stagePodsList.Add(grid);

            bool stageIsOver = tournament.IsStageComplete(stages[i]);

            for (int j = 0; j < podsCount; j++)
            {
                var item = SelravexUtils.AddChild<WTTournamentPairItem>(grid.gameObject, GlobalVars.WTPairItemPath);

                if (pods.Count > 0)
                {
                    item.SetData(pods[j] as TournamentPair, stageIsOver);
                }

            }

            // The first stage has no fork grid; each later stage gets one connector per pod, with
            // the same cell height as its pods.
            if (i > 0)
            {
                float cellH = grid.cellHeight;

                grid = NGUITools.AddChild<UIGrid>(container.gameObject);
                grid.arrangement = UIGrid.Arrangement.Vertical;
                grid.pivot = UIWidget.Pivot.BottomRight;
                grid.cellHeight = cellH;
                forksList.Add(grid);

                for (int j = 0; j < podsCount; j++)
                {
                    UIWidget w = SelravexUtils.AddChild<UIWidget>(grid.gameObject, GlobalVars.WTForkItemPath);
                    w.height = topOffset;
                }
            }

            // Here grid may be the fork grid, but its cellHeight was copied from the pod grid, so
            // topOffset always records the pod cell height.
            topOffset = (int)(grid.cellHeight);
        }

        // Registered before OnScreenResize so that the Reposition call at its end places the pod
        // and fork grids.
        stagesGrid.onReposition += OnStagesReposition;

        // After the final is completed the prize is hidden; otherwise the booster count is shown,
        // or with no boosters the medal alone is enlarged and centered.
        if (tournament.PreviousCompletedStage == eTourStage.E_FINAL)
        {
            prizeContainer.gameObject.SetActive(false);
        }
        else
        {
            if (tournament.Country.Boosters > 0)
            {
                prizeLabel.Format("booster_icon_big", tournament.Country.Boosters);
            }
            else
            {
                prizeLabel.gameObject.SetActive(false);
                prizeMedal.rawPivot = UIWidget.Pivot.Top;
                prizeMedal.transform.localPosition = Vector3.zero;
                prizeMedal.width = 150;
                prizeMedal.height = 231;
            }
        }

        TournamentPair playerMatch = tournament.PlayerPod as TournamentPair;

        if (playerMatch != null)
        {
            // The opponent is whichever team of the player's pair is not the player.
            TournamentParticipant opponent = playerMatch.Team0.IsPlayer ? playerMatch.Team1 : playerMatch.Team0;

            nextOpponentFlag.CountryID = opponent.CountryID;
            nextOpponentLabel.text = opponent.Name;

            float difficulty = opponent.GetDifficulty();
            // Lower values are harder: 0.20 and 0.40 give very hard and hard with a warning, 0.60
            // gives normal and 0.80 easy; 0.34 exactly falls into hard.
            if (difficulty < 0.34f)
            {
                nextOpponentDifficulty.Alias = "wt_tournament_very_hard";
                showHardOpponentWarning = true;
            }
            else if (difficulty < 0.49f)
            {
                nextOpponentDifficulty.Alias = "wt_tournament_hard";
                showHardOpponentWarning = true;
            }
            else if (difficulty < 0.65f)
            {
                nextOpponentDifficulty.Alias = "wt_tournament_normal";
            }
            else
            {
                nextOpponentDifficulty.Alias = "wt_tournament_easy";
            }
        }
        else
        {
            // Without a player pairing the opponent panel is hidden, and the play button becomes a
            // silent, centered exit that calls the dialog's back handler.
            nextOpponentFlag.gameObject.SetActive(false);
            nextOpponentLabel.gameObject.SetActive(false);
            nextOpponentInfo.gameObject.SetActive(false);
            nextOpponentDifficulty.gameObject.SetActive(false);

            playButton.Label.Alias = "exit";
            playButton.transform.localPosition = Vector3.zero;
            playButton.Sound = null;
            EventDelegate.Set(playButton.Button.onClick, dialog.OnBackBtnClick);
        }

        // The first layout pass; it also triggers OnStagesReposition through
        // stagesGrid.Reposition.
        OnScreenResize();
    }

    private void OnStagesReposition()
    {
        // The prize and play panels line up with the last stage's column.
        prizeContainer.transform.localPosition = new Vector3(stagesList[stagesList.Count - 1].transform.localPosition.x, prizeContainer.transform.localPosition.y);
        playContainer.transform.localPosition = new Vector3(stagesList[stagesList.Count - 1].transform.localPosition.x, playContainer.transform.localPosition.y);

        // One vertical origin is shared by all pod and fork grids and measured from the first
        // stage's grid: with grid y 250, stage height 60 and 4 cells of 117.5, 250 - 60 - (470 +
        // 20) / 2 = -55, plus 2 gives -53.
        int tournY = Mathf.RoundToInt(stagesGrid.transform.localPosition.y - stagesList[0].Height -
                     (stagePodsList[0].cellHeight * stagePodsList[0].transform.childCount + stagesPadHor)/2) + podsDy;

        for (int i = 0; i < stagePodsList.Count; i++)
        {
            stagePodsList[i].transform.localPosition = new Vector3(stagesList[i].transform.localPosition.x, tournY);
        }

        for (int i = 0; i < forksList.Count; i++)
        {
            // Each fork grid is placed half a pod cell width left of the next stage's center, so
            // its connectors end where that stage's pods begin.
            forksList[i].transform.localPosition = new Vector3(stagesList[i + 1].transform.localPosition.x - (stagePodsList[0].cellWidth / 2), tournY);

        }
    }

    public void OnScreenResize()
    {
        // Recomputed because the container width may have changed since Init.
        stagesGrid.cellWidth = (container.width - stagesPadHor) / (float)stages.Count;

        // Stage and pod widths both start from the first stage's StartWidth and are capped
        // separately: with a cell of 200 and StartWidth 190, stages become 170 and pods 140.
        int stagesWidth = stagesList[0].StartWidth;

        if (stagesWidth > stagesGrid.cellWidth - minStagePad)
        {
            stagesWidth = (int) (stagesGrid.cellWidth - minStagePad);
        }

        int podsWidth = stagesList[0].StartWidth;

        if (podsWidth > stagesGrid.cellWidth - minPodsPad)
        {
            podsWidth = (int) (stagesGrid.cellWidth - minPodsPad);
        }

        // Widths are pushed to the items only when they differ from the current ones.
        if (stagesWidth != stagesList[0].Width)
        {
            foreach (var item in stagesList)
            {
                item.Width = stagesWidth;
            }
        }

        if (podsWidth != stagePodsList[0].cellWidth)
        {
            foreach (var pg in stagePodsList)
            {
                pg.cellWidth = podsWidth;

                List<Transform> l = pg.GetChildList();

                foreach (Transform t in l)
                {
                    t.GetComponent<WTTournamentPairItem>().Container.width = podsWidth;
                }                 
            }
        }

        foreach (var fg in forksList)
        {
            List<Transform> l = fg.GetChildList();

            foreach (Transform t in l)
            {
                // Fork connectors fill the rest of the cell, for example 200 - 140 = 60.
                t.GetComponent<UIWidget>().width = (int)(stagesGrid.cellWidth - podsWidth);
            }                 
        }

        prizeContainer.width = podsWidth;
        playContainer.width = podsWidth;

        // The label is first laid out in shrink mode so that its natural width can be measured
        // before it is compared with the room in the play panel.
        nextOpponentLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        nextOpponentLabel.ProcessText();

        // Width taken by the flag and the info icon, including their anchor offsets.
        int fixedW = nextOpponentFlag.FlagSprite.width - Mathf.RoundToInt(nextOpponentFlag.FlagSprite.rightAnchor.absolute) + nextOpponentInfo.width + Mathf.RoundToInt(nextOpponentInfo.leftAnchor.absolute); 

        // When too little room is left the label is clamped to leave exactly nextOpponentPad: a
        // panel of 140 with fixed 70 and a label of 40 leaves 30 < 40, so the label width becomes
        // 140 - 40 - 70 = 30.
        if (playContainer.width - nextOpponentLabel.width - fixedW < nextOpponentPad)
        {
            nextOpponentLabel.overflowMethod = UILabel.Overflow.ClampContent;
        
            nextOpponentLabel.width = playContainer.width - nextOpponentPad - fixedW; 
        }

        nextOpponentDifficulty.width = podsWidth - 50;

        // Triggers OnStagesReposition, which realigns the grids to the new cell widths.
        stagesGrid.Reposition();
    }

    public void PlayWTMatch()
    {
        // The first press against a hard opponent only shows the warning; debug matches skip it.
        if (showHardOpponentWarning && !DebugUI.IsDebugMatch)
        {
            showHardOpponentWarning = false;
            ShowDifficultyMessage();

            return;
        }

        Debug.Log("Play tournament match " + Globals.Instance.State.WorldTour.OpponentTeam.Name + " " + Globals.Instance.State.WorldTour.OpponentTeam.IsPlayer);

        Globals.Instance.State.CurrentMatch.Opponent = Globals.Instance.State.WorldTour.OpponentTeam;

        // A debug result either waits for MATCH_IS_OVER when the viewer is hidden and the team is
        // valid, or finishes at once when the viewer is shown. Without a debug result the game
        // goes to the team builder with the world-tour state.
        if (DebugUI.SetDebugMatchResult())
        {

            showHardOpponentWarning = false;

            if (DebugUI.DontShowViewer)
            {
                if (DebugUI.TeamIsValid)
                {
                    EventManager.Instance.addEventListener(InGameEvent.MATCH_IS_OVER, OnDebugMatchResult);
                }
            }
            else
            {
                OnDebugMatchResult(null);
            }
        }
        else
        {
            GameManager.Instance.SetState(eGameState.E_TEAM_BUILDER, eGameState.E_WORLD_TOUR, false);
        }
    }

    private void ShowDifficultyMessage()
    {
        // Builds a one-off tutorial text step with the guide character, offering play or training,
        // and closes it on either button.
        TutorialStep tutorStep = new TutorialStep();

        tutorStep.ContentSuffix = "StepText";
        tutorStep.Alias = "wt_hard_opponent_warning";
        tutorStep.MessagePos = new Vector3(412, 384);
        tutorStep.Type = eTutorStep.TEXT;
        tutorStep.TweenDelay = 0.0f;
        tutorStep.ShowNext = false;

        tutorStep.GirlSuffix = "GirlFun1";
        tutorStep.GirlPos = new Vector3(-485, -139);
        tutorStep.GirlFlipX = true;

        ButtonInfo btn1Info;
        btn1Info = new ButtonInfo();
        btn1Info.Alias = "play";
        btn1Info.Type = ButtonType.DialogBlue;
        btn1Info.AdjustWidthToLabel = true;
        btn1Info.Callback = Utils.StartWTMatch;

        ButtonInfo btn2Info;
        btn2Info = new ButtonInfo();
        btn2Info.Alias = "action_train";
        btn2Info.Type = ButtonType.DialogGreen;
        btn2Info.AdjustWidthToLabel = true;
        btn2Info.Callback = Utils.GoToTraining;

        tutorStep.Buttons = new [] {btn1Info, btn2Info};

        tutorStep.CloseOnButtons = true;

        TutorialDialog.Show(tutorStep);
    }

    private void OnDebugMatchResult(CallEventArgs callEventArgs)
    {
        // The listener removes itself so that it runs once, then waits for a dialog to close
        // before leaving the tournament view.
        EventManager.Instance.removeEventListener(InGameEvent.MATCH_IS_OVER,OnDebugMatchResult);

        EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, OnCloseDialog);

        dialog.DestroyDialog();

    }

    private static void OnCloseDialog(CallEventArgs callEventArgs)
    {
        // Reacts to the first DIALOG_CLOSED after registration, then reloads the tournament state.
        EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, OnCloseDialog);

        GameManager.Instance.SetState(eGameState.E_WT_TOURNMENT);
    }

    public void OpponentInfoClick()
    {
        TeamProfileDialog.Show(Globals.Instance.State.WorldTour.OpponentTeam);
    }
}

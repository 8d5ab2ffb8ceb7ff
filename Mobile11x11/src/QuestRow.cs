/*
 * Shows one quest as a row in a quest list and turns the row's buttons into either claiming the
 * reward or jumping to the place in the game where the quest can be advanced. Assigning Quest
 * fills the labels, progress, timer, medal and reward line, then calls CheckProgress to switch a
 * completed quest to its claim state. Awake must run before Quest is assigned, because the setter
 * and CheckProgress use the two buttons that Awake creates. Content must be set before any
 * navigation that closes the dialog. The boost helpers compare costs, using int.MaxValue to mean
 * that nothing is available, to pick a single target.
 */
using System;
using Mobile11x11;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class QuestRow : MonoBehaviour
{
    public SelravexUISprite Bg;

    public SelravexUILabel Header;

    public SelravexUILabel Description;

    public SelravexUISprite ProgressBg;

    public SelravexUILabel ProgressLabel;

    public SelravexUILabel RewardLabel;

    public SelravexUILabel TimerLabel;

    public SelravexUISprite TimerIcon;

    public DialogButtonCreator GetRewardButtonCreator;

    public DialogButtonCreator DestinationButtonCreator;

    /// <summary>
    /// Initialised from the quest in the Quest setter; CheckProgress also recolours its background.
    /// </summary>
    public QuestMedal Medal;

    /// <summary>
    /// Both buttons are created in Awake from their creators, so they are null until Awake has run.
    /// </summary>
    private DialogButton _getRewardDialogButton;

    private DialogButton _destinationDialogButton;

    private Quest _quest;

    /// <summary>
    /// Only used to close the surrounding dialog after navigation; it has no getter, so it can only
    /// be injected from outside.
    /// </summary>
    private QuestsContent _content;

    public QuestsContent Content
    {
        set
        {
            _content = value;
        }
    }

    public Quest Quest
    {
        get
        {
            return _quest;
        }
        set
        {
            _quest = value;
            // The header and description are set by alias and then formatted with the replacement
            // arguments only when the quest provides some.
            Header.Alias = _quest.Name;
            if (_quest.NameReplacement != null)
            {
                Header.Format(_quest.NameReplacement);
            }
            Description.Alias = _quest.Description;
            if (_quest.DescriptionReplacement != null)
            {
                Description.Format(_quest.DescriptionReplacement);
            }
            // The counter shows only for an unfinished quest that has one. Otherwise both the
            // counter background and the label are hidden. The current value is clamped to the
            // total, so 12 of 10 shows as 10/10.
            if (_quest.HasCounter && !_quest.Completed)
            {
                ProgressLabel.Format(Math.Min(_quest.CurrentProgress, _quest.TotalProgress), _quest.TotalProgress);
            }
            else
            {
                ProgressBg.gameObject.SetActive(false);
                ProgressLabel.gameObject.SetActive(false);
            }
            // The timer elements are only switched on here. A quest without a timer leaves them as
            // the prefab set them.
            if (_quest.HasTimer)
            {
                TimerIcon.gameObject.SetActive(true);
                TimerLabel.gameObject.SetActive(true);
                // This subscription is paired with the removal in OnDestroy, which checks the same
                // HasTimer flag.
                GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdateTimer);
                // Called once right away so the label has a value before the first global tick;
                // the argument is ignored.
                UpdateTimer(null);
            }
            // The claim button starts hidden, and CheckProgress further down shows it again if the
            // quest is already completed, so this line must stay before that call.
            _getRewardDialogButton.gameObject.SetActive(false);
            Medal.Init(_quest);
            int argCount = 0;
            // Only positive amounts count as rewards; a zero or negative value adds no arguments
            // and no icon.
            if (_quest.RewardExperience > 0)
            {
                argCount += 2;
            }
            if (_quest.RewardMoney > 0)
            {
                argCount += 2;
            }
            if (_quest.RewardUnionPoints > 0)
            {
                argCount += 2;
            }
            if (_quest.RewardBoosters > 0)
            {
                argCount += 2;
            }
            if (_quest.RewardManagerExperience > 0)
            {
                argCount += 2;
            }
            // With no rewards at all, the whole reward label is hidden and no alias is set.
            if (argCount > 0)
            {
                // Each reward type adds a pair of format arguments, so argCount is twice the number of
                // rewards; for example, XP and money together give 4 and the alias
                // "quest_reward4", whose template must take exactly that many arguments.
                RewardLabel.Alias = "quest_reward" + argCount.ToString();
                // The array size matches the pairs written below, because each reward that was
                // counted is also filled in.
                object[] formatArgs = new object[argCount];
                // argCount is reused as the write index into formatArgs. The fill order here (manager XP,
                // XP, union points, money, boosters) sets the on-screen order and is independent
                // of the counting order above.
                argCount = 0;
                if (_quest.RewardManagerExperience > 0)
                {
                    formatArgs[argCount] = "manager_icon_big";
                    formatArgs[argCount + 1] = _quest.RewardManagerExperience.ToString();
                    // Each image slot in ImagesInfo matches one icon/value pair, so argCount / 2 gives
                    // the slot index. With three rewards the pairs start at 0, 2 and 4, which map
                    // to slots 0, 1 and 2.
                    RewardLabel.ImagesInfo[argCount / 2].CustomOffsetY = 0;
                    argCount += 2;
                }
                if (_quest.RewardExperience > 0)
                {
                    formatArgs[argCount] = "xp_icon_big";
                    formatArgs[argCount + 1] = _quest.RewardExperience.ToString();
                    RewardLabel.ImagesInfo[argCount / 2].CustomOffsetY = 10;
                    argCount += 2;
                }
                if (_quest.RewardUnionPoints > 0)
                {
                    formatArgs[argCount] = "union_points";
                    formatArgs[argCount + 1] = _quest.RewardUnionPoints.ToString();
                    RewardLabel.ImagesInfo[argCount / 2].CustomOffsetY = 10;
                    argCount += 2;
                }
                if (_quest.RewardMoney > 0)
                {
                    formatArgs[argCount] = "money_icon_big";
                    formatArgs[argCount + 1] = _quest.RewardMoney.ToString();
                    RewardLabel.ImagesInfo[argCount / 2].CustomOffsetY = 10;
                    argCount += 2;
                }
                if (_quest.RewardBoosters > 0)
                {
                    formatArgs[argCount] = "booster_icon_big";
                    formatArgs[argCount + 1] = _quest.RewardBoosters.ToString();
                    // Boosters are always filled last, so argCount is not advanced after them.
                    RewardLabel.ImagesInfo[argCount / 2].CustomOffsetY = 6;
                }
                // Each icon name is followed by its amount, so three rewards give six arguments in
                // the order icon, value, icon, value, icon, value.
                RewardLabel.Format(formatArgs);
            }
            else
            {
                RewardLabel.gameObject.SetActive(false);
            }
            // Only this quest id relabels the destination button; other quests keep the label from
            // the button creator.
            if (_quest.Id == Quest.REMIND_SUBSCRIPTION)
            {
                _destinationDialogButton.Label.Alias = "extend";
            }
            // Runs after the default visibility above so that a completed quest can override it,
            // then adjusts the destination sound for the target.
            CheckProgress();
            SetDestinationButtonSound();
            // The button is set both ways each time a quest is assigned, so its state always
            // follows the current tournament status. Quests whose target is blocked by the PvP
            // tour are unclickable while the player is in a tournament.
            if (Utils.IsQuestBlockByPvPTour(_quest.TargetType) && Globals.Instance.State.PvPTournamentManager.IsInTournament)
            {
                _destinationDialogButton.ButtonEnabled = false;
            }
            else
            {
                _destinationDialogButton.ButtonEnabled = true;
            }
        }
    }

    /// <summary>
    /// Tags the leftmost reward icon label, found by the smallest local x, so the tutorial can
    /// point at it. RewardLabel itself is skipped. If the reward label has no child labels, leftmost
    /// stays null.
    /// </summary>
    public void SetTutorialQuest()
    {
        UILabel leftmost = null;
        float minX = float.MaxValue;
        UILabel[] componentsInChildren = RewardLabel.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in componentsInChildren)
        {
            // The reward label's own component is returned by GetComponentsInChildren as well, so
            // it is skipped to leave only the child icon labels.
            if (!(label == RewardLabel))
            {
                float x = label.transform.localPosition.x;
                // Strict less-than keeps the first label found when two share the same x.
                if (x < minX)
                {
                    minX = x;
                    leftmost = label;
                }
            }
        }
        _getRewardDialogButton.tag = "TutorialClaimReward";
        leftmost.tag = "TutorialMgrExp";
    }

    public void SetBuildOfficeTutorialQuest()
    {
        // Tags the row itself along with its two buttons so the office tutorial can find each of
        // them.
        base.tag = "TutorialOfficeAchievement";
        _destinationDialogButton.tag = "TutorialGoToOfficeButton";
        _getRewardDialogButton.tag = "TutorialClaimReward";
    }

    private void Awake()
    {
        _getRewardDialogButton = GetRewardButtonCreator.CreateButton();
        // Only the claim button gets a sound here. The destination button keeps the creator's
        // default until SetDestinationButtonSound runs.
        _getRewardDialogButton.Sound = GlobalVars.SoundGetReward;
        _destinationDialogButton = DestinationButtonCreator.CreateButton();
    }

    public void CheckProgress()
    {
        // Completion only moves the row toward the claim state, tinting the row and medal
        // backgrounds, showing the claim button and hiding the destination button. An incomplete
        // quest leaves these as they are.
        if (_quest.Completed)
        {
            Bg.color = new Color32(byte.MaxValue, 242, 152, byte.MaxValue);
            Medal.Bg.color = new Color32(byte.MaxValue, 208, 92, byte.MaxValue);
            _getRewardDialogButton.gameObject.SetActive(true);
            _destinationDialogButton.gameObject.SetActive(false);
        }
        // The label is formatted with the clamped value even when the Quest setter hid it.
        ProgressLabel.Format(Math.Min(_quest.CurrentProgress, _quest.TotalProgress), _quest.TotalProgress);
        // Anchors are refreshed because showing and hiding buttons above changes the row layout.
        Utils.UpdateAnchors(base.gameObject);
    }

    public void OnReceiveRewardClick()
    {
        // The reward is collected before the button is hidden and the event is raised. The event
        // passes this row as its argument.
        Globals.Instance.State.CollectQuestReward(_quest);
        _getRewardDialogButton.gameObject.SetActive(false);
        EventManager.Instance.callEvent(InGameEvent.QUEST_CLAIM_REWARD, this);
    }

    private void SetDestinationButtonSound()
    {
        // WORLD_TOUR and PVP always clear the sound. TRANSFER, JOIN_ALLIANCE, MASTERCLASS and
        // SPECIALIST clear it only when their condition holds. Any other target keeps the current
        // sound.
        switch (_quest.TargetType)
        {
        case "WORLD_TOUR":
            _destinationDialogButton.Sound = null;
            break;
        case "PVP":
            _destinationDialogButton.Sound = null;
            break;
        case "TRANSFER":
            if (Globals.Instance.State.GetBuilding(eBuildingType.OFFICE).Level > 0)
            {
                _destinationDialogButton.Sound = null;
            }
            break;
        case "JOIN_ALLIANCE":
            if (Globals.Instance.IsJoinAllianceAvailable())
            {
                _destinationDialogButton.Sound = null;
            }
            break;
        case "MASTERCLASS":
            if (Globals.Instance.State.GetBuilding(eBuildingType.BASE).Level > 0)
            {
                _destinationDialogButton.Sound = null;
            }
            break;
        case "SPECIALIST":
            if (Globals.Instance.IsSpecialistsAvailable())
            {
                _destinationDialogButton.Sound = null;
            }
            break;
        }
    }

    public void OnDestinationClick()
    {
        // Each target type maps to a screen, dialog or building. Some branches close the quest
        // dialog and others only change the game state. An unknown type only logs a warning.
        switch (_quest.TargetType)
        {
        case "WORLD_TOUR":
            Utils.GoToWorldTour(-1);
            break;
        case "TEAM":
            GameManager.Instance.SetState(eGameState.E_PLAYER_LIST);
            break;
        case "TACTIC":
            GameManager.Instance.SetState(eGameState.E_PLAYER_LIST, 2);
            break;
        case "ANY_BOOST":
            GoToAnyBoost();
            break;
        case "BUILDING_KICKER_BOOST":
            GoToBuildingOrPlayerBoost();
            break;
        case "PLAYER_BOOST":
            GoToPlayerBoost();
            break;
        case "BUILDING_BOOST":
            GoToBuildingBoost();
            break;
        case "PVP":
            // The cast to object lets the conditional mix an enum with null. The league tab opens
            // only when the PvP league is available and the league manager's IsPvPMulct flag is
            // not set; otherwise the match centre opens with a null argument.
            GameManager.Instance.SetState(eGameState.E_MATCH_CENTRE, (Globals.Instance.IsPvPLeagueAvailable() && !Globals.Instance.State.LeagueManager.IsPvPMulct) ? (object)eMCState.MC_LEAGUE_OPEN : null);
            break;
        case "COLLECT_XP":
            GoToCollectXP();
            break;
        case "COLLECT_MONEY":
            GoToCollectMoney();
            break;
        case "TRANSFER":
            Utils.GoToTransfer();
            break;
        case "STADIUM":
            GoToBuilding(eBuildingType.STADIUM);
            break;
        case "BASE":
            GoToBuilding(eBuildingType.BASE);
            break;
        case "OFFICE":
            GoToBuilding(eBuildingType.OFFICE);
            break;
        case "GUILD_HOUSE":
            GoToBuilding(eBuildingType.GUILD_HOUSE);
            break;
        case "JOIN_ALLIANCE":
            if (Globals.Instance.IsJoinAllianceAvailable())
            {
                JoinAllianceDialog.Show();
            }
            else
            {
                GoToBuilding(eBuildingType.GUILD_HOUSE);
            }
            break;
        case "MASTERCLASS":
            if (Globals.Instance.IsMasterClassAvailable())
            {
                MasterClassDialog.Show();
            }
            else
            {
                // When master classes are unavailable, the player is sent to the base building. A
                // message is then shown whose label is formatted with the required level of the
                // first unmet dependency and the localised name of the base building.
                GoToBuilding(eBuildingType.BASE);
                Dependency dependency = Globals.Instance.GetFirstProblemDependency(Globals.Instance.Parms.MasterClassParms.Dependencies);
                BuildingParm baseParm = Globals.Instance.Parms.BuildParameters.Find(parm => parm.Type == eBuildingType.BASE);
                Utils.ShowMessageDialog(string.Empty, "master_class_not_available", false, true, true, "ok", null).Label.Format(dependency.RequiredLevel, Localization.Get(baseParm.Alias).String);
            }
            break;
        case "SPECIALIST":
            if (Globals.Instance.IsSpecialistsAvailable())
            {
                SpecialistsDialog.Show();
            }
            else
            {
                GoToBuilding(eBuildingType.OFFICE);
            }
            break;
        case "NEW_ZEALAND_TOURNAMENT":
            Utils.GoToWorldTour(GlobalVars.NewZealandCountryID);
            break;
        case "PAYMENTS":
            GameManager.Instance.SetState(eGameState.E_PAYMENT);
            // Here the dialog is closed after the state change.
            _content.CloseDialog();
            break;
        case "SHOP":
            GoToBuilding(eBuildingType.SHOP);
            break;
        case "TRAINING_FIELD":
            GoToBuilding(eBuildingType.TRAINING_FIELD);
            break;
        case "CHAMPIONSHIP":
            if (Globals.Instance.IsChampionshipAvailable())
            {
                ChampionshipDialog.ShowWithRequest(0);
            }
            else
            {
                GameManager.Instance.SetState(eGameState.E_MATCH_CENTRE);
            }
            break;
        case "PVP_TOURNAMENT":
            // Being in a tournament takes precedence. Only then is the tournament list opened if
            // tournaments are available, and otherwise the match centre.
            if (Globals.Instance.State.PvPTournamentManager.IsInTournament)
            {
                Utils.ShowPvPTournament();
            }
            else if (Globals.Instance.IsPVPTournamentAvailable())
            {
                GameManager.Instance.SetState(eGameState.E_PVP_TOURS_LIST);
            }
            else
            {
                GameManager.Instance.SetState(eGameState.E_MATCH_CENTRE);
            }
            break;
        case "UNION":
            // An initialised alliance opens the management dialog for admins and owners and the
            // profile for other roles. Without one, the player goes to the join dialog if joining
            // is possible, or else to the guild house.
            if (Globals.Instance.State.Alliance.Local.IsInited)
            {
                AllianceManager alliance = Globals.Instance.State.Alliance;
                if (alliance.Role == eAllianceRoles.E_ADMIN || alliance.Role == eAllianceRoles.E_OWNER)
                {
                    AllianceDialog.Show();
                }
                else
                {
                    AllianceProfileDialog.Show(alliance.Local.ID);
                }
            }
            else if (Globals.Instance.IsJoinAllianceAvailable())
            {
                JoinAllianceDialog.Show();
            }
            else
            {
                GoToBuilding(eBuildingType.GUILD_HOUSE);
            }
            break;
        default:
            Debug.LogWarning("QuestRow OnDestinationClick() switch dont have _quest.TargetType = " + _quest.TargetType);
            break;
        }
    }

    private void GoToAnyBoost()
    {
        Building bld = null;
        Player pl = null;
        Player masterClassPlayer = null;
        int minBoostCostBuilding = GetMinBoostCostBuilding(out bld);
        int minBoostCostPlayer = GetMinBoostCostPlayer(out pl);
        int minBoostCostMasterClassPlayer = GetMinBoostCostMasterClassPlayer(out masterClassPlayer);
        int teamStaminaRegenCost = GetTeamStaminaRegenCost();
        int transferRefreshCost = GetTransferRefreshCost();
        int nextRefreshTourPrice = GetChampionshipSkipTourCost();
        InGameEvent inGameEvent = InGameEvent.NONE;
        // Picks the cheapest of six boost actions, with int.MaxValue marking an action that is not
        // available. Strict less-than means ties go to the earlier candidate in the order player,
        // building, master class, stamina, transfer, championship. For example, player 5, building
        // 5 and stamina 3 choose stamina, while player 5 and building 5 alone choose the player.
        int minCost = minBoostCostPlayer;
        // The player cost is the starting minimum, so its event is set only when a training player
        // exists.
        if (minBoostCostPlayer < int.MaxValue)
        {
            inGameEvent = InGameEvent.PLAYER_TRAINING_END;
        }
        if (minBoostCostBuilding < minCost)
        {
            minCost = minBoostCostBuilding;
            inGameEvent = InGameEvent.BUILDING_UPGRADE_END;
        }
        if (minBoostCostMasterClassPlayer < minCost)
        {
            minCost = minBoostCostMasterClassPlayer;
            inGameEvent = InGameEvent.MASTER_CLASS_TRAINING_END;
        }
        if (teamStaminaRegenCost < minCost)
        {
            minCost = teamStaminaRegenCost;
            inGameEvent = InGameEvent.SFS_TEAM_STAMINA_REFRESH;
        }
        if (transferRefreshCost < minCost)
        {
            minCost = transferRefreshCost;
            inGameEvent = InGameEvent.SFS_TRANSFER_GENERATED;
        }
        // Skipping a championship tour is never considered during a PvP tournament.
        if (!Globals.Instance.State.PvPTournamentManager.IsInTournament && nextRefreshTourPrice < minCost)
        {
            minCost = nextRefreshTourPrice;
            inGameEvent = InGameEvent.SFS_CHAMPIONSHIP_TOUR_COMPLETED;
        }
        // The InGameEvent value only records which action won. When every cost is int.MaxValue it
        // stays NONE, and the dialog is simply closed.
        switch (inGameEvent)
        {
        case InGameEvent.BUILDING_UPGRADE_END:
            CenterMenu.Instance.SelectBuilding(bld, keepSelection: false);
            _content.CloseDialog();
            break;
        case InGameEvent.SFS_TEAM_STAMINA_REFRESH:
            GameManager.Instance.SetState(eGameState.E_PLAYER_LIST);
            break;
        case InGameEvent.PLAYER_TRAINING_END:
            GameManager.Instance.SetState(eGameState.E_PLAYER_LIST);
            break;
        case InGameEvent.SFS_TRANSFER_GENERATED:
            GameManager.Instance.SetState(eGameState.E_TRANSFER);
            break;
        case InGameEvent.MASTER_CLASS_TRAINING_END:
            GameManager.Instance.SetState(eGameState.E_MASTERCLASS);
            break;
        case InGameEvent.SFS_CHAMPIONSHIP_TOUR_COMPLETED:
            GameManager.Instance.SetState(eGameState.E_CHAMPIONSHIP);
            break;
        case InGameEvent.NONE:
            _content.CloseDialog();
            break;
        }
    }

    private void GoToBuildingOrPlayerBoost()
    {
        Building bld;
        int minBoostCostBuilding = GetMinBoostCostBuilding(out bld);
        Player pl;
        int minBoostCostPlayer = GetMinBoostCostPlayer(out pl);
        // chosenCost holds the chosen cost but is not read afterwards.
        int chosenCost = int.MaxValue;
        // A tie goes to the building through the else branch. If neither exists, both references
        // end up null and the dialog closes.
        if (minBoostCostPlayer < minBoostCostBuilding)
        {
            bld = null;
            chosenCost = minBoostCostPlayer;
        }
        else
        {
            pl = null;
            chosenCost = minBoostCostBuilding;
        }
        if (bld != null)
        {
            CenterMenu.Instance.SelectBuilding(bld, keepSelection: false);
            _content.CloseDialog();
        }
        else if (pl != null)
        {
            GameManager.Instance.SetState(eGameState.E_PLAYER_LIST);
        }
        else
        {
            _content.CloseDialog();
        }
    }

    private void GoToBuildingBoost()
    {
        Building bld;
        // The returned cost is ignored; only the chosen building matters. The dialog is closed in
        // both branches.
        GetMinBoostCostBuilding(out bld);
        if (bld != null)
        {
            CenterMenu.Instance.SelectBuilding(bld, keepSelection: false);
            _content.CloseDialog();
        }
        else
        {
            _content.CloseDialog();
        }
    }

    private void GoToPlayerBoost()
    {
        GetMinBoostCostPlayer(out var pl);
        if (pl != null)
        {
            GameManager.Instance.SetState(eGameState.E_PLAYER_LIST);
        }
        else
        {
            _content.CloseDialog();
        }
    }

    private int GetMinBoostCostPlayer(out Player pl)
    {
        int minCost = int.MaxValue;
        Player player = null;
        foreach (Player candidate in Globals.Instance.State.Team.TeamList)
        {
            // Only players currently in training can be boosted. With none, the method returns
            // int.MaxValue and a null player.
            if (candidate.Process != ePlayerProcessType.E_TRAINING)
            {
                continue;
            }
            // The price comes from the remaining process time, and the first player at the lowest
            // price is kept.
            int boostCost = Globals.Instance.GetPlayerBoostCost(candidate.ProcessTime);
            if (boostCost < minCost)
            {
                player = candidate;
                minCost = boostCost;
            }
        }
        pl = player;
        return minCost;
    }

    private int GetMinBoostCostMasterClassPlayer(out Player pl)
    {
        int minCost = int.MaxValue;
        Player player = null;
        foreach (Player candidate in Globals.Instance.State.Team.TeamList)
        {
            // Only players with an active master class training are considered, priced by their
            // own finish cost.
            if (candidate.MasterClassTrainActive)
            {
                int finishMasterClassTrainCost = candidate.FinishMasterClassTrainCost;
                if (finishMasterClassTrainCost < minCost)
                {
                    player = candidate;
                    minCost = finishMasterClassTrainCost;
                }
            }
        }
        pl = player;
        return minCost;
    }

    private int GetMinBoostCostBuilding(out Building bld)
    {
        int minCost = int.MaxValue;
        Building building = null;
        foreach (Building candidate in Globals.Instance.State.Buildings)
        {
            // Only buildings that are upgrading count, priced from their remaining time.
            if (candidate.Process != eBuildProcessType.E_UPGRADING)
            {
                continue;
            }
            int buildingBoostCost = Globals.Instance.GetBuildingBoostCost(candidate.TimeLeft);
            if (buildingBoostCost < minCost)
            {
                minCost = buildingBoostCost;
                building = candidate;
            }
        }
        // Only the first stadium upgrade under construction is priced. If it is cheaper than every
        // building upgrade, the first stadium building found stands in as the target.
        bool hasStadiumUpgrade = Globals.Instance.State.StadiumUpgrades.UpgradesUnderConstruction.Count > 0;
        if (hasStadiumUpgrade)
        {
            int stadiumBoostCost = Globals.Instance.GetBuildingBoostCost(Globals.Instance.State.StadiumUpgrades.UpgradesUnderConstruction[0].TimeLeft);
            if (stadiumBoostCost < minCost)
            {
                minCost = stadiumBoostCost;
                building = Globals.Instance.FindBuildingsWithType(eBuildingType.STADIUM)[0];
            }
        }
        bld = building;
        return minCost;
    }

    private int GetTeamStaminaRegenCost()
    {
        // A stamina refresh is offered only below the show threshold, and is otherwise priced out
        // with int.MaxValue.
        if (Globals.Instance.State.Team.GetStamina() < Parameters.STAMINA_REGENERATION_SHOW_THRESHOLD)
        {
            return Globals.Instance.State.Team.GetNextStaminaRefreshPrice();
        }
        return int.MaxValue;
    }

    private int GetTransferRefreshCost()
    {
        return Globals.Instance.IsTransferAvailable() ? Globals.Instance.State.Transfer.GetNextRefreshPrice() : int.MaxValue;
    }

    private int GetChampionshipSkipTourCost()
    {
        // A tour skip is priced only when a current division exists, its match has not already
        // been bought and time is left before the next match.
        return (Globals.Instance.State.Championship.CurrentDivision != null && !Globals.Instance.State.Championship.CurrentDivision.BoughtMatch && Globals.Instance.State.Championship.CurrentDivision.NextMatchTimeLeft > 0f) ? Globals.Instance.State.Championship.CurrentDivision.GetNextRefreshPrice() : int.MaxValue;
    }

    private void GoToCollectXP()
    {
        GoToCollectRes(exp: true);
    }

    private void GoToCollectMoney()
    {
        GoToCollectRes(exp: false);
    }

    private void GoToCollectRes(bool exp)
    {
        double maxStored = 0d;
        Building building = null;
        // Only built buildings (level above 0) are compared. Starting from 0 with strict
        // greater-than means a building with nothing stored is never picked. For example, stored
        // amounts of 0, 40 and 40 select the first 40.
        foreach (Building candidate in Globals.Instance.State.Buildings)
        {
            if (candidate.Level > 0)
            {
                double stored = (exp ? candidate.UsedCapacityExperience : candidate.UsedCapacityMoney);
                if (stored > maxStored)
                {
                    maxStored = stored;
                    building = candidate;
                }
            }
        }
        // With no building holding resources, the dialog is still closed without selecting
        // anything.
        if (building != null)
        {
            CenterMenu.Instance.SelectBuilding(building, keepSelection: false);
        }
        _content.CloseDialog();
    }

    private void GoToBuilding(eBuildingType type)
    {
        // Every building target closes the quest dialog after navigation.
        Utils.GoToBuilding(type);
        _content.CloseDialog();
    }

    private void OnClick()
    {
    }

    private void UpdateTimer(ExtentionBehaviour.CallEventArgs args)
    {
        // DescriptionParam is divided by 1000 before the current time is subtracted, giving the
        // value passed to FormatTime. For example, 5,000,000 and 4,900 give 100.
        long time = _quest.DescriptionParam / 1000 - Globals.Instance.GetSelravexTime();
        TimerLabel.text = Utils.FormatTime(time, null, "time", false, null, false, 2);
    }

    private void OnDestroy()
    {
        // Mirrors the HasTimer check in the Quest setter, so only rows that subscribed to the tick
        // unsubscribe.
        if (_quest.HasTimer)
        {
            GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateTimer);
        }
    }
}

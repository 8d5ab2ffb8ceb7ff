/*
 * Drives the bottom context menu for the selected building. ShowButtons chooses a building and
 * triggers a hide. When the last button's hide tween ends, ShowTween destroys all buttons and
 * builds a fresh set from the building's type, level, build process, currency and alliance state,
 * then plays staggered slide and fade tweens. Global timer ticks refresh the booster cost on the
 * Finish Now button and the enabled state of the collect button. Building-process and alliance
 * events rebuild the set. Fields set in Start, and the shared building, stadiumUpgrade and
 * hideTweenActive state, tie these paths together.
 */
using System.Collections.Generic;
using UnityEngine;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using Mobile11x11;

public class BottomMenu : Module11x11 
{
    /// <summary>
    /// Stagger step in seconds between buttons. With four buttons, ShowTween gives delays of 0.06,
    /// 0.04, 0.02 and 0 in list order.
    /// </summary>
    private const float tweenDelay = 0.02f;

    private static BottomMenu _instance;

    private UIGrid grid;

    private SelravexUILabel label;

    private UIButton infoButton;

    private TweenAlpha labelTween;

    /// <summary>
    /// The building whose buttons are shown or pending. Null makes the next ShowTween leave the
    /// menu empty.
    /// </summary>
    private Building building;
    /// <summary>
    /// Set only by CreateButtons. When non-null, Finish Now prices and completes this stadium
    /// upgrade instead of the building's own process.
    /// </summary>
    private StadiumUpgrade stadiumUpgrade;

    /// <summary>
    /// True from HideTween until the next ShowTween. It pauses the timer-driven label updates and
    /// makes a repeated HideTween check whether to show at once.
    /// </summary>
    private bool hideTweenActive;

    private List<BuildingButton> buttons;

    /// <summary>
    /// Created once so the same delegate object is passed to AddOnFinished on each hide.
    /// </summary>
    private EventDelegate showTweenDelegate;
    /// <summary>
    /// Both references are cleared in DestroyButtons and set again by CreateButton. Unity's
    /// component null check also treats a destroyed button as false.
    /// </summary>
    private BuildingButton finishNowButton;
    private BuildingButton collectButton;
    public static BottomMenu Instance { get { return _instance; } }

    void Awake() 
    {
        _instance = this;
    }

    void Start() 
    {
        // These lookups and the buttons list exist only after Start, so ShowButtons called earlier
        // fails on buttons.Count.
        grid = Elements.Get<UIGrid>("buttons");
        label = Elements.Get<SelravexUILabel>("label");
        labelTween = Elements.Get<TweenAlpha>("label");
        infoButton = Elements.Get<UIButton>("info");
        buttons = new List<BuildingButton>();
        showTweenDelegate = new EventDelegate(ShowTween);
        
        EventDelegate.Add(infoButton.onClick, OnInfoBtnClick);

        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
        // Registered as an array, but OnDestroy removes each event one by one. A new event added
        // here must also be removed there.
        EventManager.Instance.addEventListener( 
            new InGameEvent[] 
            { 
                InGameEvent.BUILDING_UPGRADE_START,
                InGameEvent.BUILDING_UPGRADE_END,
                InGameEvent.BUILDING_UPGRADE_CANCEL,
                InGameEvent.INSIDE_UPGRADE_START,
                InGameEvent.INSIDE_UPGRADE_END
            }, OnBuildingProcessChange);
        
        // Alliance's events
        EventManager.Instance.addEventListener(new InGameEvent[] { 
                InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE,InGameEvent.UI_YOU_WAITING_TO_APPROVE,
                InGameEvent.SFS_ALLIANCE_WAS_CREATED, InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED, 
                InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, InGameEvent.UI_YOU_LEAVE_ALLIANCE, 
                InGameEvent.SFS_MY_ALLIANCE_ROLE_UPDATED_EVENT}, UpdateAllianceButtons);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
        EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_START, OnBuildingProcessChange);
        EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, OnBuildingProcessChange);
        EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_CANCEL, OnBuildingProcessChange);
        EventManager.Instance.removeEventListener(InGameEvent.INSIDE_UPGRADE_START, OnBuildingProcessChange);
        EventManager.Instance.removeEventListener(InGameEvent.INSIDE_UPGRADE_END, OnBuildingProcessChange);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, UpdateAllianceButtons);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAITING_TO_APPROVE, UpdateAllianceButtons);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_ALLIANCE_WAS_CREATED, UpdateAllianceButtons);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED, UpdateAllianceButtons);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, UpdateAllianceButtons);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_LEAVE_ALLIANCE, UpdateAllianceButtons);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_MY_ALLIANCE_ROLE_UPDATED_EVENT, UpdateAllianceButtons);
    }

    private void OnInfoBtnClick()
    {
        ConstructionDialog.Show(building, ConstructionContent.ContentType.Info);
    }

    private void OnBuildingProcessChange(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        // Rebuilds when the event content equals the shown building, or when the stadium is shown
        // and the content is any StadiumUpgrade. Stadium inner upgrades need the second case
        // because they are not the building itself.
        if(callEventArgs.Content == building
            || (building != null && building.Type == eBuildingType.STADIUM 
                && callEventArgs.Content is Mobile11x11.StadiumUpgrade) )
        {
            ShowTween();
        }
    }

    private void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        if (building!=null) //might be null - if stadium upgrade
        {
			updateFinishNowButton();
			updateCollectButton();
        }
    }

    /// <summary>
    /// Buttons are added to the grid and to buttons in call order, and that order drives the tween
    /// stagger in ShowTween and HideTween.
    /// </summary>
    private BuildingButton CreateButton(BuildingButtonType type)
    {
        BuildingButton btn = SelravexUtils.AddChild<BuildingButton>(grid.gameObject, GlobalVars.BuildingButtonPath);
        btn.Type = type;

        switch (type)
        {
            case BuildingButtonType.Build:
                UIEventListener.Get(btn.gameObject).onClick += BuildClick;
                break;
            case BuildingButtonType.Upgrade:
                eShopProblems problems = eShopProblems.E_NONE;
       
                // Icon choice: a dependency problem wins over lack of money. For example, problems
                // with both flags shows "upgrade_icon_unavailable". Any other problem keeps the
                // prefab's default icon.
                Globals.Instance.CkUpgradeAvailability(building, out problems);
                if ((problems & eShopProblems.E_DEPENDENCY_ISSUE) == eShopProblems.E_DEPENDENCY_ISSUE)
                {
                    btn.Icon.spriteName = "upgrade_icon_unavailable";
                }
                else
                if ((problems & eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) == eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY)
                {
                    btn.Icon.spriteName = "upgrade_icon_noRes";
                }

                UIEventListener.Get(btn.gameObject).onClick += UpgradeClick;
                break;
            case BuildingButtonType.Transfer:
                UIEventListener.Get(btn.gameObject).onClick += TransferClick;
                break;
            case BuildingButtonType.FinishNow:
                UIEventListener.Get(btn.gameObject).onClick += FinishNowClick;
                finishNowButton = btn;
                // Called right away so the booster cost is shown before the first timer tick.
                updateFinishNowButton();
                break;
            case BuildingButtonType.Kit:
                UIEventListener.Get(btn.gameObject).onClick += KitClick;
                break;
            case BuildingButtonType.Tactics:
                UIEventListener.Get(btn.gameObject).onClick += TacticsClick;
                break;
            case BuildingButtonType.Specialists:
                UIEventListener.Get(btn.gameObject).onClick += SpecialistsClick;
                break;
            case BuildingButtonType.CollectMoney:
            case BuildingButtonType.CollectExp:
            case BuildingButtonType.CollectUnionPoint:
                UIEventListener.Get(btn.gameObject).onClick += CollectClick;
                collectButton = btn;
                updateCollectButton();
                break;
            case BuildingButtonType.MasterClass:
                UIEventListener.Get(btn.gameObject).onClick += MasterClassClick;
                break;
            case BuildingButtonType.CreateGuild:
                UIEventListener.Get(btn.gameObject).onClick += CreateGuildClick;
                break;
            case BuildingButtonType.AdminGuild:
                UIEventListener.Get(btn.gameObject).onClick += AdminGuildClick;
                break;
            case BuildingButtonType.JoinTheGuild:
                UIEventListener.Get(btn.gameObject).onClick += JoinAllianceClick;
                break;
            case BuildingButtonType.MyGuild:
                UIEventListener.Get(btn.gameObject).onClick += AllianceProfileClick;
                break;
            case BuildingButtonType.HallOfFame:
                UIEventListener.Get(btn.gameObject).onClick += HallOfFameClick;
                break;
        }

        buttons.Add(btn);
        return btn;
    }
    
	public bool ShowProblemDependency(List<Dependency> dependencies, BuildingButton button)
	{
		// Returns true after showing a dialog filled with the required level and the localized
		// name of the first unmet dependency. Callers return early on true, so their dialog or
		// state change does not happen.
		Dependency dp = Globals.Instance.GetFirstProblemDependency(dependencies);
		if (dp != null) 
		{
            var parm = Globals.Instance.Parms.BuildParameters.Find(b => b.Type == dp.Type);
            Utils.ShowMessageDialog(string.Empty, 
                button.NotAvailableAlias, false, true, true, "ok", 
                null).Label.Format(dp.RequiredLevel, Localization.Get(parm.Alias).String);
			return true;
		}		
		return false;
	}
    
	private void AdminGuildClick(GameObject go)
	{
	    Debug.Log("[BottomMenu] AdminGuildClick(GameObject go)");
	    AllianceDialog.Show();
	}
    
	private void AllianceProfileClick(GameObject go)
	{
	    Debug.Log("[BottomMenu] AllianceProfileClick(GameObject go)");
        AllianceProfileDialog.Show(Globals.Instance.State.Alliance.Local.ID);
	}
    
	private void CreateGuildClick(GameObject go)
	{
	    // Blocked by alliance dependencies first; only then is the create-alliance dialog shown.
	    if(ShowProblemDependency(Globals.Instance.Parms.AllianceParam.Dependencies, go.GetComponent<BuildingButton>())) return;
        Debug.Log("[BottomMenu] CreateGuildClick(GameObject go)");
        CreateAllianceDialog.Show();
	}
    
    private void JoinAllianceClick(GameObject btnObj)
    {
        Debug.Log("[BottomMenu] JoinAllianceClick(GameObject go)");
        JoinAllianceDialog.Show();
    }

    private void updateFinishNowButton()
    {
        if (finishNowButton && !hideTweenActive)
        {
			// Uses the stadium upgrade's remaining time when one was chosen in CreateButtons,
			// otherwise the building's own TimeLeft.
			finishNowButton.IconLabel.Format("booster_icon_big", Globals.Instance.GetBuildingBoostCost(stadiumUpgrade!=null? stadiumUpgrade.TimeLeft : building.TimeLeft));
        }
    }
    
    private void updateCollectButton()
    {
        if (collectButton && !hideTweenActive)
        {
			// Enabled only when the stored amount of the generator's own currency reaches 1. For
			// example, a money generator at UsedCapacityMoney 0.6 stays disabled. The cast relies
			// on collect buttons being created only for ResourceGenerator buildings.
			bool enabled = 	((building as ResourceGenerator).Currency == eCurrency.E_MONEY && (building as ResourceGenerator).UsedCapacityMoney >= 1.0d)
				|| 	((building as ResourceGenerator).Currency == eCurrency.E_XP && (building as ResourceGenerator).UsedCapacityExperience >= 1.0d)
					|| 	((building as ResourceGenerator).Currency == eCurrency.E_UNION_POINTS && (building as ResourceGenerator).UsedCapacityUnionPoints >= 1.0d);
			collectButton.ButtonEnabled = enabled;				
        }
    }

    private void BuildClick(GameObject btnObj)
    {
        ConstructionDialog.Show(building, ConstructionContent.ContentType.Upgrade);
    }

    private void UpgradeClick(GameObject btnObj)
    {
        // For the stadium, StadiumUpgradeDialog opens if any inner upgrade is unlocked at the
        // current stadium level and not yet maxed. For example, StadiumLevel 2, building level 3,
        // upgrade at level 1 of 3 opens it. If none qualifies, the normal construction dialog
        // opens.
        if (building.Type == eBuildingType.STADIUM)
        {
            foreach (var parm in Globals.Instance.Parms.StadiumUpgradesParms.Upgrades)
            {
                var upgrade = Globals.Instance.State.StadiumUpgrades.GetByType(parm.Type);
                if (parm.StadiumLevel <= (int)building.Level && 
                    (upgrade == null ||  upgrade.Level < parm.Levels.Count))
                {
                    StadiumUpgradeDialog.Show();
                    return;
                }

            }
        }
        ConstructionDialog.Show(building, ConstructionContent.ContentType.Upgrade);
    }

    private void TransferClick(GameObject btnObj)
    {
        if(ShowProblemDependency(Globals.Instance.Parms.TransferDependencies, btnObj.GetComponent<BuildingButton>())) return;
        CenterMenu.Instance.unselectBuilding();
        GameManager.Instance.SetState(eGameState.E_TRANSFER);
    }

    private void FinishNowClick(GameObject btnObj)
    {
		// The cost is recomputed at click time, so it matches the current remaining time even if
		// the label lags a tick.
		int boostCost = Globals.Instance.GetBuildingBoostCost(stadiumUpgrade!=null? stadiumUpgrade.TimeLeft : building.TimeLeft);
        if (boostCost > Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST))
		{
            // If the player has fewer boosters than the cost, only a problem dialog is shown and
            // nothing is finished.
            Utils.ShowProblemDialog(eShopProblems.E_NOT_ENOUGH_BOOSTERS);
        }
        else
		{
			if (stadiumUpgrade != null)
			{
				Globals.Instance.FinishPartBuildingProcess(stadiumUpgrade.Parm, boostCost);
			}
			else  
			{
	        	Globals.Instance.FinishBuildingProcess(building, boostCost);
			}
		} 
    }
    
    private void KitClick(GameObject btnObj)
    {
        ChooseFormDialog.Show();
    }

    private void TacticsClick(GameObject btnObj)
    {
        GameManager.Instance.SetState(eGameState.E_TEAM_TACTICS);
    }

    private void SpecialistsClick(GameObject btnObj)
    {
        SpecialistsDialog.Show();
    }

    private void CollectClick(GameObject btnObj)
    {
        // The bubble collected belongs to CenterMenu's selected building, not to this.building.
        // The button state is refreshed right after.
        if(collectButton.ScaleScript.enabled)
        {
            CenterMenu.Instance.SelectedBuilding.ResBubble.Collect();
            updateCollectButton();
        }
    }

    private void MasterClassClick(GameObject btnObj)
    {
        if(ShowProblemDependency(Globals.Instance.Parms.MasterClassParms.Dependencies, btnObj.GetComponent<BuildingButton>())) return;
        MasterClassDialog.Show();
    }

    private void HallOfFameClick(GameObject btnObj)
    {
        HallOfFameDialog.Show();
    }

    /// <summary>
    /// shows the buttons for specified building
    /// </summary>
    /// <param name="b"></param>
    /// <param name="checkBuilding">
    /// when true and b is the building whose buttons are already shown,
    /// the buttons are hidden instead of being shown again.
    /// </param>
    public void ShowButtons(Building b, bool checkBuilding = true)
    {
        // When buttons are already shown, or b is null, the menu hides first; the finished hide
        // calls ShowTween for the new building. With checkBuilding, picking the shown building
        // again sets building to null, so the menu closes instead of reopening.
        if (buttons.Count > 0 || b == null)
        {
            building = checkBuilding && (building == b) ? null : b;
            HideTween();
        }
        else
        {
            // Nothing is shown yet, so the new set is built and animated in without a hide.
            building = b;
            ShowTween();
        }
    }

    public void RemoveButtons()
    {
        // Passing null hides the buttons; the ShowTween chained to the hide then builds nothing.
        ShowButtons(null);
    }

    public void UpdateAllianceButtons(ExtentionBehaviour.CallEventArgs arg)
    {
        // Only a building whose Name is "GuildHouse" reacts to alliance changes; for others these
        // events do nothing.
        if (building != null && building.Name == "GuildHouse")
        {
            UpdateButtons();
        }
    }

    public void UpdateButtons()
    {
        // Rebuilds instantly without the hide animation.
        ShowTween();
    }

    private void ShowTween()
    {
        // Clearing happens before the building check, so a null building leaves an empty grid and
        // clears hideTweenActive.
        DestroyButtons();
        hideTweenActive = false;
        if (building != null)
        {
            CreateButtons();

            grid.Reposition();
            // At level 0 the label shows only the building's name alias; otherwise it formats name
            // and level through "bottom_menu_building_info".
            if (building.Level == 0)
            {
                label.Alias = building.Parm.Alias;
            }
            else
            {
                label.Alias = "bottom_menu_building_info";
                label.Format(Localization.Get(building.Parm.Alias).String, building.Level);
            }
            Utils.UpdateAnchors(infoButton.gameObject);
            for (int i = 0; i < buttons.Count; i++)
            {
                // Both tweens keep x fixed at the grid slot set by Reposition, so they must run
                // after grid.Reposition and only move the other axes.
                buttons[i].FirstTween.from.x = buttons[i].transform.localPosition.x;
                buttons[i].FirstTween.to.x = buttons[i].FirstTween.from.x;
                buttons[i].SecondTween.from.x = buttons[i].FirstTween.from.x;
                buttons[i].SecondTween.to.x = buttons[i].FirstTween.from.x;
                buttons[i].FirstTween.delay = tweenDelay * (buttons.Count - 1 - i);
                buttons[i].FirstTween.PlayForward();
                buttons[i].AlphaTween.delay = buttons[i].FirstTween.delay;
                buttons[i].AlphaTween.PlayForward();
            }
            labelTween.PlayForward();
        }
    }

    private void HideTween()
    {
        // The first call disables colliders so no button can be clicked while it animates out.
        if (!hideTweenActive)
        {
            hideTweenActive = true;
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].GetComponent<Collider>().enabled = false;
                buttons[i].FirstTween.delay = 0;
                // Buttons whose first tween is still enabled reverse it. The others reverse their
                // second tween with the same stagger by index.
                if (buttons[i].FirstTween.enabled)
                {
                    buttons[i].AlphaTween.delay = 0;
                    buttons[i].FirstTween.PlayReverse();
                }
                else
                {
                    // If the first button's first tween is still enabled, the delay is reduced by
                    // the tween's duration; for example, i = 2 and duration 0.3 give 0.04 - 0.3 =
                    // -0.26.
                    buttons[i].SecondTween.delay = tweenDelay * i - (buttons[0].FirstTween.enabled ? buttons[i].SecondTween.duration : 0);
                    buttons[i].AlphaTween.delay = buttons[i].SecondTween.delay;
                    buttons[i].SecondTween.PlayReverse();
                }
                buttons[i].AlphaTween.PlayReverse();
            }
            labelTween.PlayReverse();
            if (buttons.Count > 0)
            {
                // Once the last button's first tween finishes reversing, ShowTween rebuilds for
                // whatever building is set then. With no buttons, nothing is scheduled.
                buttons[buttons.Count - 1].FirstTween.AddOnFinished(showTweenDelegate);
            }
        }
        else if (buttons.Count > 0 && buttons[buttons.Count - 1].FirstTween.value == buttons[buttons.Count-1].FirstTween.from)
        {
            ShowTween();
        }
    }

    private void CreateButtons()
    {
        // A level-0 generator gets no collect button. A currency other than the three listed also
        // adds none.
        if (building is ResourceGenerator && building.Level > 0)
        {
            switch ((building as ResourceGenerator).Currency)
            {
                case eCurrency.E_MONEY:
                    CreateButton(BuildingButtonType.CollectMoney);
                    break;
                case eCurrency.E_UNION_POINTS:
                    CreateButton(BuildingButtonType.CollectUnionPoint);
                    break;
                case eCurrency.E_XP:
                    CreateButton(BuildingButtonType.CollectExp);
                    break;
            }
        }
#region FinishNow btn for building under Stadium Upgrade Construction
        stadiumUpgrade = null;
		// A precondition: building must be non-null here; ShowTween checks it before calling.
		if (building.Process == eBuildProcessType.E_UPGRADING) // upgrade building inner upgrade 
		{
			if (building.Type == eBuildingType.STADIUM 
				&& Globals.Instance.State.StadiumUpgrades.UpgradesUnderConstruction.Count > 0
				&& Globals.Instance.State.StadiumUpgrades.UpgradesUnderConstruction[0].TimeLeft < building.TimeLeft) // for correct view due to Boost Cost 
			{
				stadiumUpgrade = Globals.Instance.State.StadiumUpgrades.UpgradesUnderConstruction[0];
			}			
            CreateButton(BuildingButtonType.FinishNow);
		}
        else if (building.Level == 0) // level up building
        {
            CreateButton(BuildingButtonType.Build);
        }
        else if (building.Level < building.Parm.Upgrades.Count - 1)
        {
            CreateButton(BuildingButtonType.Upgrade);
        }

		// This excludes the E_UPGRADING case handled above, so at most one Finish Now button is
		// created.
		if (building.Type == eBuildingType.STADIUM 
			&& building.Process != eBuildProcessType.E_UPGRADING
				&& Globals.Instance.State.StadiumUpgrades.UpgradesUnderConstruction.Count > 0)
		{
			stadiumUpgrade = Globals.Instance.State.StadiumUpgrades.UpgradesUnderConstruction[0];
            CreateButton(BuildingButtonType.FinishNow);
		}
#endregion
		        
        // Only one of these three type branches can match, and the stadium gets Hall of Fame at
        // any level.
        if (building.Type == eBuildingType.OFFICE && building.Level > 0)
        {
            BuildingButton bb = CreateButton(BuildingButtonType.Transfer);
            bb.ButtonEnabled = Globals.Instance.IsTransferAvailable();
            CreateButton(BuildingButtonType.Specialists);
        }
        else if (building.Type == eBuildingType.STADIUM)
        {
            CreateButton(BuildingButtonType.HallOfFame);
        }
        else if (building.Type == eBuildingType.BASE && building.Level > 0)
        {
            BuildingButton bb = CreateButton(BuildingButtonType.MasterClass);
            bb.ButtonEnabled = Globals.Instance.IsMasterClassAvailable();
        }
        
        if (building.Type == eBuildingType.GUILD_HOUSE)
        {
            if(Globals.Instance.State.Alliance.Local.IsInited)
            {
                // Any role other than E_MEMBER gets the admin button. Members get the profile
                // button, plus the join button while their request waits for approval.
                if(Globals.Instance.State.Alliance.Role != eAllianceRoles.E_MEMBER)
                {
                    CreateButton(BuildingButtonType.AdminGuild);

                } else
                {
                    CreateButton(BuildingButtonType.MyGuild);
                    if (Globals.Instance.State.Alliance.Local.WaitingForApprove)
                    {
                        CreateButton(BuildingButtonType.JoinTheGuild);
                    }
                }
            } else if (building.Level >= 1)
            {
                CreateButton(BuildingButtonType.JoinTheGuild);
                BuildingButton bb = CreateButton(BuildingButtonType.CreateGuild);
                bb.ButtonEnabled = Globals.Instance.IsCreateAllianceAvailable();
            }
        }
    }

    private void DestroyButtons()
    {
        finishNowButton = null;
        collectButton = null;
        // Removes every child of the grid, not only tracked buttons. The loop ends because
        // NGUITools.Destroy unparents the child right away, which makes childCount fall.
        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
        }
        buttons.Clear();
    }
}

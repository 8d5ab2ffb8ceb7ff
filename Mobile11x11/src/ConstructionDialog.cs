/*
 * Opens the construction dialog for a building, hosting a ConstructionContent, or for a stadium
 * upgrade part, hosting ConstructionStadiumUpgradeContent, and adds one green purchase button. For
 * a building in Upgrade mode it listens for BUILDING_UPGRADE_END and re-runs the content's
 * CheckUpgrade, adding the button once the upgrade becomes available; OnDestroy removes that
 * listener. Pressing the button re-checks the shop problems, then shows a money or builder problem
 * dialog, or performs the upgrade and closes.
 */
using UnityEngine;

public class ConstructionDialog : MainDialog
{
	public enum eConstructContentType
	{
		E_BUILDING,
		E_STADIUM_UPGRADE
	}

    private ConstructionContent _constructionContent;
    private ConstructionStadiumUpgradeContent _constStadUpgradeContent;

    public static void Show(Mobile11x11.Building building, ConstructionContent.ContentType type = ConstructionContent.ContentType.Upgrade)
    {
        // Mount can return null, in which case no dialog is set up.
        ConstructionDialog dialog = SelravexUIRoot.Instance.Mount<ConstructionDialog>("construction_dialog");
        if (dialog != null)
            dialog.Init(building, type);
    }

    public static void Show(Mobile11x11.StadiumUpgradeParm stadiumUpgradeParm)
    {
        var dialog = SelravexUIRoot.Instance.Mount<ConstructionDialog>("construction_dialog");
        if (dialog != null)
            dialog.Init(stadiumUpgradeParm);
    }

    protected override void OnDestroy()
	{
		base.OnDestroy();
		// Removed even in Info mode, where no listener was added.
		EventManager.Instance.removeEventListener (InGameEvent.BUILDING_UPGRADE_END, this.CheckUpgrade);
	}

    protected override void Awake()
    {
        base.Awake();
        openSound = GlobalVars.SoundFoldUnfoldWindow;
        closeSound = GlobalVars.SoundFoldUnfoldWindow;
    }

    private void Init(Mobile11x11.Building building, ConstructionContent.ContentType type)
    {
        CreateDialog();

        // Info mode gets the info title, an unbuilt building (level 0) the construction title, and
        // any other the upgrade title.
        if (type == ConstructionContent.ContentType.Info)
            Title = "building_info_title";
        else if (building.Level == 0)
            Title = "construction_dialog_title";
        else
            Title = "upgrade_dialog_title";

		this._constructionContent = AddContent<ConstructionContent>(GlobalVars.ConstructionContentPath);
        if (type == ConstructionContent.ContentType.Upgrade)
			EventManager.Instance.addEventListener (InGameEvent.BUILDING_UPGRADE_END, this.CheckUpgrade);
		
        bool isUpgradeAvailable = _constructionContent.Init(building, type);
        // The third padding value is 40 when a button follows and 60 when none does.
        SetContentPad(70, 70, isUpgradeAvailable ? 40 : 60, 50);
		
        if (isUpgradeAvailable)
            AddButtons(_constructionContent.Building.NextUpgrade.Money, eConstructContentType.E_BUILDING);
    }

    private void Init(Mobile11x11.StadiumUpgradeParm stadiumUpgradeParm)
    {
        CreateDialog();
        Title = "upgrade_stadium_upgrade_dialog_title";
        _constStadUpgradeContent = AddContent<ConstructionStadiumUpgradeContent>(GlobalVars.ConstructionStadiumUpgradeContentPath);
        _constStadUpgradeContent.Init(stadiumUpgradeParm);
        SetContentPad(70, 70, 105, 50);
        var stadiumUpgrade = Mobile11x11.Globals.Instance.State.StadiumUpgrades.GetByType(stadiumUpgradeParm.Type);
        // With no state entry for this stadium part the price is 0, and the button then shows the
        // plain "upgrade" text.
        AddButtons(stadiumUpgrade != null ? stadiumUpgrade.GetNextLevelUpgradePrice() : 0, eConstructContentType.E_STADIUM_UPGRADE);
    }

    private void AddButtons(int upgradePrice, eConstructContentType type)
    {
        DialogButton upgrade = Utils.CreateDialogButton();
        upgrade.tag = "TutorialConstructMoney";
        upgrade.Type = ButtonType.DialogGreen;

        switch (type)
        {
            case eConstructContentType.E_BUILDING:
                EventDelegate.Add(upgrade.Button.onClick, ConstructionMoneyBuilding);
                break;
            case eConstructContentType.E_STADIUM_UPGRADE:
                EventDelegate.Add(upgrade.Button.onClick, ConstructionMoneyStadiumUpgrade);
                break;
            default:
                break;
        }

        upgrade.Width = 632;
        upgrade.Height = 174;
        upgrade.Label.fontSize = 64;
        upgrade.Label.Alias = "image_value58";
        upgrade.Label.DefaultImageOffsetY = 6;
        // The button does not close the dialog itself; the handlers call DestroyDialog only after
        // a successful upgrade.
        upgrade.CloseDialogOnClick = false;
        upgrade.Sound = null;

        DialogButton[] buttons = new DialogButton[1] { upgrade };

        AddButtons(buttons);

        // The label is formatted after AddButtons, replacing the placeholder alias with the money
        // icon and price, or with "upgrade" when the price is 0.
        if (upgradePrice > 0)
            upgrade.Label.Format("money_icon_big", upgradePrice);
        else
            upgrade.Label.Alias = "upgrade";
    }

    /// <summary>
    /// Adds the button only the first time the upgrade becomes available while no buttons exist; a
    /// button already shown is never removed here.
    /// </summary>
    private void CheckUpgrade(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        _constructionContent.CheckUpgrade();
        if (_constructionContent.IsUpgradeAvailable && buttons == null)
        {
            AddButtons(_constructionContent.Building.NextUpgrade.Money, eConstructContentType.E_BUILDING);
            UpdateSize();
        }
    }

    private void ConstructionMoneyBuilding()
    {
        Mobile11x11.eShopProblems problems;
        Mobile11x11.Globals.Instance.CkUpgradeAvailability(_constructionContent.Building, out problems);

        // A money shortage opens the resources dialog with this method passed as the callback.
        if ((problems & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) != 0)
        {
            NotEnoughResourcesDialog.Show(Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY, _constructionContent.Building, ConstructionMoneyBuilding);
        }
        else if ((problems & Mobile11x11.eShopProblems.E_NOT_ENOUGH_BUILDER) != 0)
        {
            Utils.ShowProblemDialog(problems);
            return;
        }
        else
        {
            // Only the money and builder flags are checked here; the button exists only after
            // CheckUpgrade found no dependency or manager-level problem.
            Mobile11x11.Globals.Instance.UpgradeBuilding(_constructionContent.Building);
            DestroyDialog();
        }
    }

    private void ConstructionMoneyStadiumUpgrade()
    {
        Mobile11x11.eShopProblems problems;
        Mobile11x11.Globals.Instance.CkStadiumUpgradeAvailability(_constStadUpgradeContent.StadiumUpgradeParm, out problems);
        // Same sequence as the building case, applied to the hosted stadium upgrade part.
        if ((problems & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) != 0)
        {
            NotEnoughResourcesDialog.Show(Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY, _constStadUpgradeContent.StadiumUpgradeParm, ConstructionMoneyStadiumUpgrade);
        }
        else if ((problems & Mobile11x11.eShopProblems.E_NOT_ENOUGH_BUILDER) != 0)
        {
            Utils.ShowProblemDialog(problems);
            return;
        }
        else
        {
            Mobile11x11.Globals.Instance.UpgradeStadiumPart(_constStadUpgradeContent.StadiumUpgradeParm);
            DestroyDialog();
        }
    }
}

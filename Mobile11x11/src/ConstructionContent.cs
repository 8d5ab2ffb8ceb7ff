/*
 * Fills a construction panel for one building in Upgrade or Info mode and reports whether the
 * upgrade can be bought. Init runs the setup steps in a fixed order. InitBuilding stores the
 * building and mode, which every later step reads through LevelForInfo, LeftImage and the bar
 * flags. InitInfoLabel must run before InitDependency, which reads the label's visibility and
 * height, and InitPlayerSlotsBar and InitTime must run before InitNewOpportunities, which checks
 * the slots bar and moves the time widget. With the right-image layout, each step moves its widget
 * to a fixed NOT_GEN position, and CheckUpgrade, run by Init and again by the owning dialog, shows
 * the first blocking problem and sets IsUpgradeAvailable.
 */
using UnityEngine;
using Mobile11x11;
using Selravex.UI;
using System;

public class ConstructionContent : MonoBehaviour
{
    /// <summary>
    /// Upgrade previews the next level, with construction time, next-value markers and purchase
    /// checks; Info shows the current level with plain bar values.
    /// </summary>
    public enum ContentType
    {
        Upgrade,
        Info
    }

    [Header("Building")]
    [SerializeField]
    private SelravexUILabel buildingNameLabel;

    [SerializeField]
    private SelravexUILabel buildingLevelLabel;

    [SerializeField]
    private SelravexUILabel buildingInfoLabel;

    [SerializeField]
    private SelravexUILabel buildingCountLabel;

    [SerializeField]
    private GameObject buildingContainer;

    [Header("New Opportunities")]
    [SerializeField]
    private SelravexUILabel newBuildingsLabel;

	[SerializeField]
	private SelravexUILabel newUpgradesLabel;

    [Header("Time")]
    [SerializeField]
    private GameObject time;

    [SerializeField]
    [Header("Dependency")]
    private SelravexUISprite dependencyContainer;

    [SerializeField]
    private SelravexUILabel dependencyLabel;

    [SerializeField]
    [Header("Resource Bar")]
    private ProgressBar resourcePerHourBar;

    [SerializeField]
    private SelravexUISprite moneyIcon;

    [SerializeField]
    private SelravexUISprite xpIcon;

	[SerializeField]
	private SelravexUISprite upIcon;

    [SerializeField]
    private SelravexUISprite resourcePerHourNextSprite;

    [SerializeField]
    private SelravexUILabel resourcePerHourTextLabel;

    [SerializeField]
    private SelravexUILabel resourcePerHourLabel;

    [Header("Limit Bar")]
    [SerializeField]
    private ProgressBar resourceLimitBar;

    [SerializeField]
    private SelravexUISprite resourceLimitNextSprite;

    [SerializeField]
    private SelravexUILabel resourceLimitLabel;

    [Header("Player Slots Bar")]
    [SerializeField]
    private ProgressBar playerSlotsBar;

    [SerializeField]
    private SelravexUISprite playerSlotsNextSprite;

    [SerializeField]
    private SelravexUILabel playerSlotsLabel;

    private Mobile11x11.Building _building;
    private ContentType _contentType;

    /// <summary>
    /// Positions and widths used only when RightImage is true; the left-image layout keeps the
    /// prefab's own positions.
    /// </summary>
    private static readonly Vector3 NOT_GEN_HEADER = new Vector3();
    private static readonly Vector3 NOT_GEN_LEVEL = new Vector3(0.0f, -86.0f);
    private static readonly Vector3 NOT_GEN_BUILDING_IMAGE = new Vector3(924.0f, 0.0f);
    private static readonly Vector3 NOT_GEN_INFO_TEXT = new Vector3(0.0f, -175.0f);
    private static readonly int NOT_GEN_INFO_TEXT_WIDTH = 875;
    private static readonly Vector3 NOT_GEN_TIME = new Vector3(924.0f, -486.0f);
    private static readonly Vector3 NOT_GEN_DEPENDENCY = new Vector3(769.0f, -563.0f);
    /// <summary>
    /// Vertical gap kept between the bottom of the info text and the dependency container.
    /// </summary>
    private static readonly int DEPENDENCY_PAD = 50;
    /// <summary>
    /// Applied to both the bar foreground and its next-value sprite: 687 for money, 654 for union
    /// points and XP.
    /// </summary>
    private static readonly int RESOURCE_BAR_NEXT_MONEY_WIDTH = 687;
    private static readonly int RESOURCE_BAR_NEXT_XP_WIDTH = 654;

    /// <summary>
    /// True for any resource generator, and for BASE or OFFICE once the shown level is above 1;
    /// e.g. a BASE previewed for upgrade to level 2 gets the left image, while a level 1 BASE in
    /// Info mode gets the right one.
    /// </summary>
    private bool LeftImage
    {
        get
        {
			return _building.ResourceType == eBuildResourceType.E_RESOURCE_GENERATOR ||
                   _building.Type == eBuildingType.BASE && LevelForInfo > 1 ||
                   _building.Type == eBuildingType.OFFICE && LevelForInfo > 1;
        }
    }

    private bool RightImage
    {
        get { return !LeftImage; }
    }

    private bool HasResourceAndLimitBar
    {
        get { return _building.ResourceType == eBuildResourceType.E_RESOURCE_GENERATOR; }
    }

    /// <summary>
    /// Holds only for a BASE whose shown level is above 1, because LeftImage requires that for
    /// non-generators.
    /// </summary>
    public bool HasPlayerSlotsBar
    {
        get { return _building.Type == eBuildingType.BASE && LeftImage; }
    }

    /// <summary>
    /// Holds for BASE or OFFICE once their shown level is above 1, the same condition under which
    /// LeftImage is true for them.
    /// </summary>
    private bool HasNewOpportunities
    {
        get { return (_building.Type == eBuildingType.BASE || _building.Type == eBuildingType.OFFICE) && LeftImage; }
    }

    /// <summary>
    /// In Upgrade mode this reads NextUpgrade, so that upgrade must exist; in Info mode it is the
    /// building's current level.
    /// </summary>
    private int LevelForInfo
    {
        get { return _contentType == ContentType.Upgrade ? _building.NextUpgrade.Level : _building.Level; }
    }

	public Mobile11x11.Building Building
	{
		get
		{
			return this._building;
		}
	}

	/// <summary>
	/// Stays false in Info mode; in Upgrade mode it starts true and CheckUpgrade clears it when a
	/// dependency or manager-level problem is found.
	/// </summary>
	private bool _upgradeAvailable;
	public bool IsUpgradeAvailable
	{
		get
		{
			return this._upgradeAvailable;
		}
	}

    /// <summary>
    /// Returns whether a purchase button should be offered, which is always false in Info mode
    /// because CheckUpgrade runs only for Upgrade.
    /// </summary>
    public bool Init(Mobile11x11.Building building, ContentType type)
    {
        InitBuilding(building, type);
        InitBuildingImage();
        InitInfoLabel();
        InitResourceBar();
        InitLimitBar();
        InitPlayerSlotsBar();
        InitTime();
        InitNewOpportunities();
        InitDependency();
		// Set before CheckUpgrade so that the no-problem branch and the problem branches both
		// start from a known value; InitDependency has just hidden the container, so CheckUpgrade
		// will fill it on this first call.
		this._upgradeAvailable = this._contentType == ContentType.Upgrade;
        if (type == ContentType.Upgrade)
            CheckUpgrade();
        return this._upgradeAvailable;
    }

    /// <summary>
    /// Must run first, since the other Init steps read _building and _contentType through the
    /// properties.
    /// </summary>
    private void InitBuilding(Mobile11x11.Building building, ContentType type)
    {
        this._building = building;
        this._contentType = type;
        buildingNameLabel.Alias = building.Parm.Alias;

        // The level label is hidden only for an unbuilt building (level 0) in Info mode.
        buildingLevelLabel.gameObject.SetActive(type == ContentType.Upgrade || building.Level > 0);
        int levelForInfo = LevelForInfo;
        buildingLevelLabel.Format(levelForInfo);

        // Count of built buildings of this type over the number of parameter entries of this type,
        // e.g. 2 built of 3 defined gives "2 / 3"; a type with one entry hides the label.
        int buildingCount = Globals.Instance.GetBuildCountOfType(building.Type);
        int maxBuildingCount = Globals.Instance.Parms.BuildParameters.FindAll(b => b.Type == building.Type).Count;
        buildingCountLabel.gameObject.SetActive(maxBuildingCount > 1);
        buildingCountLabel.text = buildingCount + " / " + maxBuildingCount;

        if (RightImage)
        {
            buildingNameLabel.transform.localPosition = NOT_GEN_HEADER;
            buildingLevelLabel.transform.localPosition = NOT_GEN_LEVEL;
        }
    }

    private void InitBuildingImage()
    {
		// The image is drawn for LevelForInfo, so an upgrade preview shows the next level's look.
		Utils.AddBuildingImageBox(buildingContainer).SetBuildingImage(this._building, LevelForInfo);

        if (RightImage)
        {
            buildingContainer.transform.localPosition = NOT_GEN_BUILDING_IMAGE;
        }
    }

    private void InitInfoLabel()
    {
        // In Upgrade mode, BASE and OFFICE hide the description once the current level is above 2
        // (e.g. upgrading 3 to 4); in every other case the label keeps its existing active state.
        if (_contentType == ContentType.Upgrade)
        {
            if (_building.Type == eBuildingType.BASE || _building.Type == eBuildingType.OFFICE)
            {
                buildingInfoLabel.gameObject.SetActive(_building.Level <= 2);
            }
        }

        if (RightImage)
        {
            buildingInfoLabel.transform.localPosition = NOT_GEN_INFO_TEXT;
            buildingInfoLabel.width = NOT_GEN_INFO_TEXT_WIDTH;
        }

        buildingInfoLabel.Alias = _building.Parm.Desciption;
    }

    /// <summary>
    /// Lists what the shown level of BASE or OFFICE makes available, then lays out the list table,
    /// the time row and the building image so they do not overlap.
    /// </summary>
    private void InitNewOpportunities()
    {
        newBuildingsLabel.gameObject.SetActive(HasNewOpportunities);
        newUpgradesLabel.gameObject.SetActive(HasNewOpportunities);
        if (HasNewOpportunities)
        {
            Mobile11x11.Building[] buildings = GetDependedBuildings(_building.Type, LevelForInfo);
            Mobile11x11.Building[] upgrades  = GetDependedUpgrades(_building.Type, LevelForInfo);
            InitNewOpportunityLabel(newBuildingsLabel, buildings);
            InitNewOpportunityLabel(newUpgradesLabel, upgrades);
            UITable parent = newBuildingsLabel.transform.parent.GetComponent<UITable>();
            // With no slots bar the table is moved 20 units down in local space.
            if (!this.playerSlotsBar.gameObject.activeSelf)
                parent.transform.localPosition -= Vector3.up * 20;
            // The time widget becomes the table's last row so Reposition stacks it under the
            // labels; its world y afterwards is the lower of old and new, so it can move down but
            // never up.
            var time_oldPos = time.transform.position;
            if (time.activeSelf)
            {
                time.transform.parent = parent.transform;
                time.transform.SetAsLastSibling();
            }
            parent.Reposition();
            var time_newPos = time.transform.position;
            time_newPos.y = Mathf.Min(time_oldPos.y, time_newPos.y);
            time.transform.position = time_newPos;
            // If the table's bottom lies below the image's bottom it is raised by the difference,
            // e.g. table bottom -400 and image bottom -350 move it up by 50.
            Bounds parentBounds = NGUIMath.CalculateAbsoluteWidgetBounds(parent.transform);
            Bounds buildingBounds = NGUIMath.CalculateAbsoluteWidgetBounds(this.buildingContainer.transform);
            if (parentBounds.min.y < buildingBounds.min.y)
            {
                float deltaY = buildingBounds.min.y - parentBounds.min.y;
                parent.transform.position += Vector3.up * deltaY;
            }
        }
    }

    /// <summary>
    /// Adds each building in the game state whose Parm[1] dependencies require the given type at
    /// exactly the given level; the break keeps each building from being added twice.
    /// </summary>
    private static Mobile11x11.Building[] GetDependedBuildings(eBuildingType type, int level)
    {
        System.Collections.Generic.List<Mobile11x11.Building> buildings = new System.Collections.Generic.List<Mobile11x11.Building>();
        foreach (Mobile11x11.Building building in Globals.Instance.State.Buildings)
        {
            foreach (Dependency dependency in building.Parm[1].Dependencies)
            {
                if (dependency.Type == type && dependency.RequiredLevel == level)
                {
                    buildings.Add(building);
                    break;
                }
            }
        }
        return buildings.ToArray();
    }

    /// <summary>
    /// Upgrade entries at level 1 or lower are skipped, and the break only leaves the dependency
    /// loop, so a building is added once for each matching upgrade entry and can appear more than
    /// once.
    /// </summary>
    private static Mobile11x11.Building[] GetDependedUpgrades(eBuildingType type, int level)
    {
        System.Collections.Generic.List<Mobile11x11.Building> buildings = new System.Collections.Generic.List<Mobile11x11.Building>();
        foreach (Mobile11x11.Building building in Globals.Instance.State.Buildings)
        {
            foreach (var upgrade in building.Parm.Upgrades)
            {
				if (upgrade.Level <= 1)
					continue;
                foreach (Dependency dependency in upgrade.Dependencies)
                {
                    if (dependency.Type == type && dependency.RequiredLevel == level)
                    {
                        buildings.Add(building);
                        break;
                    }
                }
            }
        }
        return buildings.ToArray();
    }

    /// <summary>
    /// Hides the label when the list is empty; otherwise writes the comma-separated localized names
    /// indented past the icon, wrapping only between names.
    /// </summary>
    private static void InitNewOpportunityLabel(UILabel label, Mobile11x11.Building[] buildings)
    {
        label.gameObject.SetActive(buildings.Length > 0);
        if (!label.gameObject.activeSelf)
            return;
        string[] names = Array.ConvertAll(buildings, building => Localization.Get(building.Parm.Alias).String);
        string textNames = String.Join(", ", names);
        label.UpdateNGUIText();
        // UpdateNGUIText loads this label's font settings into NGUIText, so the space width is
        // measured in the label's own font.
        float charWidth = NGUIText.CalculatePrintedSize(" ").x;
        // The label's first child is taken as the icon label whose width the indent must clear.
        UILabel autoIcon = label.transform.GetChild(0).GetComponent<UILabel>();
        int iconWidth = autoIcon.width;
        // Number of leading spaces covering the icon plus half a space, rounded up; e.g. icon
        // width 60 and space width 20 give (60 + 10) / 20 = 3.5, so 4 spaces.
        string align = new string(' ', Mathf.CeilToInt(((float)iconWidth + charWidth / 2) / charWidth ));
        // Spaces inside names become underscores so wrapping cannot split a name, while ",_" is
        // restored to ", " so lines can break only after a comma.
        label.text = align + textNames.Replace(' ', '_').Replace(",_", ", ");
        // processedText is the wrapped result; underscores are turned back into spaces and the
        // space left at the start of each continuation line is dropped.
        label.text = label.processedText.Replace('_', ' ').Replace("\n ", "\n");
    }

    /// <summary>
    /// The time row is shown only in Upgrade mode; the construction time is cast to int before
    /// formatting, dropping any fraction.
    /// </summary>
    private void InitTime()
    {
        time.SetActive(_contentType == ContentType.Upgrade);
        if (time.activeSelf)
        {
            SelravexUILabel timeLabel = time.GetComponentInChildren<SelravexUILabel>();
            timeLabel.Format(Utils.FormatTime((int)_building.NextUpgrade.ConstructionTime, checkTimeParts: false));
        }

        if (RightImage)
        {
            time.transform.localPosition = NOT_GEN_TIME;
        }
    }

    /// <summary>
    /// The container always starts hidden here; only CheckUpgrade shows it, after filling its text.
    /// </summary>
    private void InitDependency()
    {
        dependencyContainer.gameObject.SetActive(false);

        // With the description hidden, the container moves up to the description's y so no empty
        // gap remains.
        if (!buildingInfoLabel.gameObject.activeSelf)
        {
            Vector3 position = dependencyContainer.transform.localPosition;
            position.y = buildingInfoLabel.transform.localPosition.y;
            dependencyContainer.transform.localPosition = position;
            return;
        }
            

        // Need call ProcessText() because buildingInfoLabel.height return incorrect value for declared width
        buildingInfoLabel.ProcessText();

        if (RightImage)
        {
            // Right layout: x is fixed, and y is the lower of the text bottom minus the pad and
            // -563; e.g. label y -175 and height 200 give -425, so -563 wins, while height 400
            // gives -625.
            Vector3 position = new Vector3(NOT_GEN_DEPENDENCY.x, 0.0f);
            position.y = Mathf.Min(buildingInfoLabel.transform.localPosition.y - buildingInfoLabel.height - DEPENDENCY_PAD, NOT_GEN_DEPENDENCY.y);
            dependencyContainer.transform.localPosition = position;
        }
        else
        {
            Vector3 position = dependencyContainer.transform.localPosition;
            // Left layout keeps the container's x and places it the pad below the description's
            // bottom.
            position.y = buildingInfoLabel.transform.localPosition.y - buildingInfoLabel.height - DEPENDENCY_PAD;
            dependencyContainer.transform.localPosition = position;
        }
    }

    /// <summary>
    /// Chooses one currency for the per-hour bar, fills it for the current and last levels (plus
    /// next in Upgrade mode), then sets the matching caption, icon and bar width.
    /// </summary>
    private void InitResourceBar()
    {
        resourcePerHourBar.gameObject.SetActive(HasResourceAndLimitBar);

        if (!resourcePerHourBar.gameObject.activeSelf)
            return;

        // The cast relies on buildings flagged as resource generators being ResourceGenerator
        // instances, since HasResourceAndLimitBar is the only guard.
        ResourceGenerator resourceGenerator = _building as ResourceGenerator;
        eCurrency currency;
        // The currency flags are tested in priority order: money, then union points, with XP as
        // the fallback; e.g. a money and XP generator shows money.
        if ((resourceGenerator.Currency & eCurrency.E_MONEY) != 0)
            currency = eCurrency.E_MONEY;
        else if ((resourceGenerator.Currency & eCurrency.E_UNION_POINTS) != 0)
            currency = eCurrency.E_UNION_POINTS;
        else
            currency = eCurrency.E_XP;

        float valueProductPerHour = resourceGenerator.ProductPerHour(currency);
        float lastValueProductPerHour = resourceGenerator.LastUpgradeProductPerHour(currency);
        if (_contentType == ContentType.Upgrade)
        {
            float nextValueProductPerHour = resourceGenerator.NextUpgradeProductPerHour(currency);
            InitBar(_building, resourcePerHourBar, resourcePerHourNextSprite, resourcePerHourLabel, valueProductPerHour, lastValueProductPerHour, nextValueProductPerHour);
        }
        else
        {
            InitBar(resourcePerHourBar, resourcePerHourNextSprite, resourcePerHourLabel, valueProductPerHour, lastValueProductPerHour);
        }

        if (currency == eCurrency.E_MONEY)
        {
            resourcePerHourTextLabel.Alias = "resource_per_hour_money";
            InitResourceBarIcon(moneyIcon);
            resourcePerHourBar.foregroundWidget.width = RESOURCE_BAR_NEXT_MONEY_WIDTH;
            resourcePerHourNextSprite.width = RESOURCE_BAR_NEXT_MONEY_WIDTH;
        }
        else if (currency == eCurrency.E_UNION_POINTS)
        {
            resourcePerHourTextLabel.Alias = "resource_per_hour_unionpoints";
            InitResourceBarIcon(upIcon);
            resourcePerHourBar.foregroundWidget.width = RESOURCE_BAR_NEXT_XP_WIDTH;
            resourcePerHourNextSprite.width = RESOURCE_BAR_NEXT_XP_WIDTH;
        }
        else
        {
            resourcePerHourTextLabel.Alias = "resource_per_hour_xp";
            InitResourceBarIcon(xpIcon);
            resourcePerHourBar.foregroundWidget.width = RESOURCE_BAR_NEXT_XP_WIDTH;
            resourcePerHourNextSprite.width = RESOURCE_BAR_NEXT_XP_WIDTH;
        }
    }

    /// <summary>
    /// Shows only the icon passed in and hides the other two.
    /// </summary>
    private void InitResourceBarIcon(UISprite sprite)
    {
        moneyIcon.gameObject.SetActive(moneyIcon == sprite);
        xpIcon.gameObject.SetActive(xpIcon == sprite);
        upIcon.gameObject.SetActive(upIcon == sprite);
    }

    /// <summary>
    /// Same currency choice as the resource bar, but the values are storage capacities; the long
    /// values are passed on as float parameters.
    /// </summary>
    private void InitLimitBar()
    {
        resourceLimitBar.gameObject.SetActive(HasResourceAndLimitBar);

        if (!resourceLimitBar.gameObject.activeSelf)
            return;

        ResourceGenerator resourceGenerator = _building as ResourceGenerator;
        eCurrency currency;
        if ((resourceGenerator.Currency & eCurrency.E_MONEY) != 0)
            currency = eCurrency.E_MONEY;
        else if ((resourceGenerator.Currency & eCurrency.E_UNION_POINTS) != 0)
            currency = eCurrency.E_UNION_POINTS;
        else
            currency = eCurrency.E_XP;

        long value = resourceGenerator.CapacityResource(currency);
        long lastValue = resourceGenerator.LastUpgradeCapacityResource(currency);
        
        if (_contentType == ContentType.Upgrade)
        {
            long nextValue = resourceGenerator.NextUpgradeCapacityResource(currency);
            InitBar(_building, resourceLimitBar, resourceLimitNextSprite, resourceLimitLabel, value, lastValue, nextValue);
        }
        else
        {
            InitBar(resourceLimitBar, resourceLimitNextSprite, resourceLimitLabel, value, lastValue);
        }
    }

    /// <summary>
    /// Values come from the club base found in the globals, not from _building; VIP bonus slots are
    /// added to all three values, so the shown difference reflects only the upgrade.
    /// </summary>
    private void InitPlayerSlotsBar()
    {
        playerSlotsBar.gameObject.SetActive(HasPlayerSlotsBar);

        if (!HasPlayerSlotsBar)
            return;

        Mobile11x11.ClubBase club = Globals.Instance.FindBuildingWithType(eBuildingType.BASE) as Mobile11x11.ClubBase;
        VipRanks vipRank = Globals.Instance.State.VipRank;
        int value = club.GetMaxPlayers() + vipRank.BonusSlots;
        int lastValue = club.GetMaxPlayersOnLastUpgrade() + vipRank.BonusSlots;

        if (_contentType == ContentType.Upgrade)
        {
            int nextValue = club.GetMaxPlayersOnNextUpgrade() + vipRank.BonusSlots;
            InitBar(_building, playerSlotsBar, playerSlotsNextSprite, playerSlotsLabel, value, lastValue, nextValue);
        }
        else
        {
            InitBar(playerSlotsBar, playerSlotsNextSprite, playerSlotsLabel, value, lastValue);
        }
    }

    /// <summary>
    /// The bar spans up to the last upgrade's value and is filled to the current value; the
    /// next-level marker and "+difference" label are added on top.
    /// </summary>
    private static void InitBar(Mobile11x11.Building building, ProgressBar bar, UISprite nextSprite, UILabel valueLabel, float value, float lastValue, float nextValue)
    {
        bar.EndValue = lastValue;
        bar.CurrentValue = value;
        InitNextSprite(bar, nextSprite, nextValue);
        InitBarLabel(building, valueLabel, value, nextValue);
    }

    /// <summary>
    /// Info variant: the next-value sprite is hidden and the label shows only the current value.
    /// </summary>
    private static void InitBar(ProgressBar bar, UISprite nextSprite, UILabel valueLabel, float value, float lastValue)
    {
        bar.EndValue = lastValue;
        bar.CurrentValue = value;
        nextSprite.gameObject.SetActive(false);
        valueLabel.text = value.ToString();
    }

    /// <summary>
    /// Temporarily swaps the bar's foreground to the next sprite so the bar sizes that sprite for
    /// the next value, then restores the foreground and current value; skipped when the sprite is
    /// inactive.
    /// </summary>
    private static void InitNextSprite(ProgressBar bar, UIWidget nextSprite, float nextValue)
    {
        if (nextSprite.gameObject.activeSelf)
        {
            UIWidget fw = bar.foregroundWidget;
            double currentValue = bar.CurrentValue;
            bar.foregroundWidget = nextSprite;
            bar.CurrentValue = nextValue;
            bar.foregroundWidget = fw;
            bar.CurrentValue = currentValue;
        }
    }

    /// <summary>
    /// A built building shows current plus gain, e.g. 100 and next 150 give "100+50"; at level 0
    /// only the gain "50" is shown.
    /// </summary>
    private static void InitBarLabel(Mobile11x11.Building building, UILabel label, float value, float nextValue)
    {
        float dif = nextValue - value;
        if (building.Level > 0)
            label.text = value.ToString() + "+" + dif.ToString();
        else
            label.text = dif.ToString();
    }

    /// <summary>
    /// Closes the dialog and then goes to the building type of the first unmet dependency, so a
    /// problem dependency must exist when this is clicked.
    /// </summary>
    public void DependencyClick()
    {
        GetComponentInParent<MainDialog>().DestroyDialog(null);
        Dependency dependency = Globals.Instance.GetFirstProblemDependency(_building);
        Utils.GoToBuilding(dependency.Type);
    }
    
	/// <summary>
	/// A dependency problem takes precedence over a manager-level problem; while the container is
	/// already visible, its text and the flag are left as they are, and only a check with neither
	/// problem hides it and sets the flag true.
	/// </summary>
	public void CheckUpgrade ()
	{
		eShopProblems problems;
		Globals.Instance.CkUpgradeAvailability(_building, out problems);
		if ((problems & eShopProblems.E_DEPENDENCY_ISSUE) != 0)
		{
			if (!this.dependencyContainer.gameObject.activeSelf)
            {
				Dependency firstProblem = Globals.Instance.GetFirstProblemDependency(_building);
				// The first parameter entry of the required type supplies the localized name shown
				// with the required level.
				BuildingParm parm = Globals.Instance.Parms.BuildParameters.Find(b => b.Type == firstProblem.Type);
				this.dependencyLabel.Alias = "dependency_text";
				this.dependencyLabel.Format(new object[]
				{
					Localization.Get(parm.Alias).String,
					firstProblem.RequiredLevel
				});
				this.dependencyContainer.gameObject.SetActive(true);
				this._upgradeAvailable = false;
            }
		}
		else if ((problems & eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0)
		{
			if (!this.dependencyContainer.gameObject.activeSelf)
			{

				Dependency firstProblemDependencyMgr = Globals.Instance.GetFirstProblemDependencyMgr(_building);
				this.dependencyLabel.Alias = "dependency_mgr_text";
                this.dependencyLabel.Format("manager_icon_big");
                // Formatting with the icon key fills ImagesInfo, and its first sprite receives the
                // required manager level text at font size 66.
                SelravexUISprite icon = this.dependencyLabel.ImagesInfo[0].Sprite;
                Utils.SetManagerLevelText(icon, (int)firstProblemDependencyMgr.Managerlevel, fontSize: 66);
				this.dependencyContainer.gameObject.SetActive(true);
				this._upgradeAvailable = false;
			}
		}
		else
		{
            this.dependencyContainer.gameObject.SetActive(false);
			this._upgradeAvailable = true;
        }
	}

}

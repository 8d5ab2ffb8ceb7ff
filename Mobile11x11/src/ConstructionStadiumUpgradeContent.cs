/*
 * Fills a stadium-upgrade panel for the next level of one upgrade type. Init reads the owned level
 * from game state and derives the next level. It then sets the name, level, image and cooldown
 * from that level's parameters. Finally it calls AddBonusBars, which adds one ResourceBar per
 * positive bonus and moves the time label according to how many bars there are. The public
 * properties hold meaningful values only after Init.
 */
using Mobile11x11;
using UnityEngine;
using Selravex.UI;
using Selravex;

public class ConstructionStadiumUpgradeContent : MonoBehaviour
{
    [SerializeField]
    private SelravexUILabel _upgradeNameLabel;
    [SerializeField]
    private SelravexUILabel _upgradeLevelLabel;
	[SerializeField]
    private SelravexUILabel _timeLabel;

    [SerializeField]
    private GameObject _upgradeContainer;

    [SerializeField]
    private SelravexUISprite _upgradeImage;


    [SerializeField]
    private GameObject _imagePanel;

    [SerializeField]
    private UIGrid _resourceBarsGrid;

    private StadiumUpgradeParm _stadiumUpgradeParm;
    private int _nextUpgradeLevel;

    /// <summary>
    /// Set only when the upgrade is already owned, that is, when the next level is above 1.
    /// </summary>
    StadiumUpgradeLevelParm upgradeLevelParm;
    StadiumUpgradeLevelParm nextUpgradeLevelParm;


    public StadiumUpgradeParm StadiumUpgradeParm
    {
        get
        {
            return _stadiumUpgradeParm;
        }
    }
    public int NextUpgradeLevel
    {
        get
        {
            return _nextUpgradeLevel;
        }
    }

    public void Init(StadiumUpgradeParm stadiumUpgradeParm)
    {

        _stadiumUpgradeParm = stadiumUpgradeParm;

        StadiumUpgrade stadiumUpgrade = Globals.Instance.State.StadiumUpgrades.GetByType(_stadiumUpgradeParm.Type);
        // With no owned record the next level is 1; if level 2 is owned, it is 3.
        _nextUpgradeLevel = stadiumUpgrade != null ? (int)stadiumUpgrade.Level + 1 : 1;

        _upgradeNameLabel.Alias = _stadiumUpgradeParm.NameAlias;
        _upgradeLevelLabel.Format(_nextUpgradeLevel);
        // The sprite name is taken directly from the upgrade type's enum name.
        _upgradeImage.spriteName = _stadiumUpgradeParm.Type.ToString();

        // Guarded because stadiumUpgrade is null exactly when the next level is 1.
        if(_nextUpgradeLevel > 1)
        {
            upgradeLevelParm = _stadiumUpgradeParm.GetLevelParm((int)stadiumUpgrade.Level);
        }

        nextUpgradeLevelParm = _stadiumUpgradeParm.GetLevelParm(_nextUpgradeLevel);

        // Shows the cooldown of the level being bought, not of the owned one.
        _timeLabel.Format(Utils.FormatTime(nextUpgradeLevelParm.Cooldown, null, "time", false));


        AddBonusBars();
    }

    void AddBonusBars()
    {
        // Counts the bars created so the time label can be placed below them.
        int counter = 0;
        if (nextUpgradeLevelParm.Fans > 0)
        {
            CreateResourceBar(eCurrency.E_FANS);
            counter++;
        }
        if (nextUpgradeLevelParm.ExpBonus > 0)
        {
            CreateResourceBar(eCurrency.E_XP);
            counter++;
        }
        if (nextUpgradeLevelParm.MoneyBonus > 0)
        {
            CreateResourceBar(eCurrency.E_MONEY);
            counter++;
        }
        if (nextUpgradeLevelParm.PvPBonus > 0)
        {
            CreateResourceBar(eCurrency.E_PVP_RATING);
            counter++;
        }

        // Only counts of 3 and 1 move the label; with 2 or 4 bars (for example Fans and ExpBonus
        // both positive) it keeps its prefab position.
        if (counter == 3)
        {
            _timeLabel.transform.localPosition = new Vector2(956, -750);
        }
        else if(counter == 1)
        {
            _timeLabel.transform.localPosition = new Vector2(956, -415);
        }
    }

    void CreateResourceBar(eCurrency resource)
    {
        // Each bar is parented under the grid; it receives the next level, which ResourceBar uses
        // to show the current value plus this level's gain.
        ResourceBar bar = _resourceBarsGrid.gameObject.AddChild<ResourceBar>(GlobalVars.ResourceBarPath);
        bar.Init(resource, _stadiumUpgradeParm, nextUpgradeLevelParm.Level);
    }
}

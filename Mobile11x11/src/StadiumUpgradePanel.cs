/*
 * Shows one stadium upgrade: title, image, next level, the fans it gives, any XP, money and PvP
 * bonuses, and one button. Init is called after instantiation; it creates the button, fills the
 * panel and subscribes to upgrade and manager XP events, which OnDestroy removes. The button shows
 * one of three states: the price or "upgrade" when the manager level allows it, a locked state
 * with the required manager level when it does not, or a countdown with the booster cost while an
 * upgrade is running.
 */
using System;
using System.Linq;
using Selravex.UI;
using UnityEngine;
using Selravex.Utils;
using Mobile11x11;
using Selravex;

public class StadiumUpgradePanel : MonoBehaviour
{

	[SerializeField]
	private SelravexUILabel _titleLabel;

	[SerializeField]
	private SelravexUISprite _image;

	[SerializeField]
	private SelravexUILabel _levelLabel;

	[SerializeField]
	private UIGrid _rewardGrid;

	[SerializeField]
	private SelravexUILabel _fansLabel;

	[SerializeField]
	private SelravexUILabel _expLabel;

	[SerializeField]
	private SelravexUILabel _moneyLabel;

	[SerializeField]
	private SelravexUILabel _pvpPointsLabel;

	[SerializeField]
	private DialogButtonCreator _upgradeButtonCreator;
	private DialogButton _upgradeButton;
	
	/// <summary>
	/// Set to false only by DisableUpgrade; SetButton applies it whenever the manager level would
	/// otherwise enable the button.
	/// </summary>
	private bool _upgradeEnabled = true;

	private StadiumUpgradeParm _upgradeParm;
	private StadiumUpgrade _upgrade;
	private UILabel managerNumberLevel;
	/// <summary>
	/// The level this panel offers; it stays 1 while there is no upgrade record.
	/// </summary>
	private int nextUpgradeLevel = 1;

	public UIGrid RewardGrid
	{
		get
		{
			return _rewardGrid;
		}
	}
	
	public void Init(StadiumUpgradeParm upgradeParm)
	{
		_upgradeParm = upgradeParm;

		_upgradeButton = _upgradeButtonCreator.CreateButton();
		EventDelegate.Add(_upgradeButton.Button.onClick, OnUpgradeButtonClick);

		_titleLabel.Alias = _upgradeParm.NameAlias;
		_image.spriteName = _upgradeParm.Type.ToString();

		UpdatePanel();
		EventManager.Instance.addEventListener(InGameEvent.INSIDE_UPGRADE_START, UpdatePanel);
		EventManager.Instance.addEventListener(InGameEvent.INSIDE_UPGRADE_END, UpdatePanel);
		EventManager.Instance.addEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, OnManagerXPChange);
	}

	/// <summary>
	/// While a timed upgrade runs, a click spends boosters to finish it, or shows the
	/// not-enough-boosters problem when the cost exceeds the balance. Otherwise, a click opens the
	/// construction dialog for this upgrade.
	/// </summary>
	private void OnUpgradeButtonClick()
	{
		if (_upgrade != null && _upgrade.TimeLeft > 0)
		{
			var cost = Globals.Instance.GetBuildingBoostCost(_upgrade.TimeLeft);
			if (cost > Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST))
				Utils.ShowProblemDialog(eShopProblems.E_NOT_ENOUGH_BOOSTERS, 0, true);
			else
				Globals.Instance.FinishPartBuildingProcess(_upgradeParm, cost);
		}
		else
		{
			ConstructionDialog.Show(_upgradeParm);
		}
	}

	private void UpdatePanel(ExtentionBehaviour.CallEventArgs arg = null)
	{
		// Runs from Init with a null argument, and on upgrade events only for this panel's upgrade
		// while it has levels left. _upgrade is looked up here because GetByType can return null
		// for an upgrade with no record.
		if(arg == null || (arg.Content == _upgrade && (int)_upgrade.Level < _upgradeParm.Levels.Count))
		{
			if(_upgrade == null)
				_upgrade = Globals.Instance.State.StadiumUpgrades.GetByType(_upgradeParm.Type);
			// For example, held level 2 gives next level 3.
			nextUpgradeLevel = _upgrade != null ? (int)_upgrade.Level + 1 : 1;
			_levelLabel.Format(nextUpgradeLevel.ToString());

			var levelParm = _upgradeParm.GetLevelParm(nextUpgradeLevel);

			_fansLabel.gameObject.SetActive(true);
			_fansLabel.Format(levelParm.Fans, "fans_icon");
			// Format places a template sprite for "fans_icon". The template is hidden, and a
			// kit-coloured FansIcon is scaled to the template's scaled size: a 40-wide template
			// over an 80-wide background gives an x scale of 0.5. The icon is then shifted right
			// by half the template width.
			var templateSprite = _fansLabel.ImagesInfo[0].Sprite;
			templateSprite.gameObject.SetActive(false);
			var fansIcon = _fansLabel.gameObject.AddChild<FansIcon>(GlobalVars.FansIconPath);
			fansIcon.Kit = Globals.Instance.State.Team.Kit;
			fansIcon.transform.localScale = new Vector3(
				templateSprite.width * templateSprite.transform.localScale.x / fansIcon.Bg.width,
				templateSprite.height * templateSprite.transform.localScale.y / fansIcon.Bg.height,
				1);
			fansIcon.transform.localPosition = new Vector3(templateSprite.transform.localPosition.x + templateSprite.width / 2,
				templateSprite.transform.localPosition.y);
			fansIcon.gameObject.AdjustDepth(templateSprite.depth, true);

			// Each bonus label is switched on only when its value is positive.
			var bonus = levelParm.ExpBonus;
			if(bonus > 0)
			{
				_expLabel.gameObject.SetActive(true);
				_expLabel.Format(bonus, "xp_icon_big");
			}
			bonus = levelParm.MoneyBonus;
			if(bonus > 0)
			{
				_moneyLabel.gameObject.SetActive(true);
				_moneyLabel.Format(bonus, "money_icon_big");
			}
			bonus = levelParm.PvPBonus;
			if (bonus > 0)
			{
				_pvpPointsLabel.gameObject.SetActive(true);
				_pvpPointsLabel.Format(bonus, "Cup");
			}

			_rewardGrid.Reposition();

			// A running upgrade shows the countdown and refreshes it on each global tick.
			// Otherwise, the tick listener is removed and SetButton chooses the label.
			if (_upgrade != null && _upgrade.TimeLeft > 0)
			{
				_upgradeButton.Label.Alias = "string_image_value58";
				UpdateTime();
				GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdateTime);
			}
			else
			{
				GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateTime);
				SetButton();
			}
		}
	}

	/// <summary>
	/// Redoes the button after an XP change unless a timed upgrade is running.
	/// </summary>
	private void OnManagerXPChange(ExtentionBehaviour.CallEventArgs arg)
	{
		if(_upgrade == null || _upgrade.TimeLeft == 0) SetButton();
	}

	/// <summary>
	/// If the next level needs a higher manager level, the button is disabled without greying its
	/// images and shows the manager icon with the required level. Otherwise, that level label is
	/// destroyed and the button shows the price with a money icon, or "upgrade" when the level is
	/// free, and takes _upgradeEnabled.
	/// </summary>
	private void SetButton()
	{
		if (_upgradeParm.GetLevelParm(nextUpgradeLevel).ManagerLevel > Globals.Instance.State.ManagerLevel)
		{
			_upgradeButton.Label.Alias = "need_image58";
			_upgradeButton.Label.Format("manager_icon_big");
			if (managerNumberLevel == null)
			{
				// Clones the label's second child UILabel onto the manager icon sprite, pivoted at
				// the bottom near the icon's right edge; this happens only once.
				managerNumberLevel = _upgradeButton.Label.GetComponentsInChildren<UILabel>()[1];
				managerNumberLevel = NGUITools.AddChild(_upgradeButton.Label.ImagesInfo[0].Sprite.gameObject, managerNumberLevel.gameObject).GetComponent<UILabel>();
				managerNumberLevel.fontSize = 40;
				managerNumberLevel.pivot = UIWidget.Pivot.Bottom;
				managerNumberLevel.transform.localPosition = new Vector3(_upgradeButton.Label.ImagesInfo[0].Sprite.width/2 - 4, 4 );
			}
			managerNumberLevel.text = _upgradeParm.GetLevelParm(nextUpgradeLevel).ManagerLevel.ToString();
			_upgradeButton.GrayscaleImagesOnDisable = false;
			_upgradeButton.ButtonEnabled = false;
		}
		else
		{
			if (managerNumberLevel != null)
			{
				NGUITools.Destroy(managerNumberLevel.gameObject);
				managerNumberLevel = null;
			}
			if (_upgradeParm.GetLevelParm(nextUpgradeLevel).Price > 0)
			{
				_upgradeButton.Label.Alias = "image_value58";
				_upgradeButton.Label.Format("money_icon_big", _upgrade.GetNextLevelUpgradePrice());
			}
			else
			{
				_upgradeButton.Label.Alias = "upgrade";
			}
			_upgradeButton.GrayscaleImagesOnDisable = true;
			_upgradeButton.ButtonEnabled = _upgradeEnabled;
		}
	}

	/// <summary>
	/// Shows the remaining time and the booster cost to finish, recomputed from TimeLeft on every
	/// tick.
	/// </summary>
	private void UpdateTime(ExtentionBehaviour.CallEventArgs arg = null)
	{
		_upgradeButton.Label.Format(Utils.FormatTime((int)_upgrade.TimeLeft, trancate: false, pFontAlias: "time"),
			"booster_icon_big",
			Globals.Instance.GetBuildingBoostCost(_upgrade.TimeLeft));
	}

	public StadiumUpgrade Upgrade
	{
		get
		{
			return _upgrade;
		}
	}
	
	/// <summary>
	/// Can run before Init; the flag then takes effect when SetButton runs.
	/// </summary>
	public void DisableUpgrade()
	{
		_upgradeEnabled = false;
		if(_upgradeButton != null)
		{
			_upgradeButton.ButtonEnabled = false;
		}
	}

	private void OnDestroy()
	{
		GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateTime);
		EventManager.Instance.removeEventListener(InGameEvent.INSIDE_UPGRADE_START, UpdatePanel);
		EventManager.Instance.removeEventListener(InGameEvent.INSIDE_UPGRADE_END, UpdatePanel);
		EventManager.Instance.removeEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, OnManagerXPChange);
	}

	/// <summary>
	/// Tags the first reward entry, and the icon of the second one, for the tutorial. The second
	/// entry needs a SelravexUILabel with at least one image.
	/// </summary>
	public void SetupForTutor()
	{		
		_rewardGrid.GetChild(0).tag = "TutorialStadiumUpgrade1";
		if (_rewardGrid.GetChild(1) != null)
			_rewardGrid.GetChild(1).GetComponent<SelravexUILabel>().ImagesInfo[0].Sprite.tag = "TutorialStadiumUpgrade2";
	}
}

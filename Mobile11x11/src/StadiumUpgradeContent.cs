/*
 * Builds the stadium upgrade screen: one panel for each upgrade unlocked by the stadium's level
 * and not yet maxed, a fans bar toward the stadium's next level, and money and booster counters.
 * Awake creates everything and subscribes to game events, and OnDestroy removes those handlers.
 * When the player's fans reach the next level's requirement, UpdateFans closes the owning dialog
 * and opens the construction dialog instead. UpdateFans and OnBuildingUpgradeStart close the
 * dialog through dlg, which the owning dialog assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;
using Selravex.Utils;
using Selravex;

public class StadiumUpgradeContent : MonoBehaviour
{
	/// <summary>
	/// The help label shows only for stadium levels 2 through 3 inclusive. When it shows, panels
	/// are made taller, the scroll view's top moves down by 120 and the table moves down by 45.
	/// </summary>
	private const int HELP_LABEL_MAX_STADIUM_LEVEL = 3;
	private const int HELP_LABEL_MIN_STADIUM_LEVEL = 2;
	private const float SCROLL_VIEW_HELP_LABEL_OFFSET = 120;
	private const float TABLE_HELP_LABEL_OFFSET = 45;
	private const int UPGRADE_PANEL_HELP_LABEL_HEIGHT = 1060;

	[SerializeField]
	private SelravexUIScrollView _scrollView;

	[SerializeField]
	private UITable _table;

	[SerializeField]
	private SelravexUISprite _bottom;

	[SerializeField]
	private ProgressBar _fansBar;
	
	[SerializeField]
	private SelravexUILabel _fansLabel;

	[SerializeField]
	private SelravexUILabel _helpLabel;


	private ValueItem moneyItem;
	private ValueItem boosterItem;
	private Building stadium;
	private List<StadiumUpgradePanel> panelsList;
	private bool _showHelpLabel;

	[NonSerialized]
	public StadiumUpgradeDialog dlg;

	private void Awake()
	{
		stadium = Globals.Instance.FindBuildingsWithType(eBuildingType.STADIUM)[0];
		moneyItem = _bottom.gameObject.AddChild<ValueItem>(GlobalVars.ValueItemPath);
		moneyItem.ValueType = ValueItem.Type.Money;
		moneyItem.SetSize(340);
		moneyItem.Button.gameObject.SetActive(false);
		moneyItem.transform.localPosition = new Vector3(20, 0);

		boosterItem = _bottom.gameObject.AddChild<ValueItem>(GlobalVars.ValueItemPath);
		boosterItem.ValueType = ValueItem.Type.Booster;
		boosterItem.SetSize(290);
		// Places the booster counter 20 units right of the money background's right edge. For
		// example, money at x=20 with a 340-wide background puts the booster at 20+340+20=380.
		boosterItem.transform.localPosition = new Vector3(moneyItem.transform.localPosition.x + moneyItem.Bg.width + 20, 0);

		var fansIcon = _fansBar.gameObject.AddChild<FansIcon>(GlobalVars.FansIconPath);
		fansIcon.Kit = Globals.Instance.State.Team.Kit;
		fansIcon.gameObject.AdjustDepth(5, true);

		int stadiumLevel = (int) Globals.Instance.State.GetBuilding(eBuildingType.STADIUM).Level;
		// For example, stadium level 2 or 3 shows the help label, while level 1 or 4 does not.
		_showHelpLabel = stadiumLevel >= HELP_LABEL_MIN_STADIUM_LEVEL && stadiumLevel <= HELP_LABEL_MAX_STADIUM_LEVEL;

		panelsList = new List<StadiumUpgradePanel>();
		
		foreach(var parm in Globals.Instance.Parms.StadiumUpgradesParms.Upgrades)
		{
			var upgrade = Globals.Instance.State.StadiumUpgrades.GetByType(parm.Type);
			// Skips upgrades that need a higher stadium level. Of the rest, it keeps those with no
			// record (null) and those below their last level.
			if(parm.StadiumLevel <= (int)stadium.Level)
			{

				if(upgrade == null || upgrade.Level < parm.Levels.Count)
				{
					var panel = _table.gameObject.AddChild<StadiumUpgradePanel>(GlobalVars.StadiumUpgradePanelPath);

					if (_showHelpLabel)
					{
						panel.GetComponent<UIWidget>().height = UPGRADE_PANEL_HELP_LABEL_HEIGHT;
					}
					
					panel.Init(parm);
					panelsList.Add(panel);
					// The offered level is one past the held level, or 1 when there is no record.
					var levelParm = parm.GetLevelParm(upgrade != null ? (int)upgrade.Level + 1 : 1);

					// Names are seven-digit strings, so they compare by value as text. Panels
					// locked by manager level get 9000000 plus the required level (e.g. 9000012),
					// which compares above any price name such as 0001500.
					if(levelParm.ManagerLevel > Globals.Instance.State.ManagerLevel)
					{panel.gameObject.name = (levelParm.ManagerLevel + 9000000).ToString("0000000");}
					else
					{panel.gameObject.name = (levelParm.Price).ToString("0000000");}
				}
			}
		}

		_table.Reposition();
		// Tutorial tags go on the second child of the repositioned table, so they need at least
		// two children.
		if (_table.GetChildList().Count > 1)
			_table.GetChildList()[1].GetComponent<StadiumUpgradePanel>().SetupForTutor();

		UpdateFans();
		UpdateResources();
		// Sets the current value again after UpdateFans and before SmoothUpdate is turned on
		// below.
		_fansBar.CurrentValue = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_FANS);
		InitFansLabel();
		// Refreshes the label on each smooth step so the numbers follow the animation.
		_fansBar.OnSmoothUpdate += InitFansLabel;
		_fansBar.SmoothUpdate = true;

		_helpLabel.gameObject.SetActive(_showHelpLabel);

		EventManager.Instance.addEventListener(InGameEvent.FANS_COUNT_CHANGE, UpdateFans);
		EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_START, OnBuildingUpgradeStart);
		EventManager.Instance.addEventListener(InGameEvent.INSIDE_UPGRADE_END, OnInsideUpgrade);
		// Registers one handler for both currency events; OnDestroy removes them one at a time.
		EventManager.Instance.addEventListener(new InGameEvent[]{InGameEvent.MONEY_COUNT_CHANGE,InGameEvent.BOOST_COUNT_CHANGE}, UpdateResources);
	}

	private void Start()
	{
		// Runs after Awake has filled the table. It resets the scroll view first and then applies
		// the help-label offsets.
		_scrollView.ResetPosition();
		if (_showHelpLabel)
		{
			_scrollView.panel.topAnchor.Set(1f, -SCROLL_VIEW_HELP_LABEL_OFFSET);
			_table.transform.localPosition -= new Vector3(0, TABLE_HELP_LABEL_OFFSET);
		}
	}
	

	/// <summary>
	/// Removes any previous fans icon, then formats the help label with the fan count. The sprite
	/// that the format creates for "fans_icon" is replaced with a kit-coloured FansIcon that takes
	/// the same pivot, size and position.
	/// </summary>
	private void SetHelpLabel(int fans)
	{
		var oldFansSprite = _helpLabel.GetComponentInChildren<FansIcon>();
		if (oldFansSprite != null)
			Destroy(oldFansSprite.gameObject);
		
		_helpLabel.Format("fans_icon", fans);
		var templateFansSprite = _helpLabel.GetComponentInChildren<SelravexUISprite>();
		// If the localized text has no image slot, no sprite is created and the label keeps text
		// only.
		if (templateFansSprite == null)
		{
			Debug.LogWarning("Stadium upgrade Help label error - possible error in localization");
			return;
		}

		oldFansSprite = _helpLabel.gameObject.AddChild<FansIcon>(GlobalVars.FansIconPath);
		var oldUIWidget = oldFansSprite.GetComponent<UIWidget>();
		var templateUIWidget = templateFansSprite.GetComponent<UIWidget>();
		oldUIWidget.pivot = templateFansSprite.GetComponent<UIWidget>().pivot;
		oldUIWidget.height = templateUIWidget.height;
		oldUIWidget.width = templateUIWidget.width;
		var uiWidgets = oldFansSprite.GetComponentsInChildren<UIWidget>();
		// Gives every widget inside the icon the template's pivot and size and centres it on the
		// icon.
		foreach (var widget in uiWidgets)
		{
			widget.pivot = oldUIWidget.pivot;
			widget.transform.localPosition = Vector3.zero;
			widget.height = oldUIWidget.height;
			widget.width = oldUIWidget.width;
		}
		oldFansSprite.transform.localPosition = templateFansSprite.transform.localPosition;
		oldFansSprite.Kit = Globals.Instance.State.Team.Kit;
		// Destroy on a component removes only that sprite component, not its GameObject.
		Destroy(templateFansSprite);
	}

	private void OnDestroy()
	{
		_fansBar.OnSmoothUpdate -= InitFansLabel;
		EventManager.Instance.removeEventListener(InGameEvent.FANS_COUNT_CHANGE, UpdateFans);
		EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_START, OnBuildingUpgradeStart);
		EventManager.Instance.removeEventListener(InGameEvent.INSIDE_UPGRADE_END, OnInsideUpgrade);
		EventManager.Instance.removeEventListener(InGameEvent.MONEY_COUNT_CHANGE, UpdateResources);
		EventManager.Instance.removeEventListener(InGameEvent.BOOST_COUNT_CHANGE, UpdateResources);
	}

	public void OnUpgradeClick()
	{
		ConstructionDialog.Show(stadium, ConstructionContent.ContentType.Upgrade);
	}

	public void OnInfoClick()
	{
		StadiumInfoDialog.Show();
	}

	#region eventers

	/// <summary>
	/// Closes this dialog only when the upgrade that starts is the stadium's own; other buildings
	/// are ignored.
	/// </summary>
	private void OnBuildingUpgradeStart(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		if(callEventArgs.Content == stadium)
		{
			dlg.DestroyDialog();
		}
	}

	/// <summary>
	/// The bar's end value is the fans needed by the stadium's first next-upgrade dependency, and
	/// the help label is rebuilt only when that target changes. Reaching it, e.g. 5000 of 5000,
	/// closes this dialog on the next frame and opens the construction dialog.
	/// </summary>
	private void UpdateFans(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{
		int stadiumFansDependency = (int) stadium.NextUpgrade.Dependencies[0].Fans;
		int curentFans = (int) Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_FANS);
		bool fansCountChanged = _fansBar.EndValue != stadiumFansDependency;
		_fansBar.EndValue = stadiumFansDependency;
		_fansBar.CurrentValue = curentFans;
		if (_showHelpLabel && fansCountChanged) SetHelpLabel(stadiumFansDependency);
		if(curentFans >= stadiumFansDependency)
		{
			dlg.DestroyDialogNextFrame();
			StadiumConstructionDialog.Show();
		}
	}

	/// <summary>
	/// When an inside upgrade ends and its panel has no parm for the following level, destroys the
	/// panel and repositions the table.
	/// </summary>
	private void OnInsideUpgrade(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		foreach(var upgradePanel in panelsList)
		{
			if(upgradePanel.Upgrade == callEventArgs.Content)
			{
				if(upgradePanel.Upgrade.Parm.GetLevelParm((int)upgradePanel.Upgrade.Level + 1) == null)
				{
					NGUITools.Destroy(upgradePanel.gameObject);
					_table.Reposition();
				}
			}
		}
	}

	/// <summary>
	/// Passes 1000000 to FormatNumber for the money text; boosters show the raw count.
	/// </summary>
	private void UpdateResources(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{
		moneyItem.Label.text = Utils.FormatNumber(Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY), 1000000);
		boosterItem.Label.text = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST).ToString();
	}

	/// <summary>
	/// Shows current over target, e.g. 3200/5000.
	/// </summary>
	private void InitFansLabel()
	{
		_fansLabel.text = _fansBar.CurrentValue + "/" + _fansBar.EndValue;
	}

	#endregion
}

/*
 * Shows a fullscreen dialog with four tabs. Tab 0 holds the player list content: team stats, a
 * stamina refresh button, a regeneration timer and the player grid. Tabs 1 to 3 share one builder
 * content, and each of those tabs switches it to a different panel. PlayerListContent builds its
 * UserValues header in Awake, fills the grid and subscribes to timer and game events in Start,
 * rewrites its labels whenever those events fire, and unsubscribes in OnDestroy. PlayerListDialog
 * sets fixed layout offsets, mounts both contents and passes screen resizes down to them. Selling
 * a player sets a flag so the builder grid is repositioned the next time a builder tab opens.
 */
using System;
using Mobile11x11;
using Selravex;
using Selravex.Extentions;
using Selravex.Utils;
using UnityEngine;

public class PlayerListContent : MonoBehaviour
{
	/// <summary>
	/// The help label shows only while ManagerLevel is at or below this, so levels 1 and 2 show it
	/// and level 3 does not.
	/// </summary>
	private const int MAX_SHOW_HELP_MANAGER_LEVEL = 2;
	/// <summary>
	/// Absolute offset from the help label's bottom edge, so the grid's top sits 15 units below the
	/// label.
	/// </summary>
	private const float PLAYERS_GRID_HELP_LABEL_OFFSET = -15f;

	[SerializeField] private Selravex.UI.SelravexUILabel _helpLabel;
	[SerializeField] private PlayersGrid _playersGrid;
	[SerializeField] private UIWidget _valuesContainer;

	/// <summary>
	/// Created in Awake and used by every later method, which relies on Unity running Awake before
	/// Start and before any event can arrive.
	/// </summary>
	private UserValues valuesObj;

	private void Awake()
	{
		// The container's top anchor gets the header background's height, so the container makes
		// room for the whole header.
		valuesObj = _valuesContainer.gameObject.AddChild<UserValues>(GlobalVars.UserValuesPath);
		valuesObj.ValuesType = UserValues.Type.PlayersList;
		_valuesContainer.topAnchor.absolute = valuesObj.Bg.height;

		// The background stretches over the container with zero margins, and its anchors are
		// recomputed when it is enabled rather than every frame.
		valuesObj.Bg.updateAnchors = UIRect.AnchorUpdate.OnEnable;
		valuesObj.Bg.SetAnchor(_valuesContainer.gameObject, 0, 0, 0, 0);

		EventDelegate.Add(valuesObj.RefreshButton.onClick, OnRegenerateClick);

		// When the help label is shown, the grid's top anchor moves from its serialized target to
		// the label.
		if (Globals.Instance.State.ManagerLevel <= MAX_SHOW_HELP_MANAGER_LEVEL)
		{
			_helpLabel.gameObject.SetActive(true);
			_playersGrid.topAnchor.target = _helpLabel.transform;
			_playersGrid.topAnchor.Set(0, PLAYERS_GRID_HELP_LABEL_OFFSET);
		}

		// Sets the refresh button's visibility before the first layout pass in Start.
		UpdateRegenButton();
	}

	private void Start()
	{
		OnScreenResize();
		_playersGrid.CreateGrid(Globals.Instance.State.Team.TeamList, eGameState.E_PLAYER_LIST, true);
		_playersGrid.SetLastFilterBevel();
		// UpdateRegenButton writes this same price label, so Start shows the current price even if
		// no regen update happens afterwards.
		valuesObj.RefreshLabel.Format("booster_icon_big", Globals.Instance.State.Team.GetNextStaminaRefreshPrice());
		UpdateData();
		// Called once at once so the time label is filled before the first global tick.
		OnTimerTick();
		GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
		// UpdateData ignores its argument, so one handler serves all four events.
		EventManager.Instance.addEventListener(
			new[]
			{
				InGameEvent.XP_COUNT_CHANGE,
				InGameEvent.BOOST_COUNT_CHANGE,
				InGameEvent.PLAYER_SOLD,
				InGameEvent.PLAYER_TRAINING_END
			},
			UpdateData
		);
		// The end of healing only calls for a regen button update, not a relabel of the stats.
		EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, OnHealingEnd);
	}

	/// <summary>
	/// The timer and event manager are singletons that outlive this object, so leaving them
	/// subscribed would call into a destroyed component.
	/// </summary>
	private void OnDestroy()
	{
		GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
		EventManager.Instance.removeEventListener(InGameEvent.XP_COUNT_CHANGE, UpdateData);
		EventManager.Instance.removeEventListener(InGameEvent.MONEY_COUNT_CHANGE, UpdateData);
		EventManager.Instance.removeEventListener(InGameEvent.BOOST_COUNT_CHANGE, UpdateData);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SOLD, UpdateData);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, UpdateData);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, OnHealingEnd);
	}

	private void OnRegenerateClick()
	{
		// UpdateRegenButton is passed as the callback, so after the dialog the button's visibility
		// and price are checked again.
		ConfirmResourceUseDialog.Show(ConfirmResourceUseDialog.ConfirmType.Stamina, UpdateRegenButton);
	}

	/// <summary>
	/// The default null argument lets Start call this directly and still use it as an event
	/// handler. For example, 18 players with a MaxTeamSize of 25 shows "18/25".
	/// </summary>
	private void UpdateData(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{
		valuesObj.Top11Item.Label.text = Globals.Instance.State.Team.GetSkill().ToString();
		valuesObj.ExpItem.Label.text = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_XP).ToString();
		valuesObj.BoosterItem.Label.text = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST).ToString();
		valuesObj.PlayerItem.Label.text =
			Globals.Instance.State.Team.TeamList.Count + "/" + Globals.Instance.State.Team.MaxTeamSize;
	}

	private void OnHealingEnd(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{
		UpdateRegenButton();
	}

	private void UpdateRegenButton()
	{
		var needShowButton = Globals.Instance.State.Team.GetStamina() < Parameters.STAMINA_REGENERATION_SHOW_THRESHOLD;
		// Layout is rebuilt only when visibility actually flips, for example when stamina drops
		// below the threshold and the hidden button appears. If visibility is unchanged, the
		// relayout is skipped.
		bool needRecalculateLayout = valuesObj.RefreshButton.gameObject.activeSelf != needShowButton;
		valuesObj.RefreshButton.gameObject.SetActive(needShowButton);
		if (needRecalculateLayout)
		{
			valuesObj.RecalculateLayout();
			valuesObj.OnScreenResize();
		}

		// The price is read again each time because a purchase can change the next price.
		int cost = Globals.Instance.State.Team.GetNextStaminaRefreshPrice();
		valuesObj.RefreshLabel.Format("booster_icon_big", cost);
		// Pins the label at x = -5 after formatting, overriding the position it had.
		valuesObj.RefreshLabel.transform.localPosition = new Vector3(-5, 0);
	}

	private void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{
		// Seconds until regeneration, shown with at most two time units. For example, 3725 seconds
		// (1 h 2 min 5 s) shows only hours and minutes.
		int seconds = Globals.Instance.State.Team.GetRegenerationTime();
		Utils.FormatTime(seconds, valuesObj.TimeItem.Label, "time", true, maxUnitsCount: 2);
	}

	public void OnScreenResize()
	{
		// BroadcastMessage reaches every component on this object and its children.
		// DontRequireReceiver avoids an error when none of them handles the message.
		BroadcastMessage(Selravex.Extentions.Constants.RESET_AND_UPDATE_ANCHORS, SendMessageOptions.DontRequireReceiver);
		valuesObj.OnScreenResize();
	}
}

public class PlayerListDialog : FullscreenTabsDialog
{
	private PlayerListContent _playerListContent;
	private BuilderContent _builderContent;

	/// <summary>
	/// If Mount returns null, null is returned and no tab index is set.
	/// </summary>
	public static PlayerListDialog Show(int tabIndex)
	{
		PlayerListDialog dialog = SelravexUIRoot.Instance.Mount<PlayerListDialog>("player_list_dialog");
		if (dialog != null)
		{
			dialog.DefaultTabIndex = tabIndex;
		}

		return dialog;
	}

	protected override void Awake()
	{
		base.Awake();

		TabButtonWidth = 420;

		CreateDialog();

		(dialogScript as FullscreenTabsDialogScript).BgBox.topAnchor.absolute = -141;
		// Fixed offsets and heights fit the header buttons and tab strip to the 131-high tab
		// buttons set below.
		tabButtonsWidget.topAnchor.absolute = -144;

		dialogScript.TopRightButtonsTable.GetComponent<UIWidget>().bottomAnchor.absolute = -114;
		dialogScript.BackBtn.GetComponent<UIWidget>().height = 110;
		dialogScript.InfoBtn.GetComponent<UIWidget>().height = 110;
		dialogScript.CloseBtn.GetComponent<UIWidget>().height = 110;

		// The order tabs are added fixes their indices: 0 is the player list, 1 is scheme, 2 is
		// tactics, 3 is roles. SelectTab and GetTabBtn depend on this order.
		_playerListContent = AddTabsContent<PlayerListContent>(GlobalVars.PlayerListContentPath, "training_tab",
			"menu_training");

		// One builder serves tabs 1 to 3. Its own tab buttons and button table are hidden because
		// the dialog's tabs replace them. Its background becomes Filled with fillAmount 0, so it
		// draws nothing while its anchors still apply.
		_builderContent = AddTabsContent<BuilderContent>(GlobalVars.BuilderContentPath, "scheme", "menu_scheme");
		_builderContent.Dialog = this;
		_builderContent.TabButtonsContainer.SetActive(false);
		_builderContent.BtnTable.gameObject.SetActive(false);
		_builderContent.Bg.type = UIBasicSprite.Type.Filled;
		_builderContent.Bg.fillAmount = 0;
		_builderContent.Bg.topAnchor.absolute = 3;
		_builderContent.Bg.bottomAnchor.absolute = -5;
		_builderContent.Bg.leftAnchor.absolute = -4;
		_builderContent.Bg.rightAnchor.absolute = 4;
		_builderContent.PlayTabsSound = false;

		// These tabs add only buttons, with no content of their own. SelectTab shows the builder
		// for them.
		AddTabsContent(null, "tactic", "menu_tacticts");
		AddTabsContent(null, "roles", "menu_roles");

		// These tags mark the tactics and roles tab buttons so the tutorial can find them.
		GetTabBtn(2).tag = "TutorialTactics";
		GetTabBtn(3).tag = "TutorialRoles";

		foreach (var tabButton in tabButtons)
		{
			tabButton.Height = 131;
		}

		// With openSound cleared the dialog opens silently. The builder's tab sound is also turned
		// off above.
		openSound = null;

		EventManager.Instance.addEventListener(InGameEvent.PLAYER_SOLD, OnPlayerSold);
	}

	/// <summary>
	/// Only the first two content objects are toggled: index 0 shows the player list, and any other
	/// index shows the builder. Index 0 matches no case, so the builder's panel stays as it was.
	/// For example, index 2 selects button 2, shows the builder and switches it to tactics.
	/// </summary>
	public override void SelectTab(int index)
	{
		for (int i = 0; i < tabButtons.Count; ++i)
		{
			tabButtons[i].Selected = i == index;
		}

		tabContents[0].SetActive(index == 0);
		tabContents[1].SetActive(index != 0);

		switch (index)
		{
			case 1:
				_builderContent.SetSchemePanel();
				break;
			case 2:
				_builderContent.SetTacticsPanel();
				break;
			case 3:
				_builderContent.SetRolePanel();
				break;
		}

		selectedTabIndex = index;

		// Repositioning waits until a builder tab is visible after a sale. The flag is then
		// cleared, so several sales lead to one reposition.
		if (selectedTabIndex != 0 && _needUpdateBuilderGridAndScheme)
		{
			_builderContent.PlayerGrid.GetComponentInChildren<UIGrid>().Reposition();
			_needUpdateBuilderGridAndScheme = false;
		}
	}

	/// <summary>
	/// Set by OnPlayerSold and consumed by SelectTab.
	/// </summary>
	private bool _needUpdateBuilderGridAndScheme;

	protected override void OnShow()
	{
		base.OnShow();
		// Both tutorial triggers fire on every show, whichever tab is open.
		MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.PLAYER_LIST);
		MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.BUILDER_OPEN);
	}

	protected override void OnScreenResize()
	{
		base.OnScreenResize();

		// Each content gets the resize only if it exists.
		if (_playerListContent != null)
		{
			_playerListContent.OnScreenResize();
		}

		if (_builderContent != null)
		{
			_builderContent.OnScreenResize();
		}
	}

	protected override void OnRefresh()
	{
		base.OnRefresh();

		// The back button is hidden on each refresh, then the button table is repositioned so the
		// remaining buttons close the gap.
		dialogScript.BackBtn.gameObject.SetActive(false);

		dialogScript.TopRightButtonsTable.Reposition();
	}

	protected void OnPlayerSold(ExtentionBehaviour.CallEventArgs args)
	{
		_needUpdateBuilderGridAndScheme = true;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SOLD, OnPlayerSold);
	}
}

/*
 * Shows the daily quests and achievements as rows in a scrolling grid, filters them by type, and
 * slides in a panel for buying a paid quest. Init hooks the game events and the timer, then
 * FillQuests builds rows from the global quest state and ApplyFilter shows the rows that match.
 * Claiming a reward fades a row out and runs OnHideRow, onFinishSpringPosition and
 * OnClaimRewardComplete in turn. claimRewardInProgressCount and needQuestsUpdate are shared state
 * that postpone any rebuild or filter change until those animations end. Update,
 * UpdateBuyQuestPanel and NeedToHideBuyQuestPanel decide from scroll position and row count when
 * the buy panel shows or hides.
 */
using UnityEngine;
using System.Collections.Generic;
using Mobile11x11;
using selrizo;
using Selravex.Utils;
using Selravex.UI;
using Quest = Mobile11x11.Quest;

public class QuestsContent : MonoBehaviour
{
	/// <summary>
	/// Row count above which the buy panel follows scrolling in Update; at or below it,
	/// UpdateBuyQuestPanel shows the panel directly.
	/// </summary>
	private const int MaxItemsToShowBuyQuest = 3;
	/// <summary>
	/// Height taken from the top of the scroll area for the help label; half of it, 79, is the
	/// matching shift of the clip centre in Init.
	/// </summary>
	private const float HELP_LABEL_DELTA_Y = 158f;
	/// <summary>
	/// The help label appears for manager levels at or below this value.
	/// </summary>
	private const int MAX_MANAGER_LEVEL_FOR_HELP_LABEL = 2;
	public UIGrid Grid;
	public PlayersGridFilter Filter;
	public SelravexUIScrollView Scroll;
	public SelravexUILabel TimeLabel;
	
	private QuestsDialog dlg;
	
	private List<Quest> _questsList;
	private List<QuestRow> _rows;
	
	private FilterType _filterType = FilterType.eAllQuests;
	/// <summary>
	/// Number of claim fade-outs still running; while it is above zero, filter changes and rebuilds
	/// are postponed through needQuestsUpdate.
	/// </summary>
	private int claimRewardInProgressCount;
	/// <summary>
	/// Set when a rebuild was postponed; OnClaimRewardComplete or OnEnable consumes it.
	/// </summary>
	private bool needQuestsUpdate;
	
	[SerializeField]
	private UIPanel _scrollViewPanel;
	[SerializeField]
	private UIWidget _buyQuestWidget;
	[SerializeField]
	private SelravexUILabel _buyQuestButtonLabel;
	[SerializeField]
	private TweenPosition _buyQuestTween;
	[SerializeField]
	private SelravexUILabel _helpLabel;
	
	private bool buyQuestVisible;
	private bool buyQuestsAvailable;
	/// <summary>
	/// Local y of the last visible row, a negative value below the grid origin; each claimed row
	/// raises it by one cell.
	/// </summary>
	private float lastQuestPosY;
	/// <summary>
	/// Threshold for showing and hiding the buy panel, starting at half the clip height and
	/// recomputed whenever the panel moves.
	/// </summary>
	private float scrollHalfHeight;
	/// <summary>
	/// Added in Init and left disabled; its enabled flag is read as the sign that the scroll view
	/// is springing back.
	/// </summary>
	private SpringPanel scrollSpringPanel;
	/// <summary>
	/// Count of rows active under the current filter.
	/// </summary>
	private int GridItemsCount;
	
	/// <summary>
	/// Must run once before use: FillQuests at the end needs the listeners, the spring panel and
	/// scrollHalfHeight set up first.
	/// </summary>
	public void Init(QuestsDialog dlg)
	{
		this.dlg = dlg;
		EventManager.Instance.addEventListener( InGameEvent.QUEST_CLAIM_REWARD, ClaimReward);
		EventManager.Instance.addEventListener( InGameEvent.QUESTS_RESET, UpdateAllQuest);
		EventManager.Instance.addEventListener( InGameEvent.QUEST_UPDATE, UpdateAllQuest);
		GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
		TimeLabel.gameObject.SetActive(true);
		OnTimerTick();
		scrollSpringPanel = Scroll.gameObject.AddComponent<SpringPanel>();
		scrollSpringPanel.enabled = false;
		if(Globals.Instance.State.ManagerLevel <= MAX_MANAGER_LEVEL_FOR_HELP_LABEL)
		{
			_helpLabel.gameObject.SetActive(true);
			// Cuts the clip height by 158 and lowers its centre by 79, which keeps the bottom edge
			// fixed and frees 158 units at the top for the help label.
			Scroll.panel.baseClipRegion = new Vector4(Scroll.panel.baseClipRegion.x,
				Scroll.panel.baseClipRegion.y - 79.0f,
				Scroll.panel.baseClipRegion.z,
				Scroll.panel.baseClipRegion.w - HELP_LABEL_DELTA_Y);
			UIDragScrollView dScroll = this.gameObject.GetComponentInChildren<UIDragScrollView>();
			UIWidget uiWidget = dScroll.GetComponent<UIWidget>();
			// The drag area is shrunk and moved the same way, so dragging matches the smaller
			// visible region.
			uiWidget.height -= (int)HELP_LABEL_DELTA_Y;
			uiWidget.transform.localPosition = new Vector3(0.0f, -79.0f, 0.0f);
		}
		// Taken after the help-label change so it reflects the final clip height.
		scrollHalfHeight = Scroll.panel.baseClipRegion.w / 2.0f;
		Filter.Init(FilterGroup.Quests, Scroll, ApplyFilter);

		FillQuests();
	}
	void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.QUESTS_RESET, UpdateAllQuest);
		EventManager.Instance.removeEventListener(InGameEvent.QUEST_CLAIM_REWARD, ClaimReward);
		EventManager.Instance.removeEventListener( InGameEvent.QUEST_UPDATE, UpdateAllQuest);
		GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
	}
	
	//==================================
	void Update()
	{
			// The buy panel follows scrolling only when paid quests exist, the filter is not
			// achievements only, and more than three rows show.
			if (buyQuestsAvailable && _filterType != FilterType.eAchievements
                                   && GridItemsCount > MaxItemsToShowBuyQuest)
			{
				if (!buyQuestVisible)
				{
					// Shows the panel when the user drags past the bottom edge (negative constrain
					// offset while moving) or when a spring-back leaves the scroll more than
					// scrollHalfHeight from the clip centre.
					if (Scroll.CurrentConstrainOffset.y < 0.0f && Scroll.currentMomentum.y != 0.0f || scrollSpringPanel.enabled && Scroll.transform.localPosition.y - Scroll.panel.baseClipRegion.y > scrollHalfHeight)
					{
						ShowBuyQuestPanel();
					}
				}
				else
				{
					// Hides only while the list is moving and the last row is far enough below the
					// view.
					if (Scroll.currentMomentum.y != 0.0f && NeedToHideBuyQuestPanel)
					{
						HideBuyQuestPanel();
					}
				}
			}			
	}
	
	private bool NeedToHideBuyQuestPanel
	{
		// Example: lastQuestPosY -600, scroll y 100, clip centre y 0 and half height 300 give 600
		// - 100 + 0 = 500, which is at least 300, so the panel should hide.
		get { return - lastQuestPosY - Scroll.transform.localPosition.y + Scroll.panel.baseClipRegion.y >= scrollHalfHeight; }
	}
	
	//==================================
	private void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{
		// The remaining daily-quest time is cast to int before formatting.
		TimeLabel.Format(Utils.FormatTime((int)Globals.Instance.State.Quests.DailyQuestsTimeLeft));
	}
	
	//==================================
	private void ApplyFilter(FilterType filterType)
	{
		// Stored before the early return, so a postponed rebuild, which ends in
		// ApplyFilter(_filterType), uses the newest choice.
		_filterType = filterType;
		
		if (claimRewardInProgressCount > 0)
		{
			needQuestsUpdate = true;
			return;
		}
		
		// Smooth animation is off so Reposition places the rows at once; it is turned back on for
		// later claim animations.
		Grid.animateSmoothly = false;
		GridItemsCount = 0;
		for ( int i = 0; i < _rows.Count; ++i)
		{
			// Daily rows show unless the filter is achievements only, and achievement rows show
			// unless it is daily only; rows of any other quest type stay hidden.
			_rows[i].gameObject.SetActive( _rows[i].Quest.Type == QuestType.DAILY && filterType != FilterType.eAchievements ||
				_rows[i].Quest.Type == QuestType.ACHIEVEMENT && filterType != FilterType.eDailyQuests);
			if (_rows[i].gameObject.activeSelf)
				GridItemsCount++;
		}
		TimeLabel.gameObject.SetActive(filterType != FilterType.eAchievements);
		Grid.Reposition();
		CheckCount(true);
		Grid.animateSmoothly = true;
		
		if (GridItemsCount > MaxItemsToShowBuyQuest)
		{
			// Records the last visible row position for NeedToHideBuyQuestPanel and starts with
			// the panel hidden, leaving Update to bring it in on scroll.
			lastQuestPosY = Grid.GetChild(GridItemsCount - 1).localPosition.y;
			HideBuyQuestPanel();
		}
		else
		{
			// With three or fewer rows, the panel is shown or hidden right away.
			UpdateBuyQuestPanel();
		}
	}
	
	//==================================
	private void FillQuests()
	{
		// Copies both active lists into a new list, so sorting does not reorder the source
		// collections.
		_questsList = new List<Quest>(Globals.Instance.State.Quests.ActiveDailyQuests);
		_questsList.AddRange(Globals.Instance.State.Quests.ActiveAchievementQuests);
		_questsList.Sort(CompareQuests);
		
		_rows = new List<QuestRow>();
		
		for( int i = 0; i < _questsList.Count; ++i)
		{
			// Skips a quest that already has a row, so a quest present in both lists appears once;
			// i still advances, which leaves a gap in the names.
			if (_rows.Find(r => r.Quest == _questsList[i]) != null)
			{
				continue;
			}
			
			var questRow = Selravex.SelravexUtils.AddChild<QuestRow>( Grid.gameObject, GlobalVars.QuestRowPath );
			questRow.Quest = _questsList[i];
			// Small distinct offsets before the first Reposition; the grid sets the final
			// placement.
			questRow.transform.localPosition = Vector3.down * i;
			questRow.Content = this;
			// Names are the sorted index plus 100, all three digits for the first 900 quests, so
			// they compare as strings in sorted order; the tutorial row's "000" comes before all
			// of them.
			questRow.name = (i + 100).ToString();
			_rows.Add( questRow );
			
			// During the tutorial, rows get special marks: completed quests in the reward chain,
			// and the first office-building quest in the office chains.
			if (!MonoBehaviourSingleton<TutorialController>.Instance.IsFinished(false))
			{
				var chain = MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain();
				if (chain != null && chain.Type == eTutorChain.ACHIEVED_REWARD && _questsList[i].Completed)
				{
					questRow.SetTutorialQuest();
				}
				if (chain != null && (chain.Type == eTutorChain.BUILD_OFFICE || chain.Type == eTutorChain.OFFICE_ACHIEVEMENT_REWARD))
				{
					if (questRow.Quest.Id == Quest.BUILD_OFFICE_LEVEL1)
					{
						questRow.SetBuildOfficeTutorialQuest();
						questRow.name = "000";
					}
				}
			}
		}
		
		// Applies the current filter to the new rows, which also sets the row count and the buy
		// panel state.
		ApplyFilter(_filterType);
	}
	
	//==================================
	private void QuestUpdate(ExtentionBehaviour.CallEventArgs args = null)
	{
		// Postponed while hidden or during a claim animation, in the same way as UpdateAllQuest.
		if (!gameObject.activeInHierarchy || claimRewardInProgressCount > 0)
		{
			needQuestsUpdate = true;
			return;
		}
		
		var children = Grid.GetChildList();
		
		_questsList.Sort(CompareQuests);
		
		for (int i = 0; i < children.Count; i ++ )
		{
			var row = children[i].GetComponent<QuestRow>();
			if (row != null)
			{
				// Renames each row to its new sorted index so the grid can reorder it; rows whose
				// quest left the list are hidden, not destroyed.
				int currentIndex = _questsList.FindIndex(c => c == row.Quest);
				if (currentIndex >= 0)
					row.name = (currentIndex + 100).ToString();
				else
					row.gameObject.SetActive(false);
			}
		}
		
		Grid.Reposition();
	}
	
	
	//==================================
	public void UpdateAllQuest(ExtentionBehaviour.CallEventArgs args = null)
	{
		// Postponed while the dialog is inactive or a claim is fading out; OnEnable or
		// OnClaimRewardComplete runs it later.
		if (!gameObject.activeInHierarchy || claimRewardInProgressCount > 0)
		{
			needQuestsUpdate = true;
			return;
		}
		
		var children = Grid.GetChildList();
		
		foreach (Transform child in children)
		{
			// Every grid child except the timer label is destroyed, and all rows are rebuilt from
			// scratch.
			if (child != TimeLabel.transform)
			{
				NGUITools.Destroy(child.gameObject);
			}
		}
		
		FillQuests();
		UpdateBuyQuestPanel();

		//if new quest in args
		if (args != null && args.Content != null)
		{
			// An event carrying an int quest id scrolls the matching new row into view.
			int questId = (int)args.Content;
			QuestRow findQuestRow = _rows.Find((a) => { return a.Quest.Id == questId; });
			FocusOnQuestRow(findQuestRow);
		}
	}
	
	//==================================
	private void CheckCount( bool reset )
	{
		// With no rows outside the achievements filter, the empty content is centred; otherwise
		// reset=true snaps back to the top and reset=false keeps the position.
		if (_filterType != FilterType.eAchievements && GridItemsCount == 0)
		{
			Scroll.contentPivot = UIWidget.Pivot.Center;
			Scroll.ResetPosition();
		}
		else if (reset)
		{
			Scroll.contentPivot = UIWidget.Pivot.Top;
			Scroll.ResetPosition();
		}		
	}
	
	//==================================
	private void ClaimReward( ExtentionBehaviour.CallEventArgs args)
	{
		// Each claim raises the counter and locks the filter until OnClaimRewardComplete sees the
		// counter drop to zero.
		claimRewardInProgressCount ++;
		Filter.CanSelect = false;
		
		var row = (QuestRow) args.Content;
		
		// Removed from _rows now so a rebuild won't find it; the object stays in the grid until
		// the fade ends.
		_rows.Remove(row);
		
		TweenAlpha.Begin(row.gameObject, 0.75f, 0.0f).AddOnFinished( OnHideRow );
		
		// Every row after the claimed one moves up one cell, so the last row's y rises by
		// cellHeight.
		lastQuestPosY += Grid.cellHeight;
	}
	
	//==================================
	private void OnHideRow()
	{
		// UITweener.current is the fade that just finished, so this destroys the claimed row.
		NGUITools.Destroy(UITweener.current.gameObject);
		claimRewardInProgressCount --;
		GridItemsCount--;
		if (GridItemsCount > 0)
		{
			Grid.Reposition();
			
			// With smooth animation on, Reposition may start SpringPosition motion; if any row is
			// moving, completion waits for the first moving row, and the method returns here.
			foreach(Transform child in Grid.GetChildList())
			{
				SpringPosition springPosition = child.GetComponent<SpringPosition>();
				if (springPosition != null && springPosition.enabled)
				{
					springPosition.onFinished += onFinishSpringPosition;
					return;
				}
			}
		}
		else
		{
			// The last row is gone: recentre the empty list without a reset.
			CheckCount(false);
		}
		
		OnClaimRewardComplete();
	}
	
	//==================================
	private void onFinishSpringPosition()
	{
		var spring = SpringPosition.current;
		// Unsubscribes so the handler runs once per claim.
		spring.onFinished -= onFinishSpringPosition;
		
		CheckCount(false);
		
		// If the scroll view had to move back inside its bounds and the spring panel is running,
		// completion waits for it; otherwise it finishes now.
		if ( GridItemsCount > 0 && Scroll.RestrictWithinBounds(false))
		{
			if (scrollSpringPanel.enabled)
			{
				scrollSpringPanel.onFinished += OnClaimRewardComplete;
			}
		}
		else
		{
			OnClaimRewardComplete();
		}
	}
	
	//==================================
	private void OnClaimRewardComplete()
	{
		// This is also reached as a spring-panel callback; unsubscribing from
		// SpringPosition.current keeps a stale handler from firing again.
		if (SpringPosition.current != null)
		{
			var spring = SpringPosition.current;
			spring.onFinished -= OnClaimRewardComplete;
		}
		
		// Only the last of several overlapping claims unlocks the filter and runs any postponed
		// rebuild.
		if (claimRewardInProgressCount <= 0)
		{
			Filter.CanSelect = true;
			if (needQuestsUpdate)
			{
				needQuestsUpdate = false;
				StartCoroutine(QuestUpdateCoroutine());
			}
			else 
			{
				UpdateBuyQuestPanel();
			}
		}
	}
	
	//==================================
	private System.Collections.IEnumerator QuestUpdateCoroutine()
	{
		yield return null; //waiting for complete drag state (ended by UIScrollView in LateUpdate())
		UpdateAllQuest();
	}
	
	//==================================
	private void OnEnable()
	{
		// Runs a rebuild that was skipped while the object was inactive.
		if (needQuestsUpdate)
		{
			needQuestsUpdate = false;
			UpdateAllQuest();
		}
	}
	
	//==================================
	public void CloseDialog()
	{
		dlg.DestroyDialog();
	}
	
	//==================================
	private int CompareQuests(Quest q1, Quest q2)
	{
		int compareResult;
		
		// Order: completed first, then paid, paid quests by newest purchase time, then higher
		// Type, then higher Priority, and finally lower Id. Negating CompareTo puts true and
		// larger values first; a completed q1 against an open q2 gives -(1) = -1, so q1 sorts
		// ahead.
		compareResult = -q1.Completed.CompareTo(q2.Completed);
		if (compareResult != 0)
			return compareResult;
		
		compareResult = -q1.IsPaid.CompareTo(q2.IsPaid);
		if (compareResult != 0)
			return compareResult;
		
		// Reached only when both quests share IsPaid, so this branch compares two paid quests.
		if (q1.IsPaid)
			return -Settings.Instance.GetQuestPurcaseTime(q1.Id).CompareTo(Settings.Instance.GetQuestPurcaseTime(q2.Id));
		
		compareResult = -q1.Type.CompareTo(q2.Type);
		if (compareResult != 0)
			return compareResult;
		
		compareResult = -q1.Priority.CompareTo(q2.Priority);
		if (compareResult != 0)
			return compareResult;
		
		return q1.Id.CompareTo(q2.Id);
	}
	
	//=======================================
	public void UpdateBuyQuestPanel(bool init = false)
	{
		buyQuestsAvailable = Globals.Instance.State.Quests.IsPaidQuestsAvailable();
		
		if (buyQuestsAvailable && _filterType != FilterType.eAchievements && GridItemsCount <= MaxItemsToShowBuyQuest)
		{
			if (!buyQuestVisible)
			{
				// init=true, passed when the dialog first animates in, places the panel without a
				// tween.
				ShowBuyQuestPanel(!init);
			}
		}
		else
		{
			if (buyQuestVisible)
			{
				if (_filterType == FilterType.eAchievements || NeedToHideBuyQuestPanel)
				{
					HideBuyQuestPanel();
				}
			}
		}
	}
	
	//=======================================
	public void ShowBuyQuestPanel(bool useTween = true)
	{
		buyQuestVisible = true;
		
		_buyQuestButtonLabel.Format("booster_icon_big", Globals.Instance.State.Quests.GetCurrentPaidQuestPrice());

		if (useTween)
		{
			_buyQuestTween.PlayForward();
		} 
		else 
		{
			_buyQuestWidget.transform.localPosition = _buyQuestTween.to;
		}
		
		// Reduces the threshold by the tween travel; with clip height 1000 and travel 120 this
		// gives (1000 - 120) / 2 = 440, while HideBuyQuestPanel gives (1000 + 120) / 2 = 560.
		scrollHalfHeight = (Scroll.panel.baseClipRegion.w - (_buyQuestTween.to.y - _buyQuestTween.from.y)) / 2;
	}
	
	//=======================================
	public void HideBuyQuestPanel()
	{
		buyQuestVisible = false;
		_buyQuestTween.PlayReverse();
		
		scrollHalfHeight = (Scroll.panel.baseClipRegion.w + (_buyQuestTween.to.y - _buyQuestTween.from.y)) / 2;
	}
	
	//==================================
	public void OnBuyQuestClick()
	{
		int cost = Globals.Instance.State.Quests.GetCurrentPaidQuestPrice();
		eShopProblems problem;
		
		// When boost currency is short, the problem dialog reports why; otherwise the purchase
		// needs confirmation, and only the dialog's buy button sends the request.
		if (Globals.Instance.CkBuyAvailability(cost, eCurrency.E_BOOST, out problem) == false)
		{
			Utils.ShowProblemDialog(problem, cost);
		}
		else
		{
			ShowBuyingAttentionDialog(cost, SFSllxll.Instance.BuyQuestRequest);
		}
	}

	//==================================
	private static void ShowBuyingAttentionDialog(int price, EventDelegate.Callback buyAct)
	{
		MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
		messageDialog.Title = "attention";
		messageDialog.ShowCloseButton(false);
		messageDialog.SetContentPad(130, 130, 80, 80);
		messageDialog.Label.overflowMethod = UILabel.Overflow.ResizeFreely;
		messageDialog.Label.Alias = "quest_purchase_warning";
		messageDialog.Label.Format("booster_icon_big", price);

		DialogButton yes = Utils.CreateDialogButton();
		yes.Type = ButtonType.DialogGreen;
		yes.Label.Alias = "buy";
		yes.AdjustWidthToLabel(100);
		yes.Height = (int)(yes.Height * 0.9f);
		// Only the buy button gets buyAct; the cancel button gets no handler here.
		EventDelegate.Add(yes.Button.onClick, buyAct);
		
		DialogButton no = Utils.CreateDialogButton();
		no.Type = ButtonType.DialogBlue;
		no.Label.Alias = "cancel_vip";
		no.AdjustWidthToLabel(100);
		no.Height = (int)(no.Height * 0.9f);
		
		// Both buttons take the wider of the two widths so they match.
		yes.Width = no.Width = Mathf.Max(yes.Width, no.Width);
		
		messageDialog.AddButtons(no, yes);
	}

	//=======================================
	private void OnPaidQuestUpdate(ExtentionBehaviour.CallEventArgs args = null)
	{
		UpdateBuyQuestPanel();
	}
	
	private void FocusOnQuestRow( QuestRow questRow )
	{
		// Content height is one cell per grid child beyond the first, plus 80. Example: cellHeight
		// 200 and 6 children give 1080; against a clip of 800 the largest offset is 280, so a row
		// at y -600 is clamped from 600 to 280.
		float scrollContentHeight = Grid.cellHeight * (Grid.GetChildList().Count - 1) + 80.0f;
		float scrollClippingHeight = Scroll.panel.baseClipRegion.w;

		// Content that fits inside the clip needs no scrolling.
		if (scrollContentHeight <= scrollClippingHeight)
			return;
		
		float offset = -questRow.transform.localPosition.y;
		if (offset > scrollContentHeight - scrollClippingHeight)
			offset = scrollContentHeight - scrollClippingHeight;

		// Scrolls from the reset top position by the clamped offset.
		Scroll.ResetPosition();
		Scroll.MoveRelative(Vector3.up * offset);
	}
}

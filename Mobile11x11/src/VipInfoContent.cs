/*
 * Shows the player's VIP progress next to a horizontal list of VIP rank items, which
 * UICenterOnChild keeps centred one item at a time. Awake builds the items and wires drag and
 * press handlers, and Init must follow to hook up the arrow toggling and jump to the player's
 * level. currentItemIndex is the shared cursor: swipes and SetPrevVip/SetNextVip change it before
 * recentring, OnCenterStart reads it to show or hide the arrows, and OnCenterFinish resyncs it to
 * the child actually centred.
 */
using UnityEngine;
using Mobile11x11;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using Selravex.UI;
using Selravex;

public class VipInfoContent : MonoBehaviour
{
	/// <summary>
	/// Minimum pixel-adjusted x of the last drag step, checked on release, for a swipe to count.
	/// </summary>
	private const float minDeltaForSwipe = 10f;

	#region fields
	
	[SerializeField] private SelravexUIScrollView _scrollView;
	[SerializeField] private UIGrid _grid;
	[SerializeField] private UISprite _vipSprite;
	[SerializeField] private UIProgressBar _bar;
	[SerializeField] private SelravexUILabel _textBar;
	[SerializeField] private DialogButtonCreator _shopButtonCreator;
	[SerializeField] private SelravexUISprite _leftButton;
	[SerializeField] private SelravexUISprite _rightButton;
	[SerializeField] private UICenterOnChild centOnChild;
	private DialogButton shopButton;
	private int currentItemIndex;
	private Vector2 dragDelta;
	private Vector2 dragTotalDelta;
	#endregion

	#region MonoBehaviour methods

	private void Awake()
	{
		shopButton = _shopButtonCreator.CreateButton();

		// Starts at 1, so the grid has Count - 1 items, and the right-button and swipe limits
		// use Count - 2 as the highest index.
		for (int i = 1; i < Globals.Instance.Parms.VipRankParams.Count; i++)
		{
			// Item i gets Init(i), so grid child k shows rank k + 1; UpdateData relies on this
			// when it centres child Level - 1.
			VipInfoItem item = SelravexUtils.AddChild<VipInfoItem>(_grid.gameObject, GlobalVars.VipInfoItemPath);
		
			item.Init(i);
			UIEventListener.Get(item.ScrollViewMover.gameObject).onDrag += onDragItem;
			UIEventListener.Get(item.ScrollViewMover.gameObject).onPress += onPressItem;
		}

		centOnChild.onFinished += OnCenterFinish;
	}

	public void Init() {
		centOnChild.onCenter += OnCenterStart;
		UpdateData ();
	}

	private void OnCenterStart(GameObject go) {
		// The arrows follow the index at the moment centring starts; SetPrevVip/SetNextVip change
		// it before CenterOn, so the arrows already reflect the target.
		_leftButton.gameObject.SetActive(currentItemIndex > 0);
		_rightButton.gameObject.SetActive(currentItemIndex < Globals.Instance.Parms.VipRankParams.Count-2);
	}

	private void OnCenterFinish()
	{
		// Resyncs the index to the child actually centred, which covers scroll-view drags that the
		// swipe check did not act on.
		currentItemIndex = _grid.GetIndex(centOnChild.centeredObject.transform);
	}

	private void onDragItem(GameObject go, Vector2 delta)
	{
		// dragDelta keeps only the latest step, scaled once, while the total adds that scaled step
		// scaled again. Example: an adjustment of 2 and a raw x of 4 give dragDelta.x = 8 and add
		// 16 to the total.
		float pixelFix = UIRoot.GetPixelSizeAdjustment(this.gameObject);
		delta.x *= pixelFix;
		delta.y *= pixelFix;
		dragDelta = delta;
		dragTotalDelta += (delta*UIRoot.GetPixelSizeAdjustment(this.gameObject));			
	}
	
	private void onPressItem(GameObject go, bool isPressed)
	{
		// A press resets both deltas. A release counts as a swipe when the last step reaches
		// minDeltaForSwipe and the total is more horizontal than vertical; a leftward total moves
		// to the next rank and a rightward one to the previous, within 0 to Count - 2.
		if(isPressed)
		{
			dragTotalDelta = Vector2.zero;
			dragDelta = Vector2.zero;
		}
		else if(Mathf.Abs(dragDelta.x) >= minDeltaForSwipe && Mathf.Abs(dragTotalDelta.x) > Mathf.Abs(dragTotalDelta.y))
		{
			if(dragTotalDelta.x < 0f && currentItemIndex < Globals.Instance.Parms.VipRankParams.Count - 2)
			{
				//set next item
				SetNextVip();
			}
			else if(dragTotalDelta.x > 0f && currentItemIndex > 0)
			{
				//set prev item
				SetPrevVip();
			}

		}
	}

	#endregion

	#region methods

	private void UpdateData(CallEventArgs args = null)
	{
		_bar.value = Globals.Instance.State.VipRank.Progress;
		_textBar.text = Globals.Instance.State.VipRank.CurrentCountBooster + "/" + Globals.Instance.State.VipRank.ProgressEndValue;
		_vipSprite.spriteName = Globals.Instance.State.VipRank.Level.ToString();
		// Level 0 or 1 maps to index 0 and level 3 to index 2. Spring strength is raised to
		// float.MaxValue only for this CenterOn call and then restored for later swipes.
		currentItemIndex = Mathf.Max(0, Globals.Instance.State.VipRank.Level-1);

		var springStrength = centOnChild.springStrength;
		centOnChild.springStrength = float.MaxValue;
		centOnChild.CenterOn(_grid.GetChild(currentItemIndex));
		centOnChild.springStrength = springStrength;
	}

	public void ShowPayments()
	{
		// Brings an existing payments dialog to the top, or switches to the payment state when
		// none was moved.
		if (!GameManager.Instance.MoveDialogStateOnTop<PaymentsDialog>(eGameState.E_PAYMENT))
		{
			GameManager.Instance.SetState(eGameState.E_PAYMENT, null);
		}
	}

	public void SetPrevVip() {
		// The index is not range-checked here; the swipe handler checks bounds before calling, and
		// OnCenterStart hides the arrow at either end.
		currentItemIndex--;
		centOnChild.CenterOn(_grid.GetChild(currentItemIndex));
	}

	public void SetNextVip() {
		currentItemIndex++;
		centOnChild.CenterOn(_grid.GetChild(currentItemIndex));
	}
	#endregion
}

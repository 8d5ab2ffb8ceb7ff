/*
 * Lists pending join requests for the player's own alliance, newest first, and shows the member
 * count against capacity. Init marks the panel ready and fills it at once if active, or on the
 * next OnEnable. While enabled, request events add or remove single cells, and member events
 * enable or disable every accept button. _cells mirrors the grid's AllianceUserCell children so
 * that rows can be found by player id.
 */
using System;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Контент диалогового окна запросов на вступление в гильдию.
/// </summary>
public class AllianceRequestsContent : MonoBehaviour
{
    [SerializeField]
	private UIGrid _grid;
    [SerializeField]
    private SelravexUIScrollView _scroll;
	[SerializeField]
	private SelravexUILabel _membersCount;
    [SerializeField]
    private SelravexUILabel _noRequests;
	[SerializeField]
	private DialogButtonCreator _adsButtonCreator;

	private bool _isInited;

	/// <summary>
	/// Rebuilt in UpdateData and kept in step by the request handlers; UpdateMembersCount walks it.
	/// </summary>
	private List<AllianceUserCell> _cells = new List<AllianceUserCell>();

	private void OnEnable()
	{
		EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_ANTICIPANT_ADDED, OnRequestAdded);
		EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_ANTICIPANT_REMOVED, OnRequestRemoved);
		EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_MEMBER_ADDED, UpdateMembersCount);
		EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_MEMBER_REMOVED, UpdateMembersCount);

		if (_isInited)
		{
			UpdateData();
		}
	}
	
	private void OnDisable()
	{
		EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_ANTICIPANT_ADDED, OnRequestAdded);
		EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_ANTICIPANT_REMOVED, OnRequestRemoved);
		EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_MEMBER_ADDED, UpdateMembersCount);
		EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_MEMBER_REMOVED, UpdateMembersCount);
	}

	private void OnRequestAdded(ExtentionBehaviour.CallEventArgs arg)
	{
		AllianceUserCell cell = SelravexUtils.AddChild<AllianceUserCell>(_grid.gameObject, GlobalVars.AllianceUserCellPath);
		// Placing the new cell first keeps newest-first order, matching UpdateData's reverse fill.
		cell.transform.SetAsFirstSibling();
		cell.Data = (CommonUserInfo)arg.Content;
		_cells.Add(cell);

        _grid.Reposition();

        if (_scroll.shouldMoveVertically)
        {
            _scroll.UpdatePosition();
        }
        else
        {
            _scroll.ResetPosition();
        }

		UpdateRequestsCount();
	}

	private void OnRequestRemoved(ExtentionBehaviour.CallEventArgs arg)
	{
        CommonUserInfo info = (CommonUserInfo)arg.Content;
		// Matched by PlayerId, since the event carries its own info object.
		AllianceUserCell cell = _cells.Find(c => c.Data.PlayerId == info.PlayerId);

		// Detaching takes the cell out of the grid at once; Destroy only takes effect at the end
		// of the frame, and Reposition runs now.
		cell.transform.parent = null;
		Destroy(cell.gameObject);
		_cells.Remove(cell);

		_grid.Reposition();

        if (_scroll.shouldMoveVertically)
        {
            _scroll.UpdatePosition();
        }
        else
        {
            _scroll.ResetPosition();
        }
	}

	public void Init()
	{
		_isInited = true;

		if (gameObject.activeSelf)
		{
			UpdateData();
		}
	}

	private void UpdateData()
	{
		_cells.Clear();

		bool needReposition = false;
		
		var grid = _grid.transform;
		// Surplus rows go from the front; detaching makes childCount drop immediately, which ends
		// the loop, while Destroy itself is deferred.
		while (grid.childCount > Globals.Instance.State.Alliance.Local.Anticipants.Count)
		{
			Destroy(grid.GetChild(0).gameObject);
			grid.GetChild(0).parent = null;
			needReposition = true;
		}
		
		while (grid.childCount < Globals.Instance.State.Alliance.Local.Anticipants.Count)
		{
			SelravexUtils.AddChild<AllianceUserCell>(_grid.gameObject, GlobalVars.AllianceUserCellPath);
			needReposition = true;
		}

		AllianceUserCell cell;
		// Fills in reverse: with 3 requests child 0 gets Anticipants[2] and child 2 gets
		// Anticipants[0], so the latest request is on top.
		for (int i = 0; i < grid.childCount; i++)
		{
			cell = grid.GetChild(i).GetComponent<AllianceUserCell>();
			cell.Data = Globals.Instance.State.Alliance.Local.Anticipants
				[Globals.Instance.State.Alliance.Local.Anticipants.Count - (i + 1)];
			_cells.Add(cell);
		}
		
		if (needReposition)
		{
			_grid.Reposition();
		}

        if (_scroll.shouldMoveVertically)
        {
            _scroll.UpdatePosition();
        }
        else
        {
            _scroll.ResetPosition();
        }

		// Passes null as the event argument, which UpdateMembersCount does not read.
		UpdateMembersCount(null);
		UpdateRequestsCount();
	}

	private void UpdateMembersCount(ExtentionBehaviour.CallEventArgs arg)
	{
		int max = Globals.Instance.Parms.AllianceParam.MaxMembers(Globals.Instance.State.Alliance.Local.Level);
		// True while there is room: 19 of 20 members enables Accept, 20 of 20 disables it.
		bool maxMembersReached = Globals.Instance.State.Alliance.Local.Members.Count < max;
		
		foreach (AllianceUserCell cell in _cells)
		{
			cell.AcceptButton.ButtonEnabled = maxMembersReached;
		}
		
		_membersCount.text = Globals.Instance.State.Alliance.Local.Members.Count + "/" + max;

        // Re-anchors the label's parent after its text changes.
        var parent = _membersCount.parent.gameObject;
        Utils.UpdateAnchors(parent);
	}

    public void UpdateRequestsCount()
    {
        if (Globals.Instance.State.Alliance.Local.Anticipants.Count > 0)
            _noRequests.gameObject.SetActive(false);
        else
            _noRequests.gameObject.SetActive(true);
    }

    public void OnAdsClick()
    {
        // When AdsInfo.Left is zero or less, a message is shown instead of the ads dialog.
        if (Globals.Instance.State.Alliance.Local.AdsInfo.Left > 0)
		{
             AdsDialog.Show();
		}
		else
		{
            Utils.ShowMessageDialog(string.Empty, "alliance_ads_count_exceed", true, true, true, "ok");
		}
    }
}

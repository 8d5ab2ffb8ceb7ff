/*
 * Shows the local alliance's member list as one grid cell per member. The list is rebuilt from the
 * alliance state when initialised or re-enabled, and patched one cell at a time on member added or
 * removed events while enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile11x11;
using Selravex;
using UnityEngine;

public class AllianceMembersContent : MonoBehaviour
{
    [SerializeField] private UIGrid _grid;
    [SerializeField] private SelravexUIScrollView _scroll;

    /// <summary>
    /// Mirrors the grid's cells so a removed member's cell can be found by player id.
    /// </summary>
    private List<AllianceUserCell> _cells = new List<AllianceUserCell>();
    bool _isInited;

    /// <summary>
    /// Listeners live only while enabled; changes missed while disabled are picked up by the full
    /// refresh here once Init has run.
    /// </summary>
    void OnEnable()
    {
        EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_MEMBER_ADDED, OnMemberAdded);
        EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_MEMBER_REMOVED, OnMemberRemoved);
        if (_isInited)
        {
            UpdateData();
        }
    }

    void OnDisable()
    {
        EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_MEMBER_ADDED, OnMemberAdded);
        EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_MEMBER_REMOVED, OnMemberRemoved);
    }

    private void OnMemberAdded(ExtentionBehaviour.CallEventArgs arg)
    {
        var cell = _grid.gameObject.AddChild<AllianceUserCell>(GlobalVars.AllianceUserCellPath);
        cell.Data = (CommonUserInfo)arg.Content;
        _cells.Add(cell);
        _grid.Reposition();
        // Keeps the scroll position when the list overflows vertically; otherwise resets it.
        if (_scroll.shouldMoveVertically)
        {
            _scroll.UpdatePosition();
        }
        else
        {
            _scroll.ResetPosition();
        }

    }

    private void OnMemberRemoved(ExtentionBehaviour.CallEventArgs arg)
    {
        var info = (CommonUserInfo)arg.Content;
        AllianceUserCell cell = _cells.Find(c => c.Data.PlayerId == info.PlayerId);
        Destroy(cell.gameObject);
        // Destroy is deferred to the end of the frame, so detaching takes the cell out of the grid
        // before Reposition runs.
        cell.transform.parent = null;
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
        // An inactive content is refreshed later by OnEnable.
        if (gameObject.activeSelf)
        {
            UpdateData();
        }
    }

    private void UpdateData()
    {
        _cells.Clear();
        bool shouldReposition = false;
        Transform gridTans = _grid.transform;
        // The cell count is matched to the member count first. Detaching each destroyed child is
        // required, because the deferred Destroy leaves childCount unchanged and this loop would
        // not end.
        while (gridTans.childCount > Globals.Instance.State.Alliance.Local.Members.Count)
        {
            Destroy(gridTans.GetChild(0).gameObject);
            gridTans.GetChild(0).parent = null;
            shouldReposition = true;
        }
        while (gridTans.childCount < Globals.Instance.State.Alliance.Local.Members.Count)
        {
            _grid.gameObject.AddChild<AllianceUserCell>(GlobalVars.AllianceUserCellPath);
            shouldReposition = true;
        }

        // Existing cells are reused and rebound in order, so cell i shows member i.
        for (int i = 0; i < gridTans.childCount; i++)
        {
            AllianceUserCell memberCell = gridTans.GetChild(i).GetComponent<AllianceUserCell>();
            memberCell.Data = Globals.Instance.State.Alliance.Local.Members[i];
            _cells.Add(memberCell);
        }

        if (shouldReposition)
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
    }
}

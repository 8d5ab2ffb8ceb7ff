/*
 * Builds the lineup tab with the same TeamsInfo header as the formation tab, plus one table per
 * team listing starters and then, below a substitutes caption, the bench. Each FillTable overload
 * copies the footballer keys of its event dictionaries into a list, sorts them by position, and
 * adds a RowLineup with that footballer's events. The live overload works with Player and
 * GameEvent; the replay overload works with replay footballers, their events and the team kit.
 */
using System.Collections.Generic;
using UnityEngine;

using Library11x11;
using ViewerReplay;

public class MatchLineupContent : MonoBehaviour
{
    public UITable TableHome;
    public UITable TableGuest;

    public void Init(MatchStatisticDialog.DialogType type)
    {
        TeamsInfo teamsInfo = Selravex.SelravexUtils.AddChild<TeamsInfo>(gameObject, GlobalVars.TeamsInfoPath);
        teamsInfo.transform.localPosition = new Vector3(0, 385);
        teamsInfo.Container.width = 1610;
        Utils.UpdateAnchors(teamsInfo.gameObject);

        if (type == MatchStatisticDialog.DialogType.Match)
        {
            teamsInfo.Init();
            Viewer.DataController DC = Viewer.DataController.Instance;

            // Home data must go into TableHome and guest data into TableGuest, because FillTable
            // compares the table with TableHome to decide the side.
            FillTable(TableHome, DC.GetHomeTeamEvents(), DC.GetHomeSubstitudesEvents());
            FillTable(TableGuest, DC.GetGuestTeamEvents(), DC.GetGuestSubstitudesEvents());
        }
        else
        {
            teamsInfo.Init(ReplayDataController.Instance.GetPlayerTeam, ReplayDataController.Instance.GetOpponentTeam);
            ReplayDataController DC = ReplayDataController.Instance;

            FillTable(TableHome, DC.GetHomeTeamEvents(), DC.GetHomeSubstitudesEvents());
            FillTable(TableGuest, DC.GetGuestTeamEvents(), DC.GetGuestSubstitudesEvents());
        }
    }

    private void FillTable(UITable table, Dictionary<ViewerReplay.FootballerForReplay, List<ViewerReplay.GameEventForReplay>> main, Dictionary<ViewerReplay.FootballerForReplay, List<ViewerReplay.GameEventForReplay>> substitute)
    {
        int index = 0;
        RowLineup newRow = null;

        // TableHome maps to the player's team and any other table to the opponent, and that team's
        // kit is passed to every row.
        ViewerReplay.TeamForReplay team = table == TableHome ? ReplayDataController.Instance.GetPlayerTeam : ReplayDataController.Instance.GetOpponentTeam;

        List<ViewerReplay.FootballerForReplay> keys = new List<ViewerReplay.FootballerForReplay>();
        foreach(var p in main.Keys)
        {
            keys.Add(p);
        }

        // Starters sort by the primary position of the place they hold on the field, and anyone
        // held as SUBSTITUTE falls back to their own position. List.Sort is not stable, so
        // footballers with equal positions can appear in any order.
        keys.Sort(CompareByPosOnFild);

        foreach(var k in keys)
        {
            newRow = CreateRow(table);
            newRow.Type = RowLineup.RowType.ePlayerRow;
            newRow.SetData(k, main[k], index, team.KitInfo);
            index++;
        }

        // With no substitutes the caption row is skipped too; index restarts at 0, so bench rows
        // are numbered from zero.
        if(substitute.Count > 0)
        {
            index = 0;

            newRow = CreateRow(table);
            newRow.Type = RowLineup.RowType.eCaptionSubstitute;
            
            List<ViewerReplay.FootballerForReplay> subKeys = new List<ViewerReplay.FootballerForReplay>();
            foreach(var p in substitute.Keys)
            {
                subKeys.Add(p);
            }

            // Bench players sort only by their own position.
            subKeys.Sort(CompareByPrimaryPos);

            foreach(var k in subKeys)
            {
                newRow = CreateRow(table);
                newRow.Type = RowLineup.RowType.ePlayerRow;
                newRow.SetData(k, substitute[k], index, team.KitInfo);
                index++;
            }
        }

        table.Reposition();
    }

    private void FillTable(UITable table, Dictionary<Mobile11x11.Player, List<Library11x11.GameEvent>> main, Dictionary<Mobile11x11.Player, List<Library11x11.GameEvent>> substitute)
    {
        int index = 0;
        RowLineup newRow = null;

        List<Mobile11x11.Player> keys = new List<Mobile11x11.Player>();
        foreach(var p in main.Keys)
        {
            keys.Add(p);
        }

        keys.Sort(CompareByPosOnFild);

        foreach(var k in keys)
        {
            newRow = CreateRow(table);
            newRow.Type = RowLineup.RowType.ePlayerRow;
            // Live rows take a home flag instead of a kit, true only for TableHome.
            newRow.SetData(k, main[k], table == TableHome);
            index++;
        }

        if(substitute.Count > 0)
        {
            index = 0;

            newRow = CreateRow(table);
            newRow.Type = RowLineup.RowType.eCaptionSubstitute;

            List<Mobile11x11.Player> subKeys = new List<Mobile11x11.Player>();
            foreach(var p in substitute.Keys)
            {
                subKeys.Add(p);
            }

            subKeys.Sort(CompareByPrimaryPos);

            foreach(var k in subKeys)
            {
                newRow = CreateRow(table);
                newRow.Type = RowLineup.RowType.ePlayerRow;
                newRow.SetData(k, substitute[k], table == TableHome);
                index++;
            }
        }

        table.Reposition();
    }

    private RowLineup CreateRow(UITable table)
    {
        RowLineup newRow = Selravex.SelravexUtils.AddChild<RowLineup>(table.gameObject, GlobalVars.RowLineupPath);
        // The new row's depth is adjusted from the next free depth NGUITools reports for the
        // table, so it draws over rows already there.
        Selravex.SelravexUtils.AdjustDepth(newRow.gameObject, NGUITools.CalculateNextDepth(table.gameObject), true);
        return newRow;
    }

    /// <summary>
    /// Returns a negative, zero or positive result from comparing the effective positions, as
    /// List.Sort expects.
    /// </summary>
    private int CompareByPosOnFild(ViewerReplay.FootballerForReplay x, ViewerReplay.FootballerForReplay y)
    {
        var px = x.PositionOnField == Positions.SUBSTITUTE ? x.Position : Position.GetPrimaryPosition(x.PositionOnField);
        var py = y.PositionOnField == Positions.SUBSTITUTE ? y.Position : Position.GetPrimaryPosition(y.PositionOnField);

        return px.CompareTo(py);
    }

    private int CompareByPosOnFild(Mobile11x11.Player x, Mobile11x11.Player y)
    {
        var px = x.CurrentPositionOnField == Positions.SUBSTITUTE ? x.Position : Position.GetPrimaryPosition(x.CurrentPositionOnField);
        var py = y.CurrentPositionOnField == Positions.SUBSTITUTE ? y.Position : Position.GetPrimaryPosition(y.CurrentPositionOnField);

        return px.CompareTo(py);
    }

    private int CompareByPrimaryPos(ViewerReplay.FootballerForReplay x, ViewerReplay.FootballerForReplay y)
    {
        return x.Position.CompareTo(y.Position);
    }

    private int CompareByPrimaryPos(Mobile11x11.Player x, Mobile11x11.Player y)
    {
        return x.Position.CompareTo(y.Position);
    }
}

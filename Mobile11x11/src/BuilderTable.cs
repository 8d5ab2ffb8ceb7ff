/*
 * Builder screen player table on top of BaseTable. Init sets the scroll padding and the row and
 * header prefabs, and CreateCells lays out one column sequence shared by the header and every data
 * row. Row double-clicks close any open hint and are passed on to the row. The nation and talent
 * columns are left out when SystemProperties.IsTabletDebug is set, for both header and rows, so
 * the columns stay aligned.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuilderTable : BaseTable
{
    /// <summary>
    /// Returns the base class's list itself, not a copy.
    /// </summary>
    public List<BaseRow> Rows
    {
        get
        {
            return rows;
        }
    }

    protected override void Init()
    {
        scrollBarPaddingLeft = 0;
        scrollBarPaddingRight = 20;
        scrollBarPaddingBottom = 12;
        scrollBarPaddingTop = 15;
        scrollbarFixedSize = 0;
        base.Init(GlobalVars.BuilderTableRowPath, GlobalVars.TableHeaderPath, string.Empty);
        script.Table.padding.y = 10;
        script.ScrollView.Bottom = 120;
        script.ScrollView.Top = 120;
        ContentDepthAdjustment = 15;
        ShowHintOnClick = true;
    }

    protected override void SetupRow(BaseRow row)
    {
        row.Height = 115;
        // Each row set up here gets one double-click handler, which goes through OnRowDoubleClick.
        UIEventListener.Get(row.gameObject).onDoubleClick += new UIEventListener.VoidDelegate(OnRowDoubleClick);
    }

    protected override BaseHint AddHint(BaseRow row)
    {
        if (currentHint != null)
        {
            currentHint.Hide();
        }
        currentHintRow = row;
        // Only one hint is open at a time: the previous one is hidden before a hint for this row
        // is created, anchored at the row's horizontal centre and shown after 0.3 s.
        BaseHint result = Utils.AddPlayerHint((Mobile11x11.Player)currentHintRow.Data, currentHintRow.gameObject, new Vector3((float)(currentHintRow.Width / 2), 0f), false, false);
        result.AddShowDelay(0.3f);
        return result;
    }

    protected override void CreateCells(BaseRow row, bool header)
    {
        row.AddSpace(20);
        // Header and data rows go through the same calls so their widths match; header cells get
        // text keys as Data.
        BaseCell cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerPositionCellPath, 160);
        cell.Align = CellDataAlign.Center;
        if (header)
        {
            cell.Data = "header_player_position";
        }
        if (!SystemProperties.IsTabletDebug)
        {
            cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.FlagCellPath, 140);
            cell.Align = CellDataAlign.Center;
            if (header)
            {
                cell.Data = "header_player_nation";
            }
        }

        // The name column is resizable with a resize factor of 4.
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerNameBuilderCellPath, 250);
        cell.Resizable = true;
        cell.ResizeFactor = 4;
        if (header)
        {
            cell.Data = "header_player_name";
        }


        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerPerksCellPath, 260);
        cell.Align = CellDataAlign.Center;
        cell.Resizable = true;
        if (header)
        {
            cell.Data = "header_player_bonus";
        }
        if (!SystemProperties.IsTabletDebug)
        {
            cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerTalentCellPath, 140);
            cell.Align = CellDataAlign.Center;
            cell.Resizable = true;
            if (header)
            {
                cell.Data = "header_player_talent";
            }

        }

        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerLevelCellPath, 110);
        cell.Align = CellDataAlign.Center;
        cell.Resizable = true;
        if (header)
        {
            cell.Data = "header_player_skill";
        }
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.ShirtStaminaCellPath, 130);
        cell.Align = CellDataAlign.Center;
        if (header)
        {
            cell.Data = "header_player_condition";
        }
        // Only data rows keep a reference to their stamina cell, and the cast assumes the row
        // prefab yields a BuilderTableRow.
        if (!header)
        {
            ((BuilderTableRow)row).ShirtStaminaCell = cell as ShirtStaminaCell;
        }
    }

    /// <summary>
    /// Any open hint is hidden before the row handles the double-click itself.
    /// </summary>
    protected override void OnRowDoubleClick(GameObject row)
    {
        if (currentHint != null)
        {
            currentHint.Hide();
        }
        row.GetComponent<BuilderTableRow>().onDoubleClick();
    }
}

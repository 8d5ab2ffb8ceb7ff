/*
 * Standings table for the current division. The header shows the division number and column
 * titles. Each row shows a participant's position, shirt, name, top-11, matches, wins, draws,
 * losses, goals and points. SetRows remembers the player's row so ScrollToPlayerRow can spring the
 * scroll view to it, and clicking a shirt or name opens that team's profile.
 */
using System.Collections.Generic;
using UnityEngine;
using Mobile11x11;

public class ChampionshipTable : BaseTable
{
    private HeaderCell divizionCell;
    private ChampionshipTeamRow playerRow;

    protected override void Init()
    {
        Init(GlobalVars.ChampionshipTeamRowPath, GlobalVars.TableHeaderPath, "");

        header.BgSprite.leftAnchor.absolute = 5;
        header.BgSprite.rightAnchor.absolute = -5;

        script.ScrollView.Bottom = 200;
        script.ScrollView.Top = 200;
        script.ScrollView.panel.clipSoftness = new Vector2(0, 16);
        script.ScrollView.panel.softBorderPadding = true;
        script.Table.padding = new Vector2(0, 5);
        script.Table.transform.localPosition = new Vector3(-1, 0);

        sortingEnabled = false;
    }

    protected override void CreateHeader(string headerPrefabPath)
    {
        base.CreateHeader(headerPrefabPath);
        header.Height = 90;
        // Shifts the table down by half of the header's growth over the old headerHeight, so an
        // old value of 70 moves it down 10. The new total, including padding, is then stored.
        script.gameObject.transform.localPosition += Vector3.down * ((header.Height - headerHeight) / 2f);
        headerHeight = header.Height + headerPadTop + headerPadBottom;
    }

    public override void SetRows<T>(List<T> tableData, Dictionary<int, object> subtitleData = null, bool refreshCells = false)
    {
        base.SetRows<T>(tableData, subtitleData, refreshCells);
        // Cleared first, so a refill without the player leaves no stale row; the first row whose
        // participant IsPlayer is kept.
        playerRow = null;
        foreach (var item in rows)
        {
            if((item.Data as ChampionshipParticipant).IsPlayer)
            {
                playerRow = item as ChampionshipTeamRow;
                break;
            }
        }
    }

    public void ScrollToPlayerRow()
    {
        if (playerRow != null )
        {
            var bounds = playerRow.Bg.CalculateBounds(script.ScrollView.transform);
            // CalculateConstrainOffset returns how far the panel must move to fit the row's
            // bounds. Zero means the row is already visible; otherwise SpringPanel animates there
            // with strength 8.
            var val = script.ScrollView.panel.CalculateConstrainOffset(bounds.min, bounds.max);
            if (Mathf.Abs(val.y) > 0)
            {
                Debug.Log(script.ScrollView.transform.localPosition.ToString() + "  " + val);
                SpringPanel.Begin(script.ScrollView.gameObject, script.ScrollView.transform.localPosition + val, 13).strength = 8f;
            }
        }
    }

    protected override void SetupRow(BaseRow row)
    {
        // rowPos is the row's index in rows.
        var rowpos = rows.LastIndexOf(row);
        (row as ChampionshipTeamRow).rowPos = rowpos;
    }

    protected override void CreateCells(BaseRow row, bool header)
    {
        row.AddSpace(10);
        //Position
        row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PositionCellPath, 130, null);
        //Logo
        var cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.ShirtCellPath, 116, null);
        if (header)
        {
            // The header's logo column serves as the division title, formatted with the division
            // number; UpdateHeaderDivizion reformats it later.
            divizionCell = cell as HeaderCell;
            divizionCell.textPad = 0;
            divizionCell.Data = "championship_divizion";
            divizionCell.Title.Format(Globals.Instance.State.Championship.CurrentDivision.Number);
            divizionCell.Title.AssumeNaturalSize();
        }
        else
        {
            ListenClick((cell as ShirtCell).Shirt.gameObject, OnTeamClick);
        }
        //Name
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 530, TextCell.CellType.ChampionshipTeamName);
        cell.Resizable = true;
        cell.ResizeFactor = 4;
        if (!header)
        {
            (cell as TextCell).Label.fontSize = 44;
            ListenClick((cell as TextCell).Label.gameObject, OnTeamClick);
        }
        //Top11
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.Top11Path, 218, null);
        cell.Resizable = true;
        //matches
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 136, TextCell.CellType.ChampionshipTeamMatches);
        cell.Align = CellDataAlign.Center;
        cell.Resizable = true;
        // Header cells receive their column titles through Data.
        if (header)
        {
            cell.Data = "header_matches";
        }

        //win
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 136, TextCell.CellType.ChampionshipTeamWin);
        cell.Align = CellDataAlign.Center;
        cell.Resizable = true;
        if (header)
        {
            cell.Data = "header_win";
        }

        //draw
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 136, TextCell.CellType.ChampionshipTeamDraw);
        cell.Align = CellDataAlign.Center;
        cell.Resizable = true;
        if (header)
        {
            cell.Data = "header_draw";
        }

        //lose
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 136, TextCell.CellType.ChampionshipTeamLose);
        cell.Align = CellDataAlign.Center;
        cell.Resizable = true;
        if (header)
        {
            cell.Data = "header_lose";
        }

        //goals
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 136, TextCell.CellType.ChampionshipTeamGoals);
        cell.Align = CellDataAlign.Center;
        cell.Resizable = true;
        if (header)
        {
            cell.Data = "header_goals";
        }

        //points
        cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 136, TextCell.CellType.ChampionshipTeamPoints);
        cell.Align = CellDataAlign.Center;
        cell.Resizable = true;
        if (header)
        {
            cell.Data = "header_points";
        }
        row.AddSpace(25);
    }

    /// <summary>
    /// Rows hold the participant itself as Data, unlike ChampionshipResultsTable, whose cells hold
    /// a pod.
    /// </summary>
    private void OnTeamClick(GameObject go)
    {
        ChampionshipParticipant participant = (ChampionshipParticipant)go.GetComponentInParent<BaseCell>().Data;

        TeamInfo team;
        if (participant.IsPlayer)
        {
            team = Globals.Instance.State.Team;
        }
        else
        {
            team = participant;
        }
        TeamProfileDialog.Show(team);
    }

    public void UpdateHeaderDivizion()
    {
        // Depends on the header built by CreateCells, which sets divizionCell.
        divizionCell.Title.Format(Globals.Instance.State.Championship.CurrentDivision.Number);
        divizionCell.Title.AssumeNaturalSize();
    }
}

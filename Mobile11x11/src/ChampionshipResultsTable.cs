/*
 * Table of championship pods, one per row: home shirt, home name, score or a blank gap, guest name
 * and guest shirt. mTableType picks results, which have the score cell, or fixtures, which have a
 * 200-wide space. Clicking a shirt or name opens that side's team profile.
 */
using Mobile11x11;
using UnityEngine;

public class ChampionshipResultsTable : BaseTable
{
    public enum Type
    {
        Results,
        Fixtures
    }

    /// <summary>
    /// Serialized but hidden in the inspector; the stored value decides which middle column
    /// CreateCells builds.
    /// </summary>
    [HideInInspector, SerializeField]
    private Type mTableType;

    protected override void Init()
    {
        Init(GlobalVars.TableRowPath, "", GlobalVars.ChampionshipSubtitlePath);

        script.ScrollView.Bottom = 200;
        script.ScrollView.Top = 200;
        script.ScrollView.panel.clipSoftness = new Vector2(0, 20);
        sortingEnabled = false;
    }

    protected override void CreateCells(BaseRow row, bool header)
    {
        row.AddSpace(70);
        var cell = row.AddCell(GlobalVars.ShirtCellPath, 116, 0);
        // The cell's third argument becomes its Param, which OnTeamClick reads to tell home from
        // guest.
        ListenClick((cell as ShirtCell).Shirt.gameObject, OnTeamClick);
        cell = row.AddCell(GlobalVars.TextCellPath, 300, TextCell.CellType.ChampionshipHomeTeamName);
        cell.Resizable = true;
        ListenClick((cell as TextCell).Label.gameObject, OnTeamClick);
        if (mTableType == Type.Results)
        {
            cell = row.AddCell(GlobalVars.TextCellPath, 250, TextCell.CellType.ChampionshipMatсhResult);
            cell.Align = CellDataAlign.Center;
        }
        else
        {
            row.AddSpace(200);
        }
        cell = row.AddCell(GlobalVars.TextCellPath, 300, TextCell.CellType.ChampionshipGuestTeamName);
        cell.Align = CellDataAlign.Right;
        cell.Resizable = true;
        ListenClick((cell as TextCell).Label.gameObject, OnTeamClick);
        cell = row.AddCell(GlobalVars.ShirtCellPath, 116, 1);
        cell.Align = CellDataAlign.Right;
        ListenClick((cell as ShirtCell).Shirt.gameObject, OnTeamClick);
        row.AddSpace(70);
    }

    private void OnTeamClick(GameObject go)
    {
        // Shirt cells carry int params 0 and 1, and 0 picks Team0. Name cells carry a
        // TextCell.CellType, cast to int and compared with 7: equal gives Team0, otherwise Team1.
        ChampionshipPod data = (ChampionshipPod)go.GetComponentInParent<BaseCell>().Data;
        ChampionshipParticipant participant;
        if(go.GetComponentInParent<BaseCell>().Param is int)
        {
            participant = (int)go.GetComponentInParent<BaseCell>().Param == 0? data.Team0 : data.Team1;
        }
        else
        {
            participant = (int)go.GetComponentInParent<BaseCell>().Param == 7 ? data.Team0 : data.Team1;
        }

        TeamInfo team;
        // The player's own entry opens the team from game state rather than the participant
        // record.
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
}

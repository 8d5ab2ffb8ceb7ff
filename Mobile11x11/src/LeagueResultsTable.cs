/// <summary>
/// Lays out the league results table without sorting, using 200-unit scroll margins at the top and
/// bottom. CreateCells builds header and data rows with the same widths so the columns line up.
/// Each row has 25 units of spacing, tour number (200, left), opponent name (500, left, resizable),
/// match result (200, centre), points (200, centre), and 25 units of spacing again. Header cells
/// also get a localization key and a 48-point title font.
/// </summary>
public class LeagueResultsTable : BaseTable
{
	protected override void Init()
	{
		Init(GlobalVars.TableRowPath, GlobalVars.TableHeaderPath, string.Empty);
		script.ScrollView.Bottom = 200f;
		script.ScrollView.Top = 200f;
		sortingEnabled = false;
	}

	protected override void CreateCells(BaseRow row, bool header)
	{
		row.AddSpace(25);
		BaseCell baseCell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 200, TextCell.CellType.LeagueTourNumber);
		baseCell.Align = CellDataAlign.Left;
		if (header)
		{
			baseCell.Data = "header_tour";
			HeaderCell headerCell = (HeaderCell)baseCell;
			headerCell.Title.fontSize = 48;
		}
		baseCell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 500, TextCell.CellType.LeagueOpponentName);
		baseCell.Align = CellDataAlign.Left;
		baseCell.Resizable = true;
		if (header)
		{
			baseCell.Data = "header_opponents";
			HeaderCell headerCell = (HeaderCell)baseCell;
			headerCell.Title.fontSize = 48;
		}
		baseCell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 200, TextCell.CellType.LeagueMatchResult);
		baseCell.Align = CellDataAlign.Center;
		if (header)
		{
			baseCell.Data = "header_scores";
			HeaderCell headerCell = (HeaderCell)baseCell;
			headerCell.Title.fontSize = 48;
		}
		baseCell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 200, TextCell.CellType.LeaguePoints);
		baseCell.Align = CellDataAlign.Center;
		if (header)
		{
			baseCell.Data = "header_points_small";
			HeaderCell headerCell = (HeaderCell)baseCell;
			headerCell.Title.fontSize = 48;
		}
		row.AddSpace(25);
	}
}

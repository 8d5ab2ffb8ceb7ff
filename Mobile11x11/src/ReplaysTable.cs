/*
 * Table of replays with a single selected row. Init sets the row and header prefabs and spacing,
 * and turns sorting off. CreateCells runs once per row and lays out the same columns for header
 * and data rows: a shirt cell, opponent name, tournament, score and date. Header rows get text
 * keys instead of data. SelectFirst marks the first row, and OnRowClick moves the selection to the
 * clicked row.
 */
using Mobile11x11;

public class ReplaysTable : BaseTable
{
	private ReplayRow _selectedRow = null;
	public ReplayRow SelectedRow
	{
		get
		{
			return _selectedRow;
		}
	}

	protected override void Init()
	{
		Init(GlobalVars.ReplayRowPath, GlobalVars.TableHeaderPath);
		script.Table.padding = new UnityEngine.Vector2(0f, 5f);
        script.ScrollView.Top = script.ScrollView.Bottom = 150;
		// Sorting is off, so rows stay in the order they were given.
		sortingEnabled = false;
	}

	protected override void CreateCells(BaseRow row, bool header)
	{
		// The same sequence of calls builds header and data rows, changing only the prefab path,
		// so their columns line up.
		row.AddSpace(25);

		BaseCell cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.ShirtCellPath, 100);
		if (!header)
		{
			ShirtCell sCell = (ShirtCell)cell;
			// Data rows get a shirt cell set to show replay data.
			sCell.DataType = ShirtCell.eDataType.REPLAY;
		}
		else
		{
			// The header above the shirt column is left blank.
			cell.Data = string.Empty;
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 400, TextCell.CellType.ReplaysOpponentName);
		cell.Align = CellDataAlign.Left;
		// Only the opponent-name column is marked resizable.
		cell.Resizable = true;
		if (header)
		{
			cell.Data = "header_opponents";
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 400, TextCell.CellType.ReplaysTournament);
		cell.Align = CellDataAlign.Center;
		if (header)
		{
			cell.Data = "header_tournament";
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 350, TextCell.CellType.ReplaysMatchResult);
		cell.Align = CellDataAlign.Center;
		if (header)
		{
			cell.Data = "header_scores";
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.TextCellPath, 350, TextCell.CellType.ReplaysDate);
		cell.Align = CellDataAlign.Center;
		if (header)
		{
			cell.Data = "header_date";
		}

        row.AddSpace(25);
	}

	protected override void OnRowClick(UnityEngine.GameObject row)
	{
		// The selection moves only when a row is already selected, so SelectFirst must have found
		// at least one row beforehand. The old row is unmarked before the new one is marked.
		if (_selectedRow != null)
		{
			_selectedRow.Selected = false;
			_selectedRow = row.GetComponent<ReplayRow>();
			_selectedRow.Selected = true;
		}
	}

	public void SelectFirst()
	{
		// With no rows, nothing is selected and SelectedRow stays as it was.
		if (rows.Count > 0)
		{
			_selectedRow = rows[0] as ReplayRow;
			_selectedRow.Selected = true;
		}
	}
}

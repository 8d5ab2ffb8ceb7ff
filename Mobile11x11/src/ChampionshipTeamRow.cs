/*
 * Renders one team row of a championship table, highlighting the player's own team and marking
 * some positions with a colored line. The Data setter restyles each cell's font depending on
 * whether the row is the player's. OnUpdatePosition compares the position with the current
 * division and either has ShowLine draw a green or red line or hides it.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class ChampionshipTeamRow : TableRow {
	[SerializeField]
	protected SelravexUISprite line;

	[System.NonSerialized]
	public int rowPos;

	public override object Data
	{
		get	{	return base.Data;	}
		set
		{
			base.Data = value;

			ChampionshipParticipant data = (Data as ChampionshipParticipant);

			if(data.IsPlayer)
			{
				bgSprite.color = new UnityEngine.Color32(254, 245, 188, 255);
				foreach (BaseCell cell in cells)
				{
					if(cell is TextCell)
						(cell as TextCell).Label.trueTypeFont = GlobalVars.TahomaBoldFont;
					else if(cell is PositionCell)
						(cell as PositionCell).Number.trueTypeFont = GlobalVars.TahomaBoldFont;
					else if(cell is Top11Cell)
						(cell as Top11Cell).Top11.trueTypeFont = GlobalVars.TahomaBoldFont;
				}
			}
			else
			{
				bgSprite.color = Color.white;
				foreach (BaseCell cell in cells)
				{
					// For other teams, TextCells whose Param is 0 or 6 are skipped and keep their
					// current font, while every other listed cell type gets the regular font.
					if(cell is TextCell &&  (int)cell.Param != 6 && (int)cell.Param != 0)
						(cell as TextCell).Label.trueTypeFont = GlobalVars.TahomaFont;
					else if(cell is PositionCell)
						(cell as PositionCell).Number.trueTypeFont = GlobalVars.TahomaFont;
					else if(cell is Top11Cell)
						(cell as Top11Cell).Top11.trueTypeFont = GlobalVars.TahomaFont;
				}
			}
		}
	}

	public override void OnUpdatePosition(int pos)
	{
		int currDivisionNumber = Globals.Instance.State.Championship.CurrentDivision.Number;

		// Example: in division 3 of 5, position 1 shows a green line and position 5 a red one; in
		// division 1, position 1 hides it, and so does position 5 in division 5.
		if(pos == 1 && currDivisionNumber != 1)
		{
			ShowLine(true);
		}
		else if(pos == 5 && currDivisionNumber != Globals.Instance.Parms.ChampionshipParms.Divisions.Count) 
		{
			ShowLine(false);
		}
		else
		{
			line.gameObject.SetActive(false);
		}
	}

	public void ShowLine(bool green)
	{
        line.color = (green) ? (Color)new UnityEngine.Color32(78, 197, 40, 255) : (Color)new UnityEngine.Color32(224, 4, 4, 255);
		line.gameObject.SetActive(true);
	}
}

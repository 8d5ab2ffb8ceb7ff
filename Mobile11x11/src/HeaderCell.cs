/*
 * Header cell that shows a column title by alias, starts a sort of its column when clicked, and
 * marks the active sort column by label colour. Setting Data converts the value to a string alias
 * and relayouts the label.
 */
using UnityEngine;
using System;
using Selravex;

public class HeaderCell : BaseCell {

    [SerializeField]
    protected Selravex.UI.SelravexUILabel Label;

    protected bool sortingCell = false;

    [NonSerialized]
    public int textPad = 10;

    public Selravex.UI.SelravexUILabel Title
    {
		get { return Label; }
    }

	public override object Data
	{
		set { _data = value.ToString();
			Label.Alias = (Data as string);
			UpdateWidth();
			UpdateAlign();
		}
	}

	public string HintAlias
	{
		// The hint alias is the title alias with "_hint" appended.
		get { return Label.Alias + "_hint"; }
	}

	protected override void UpdateWidth()
	{
		// The label is inset by textPad on both sides; e.g. a 120-wide cell gives a 100-wide label
		// starting at x 10.
		Label.width = Width - textPad * 2;
		Label.transform.localPosition = new Vector3(textPad, Label.transform.localPosition.y);
		UpdateAlign();
	}

	protected override void UpdateHeight() { Label.height = Height - 6; }

	public override void UpdateAlign()
	{
		if (Align == CellDataAlign.Center)
		{
			Label.alignment = NGUIText.Alignment.Center;
		}
		else if (Align == CellDataAlign.Right)
		{
			Label.alignment = NGUIText.Alignment.Right;
		}
		else
		{
			Label.alignment = NGUIText.Alignment.Left;
		}
	}

	public virtual void OnClick()
	{
		// A cell with no title data does not sort.
		if (Data != null)
		{
			SortTable();
		}
	}

	public virtual void SortTable()
	{
		// Sorts the owning table by this cell's position in the header row.
		Row.Table.Sort(PosInRow);
	}

	public bool SortingCell
	{
		get { return sortingCell; }
		set
		{
			sortingCell = value;
			// The active sort column is shown white, and every other header cell is gray.
			Label.color = sortingCell ? Color.white : new Color32(66, 71, 76, 255);
		}
	}
}

/*
 * Shows a player's country flag in a table cell and sorts rows by country id in ascending order.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class FlagCell : BaseCell
{
	[SerializeField] Flag flag;
    HeaderHint _hint;

    void Start()
    {
        flag.HintInverseY = true;
    }

    public SelravexUISprite FlagSprite { get { return flag.FlagSprite; } }

	public override object Data
    {
		set
        {
            base.Data = value;
			this.SetId(((Player)value).CountryID);
			this.UpdateAlign();
		}
	}

	public void SetId(int id)
    {
		this.flag.CountryID = id;
	}

	protected override void UpdateWidth()
    {
		this.UpdateAlign();
	}

	public override int RowsComparer(BaseRow a, BaseRow b)
    {
		// Ascending order, so a row with CountryID 3 sorts before one with 7; a row whose Data is
		// not a Player makes this throw.
		return (a.Data as Player).CountryID.CompareTo((b.Data as Player).CountryID);
	}
}

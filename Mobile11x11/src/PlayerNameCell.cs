/*
 * Writes a player's name into a label as full name, initial plus last name, or last name only, and
 * aligns it in the cell. Rows sort by last name through string.CompareTo, which is
 * culture-sensitive.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class PlayerNameCell : BaseCell {

    public SelravexUILabel Name;

    public eNameFormat _format;

	public override object Data
	{
        set {
            // A value that is not a Player is ignored, and the label keeps its old text.
            var player = value as Player;
            if(player != null) {
    			switch(_format) {
    				case eNameFormat.FULL_NAME:
    					Name.text = string.Format("{0} {1}", player.FirstName, player.LastName);
    					break;
    				case eNameFormat.SHORT_NAME:
                        if (player.FirstName.Length > 0)
                            Name.text = string.Format("{0}. {1}", player.FirstName[0], player.LastName);
                        else
                        {
                            Debug.LogWarning("<PlayerNameCell> Player First Name not found");
                            Name.text = player.LastName;
                        }
    					break;
    				case eNameFormat.LAST_NAME:
    					Name.text = player.LastName;
    					break;
    			}
            }
		}
    }

    protected override void UpdateWidth()
    {
        if (Name.overflowMethod != UILabel.Overflow.ResizeFreely)
        {
            Name.width = Width;
        }
        UpdateAlign();
    }

    /// <summary>
    /// When the label does not resize freely, it spans the cell width, so it is placed at the
    /// content origin and aligned through its own text alignment. Only a freely resizing label is
    /// positioned by the base alignment.
    /// </summary>
    public override void UpdateAlign()
    {
        if (Name.overflowMethod != UILabel.Overflow.ResizeFreely)
        {
            content.transform.localPosition = Vector3.zero;
            if (Align == CellDataAlign.Left) Name.alignment = NGUIText.Alignment.Left;
            else if (Align == CellDataAlign.Right) Name.alignment = NGUIText.Alignment.Right;
            else Name.alignment = NGUIText.Alignment.Center;
        }
        else
            base.UpdateAlign();
    }

    public override int RowsComparer(BaseRow a, BaseRow b)
    {
        return (a.Data as Player).LastName.CompareTo((b.Data as Player).LastName);
    }
}

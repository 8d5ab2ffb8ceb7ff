/*
 * Header row whose Height setter resizes the background, centres the content vertically and passes
 * the height to every cell. E.g. a height of 40 puts the content at y −20.
 */
using UnityEngine;
using Selravex;

public class TableHeader : BaseRow {

	[SerializeField]
	protected Selravex.UI.SelravexUISprite bgSprite;

	public Selravex.UI.SelravexUISprite BgSprite
	{
		get { return bgSprite; }
	}

    public override int Height
    {
        get
		{
			return _height;
		}

        set
        {
			_height = value;
			// Relayout runs only when a background exists and its height differs, so setting the
			// same height again changes nothing.
			if (bg != null && bg.height != _height)
			{
				bg.height = _height;
				content.transform.localPosition = new Vector3(content.transform.localPosition.x, -_height / 2);
				foreach (BaseCell cell in cells)
				{
					cell.Height = _height;
				}
			}
		}
    }
}

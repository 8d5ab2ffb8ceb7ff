/*
 * Replay row whose background is tinted while Selected is true. Id reads the identifier from the
 * row's ReplayData, and the cast throws if Data holds another type.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;

public class ReplayRow : BaseRow {

	[SerializeField]
	protected Selravex.UI.SelravexUISprite bgSprite;

	private bool _selected;

	public bool Selected 
	{
		get { return _selected; }
		set 
		{
			_selected = value;
			if (_selected)
			{
				bgSprite.color = new Color32(247, 238, 201, 255);
			}
			else
			{
				bgSprite.color = Color.white;
			}
		}
	}

	public int Id 
	{
		get
		{
			return ((ReplayData)Data).Id;
		}
	}
}

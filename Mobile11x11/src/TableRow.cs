/*
 * Plain table row that shows its background sprite only at even positions, giving alternate rows a
 * stripe.
 */
using UnityEngine;
using Selravex;

public class TableRow : BaseRow {

	[SerializeField]
	protected Selravex.UI.SelravexUISprite bgSprite;

	public override void OnUpdatePosition(int pos)
	{
		bool even = (pos%2 == 0);
		bgSprite.gameObject.SetActive(even);
	}
}

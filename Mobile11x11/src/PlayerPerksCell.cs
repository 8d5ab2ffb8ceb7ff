/*
 * Fills a grid with one large perk icon per perk of the player, drawn at the next free depth under
 * the parent, then lays the grid out at the cell origin and realigns.
 */
using Library11x11;
using Mobile11x11;
using Selravex;
using UnityEngine;

public class PlayerPerksCell : BaseCell {

	public UIGrid Grid;

	public override object Data
	{
		set {
			base.Data = value;

            int depth = NGUITools.CalculateNextDepth(transform.parent.gameObject);
			foreach(Pair<Perk, int> perk in ((Player)Data).Perks) 
			{
				var icon = Selravex.SelravexUtils.AddChild<PerkIcon>(gameObject, GlobalVars.PerkIconBigPath);
				icon.SetPerk(perk);
				icon.Size = 84;
				icon.gameObject.AdjustDepth(depth);
				Grid.AddChild(icon.transform);
			}

            Grid.Reposition();
            Grid.transform.localPosition = Vector3.zero;

            UpdateAlign();
		}
	}
}

using System;
using Library11x11;
using Mobile11x11;
using Selravex;
using UnityEngine;

/// <summary>
/// The perks the perk course offers the player (Player.MasterClassPerks), one item each.
/// </summary>
public class ChoosePerkContent : MonoBehaviour
{
	[SerializeField]
	private UIGrid _grid;

	public void Init(Player player, Action<Pair<Perk, int>> onSelect)
	{
		foreach (Pair<Perk, int> perk in player.MasterClassPerks)
		{
			SelravexUtils.AddChild<ChoosePerkItem>(_grid.gameObject, GlobalVars.ChoosePerkItemPath).Init(perk, onSelect);
		}
		_grid.Reposition();
	}
}

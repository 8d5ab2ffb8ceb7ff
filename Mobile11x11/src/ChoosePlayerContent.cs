using System;
using System.Collections;
using Mobile11x11;
using UnityEngine;

/// <summary>
/// The players grid of the player chooser, with its position filter.
/// </summary>
public class ChoosePlayerContent : MonoBehaviour
{
	[SerializeField]
	private PlayersGrid _grid;

	/// <summary>
	/// A tap on a player's cell hands the player to onSelect.
	/// </summary>
	public void Init(PlayerList players, Action<Player> onSelect, FilterType filter)
	{
		// The masterclass grid is the one that hands a tapped player on instead of opening a profile.
		_grid.CreateGrid(players, eGameState.E_MASTERCLASS);
		_grid.CellClickAction = onSelect;
		StartCoroutine(SelectFilter(filter));
	}

	/// <summary>
	/// The filter's tabs are built at its Start, so the filter is chosen the frame after.
	/// </summary>
	private IEnumerator SelectFilter(FilterType filter)
	{
		yield return null;
		_grid.Script.GridFilter.OnSelect(filter);
	}

	public FilterType Filter
	{
		get { return _grid.Script.GridFilter.CurrentType; }
	}
}

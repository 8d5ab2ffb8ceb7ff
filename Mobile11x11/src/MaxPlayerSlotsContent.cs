/*
 * Shows a count against a maximum, e.g. Init(23, 25) displays "23/25".
 */
using UnityEngine;

public class MaxPlayerSlotsContent : MonoBehaviour {
	public Selravex.UI.SelravexUILabel countPlayers;

	public MaxPlayerSlotsContent() {
	}

	public void Init(int count, int max)
	{
		countPlayers.text = count.ToString()+"/"+max.ToString();
	}
}

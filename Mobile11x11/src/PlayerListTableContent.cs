/*
 * Builds the assigned table once, in Start.
 */
using UnityEngine;

public class PlayerListTableContent : MonoBehaviour
{
	public PlayerListTable PlayerTable;

	private void Start()
	{
		PlayerTable.CreateTable();
	}
}

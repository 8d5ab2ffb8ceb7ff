/*
 * Fills the builder table on Start with the user's team, or with the current match opponent's team
 * when isPlayer is false; with no opponent the table stays empty.
 */
using UnityEngine;
using Mobile11x11;

public class BuilderTableContent : MonoBehaviour 
{
	public BuilderTable PlayerTable;
	public bool isPlayer = true;
	
	void Start () 
	{
		PlayerTable.UpdateAnchors ();
		PlayerList team = (isPlayer ? Singleton<Globals>.Instance.State.Team.TeamList : (Singleton<Globals>.Instance.State.CurrentMatch.Opponent != null ? Singleton<Globals>.Instance.State.CurrentMatch.Opponent.TeamList : null));
		if (team != null) {
			PlayerTable.CreateTable<Player> (team, 1);	
		}
	}
}

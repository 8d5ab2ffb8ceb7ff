/*
 * On Awake, fills the players grid with the user's team list, or the current opponent's when
 * isPlayer is false, in substitution mode during match view and builder mode otherwise; a missing
 * opponent leaves the grid unfilled.
 */
using Mobile11x11;
using UnityEngine;

public class BuilderGridContent : MonoBehaviour
{
	public PlayersGrid Grid;

	public bool isPlayer = true;

	private void Awake()
	{
		this.Grid.UpdateAnchors();
		PlayerList playerList = (!this.isPlayer) ? ((Singleton<Globals>.Instance.State.CurrentMatch.Opponent == null) ? null : Singleton<Globals>.Instance.State.CurrentMatch.Opponent.TeamList) : Singleton<Globals>.Instance.State.Team.TeamList;
		if (playerList != null)
		{
			if (GameManager.Instance.CurrentState.state == eGameState.E_MATCH_VIEW)
			{
				this.Grid.CreateGrid(playerList, eGameState.E_TEAM_SUBSTITUTION, true);
			}
			else
			{
				this.Grid.CreateGrid(playerList, eGameState.E_TEAM_BUILDER, true);
			}
		}
		this.Grid.ScrollView.panel.clipSoftness = new Vector2(0f, 10f);
	}
}

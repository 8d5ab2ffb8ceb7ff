/*
 * Edits the team's set-piece takers in three grids of RolePlayerCell slots for free kicks, corners
 * and penalties, each grid getting maxPerLine cells in Awake. Init loads the saved lists once, or
 * the current-match lists during substitution. Clicking a cell opens a chooser limited to the
 * starters gathered by SetupPlayers, which must run first, minus players already in that role.
 * OnSave writes the cells back, and IsChanged compares them with the snapshot taken at Init or at
 * a tactics save. Below Base building level 2 the panel is dimmed and its cells disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Library11x11;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class BuilderRolesContent : MonoBehaviour
{
	/// <summary>
	/// Lower bound for each grid's cell width in OnScreenResize.
	/// </summary>
	private const int MinCellWitdth = 254;

	/// <summary>
	/// Added to the penalty title width before dividing by 6 in OnScreenResize.
	/// </summary>
	private const int ItemWitdth = 232;

	[SerializeField]
	private UIWidget thisContainer;

	[Header("Slots")]
	[SerializeField]
	private UIGrid _freeKickGrid;

	[SerializeField]
	private UIGrid _cornerGrid;

	[SerializeField]
	private UIGrid _penaltyGrid;

	[SerializeField]
	private SelravexUISprite _penaltyTitle;

	[SerializeField]
	private SelravexUILabel _roleTitelLable;

	[SerializeField]
	private SelravexUILabel _baseLockLable;

	/// <summary>
	/// All cells of the three grids in creation order (free kick, corner, penalty, each by index);
	/// ResetInitial and IsChanged compare slot by slot and rely on this order.
	/// </summary>
	private readonly List<RolePlayerCell> cells = new List<RolePlayerCell>();

	/// <summary>
	/// Player of each cell, in the same order as cells, as of the last ResetInitial; empty cells
	/// are stored as null.
	/// </summary>
	private readonly List<Footballer> initialRoles = new List<Footballer>();

	/// <summary>
	/// Only players whose field position is neither SUBSTITUTE nor NONE; null until SetupPlayers
	/// runs.
	/// </summary>
	private PlayerList _availablePlayers;

	/// <summary>
	/// Cell whose click opened the chooser; OnSelectPlayer writes the picked player into it.
	/// </summary>
	private RolePlayerCell _currentCell;

	/// <summary>
	/// Set by Init; stops a second load and lets CheckRoles and IsChanged act.
	/// </summary>
	private bool _inited;

	private void Awake()
	{
		this.CreateCells(this._freeKickGrid, FootballerRole.FreeKick);
		this.CreateCells(this._cornerGrid, FootballerRole.Corner);
		this.CreateCells(this._penaltyGrid, FootballerRole.Penalty);
		EventManager.Instance.addEventListener(InGameEvent.PLAYER_SOLD, new Action<ExtentionBehaviour.CallEventArgs>(this.OnPlayerSold));
		this.OnScreenResize();
		EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, new Action<ExtentionBehaviour.CallEventArgs>(this.CheckLock));
		// Checked at once so the lock state is correct before any upgrade event arrives.
		this.CheckLock(null);
	}

	private void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SOLD, new Action<ExtentionBehaviour.CallEventArgs>(this.OnPlayerSold));
		EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, new Action<ExtentionBehaviour.CallEventArgs>(this.CheckLock));
		// Resets the chooser's static filter so its next opening starts with all players.
		ChoosePlayerDialog.FilterType = FilterType.eAll;
	}

	public void Init(eGameState builderType)
	{
		if (!this._inited)
		{
			// Substitution reads the current-match lists, which OnSave later writes; every other
			// builder type reads the saved team lists.
			List<Footballer> freeKickers = (builderType != eGameState.E_TEAM_SUBSTITUTION) ? Singleton<Globals>.Instance.State.Team.FreeKickList : Singleton<Globals>.Instance.State.Team.CurrentMatchFreeKickList;
			List<Footballer> cornerTakers = (builderType != eGameState.E_TEAM_SUBSTITUTION) ? Singleton<Globals>.Instance.State.Team.CornerList : Singleton<Globals>.Instance.State.Team.CurrentMatchCornerList;
			List<Footballer> penaltyTakers = (builderType != eGameState.E_TEAM_SUBSTITUTION) ? Singleton<Globals>.Instance.State.Team.PenaltyList : Singleton<Globals>.Instance.State.Team.CurrentMatchPenaltyList;
			BuilderRolesContent.InitCells(this._freeKickGrid, freeKickers);
			BuilderRolesContent.InitCells(this._cornerGrid, cornerTakers);
			BuilderRolesContent.InitCells(this._penaltyGrid, penaltyTakers);
			this._inited = true;
			// Cells holding a substitute or a player who cannot be on the field are emptied before
			// the snapshot, so that clearing does not count as a change in IsChanged.
			this.CheckRoles();
			this.ResetInitial();
		}
	}

	private void CreateCells(UIGrid grid, FootballerRole role)
	{
		// The grid's maxPerLine sets how many takers each role can hold.
		for (int i = 0; i < grid.maxPerLine; i++)
		{
			this.CreateCell(grid, role, i);
		}
	}

	private void CreateCell(UIGrid grid, FootballerRole role, int index)
	{
		RolePlayerCell rolePlayerCell = SelravexUtils.AddChild<RolePlayerCell>(grid.gameObject, GlobalVars.RolePlayerCellPath);
		rolePlayerCell.Role = role;
		rolePlayerCell.Index = index;
		UIEventListener.Get(rolePlayerCell.gameObject).onClick += this.OnPlayerClick;
		UIEventListener.Get(rolePlayerCell.CancelButton.gameObject).onClick += this.OnRemovePlayer;
		SelravexUtils.AdjustDepth(rolePlayerCell.gameObject, 1, true);
		this.cells.Add(rolePlayerCell);
	}

	private static void InitCells(UIGrid grid, List<Footballer> players)
	{
		// Cell i gets players[i]; cells past the end of the list are emptied and players past the
		// last cell are ignored, so 3 cells with 1 player leave two empty cells.
		List<Transform> childList = grid.GetChildList();
		for (int i = 0; i < childList.Count; i++)
		{
			RolePlayerCell cell = childList[i].GetComponent<RolePlayerCell>();
			if (i < players.Count)
			{
				cell.Player = (Player)players[i];
			}
			else
			{
				cell.Player = null;
			}
		}
	}

	public void SetupPlayers()
	{
		this._availablePlayers = new PlayerList();
		foreach (Footballer footballer in Singleton<Globals>.Instance.State.Team.TeamList)
		{
			if (footballer.CurrentPositionOnField != Positions.SUBSTITUTE && footballer.CurrentPositionOnField != Positions.NONE)
			{
				this._availablePlayers.Add((Player)footballer);
			}
		}
	}

	public void CheckRoles()
	{
		if (this._inited)
		{
			foreach (RolePlayerCell rolePlayerCell in this.cells)
			{
				if (!BuilderRolesContent.CheckRole(rolePlayerCell.Player))
				{
					rolePlayerCell.Player = null;
				}
			}
		}
	}

	private static bool CheckRole(Player player)
	{
		// Empty cells also fail, so CheckRoles sets them to null again, which leaves them
		// unchanged.
		return player != null && player.CurrentPositionOnField != Positions.SUBSTITUTE && player.CanBeOnField();
	}

	private void OnPlayerClick(GameObject go)
	{
		this._currentCell = go.GetComponent<RolePlayerCell>();
		// Built from every cell of the clicked role, empty ones as null, so any player already in
		// that role, the clicked cell's own included, is left out of the chooser.
		List<Footballer> roleFootballer = (from cell in this.cells
		where cell.Role == this._currentCell.Role
		select cell).ToList<RolePlayerCell>().ConvertAll<Footballer>((RolePlayerCell cell) => cell.Player);
		PlayerList playerList = new PlayerList();
		foreach (Player player in this._availablePlayers)
		{
			if (!roleFootballer.Contains(player))
			{
				playerList.Add(player);
			}
		}
		ChoosePlayerDialog.Show(playerList, new Action<Player>(this.OnSelectPlayer), this._currentCell.Role);
	}

	private void OnSelectPlayer(Player player)
	{
		this._currentCell.Player = player;
		// Penalty takers are packed to the front of the grid with no empty gaps, so a pick into a
		// later cell moves up behind the filled ones; free kick and corner cells keep their slots.
		if (this._currentCell.Role == FootballerRole.Penalty)
		{
			List<Footballer> footballerList = (from cell in this.cells
			where cell.Role == FootballerRole.Penalty && cell.Player != null
			select cell).ToList<RolePlayerCell>().ConvertAll<Footballer>((RolePlayerCell cell) => cell.Player);
			BuilderRolesContent.InitCells(this._penaltyGrid, footballerList);
		}
		EventManager.Instance.callEvent(InGameEvent.TEAM_DATA_CHANGED, null);
	}

	private void OnRemovePlayer(GameObject go)
	{
		// The cancel button sits inside the cell, so the cell is found among its parents.
		RolePlayerCell cell = go.GetComponentInParent<RolePlayerCell>();
		cell.RemovePlayer();
		MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1f);
		EventManager.Instance.callEvent(InGameEvent.TEAM_DATA_CHANGED, null);
	}

	/// <summary>
	/// Clears every cell holding the sold player; the change event fires even when no cell
	/// matched.
	/// </summary>
	private void OnPlayerSold(ExtentionBehaviour.CallEventArgs arg)
	{
		Player soldPlayer = (Player)arg.Content;
		foreach (RolePlayerCell cell in this.cells.FindAll((RolePlayerCell c) => c.Player == soldPlayer))
		{
			cell.RemovePlayer();
		}
		EventManager.Instance.callEvent(InGameEvent.TEAM_DATA_CHANGED, null);
	}

	public void OnScreenResize()
	{
		// Anchors are refreshed first so the title width read below is current.
		this.BroadcastMessage("ResetAndUpdateAnchors", SendMessageOptions.DontRequireReceiver);
		// For example a 1568-wide title gives (1568 + 232) / 6 = 300, while any title under 1292
		// wide falls back to 254; the other two grids copy this width so the columns line up.
		this._penaltyGrid.cellWidth = Mathf.Max((this._penaltyTitle.width + ItemWitdth) / 6, MinCellWitdth);
		this._penaltyGrid.Reposition();
		this._freeKickGrid.cellWidth = this._penaltyGrid.cellWidth;
		this._freeKickGrid.Reposition();
		this._cornerGrid.cellWidth = this._penaltyGrid.cellWidth;
		this._cornerGrid.Reposition();
	}

	public void OnSave(eGameState builderType)
	{
		// A tactics save stores the team lists, passes them to SFSllxll.SendUpdatedTeamRoles and
		// takes a new snapshot; any other type only sets the current-match lists and keeps the old
		// snapshot, so IsChanged stays true after that save.
		if (builderType == eGameState.E_TEAM_TACTICS)
		{
			Singleton<Globals>.Instance.State.Team.FreeKickList = this.GetFootballers(FootballerRole.FreeKick);
			Singleton<Globals>.Instance.State.Team.CornerList = this.GetFootballers(FootballerRole.Corner);
			Singleton<Globals>.Instance.State.Team.PenaltyList = this.GetPenaltyFootballers();
			SFSllxll.Instance.SendUpdatedTeamRoles(Singleton<Globals>.Instance.State.Team.FreeKickList, Singleton<Globals>.Instance.State.Team.CornerList, Singleton<Globals>.Instance.State.Team.PenaltyList);
			this.ResetInitial();
		}
		else
		{
			Singleton<Globals>.Instance.State.Team.CurrentMatchFreeKickList = this.GetFootballers(FootballerRole.FreeKick);
			Singleton<Globals>.Instance.State.Team.CurrentMatchCornerList = this.GetFootballers(FootballerRole.Corner);
			Singleton<Globals>.Instance.State.Team.CurrentMatchPenaltyList = this.GetPenaltyFootballers();
		}
	}

	public void BlockChange()
	{
		// Every cell in the three grids is marked Blocked and its own collider is turned off, so a
		// click on it no longer reaches OnPlayerClick.
		List<Transform> childList = this._freeKickGrid.GetChildList();
		for (int i = 0; i < childList.Count; i++)
		{
			childList[i].GetComponent<RolePlayerCell>().Blocked = true;
			childList[i].GetComponent<Collider>().enabled = false;
		}
		childList = this._cornerGrid.GetChildList();
		for (int j = 0; j < childList.Count; j++)
		{
			childList[j].GetComponent<RolePlayerCell>().Blocked = true;
			childList[j].GetComponent<Collider>().enabled = false;
		}
		childList = this._penaltyGrid.GetChildList();
		for (int k = 0; k < childList.Count; k++)
		{
			childList[k].GetComponent<RolePlayerCell>().Blocked = true;
			childList[k].GetComponent<Collider>().enabled = false;
		}
	}

	private void CheckLock(ExtentionBehaviour.CallEventArgs args = null)
	{
		// Requires a building named Base in the state, since its Level is read directly.
		Building building = Singleton<Globals>.Instance.State.Buildings.Find((Building b) => b.Name == "Base");
		if (building.Level < 2)
		{
			this.UpdateLock(false);
		}
		else
		{
			this.UpdateLock(true);
			// Once unlocked, the upgrade listener is removed and later upgrades no longer call
			// this; below level 2 it stays registered and is checked again after each upgrade.
			EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, new Action<ExtentionBehaviour.CallEventArgs>(this.CheckLock));
		}
	}

	public void UpdateLock(bool enable)
	{
		foreach (RolePlayerCell rolePlayerCell in this.cells)
		{
			rolePlayerCell.ItemEnabled = enable;
		}
		this._roleTitelLable.gameObject.SetActive(enable);
		this._baseLockLable.gameObject.SetActive(!enable);
		if (enable)
		{
			this.thisContainer.alpha = 1f;
		}
		else
		{
			this.thisContainer.alpha = 0.4f;
		}
	}

	private void ResetInitial()
	{
		this.initialRoles.Clear();
		this.initialRoles.AddRange(this.cells.ConvertAll<Footballer>((RolePlayerCell cell) => cell.Player));
	}

	public bool IsChanged()
	{
		if (!this._inited)
		{
			return false;
		}
		if (this.cells.Count != this.initialRoles.Count)
		{
			return true;
		}
		int i = 0;
		while (i < this.cells.Count)
		{
			// Players are compared slot by slot, so swapping two takers within a role counts as a
			// change.
			if (this.cells[i].Player != this.initialRoles[i])
			{
				return true;
			}
			i++;
		}
		return false;
	}

	private List<Footballer> GetFootballers(FootballerRole role)
	{
		List<Footballer> list = (from cell in this.cells
		where cell.Role == role
		select cell).ToList<RolePlayerCell>().ConvertAll<Footballer>((RolePlayerCell cell) => cell.Player);
		// A role list is kept only when Utils.GetLeftPlayer or GetRightPlayer finds a player in
		// it, otherwise an empty list is saved; a kept list still has null entries for empty
		// cells, unlike the penalty list.
		if (Utils.GetLeftPlayer(list) != null || Utils.GetRightPlayer(list) != null)
		{
			return list;
		}
		return new List<Footballer>(0);
	}

	private List<Footballer> GetPenaltyFootballers()
	{
		// Only filled cells are returned, matching the gap-free packing done in OnSelectPlayer.
		return (from cell in this.cells
		where cell.Role == FootballerRole.Penalty && cell.Player != null
		select cell).ToList<RolePlayerCell>().ConvertAll<Footballer>((RolePlayerCell cell) => cell.Player);
	}

	private RolePlayerCell GetCell(Player player)
	{
		// Returns the first cell holding the player, or null when none does.
		return this.cells.Find((RolePlayerCell cell) => cell.Player == player);
	}
}

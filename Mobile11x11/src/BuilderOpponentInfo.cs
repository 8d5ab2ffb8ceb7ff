/*
 * Shows headers for the player's team and the current opponent (name, flag, VIP badge, level,
 * skill) and a sorted roster table for each side, with one filter applied to both tables.
 * ResetTeamData does the full build and registers for training-end events. UpdateData rebuilds in
 * full until that first build has run and afterwards only refreshes the skill label and re-sorts
 * both tables. Nothing is built while the object is inactive in the hierarchy, so needToInit stays
 * true until a call arrives while it is active.
 */
using Library11x11;
using Mobile11x11;
using Selravex.UI;
using System;
using UnityEngine;

public class BuilderOpponentInfo : MonoBehaviour
{
	[Header("Player")]
	public SelravexUILabel PlayerTeamName;

	public Flag PlayerFlag;

	public SelravexUISprite PlayerVip;

	public SelravexUILabel PlayerCurrentSkill;

	public SelravexUILabel PlayerLevel;

	[Header("Opponent")]
	public SelravexUILabel OpponentTeamName;

	public Flag OpponentFlag;

	public SelravexUISprite OpponentVip;

	public SelravexUILabel OpponentTop11;

	public SelravexUILabel OpponentLevel;

	public GameObject OpponentLevelObject;

	[Header("Misc")]
	public PlayersGridFilter Filter;

	public MatchTeamTable PlayerTeamTable;

	public MatchTeamTable OpponentTeamTable;

	/// <summary>
	/// Cleared only at the end of a full build; UpdateData reads it to choose between a full
	/// rebuild and a re-sort.
	/// </summary>
	private bool needToInit = true;

	public void ResetTeamData(Action updatePlayerPositions = null)
	{
		if (base.gameObject.activeInHierarchy)
		{
			this.PlayerTeamName.text = Singleton<Globals>.Instance.State.Team.UIName;
			this.PlayerFlag.CountryID = Singleton<Globals>.Instance.State.Team.CountryID;
			// The badge sprite is named by the level number as text, and the badge is hidden
			// unless the level is above zero.
			this.PlayerVip.gameObject.SetActive(Singleton<Globals>.Instance.State.VipRank.Level > 0);
			this.PlayerVip.spriteName = Singleton<Globals>.Instance.State.VipRank.Level.ToString();
			this.PlayerCurrentSkill.text = Singleton<Globals>.Instance.State.Team.GetSkillOnField().ToString();
			this.PlayerLevel.text = Singleton<Globals>.Instance.State.ManagerLevel.ToString();
			this.OpponentTeamName.text = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.UIName;
			this.OpponentFlag.CountryID = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.CountryID;
			this.OpponentVip.spriteName = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.VipLevel.ToString();
			this.OpponentVip.gameObject.SetActive(Singleton<Globals>.Instance.State.CurrentMatch.Opponent.VipLevel > 0);
			this.OpponentLevel.text = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.ManagerLevel.ToString();
			// The opponent level row is hidden unless the manager level is above zero.
			this.OpponentLevelObject.gameObject.SetActive(Singleton<Globals>.Instance.State.CurrentMatch.Opponent.ManagerLevel > 0);
			this.OpponentTop11.text = Singleton<Globals>.Instance.State.CurrentMatch.OpponentTop11.ToString();
			// Tables are repositioned after the header texts change so their layout follows the
			// new content.
			UITable[] componentsInChildren = base.GetComponentsInChildren<UITable>();
			foreach (UITable table in componentsInChildren)
			{
				table.Reposition();
			}
			PlayerList playerList = new PlayerList(Singleton<Globals>.Instance.State.Team.TeamList);
			playerList.Sort(new Comparison<Player>(this.PlayerSort));
			this.PlayerTeamTable.TableType = MatchTeamTable.Type.Player;
			this.PlayerTeamTable.CreateTable<Player>(playerList, -1);
			// Training end calls UpdateData, which re-sorts rather than rebuilds once needToInit
			// is false; OnDestroy removes this listener.
			EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, new Action<ExtentionBehaviour.CallEventArgs>(this.UpdateData));
			playerList = new PlayerList(Singleton<Globals>.Instance.State.CurrentMatch.Opponent.TeamList);
			playerList.Sort(new Comparison<Player>(this.PlayerSort));
			this.OpponentTeamTable.TableType = MatchTeamTable.Type.Opponent;
			this.OpponentTeamTable.CreateTable<Player>(playerList, -1);
			// The chosen filter goes to ApplyFilter, which passes it on to both tables.
			this.Filter.Init(FilterGroup.Players, new Action<FilterType>(this.ApplyFilter));
			this.needToInit = false;
		}
	}

	public void UpdateData(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{
		if (base.gameObject.activeInHierarchy)
		{
			if (this.needToInit)
			{
				this.ResetTeamData(null);
			}
			else
			{
				// After the first build the rows are not recreated; only the skill total and the
				// row order change.
				this.PlayerCurrentSkill.text = Singleton<Globals>.Instance.State.Team.GetSkillOnField().ToString();
				this.PlayerTeamTable.CustomSort(new Comparison<BaseRow>(this.RowSort));
				this.OpponentTeamTable.CustomSort(new Comparison<BaseRow>(this.RowSort));
			}
		}
	}

	private void ApplyFilter(FilterType filterType)
	{
		this.PlayerTeamTable.ApplyFilter(filterType);
		this.OpponentTeamTable.ApplyFilter(filterType);
	}

	private int RowSort(BaseRow row1, BaseRow row2)
	{
		// Row data is cast to Player, so every row in both tables must carry Player data.
		return this.PlayerSort((Player)row1.Data, (Player)row2.Data);
	}

	/// <summary>
	/// Orders starters before substitutes, then by Position ascending, then by higher Level first;
	/// for example two starters at equal Position with Levels 5 and 3 return -1, so the level-5
	/// player comes first.
	/// </summary>
	private int PlayerSort(Player p1, Player p2)
	{
		if (p1.CurrentPositionOnField == Positions.SUBSTITUTE && p2.CurrentPositionOnField != Positions.SUBSTITUTE)
		{
			return 1;
		}
		if (p1.CurrentPositionOnField != Positions.SUBSTITUTE && p2.CurrentPositionOnField == Positions.SUBSTITUTE)
		{
			return -1;
		}
		if (p1.Position > p2.Position)
		{
			return 1;
		}
		if (p1.Position < p2.Position)
		{
			return -1;
		}
		if (p1.Level < p2.Level)
		{
			return 1;
		}
		if (p1.Level > p2.Level)
		{
			return -1;
		}
		return 0;
	}

	private void OnDestroy()
	{
		// The new delegate is built from the same instance method, so it compares equal to the one
		// registered in ResetTeamData.
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, new Action<ExtentionBehaviour.CallEventArgs>(this.UpdateData));
	}

	public void SetReadyToPVP()
	{
		// Only the player's table is flagged; the opponent table is left as it is.
		this.PlayerTeamTable.ReadyToPVP = true;
	}
}

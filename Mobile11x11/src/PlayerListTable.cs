/*
 * Shows the team as a table with a header row and one row per player. Each row has eight cells in
 * a fixed order, positions 0 to 7, then a spacer. CreateCells builds header and data rows the same
 * way, so columns line up. Sort moves the tutorial tags onto the rows chosen in the new order.
 * Clicks in the action cell go to handlers that check availability and then send a training
 * request or show a problem dialog. Selling a player removes that player's row.
 */
using Mobile11x11;
using Selravex.Extentions;
using Selravex.Utils;
using UnityEngine;

public class PlayerListTable : BaseTable
{
	public PlayerListTable()
	{
		
	}

	protected override void Init()
	{
		// Paddings are set before the base Init call that builds the table from the row and header
		// prefabs.
		scrollBarPaddingLeft = 8;
		scrollBarPaddingRight = 15;
		scrollBarPaddingBottom = scrollBarPaddingTop = 10;
		scrollbarFixedSize = 0;
		Init(GlobalVars.PlayerRowPath, GlobalVars.TableHeaderPath);

		// The script reference is used only after Init, which builds the table.
		script.Table.padding.y = 5;

		script.ScrollView.Bottom = 200;
		script.ScrollView.Top = 200;

		ShowHintOnClick = true;

		EventManager.Instance.addEventListener(InGameEvent.PLAYER_SOLD, OnPlayerSold);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SOLD, OnPlayerSold);
	}

	protected void OnPlayerSold(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		// Finds the row whose Data matches the sold player carried in the event content.
		RemoveRow(rows.Find(r => r.Data == callEventArgs.Content));
	}

	protected override void SetupRow(BaseRow row)
	{
		row.Height = 160;
	}

	public override void Sort(int columnIndex, bool update = false)
	{
		var oldCoach = rows[0].GetCellByPos(7) as PlayerListActionCell;
		oldCoach.Button.tag = Constants.UNTEGGED_TAG;
		base.Sort(columnIndex, update);

		// remove coach calculations and make them based on final order
		int minTrainingCost = int.MaxValue;
		// The strict "<" keeps the first of equal minimums. For costs 300, 120, 120 the index
		// stays 1, so row 1's train button gets the tag.
		int tutTrainIndex = 0;
		int processedRows = 0;
		foreach (BaseRow row in rows)
		{
			PlayerRow playerRow = (PlayerRow)row;
			Player tableRowData = (Player)playerRow.Data;
			int trainCost = Globals.Instance.GetTrainCost(tableRowData.Level, (int) tableRowData.Talent);
			if (trainCost < minTrainingCost)
			{
				minTrainingCost = trainCost;
				tutTrainIndex = processedRows;
			}
			processedRows++;
		}

		// Cell 7 is the action cell, the eighth added in CreateCells.
		var newCoach = rows[tutTrainIndex].GetCellByPos(7) as PlayerListActionCell;
		newCoach.Button.tag = Constants.TUTORIAL_GAME_OBJECT_TRAIN_TAG;
		// Cell 5 is the talent cell. The talent tag always goes to the first row in the new order.
		rows[0].GetCellByPos(5).Content.tag = Constants.TUTORIAL_GAME_OBJECT_TALENT_TAG;
	}

	protected override void CreateCells(BaseRow row, bool header)
	{
		// Header and data rows add cells in the same order, so header i labels column i. Sort
		// reads positions 5 and 7 by index.
		BaseCell cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.ShirtStaminaCellPath, 176);
		cell.Align = CellDataAlign.Center;
		if (header)
		{
			// Header cells get a text key as data. Data cells are filled elsewhere.
			cell.Data = "header_player_condition";
		}
		else
		{
			(cell as ShirtStaminaCell).Invert();
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.FlagCellPath, 140);
		cell.Align = CellDataAlign.Center;
		if (header)
		{
			cell.Data = "header_player_nation";
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerNameCellPath, 300);
		cell.Resizable = true;
		cell.ResizeFactor = 4;
		if (header)
		{
			cell.Data = "header_player_name";
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerPositionCellPath, 170);
		cell.Align = CellDataAlign.Center;
		cell.Resizable = true;
		if (header)
		{
			cell.Data = "header_player_position";
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerPerksCellPath, 280);
		cell.Align = CellDataAlign.Center;
		cell.Resizable = true;
		if (header)
		{
			cell.Data = "header_player_bonus";
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerTalentCellPath, 140);
		cell.Align = CellDataAlign.Center;
		cell.Resizable = true;
		if (header)
		{
			cell.Data = "header_player_talent";
		}

		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerLevelCellPath, 120);
		cell.Align = CellDataAlign.Center;
		cell.Resizable = true;
		if (header)
		{
			cell.Data = "header_player_skill";
		}

		// Action events are wired only on data rows, because header cells are plain header cells.
		cell = row.AddCell(header ? GlobalVars.HeaderCellPath : GlobalVars.PlayerActionCellPath, 460);
		cell.Align = CellDataAlign.Center;
		if (header)
		{
			cell.Data = "header_player_training";
		}
		else
		{
			(cell as PlayerListActionCell).addEventListener(PlayerListActionCell.INSUFFICIENT_COACH, InsufficientCoach);
			(cell as PlayerListActionCell).addEventListener(PlayerListActionCell.FINISH_PLAYER, FinishPlayer);
			(cell as PlayerListActionCell).addEventListener(PlayerListActionCell.TRAIN_PLAYER, TrainPlayer);
			(cell as PlayerListActionCell).addEventListener(PlayerListActionCell.HEAL_PLAYER, HealPlayer);
		}

		// A trailing spacer after the last cell.
		row.AddSpace(30);
	}

	protected override void OnRowClick(GameObject row)
	{
		// Opens the player profile for the clicked row's Player.
		PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.PlayersList, (Player)row.GetComponent<BaseRow>().Data);
	}

	private void InsufficientCoach(ExtentionBehaviour.CallEventArgs args)
	{
		Debug.Log("Insufficient coach");
		Utils.ShowProblemDialog(eShopProblems.E_NOT_ENOUGH_COACH);
	}

	private void FinishPlayer(ExtentionBehaviour.CallEventArgs args)
	{
		Player player = (Player)(args.Content as BaseRow).Data;

		// A negative finish cost ends the handler with no request.
		if (player.FinishProcessCost < 0)
		{
			return;
		}

		eShopProblems problem;
		// Only training is handled. Any other process type does nothing.
		switch (player.Process)
		{
			case ePlayerProcessType.E_TRAINING:
				if (Globals.Instance.CkTrainAvailabilityByBoost(player, out problem))
				{
					SFSllxll.Instance.RequestBoostTraining(player);
				}
				else
				{
					Utils.ShowProblemDialog(problem);
				}

				break;
		}
	}

	private void TrainPlayer(ExtentionBehaviour.CallEventArgs args)
	{
		// With no free coach, nothing is requested and only a log line is written.
		if (Globals.Instance.State.Staff.Coaches.Available < 1)
		{
			Debug.Log("not so quickly");
			return;
		}

		Player player = (Player)(args.Content as BaseRow).Data;
		eShopProblems problem;
		if (Globals.Instance.CkTrainAvailability(player, out problem))
		{
			SFSllxll.Instance.PlayerTrainingRequest(player);
		}
		else if ((problem & eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0)
		{
			// The problem is tested as a bit flag, so this message wins whenever the manager-level
			// bit is set, even alongside other problems. It is formatted with the level needed for
			// this player.
			var dialog = Utils.ShowMessageDialog("attention", "low_m_level_train");
			dialog.Label.Format(Globals.Instance.GetManagerlevelToTrain(player));
		}
		else
		{
			Utils.ShowProblemDialog(problem);
		}
	}

	private void HealPlayer(ExtentionBehaviour.CallEventArgs args)
	{
		Player player = (Player)(args.Content as BaseRow).Data;
		// Only logs the player's name.
		Debug.Log("Heal button on player " + player.GetFullName());
	}
}

/*
 * Fills the replays dialog with the stored replays and drives its play button. Start builds the
 * table and the button, sets the button state and subscribes to REPLAYS_UPDATED; OnDestroy
 * unsubscribes. StartReplay loads the selected row's replay by id. On success it switches the game
 * to the replay-view state; on failure it shows an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Mobile11x11;

public class ReplaysDialogContent : MonoBehaviour
{
	#region variables
	[SerializeField]
	ReplaysTable _replaysTable;

	[SerializeField]
	DialogButtonCreator _playButtonCreator;

	DialogButton _playButton;
	#endregion

	#region MonoBehaviour
	void Start()
	{
		Init();
		UpdateButton();
		// Subscribed after Init, so UpdateReplays never runs before _playButton exists.
		EventManager.Instance.addEventListener(InGameEvent.REPLAYS_UPDATED, UpdateReplays);
	}

	void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.REPLAYS_UPDATED, UpdateReplays);
	}
	#endregion

	#region methods
	public void Init()
	{
		// The list is copied before reversing so the controller's own list keeps its order.
		List<ReplayData> replays = new List<ReplayData>(Globals.Instance.State.ReplayController.Replays);
		replays.Reverse();
        _replaysTable.CreateTable(replays);

		_replaysTable.SelectFirst();
		_playButton = _playButtonCreator.CreateButton();
	}

	public void StartReplay()
	{
		Globals.Instance.State.ReplayController.LoadReplayById(_replaysTable.SelectedRow.Id, delegate(string error)
		{
			// An empty or null error string means the load succeeded.
			if (string.IsNullOrEmpty(error))
			{
				GameManager.Instance.SetState(eGameState.E_REPLAY_VIEW);
			}
			else
			{
				Utils.ShowMessageDialog("error", "replay_cant_be_load");
			}
		});
	}
	#endregion

	#region event handlers
	void UpdateButton()
	{
		// The button is enabled only when at least one replay exists.
		if (Globals.Instance.State.ReplayController.Replays.Count > 0)
		{
			_playButton.ButtonEnabled = true;
		}
		else
		{
			_playButton.ButtonEnabled = false;
		}
	}

	void UpdateReplays(ExtentionBehaviour.CallEventArgs arg)
	{
		// Rows are rebuilt from the controller's list, then the button state and the first-row
		// selection are refreshed.
		_replaysTable.SetRows(Globals.Instance.State.ReplayController.Replays);

		UpdateButton();
		_replaysTable.SelectFirst();
	}
	#endregion
};

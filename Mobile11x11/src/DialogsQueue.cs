/*
 * Runs queued dialog actions one at a time. Adding the first action starts the queue unless
 * showIfEmpty is false. Each DIALOG_CLOSED event drops the front action and runs the next one, and
 * the listener is removed once the queue is empty.
 */
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

public class DialogsQueue : Singleton<DialogsQueue>
{
	private List<Action> showDialogActions;

	public DialogsQueue()
	{
		showDialogActions = new List<Action>();
	}

	public void AddShowAction(Action act, bool showIfEmpty = true)
	{
		showDialogActions.Add(act);
		if (showIfEmpty && showDialogActions.Count == 1)
		{
			ShowDialogs();
		}
	}

	public void ShowDialogs()
	{
		EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, InvokeActions);
		InvokeActions(null);
	}

	public void InvokeActions(ExtentionBehaviour.CallEventArgs arg)
	{
		// The first call from ShowDialogs passes null, so the front action runs without being
		// removed.
		if (showDialogActions.Count > 0 && arg != null)
		{
			showDialogActions.RemoveAt(0);
		}

		if (showDialogActions.Count > 0)
		{
			showDialogActions[0].Invoke();
		}
		else
		{
			EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, InvokeActions);
		}
	}
}

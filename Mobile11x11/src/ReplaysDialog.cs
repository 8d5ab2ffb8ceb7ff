/*
 * Replay list dialog: Show mounts it under the UI root, and Awake builds the frame, title and
 * padded content.
 */
using UnityEngine;
using Mobile11x11;

public class ReplaysDialog : MainDialog
{
	public static ReplaysDialog Show()
	{
		return SelravexUIRoot.Instance.Mount<ReplaysDialog>("replays_dialog");
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "replays";

		this.AddContent<ReplaysDialogContent>(GlobalVars.ReplaysDialogContentPath);
		SetContentPad(0, 0, 30, 30);
	}
}

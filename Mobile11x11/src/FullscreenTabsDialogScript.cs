/*
 * Exposes the serialized widget whose anchor offsets give the inner box of the full-screen tabs
 * dialog.
 */
using UnityEngine;

public class FullscreenTabsDialogScript : FullscreenDialogScript
{
	[SerializeField]
	private UIWidget _bgBox;
	public FullscreenTabsDialogScript()
	{
	}
	public UIWidget BgBox
	{
		get
		{
			return this._bgBox;
		}
	}
}

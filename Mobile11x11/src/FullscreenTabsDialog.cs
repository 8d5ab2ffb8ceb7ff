/*
 * A full-screen dialog with tabs that loads its own dialog and tab-button prefabs. It anchors each
 * tab's content widget inside the dialog background, inset by the background box anchors, the
 * background padding and the content padding on every side.
 */
using UnityEngine;

public class FullscreenTabsDialog : FullscreenDialog
{
	public FullscreenTabsDialog()
	{
	}
	protected override void Init()
	{
		this.dialogPrefabPath = GlobalVars.FullscreenTabsDialogPath;
		this.tabButtonPrefabPath = GlobalVars.TabButtonPath;
	}
	protected override GameObject AddTabsContent(string prefabPath, string titleAlias, string infoMenu = null)
	{
		GameObject gameObject = base.AddTabsContent(prefabPath, titleAlias, infoMenu);
		if (gameObject != null)
		{
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			if (widget != null)
			{
				// The cast assumes the loaded dialog prefab carries a FullscreenTabsDialogScript,
				// because BgBox and the background pads are read from it.
				FullscreenTabsDialogScript fullscreenTabsDialogScript = this.dialogScript as FullscreenTabsDialogScript;
				// Anchors are recalculated when the widget is enabled, so a hidden tab is refitted
				// when it is shown again.
				widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
				// The left and bottom insets add the padding and the right and top insets subtract
				// it. For example, a left box offset of 10, BgPadLeft 5 and ContentPadLeft 8 give
				// a left anchor offset of 23.
				widget.SetAnchor(this.dialogScript.Bg.gameObject, fullscreenTabsDialogScript.BgBox.leftAnchor.absolute + fullscreenTabsDialogScript.BgPadLeft + this.ContentPadLeft, fullscreenTabsDialogScript.BgBox.bottomAnchor.absolute + fullscreenTabsDialogScript.BgPadBottom + this.ContentPadBottom, fullscreenTabsDialogScript.BgBox.rightAnchor.absolute - fullscreenTabsDialogScript.BgPadRight - this.ContentPadRight, fullscreenTabsDialogScript.BgBox.topAnchor.absolute - fullscreenTabsDialogScript.BgPadTop - this.ContentPadTop);
			}
			else
			{
				Debug.LogWarning("Dialog tab content " + prefabPath + " is not an UIWidget. Anchors are not set.");
			}
		}
		return gameObject;
	}
}

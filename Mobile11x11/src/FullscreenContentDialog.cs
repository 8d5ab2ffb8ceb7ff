/*
 * Runs a dialog built from the fullscreen content prefab. It marks its module as fullscreen before
 * base creation, anchors the content widget to the background, deactivates other modules on show
 * and reactivates them before being destroyed.
 */
using Selravex.UI;
using UnityEngine;

public class FullscreenContentDialog : BaseDialog
{
	protected override void Init()
	{
		dialogPrefabPath = GlobalVars.FullscreenContentDialogPath;
	}
	
	protected override void Start()
	{
		base.Start();
		Utils.UpdateAnchors(gameObject);
	}
	
	protected override void CreateDialog()
	{
		(Module as Module11x11).fullscreenModule = true;
		base.CreateDialog();
	}
	protected override void Refresh()
	{
		base.Refresh();
		
		dlgScript.Bg.alpha = 1f;
		
		if (OnShowDialog != null)
		{
			OnShowDialog(this);
		}
	}
	
	protected override void OnShow()
	{
		base.OnShow();
		if (!ShowAnimation)
		{
			dlgScript.Bg.alpha = 1f;
		}
		Utils.DeactivateModules();
		
		if (OnShowDialog != null)
		{
			OnShowDialog(this);
		}
	}
	
	protected override GameObject AddContent(string prefabPath)
	{
		UIWidget contentWidget = base.AddContent(prefabPath).GetComponent<UIWidget>();
		if (contentWidget != null)
		{
			contentWidget.updateAnchors = UIRect.AnchorUpdate.OnEnable;

            contentWidget.SetAnchor(dlgScript.Bg.gameObject);
		}
		else
		{
			Debug.LogWarning("Dialog content is not an UIWidget. Anchors are not set.");
		}
		
		return content;
	}
	
	public override void DestroyDialog(GameObject go = null)
	{
		Utils.ActivateModules();
		
		DestroyDialogNow();
	}
}

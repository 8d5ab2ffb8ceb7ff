/*
 * A full-screen dialog whose content panel clips to the content widget's rectangle. The clip
 * region is refreshed after content is added and after each screen resize.
 */
using UnityEngine;

public class WorldTourDialog : FullscreenDialog
{
    public WorldTourDialog()
        : base()
    {
    }

    override protected void Init()
    {
        this.dialogPrefabPath = GlobalVars.WorldTourDialogPath;
    }

    protected override void CreateDialog()
    {
        (this.Module as Module11x11).fullscreenModule = true;
        // The content padding is set before base.CreateDialog runs.
        this.SetContentPad(13, 13, 13, 8);
        base.CreateDialog();
        this.dialogScript.ContentPanel.clipping = UIDrawCall.Clipping.SoftClip;
        // A softness of zero gives a hard clip edge.
        this.dialogScript.ContentPanel.clipSoftness = Vector2.zero;
        this.dialogScript.ContentPanel.clipOffset = Vector2.zero;
        EventDelegate.Add(this.dialogScript.BackBtn.onClick, this.OnBackBtnClick); 
    }

    protected override GameObject AddContent(string prefabPath)
    {
        base.AddContent(prefabPath);
        this.UpdateContentPanelClipping();
        return this.content;
    }

    protected override void OnScreenResize()
    {
        base.OnScreenResize();
        this.UpdateContentPanelClipping();
    }

    protected void UpdateContentPanelClipping()
    {   
        if(this.contentWidget != null)
        {
            // Anchors are updated first, so the widget's position and size are current when the
            // clip region is read.
            gameObject.UpdateAnchors();
            Vector3 cp = this.contentWidget.transform.localPosition;
            // The clip region is centered at the widget's local position and sized to the widget's
            // width and height.
            this.dialogScript.ContentPanel.baseClipRegion = new Vector4(cp.x, cp.y, this.contentWidget.width, this.contentWidget.height);
        }
    }
}

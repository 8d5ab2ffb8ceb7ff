/*
 * Full-screen hall-of-fame dialog that mounts the content prefab and keeps its content panel
 * clipped to exactly the content widget's rectangle. The clipping is worked out again whenever
 * content is added and on each screen resize, after the anchors have been refreshed.
 */
using Selravex.UI;
using UnityEngine;

public class HallOfFameDialog : FullscreenDialog
{
    private HallOfFameContent _hallOfFameContent;

    public static void Show()
    {
        // Opens by mount key; the instance sets itself up in Awake.
        SelravexUIRoot.Instance.Mount("hall_of_fame_dialog");
    }
    
    protected override void Awake()
    {
        // Base setup runs first, then the dialog is built and titled, and only then is content
        // added.
        base.Awake();

        CreateDialog();
        Title = "hall_of_fame_dialog_title";

        _hallOfFameContent = AddContent<HallOfFameContent>(GlobalVars.HallOfFameContentPath);
    }

    protected override void CreateDialog()
    {
        (Module as Module11x11).fullscreenModule = true;

        base.CreateDialog();
        // Soft clipping with zero softness gives hard edges at the clip rectangle.
        dialogScript.ContentPanel.clipping = UIDrawCall.Clipping.SoftClip;
        dialogScript.ContentPanel.clipSoftness = Vector2.zero;
        dialogScript.ContentPanel.clipOffset = Vector2.zero;
    }

    protected override GameObject AddContent(string prefabPath)
    {
        base.AddContent(prefabPath);

        UpdateContentPanelClipping();

        return content;
    }

    protected override void OnScreenResize()
    {
        base.OnScreenResize();

        UpdateContentPanelClipping();
    }

    protected void UpdateContentPanelClipping()
    {
        if (contentWidget != null)
        {
            // Anchors are refreshed first, so the content widget's position and size match the
            // current screen before they are copied into the clip region as centre x, centre y,
            // width and height.
            Utils.UpdateAnchors(gameObject);
            Vector3 localPos = contentWidget.transform.localPosition;
            dialogScript.ContentPanel.baseClipRegion = new Vector4(localPos.x, localPos.y, contentWidget.width, contentWidget.height);
        }
    }
}

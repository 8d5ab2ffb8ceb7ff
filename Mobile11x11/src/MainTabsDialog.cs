/*
 * A tabbed version of MainDialog. It keeps a pivot for each tab content, in a list parallel to
 * tabContents. UpdateSize measures every tab frame, sizes the dialog to the largest padded frame,
 * and then places each frame according to its pivot inside the padded background. The four Fixed
 * flags decide whether a side always gets content padding. When a flag is false, that side is
 * padded only when the pivot touches that edge, or when a centered frame would otherwise sit
 * closer to the edge than the padding.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MainTabsDialog : MainDialog
{
    [NonSerializedAttribute]
    public bool FixedTabContentPadLeft = true;
    [NonSerializedAttribute]
    public bool FixedTabContentPadRight = true;
    [NonSerializedAttribute]
    public bool FixedTabContentPadBottom = true;
    [NonSerializedAttribute]
    public bool FixedTabContentPadTop = true;

    protected List<UIWidget.Pivot> tabContentPivot;

    protected override void Init()
    {
        this.dialogPrefabPath = GlobalVars.MainTabsDialogPath;
        this.tabButtonPrefabPath = GlobalVars.TabButtonPath;
    }

    public virtual void SetFixedTabContentPad(bool left, bool right, bool bottom, bool top)
    {
        this.FixedTabContentPadLeft = left;
        this.FixedTabContentPadRight = right;
        this.FixedTabContentPadBottom = bottom;
        this.FixedTabContentPadTop = top;
    }

    /// <summary>
    /// A default (empty) Bounds used as a marker meaning "not measured yet". GetContentSize
    /// measures only when it receives this value.
    /// </summary>
    private static readonly Bounds zeroBounds = new Bounds();

    [ContextMenu("UpdateSize")]
    public override void UpdateSize()
    {
        if (this.tabContents == null)
        {
            Debug.LogWarning("Dialog tabContents is null. UpdateSize() return.");
            return;
        }

        Vector2 framesSize = new Vector2();

        Vector4 framesBounds;

        Bounds framesBds;
        List<Bounds> framesContentBounds = new List<Bounds>();

        foreach (GameObject frame in this.tabContents)
        {
            // Resets the marker so that each frame is measured fresh. The measured bounds are kept
            // so SetContentPosition can reuse them without measuring again.
            framesBds = MainTabsDialog.zeroBounds;

            // The pivot is looked up by the current frame's index, using the count of bounds
            // stored so far.
            framesBounds = this.GetContentSize(frame, false, ref framesBds, this.tabContentPivot[framesContentBounds.Count]);

            framesContentBounds.Add(framesBds);

            framesSize.x = Mathf.Max(framesSize.x, framesBounds.z - framesBounds.x);
            framesSize.y = Mathf.Max(framesSize.y, framesBounds.w - framesBounds.y);
        }

        this.SetSize(framesSize);

        for (int i = 0; i < this.tabContents.Count; ++i)
        {
            this.SetContentPosition(this.tabContents[i], framesContentBounds[i], this.tabContentPivot[i]);
        }

        this.gameObject.UpdateAnchors();
    }

    /// <summary>
    /// Moves the object to the origin and returns its padded bounds as (minX, minY, maxX, maxY). A
    /// pivot offset of 0 means the left or bottom edge and 1 means the right or top edge. For
    /// example, bounds x -100..100, pads of 10, a Left pivot and both horizontal Fixed flags false
    /// give (-110, _, 100, _). Only the left side is padded.
    /// </summary>
    protected virtual Vector4 GetContentSize(GameObject contentObj, bool addContentPad, ref Bounds contentBounds, UIWidget.Pivot p = UIWidget.Pivot.Center)
    {
        if (contentObj == null)
        {
            return Vector4.zero;
        }

        contentObj.transform.localPosition = Vector3.zero;

        Vector2 pivotOffset = NGUIMath.GetPivotOffset(p);

        if (contentBounds == MainTabsDialog.zeroBounds)
        {
            contentBounds = NGUIMath.CalculateRelativeWidgetBounds(contentObj.transform);
        }

        float minCX = contentBounds.min.x - ((addContentPad || this.FixedTabContentPadLeft || pivotOffset.x == 0) ? ContentPadLeft : 0);
        float minCY = contentBounds.min.y - ((addContentPad || this.FixedTabContentPadBottom || pivotOffset.y == 0) ? ContentPadBottom : 0);
        float maxCX = contentBounds.max.x + ((addContentPad || this.FixedTabContentPadRight || pivotOffset.x == 1f) ? ContentPadRight : 0);
        float maxCY = contentBounds.max.y + ((addContentPad || this.FixedTabContentPadTop || pivotOffset.y == 1f) ? ContentPadTop : 0);

        return new Vector4(minCX, minCY, maxCX, maxCY);
    }

    protected virtual void SetContentPosition(GameObject contentObj, Bounds contentBounds, UIWidget.Pivot p = UIWidget.Pivot.Center)
    {
        if (contentObj == null)
        {
            return;
        }

        // Passes the bounds that were already measured, so no second measurement is taken.
        Vector4 boundsOffsetPivot = this.GetContentSize(contentObj, false, ref contentBounds, p);

        contentObj.transform.localPosition = new Vector3(
            Mathf.Round((this.dialogScript.BgPadLeft - this.dialogScript.BgPadRight - boundsOffsetPivot.z - boundsOffsetPivot.x) / 2),
            Mathf.Round((this.dialogScript.BgPadBottom - this.dialogScript.BgPadTop - boundsOffsetPivot.w - boundsOffsetPivot.y + this.dialogButtonsHeight) / 2)
        );

        float dlgWidth = this.dialogScript.Bg.width - this.dialogScript.BgPadLeft - this.dialogScript.BgPadRight;
        float dlgHeight = this.dialogScript.Bg.height - this.dialogScript.BgPadTop - this.dialogScript.BgPadBottom - this.dialogButtonsHeight;

        // The free space between the padded frame and the padded background, on each axis.
        float cfWidth = dlgWidth - (boundsOffsetPivot.z - boundsOffsetPivot.x);
        float cfHeight = dlgHeight - (boundsOffsetPivot.w - boundsOffsetPivot.y);

        Vector2 pivotOffset = NGUIMath.GetPivotOffset(p);

        // Moves the frame toward its pivot edge by half of the free space. For example, an inner
        // width of 400 and a frame of 300 give a free space of 100. A Left pivot then shifts the
        // frame by -50, so it meets the left edge.
        Vector3 newOffset = new Vector3(
            Mathf.Round(cfWidth * (pivotOffset.x - 0.5f)),
            Mathf.Round(cfHeight * (pivotOffset.y - 0.5f))
        );

        cfWidth /= 2;
        cfHeight /= 2;

        // On a centered axis with padding that is not fixed, the half-gap is compared with each
        // side's padding. For example, a half-gap of 50 with ContentPadLeft 60 moves the frame 10
        // to the right.
        if (pivotOffset.x == 0.5f)
        {
            if (!this.FixedTabContentPadLeft && cfWidth < this.ContentPadLeft)
            {
                newOffset.x += this.ContentPadLeft - cfWidth;
            }
            if (!this.FixedTabContentPadRight && cfWidth < this.ContentPadRight)
            {
                newOffset.x -= this.ContentPadRight - cfWidth;
            }
        }

        if (pivotOffset.y == 0.5f)
        {
            if (!this.FixedTabContentPadBottom && cfHeight < this.ContentPadBottom)
            {
                newOffset.y += this.ContentPadBottom - cfHeight;
            }
            if (!this.FixedTabContentPadTop && cfHeight < this.ContentPadTop)
            {
                newOffset.y -= this.ContentPadTop - cfHeight;
            }
        }

        contentObj.transform.localPosition += newOffset;
    }

    protected override GameObject AddTabsContent(string prefabPath, string titleAlias, string infoMenu = null)
    {
        // Appends a Center pivot for every added tab, which keeps tabContentPivot aligned index by
        // index with tabContents.
        GameObject content = base.AddTabsContent(prefabPath, titleAlias, infoMenu);
        if (this.tabContentPivot == null)
        {
            this.tabContentPivot = new List<UIWidget.Pivot>();
        }
        this.tabContentPivot.Add(UIWidget.Pivot.Center);
        return content;
    }

    protected virtual GameObject AddTabsContent(string prefabPath, string titleAlias, UIWidget.Pivot contentPivot, string infoMenu = null)
    {
        GameObject gameObject = this.AddTabsContent(prefabPath, titleAlias, infoMenu);
        // Replaces the Center pivot that the call above just appended for this tab.
        this.tabContentPivot[this.tabContentPivot.Count - 1] = contentPivot;
        return gameObject;
    }

    protected T AddTabsContent<T>(string prefabPath, string titleAlias, UIWidget.Pivot contentPivot, string infoMenu = null) where T : Component
    {
        return this.AddTabsContent(prefabPath, titleAlias, contentPivot, infoMenu).GetComponent<T>();
    }
}

/*
 * A dialog whose open and close tweens animate the content panel rather than the background. Its
 * UpdateSize does not resize anything. It only centers the buttons table horizontally and places
 * it below the padded content.
 */
using UnityEngine;
using Selravex.UI;

public class SimpleDialog : MainDialog
{
    public SimpleDialog()
    {
    }

    protected override void Init()
    {
        this.dialogPrefabPath = GlobalVars.SimpleDialogPath;
    }

    protected override void CreateDialog()
    {
        base.CreateDialog();

        // Overrides the tween target that base.CreateDialog picked.
        this.tweenTarget = this.dialogScript.ContentPanel.gameObject;
    }

    [ContextMenu("UpdateSize")]
    public override void UpdateSize()
    {
        if (this.content == null)
        {
            Debug.Log("Dialog content is null. UpdateSize() return.");
            return;
        }

        // These stay at zero when there are no buttons, so the table is then placed only by the
        // content height.
        float minBX = 0;
        float minBY = 0;
        float maxBX = 0;
        float maxBY = 0;
        
        Bounds btnsBds;

        if (this.dialogScript.ButtonsTable.transform.childCount > 0)
        {
            btnsBds = NGUIMath.CalculateRelativeWidgetBounds(this.dialogScript.ButtonsTable.transform);

            minBX = btnsBds.min.x - this.ButtonsPadHor;
            minBY = btnsBds.min.y - this.ButtonsPadBottom;
            maxBX = btnsBds.max.x + this.ButtonsPadHor;
            maxBY = btnsBds.max.y;
        }

        Bounds contentBds = NGUIMath.CalculateRelativeWidgetBounds(this.content.transform);

        float minCY = contentBds.min.y - this.ContentPadBottom;
        float maxCY = contentBds.max.y + this.ContentPadTop;

        float h = maxCY - minCY + maxBY - minBY;
        // This is nonzero only when the combined height is negative.
        float hDelta = Mathf.Max(0, -h);

        // For example, a padded content height of 200 and a padded button span of -20..40 give y =
        // (-40 + 20 - 200) / 2 = -110. The buttons then span -130..-70, with their center 100
        // below the origin.
        this.dialogScript.ButtonsTable.transform.localPosition = new Vector3(
            Mathf.Round((-maxBX - minBX) / 2),
            Mathf.Round((-maxBY - minBY - maxCY + minCY - hDelta) / 2)
        );
    }
}

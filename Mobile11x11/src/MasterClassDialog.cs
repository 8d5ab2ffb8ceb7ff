/*
 * A fullscreen dialog that builds its frame and title, adds the master-class content, and passes
 * screen resizes on to that content.
 */
using UnityEngine;

public class MasterClassDialog : FullscreenDialog
{
    private MasterClassContent masterclassContent;

    public static MasterClassDialog Show()
    {
        return SelravexUIRoot.Instance.Mount<MasterClassDialog>("master_class_dialog");
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();
        Title = "master_class_dialog_title";
        masterclassContent = AddContent<MasterClassContent>(GlobalVars.MasterClassContentPath);
    }

    protected override void OnScreenResize()
    {
        base.OnScreenResize();
        // Unity's bool conversion is false when the content is null or has been destroyed.
        if ((bool)masterclassContent)
        {
            masterclassContent.OnScreenResize();
        }
    }
}

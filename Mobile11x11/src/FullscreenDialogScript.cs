/*
 * Adds the back button, the title box and four background pads that FullscreenDialog uses to
 * anchor content and place its preloader.
 */
using UnityEngine;

public class FullscreenDialogScript : BaseDialogScript
{
    [SerializeField]
    private UIButton _backBtn;

    [SerializeField]
    private UIWidget _titleBox;

    public UIButton BackBtn
    {
        get { return _backBtn; }
    }

    public UIWidget TitleBox
    {
        get { return _titleBox; }
    }

    public int BgPadLeft = 0;
    public int BgPadRight = 0;
    public int BgPadBottom = 0;
    public int BgPadTop = 0;
}

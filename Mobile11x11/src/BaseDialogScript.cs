/*
 * Holds inspector-assigned references to the shared dialog parts (title label, button tables, info
 * and close buttons, tab table, title sprite) and exposes them read-only. BaseDialog reads them
 * through dlgScript and null-checks the close button, info button and tab table before wiring
 * them.
 */
using UnityEngine;

public class BaseDialogScript : SelravexUIDialogInfo
{
    [SerializeField]
    private Selravex.UI.SelravexUILabel _title;

    [SerializeField]
    private UITable _topLeftButtonsTable;
    [SerializeField]
    private UITable _topRightButtonsTable;

    [SerializeField]
    private UIButton _infoBtn;

    [SerializeField]
    private UIButton _closeBtn;

    [SerializeField]
    private UITable _buttonsTable;

    [SerializeField]
    private UITable _tabButtonsTable;

    [SerializeField]
    private Selravex.UI.SelravexUISprite _titleSprite;

    public Selravex.UI.SelravexUILabel Title
    {
        get { return _title; }
    }

    public UITable TopLeftButtonsTable
    {
        get { return _topLeftButtonsTable; }
    }

    public UITable TopRightButtonsTable
    {
        get { return _topRightButtonsTable; }
    }

    public UIButton InfoBtn
    {
        get { return _infoBtn; }
    }

    public UIButton CloseBtn
    {
        get { return _closeBtn; }
    }

    public UITable ButtonsTable
    {
        get { return _buttonsTable; }
    }

    public UITable TabButtonsTable
    {
        get { return _tabButtonsTable; }
    }

    public Selravex.UI.SelravexUISprite TitleSprite
    {
        get { return _titleSprite; }
    }
}

/*
 * One row of a three-level encyclopedia menu. Init styles the row by level, and Data sets the
 * title and fits its width around the optional submenu arrow. Select updates the background colour
 * and width, font, collider and separator line. SubMenuOpened turns the arrow. ShowLine sets the
 * background height that Height reports for layout. A click passes the row's three indices to the
 * callback supplied at Init.
 */
using Selravex.UI;
using System.Collections.Generic;
using System;
using UnityEngine;

public class EncyclopediaMenuItem : MonoBehaviour
{
    public enum MenuType
    {
        MainMenu,
        SubMenu,
        SecondSubMenu
    }

    /// <summary>
    /// Pixel gap used between the title text and the submenu arrow.
    /// </summary>
    private const int TitleArrowPad = 4;

    [SerializeField]
    private SelravexUILabel _title;
    [SerializeField]
    private SelravexUISprite _titleArrow;
    [SerializeField]
    private SelravexUISprite _selectedBg;
    [SerializeField]
    private SelravexUISprite _line;

    private bool _selected = false;
    private bool _current = false;

    private MenuType _itemType;
    private EncyclopediaMenuItemData _data;

    /// <summary>
    /// Called with the menu, submenu and second-submenu indices, then true.
    /// </summary>
    private Action<int, int, int, bool> _onItemClick;

    private bool _subMenuOpened = false;

    private bool _firstItem;
    private bool _showLineAlways;

    /// <summary>
    /// Full background width captured in Init; Select restores it for white (selected) backgrounds
    /// and otherwise shrinks the background to the line's width.
    /// </summary>
    private int _bgWidth;

    /// <summary>
    /// Child rows, assigned from outside; UpdateLine treats a non-null list as having a submenu.
    /// </summary>
    [NonSerialized]
    public List<EncyclopediaMenuItem> SubMenu = null;

    [NonSerialized]
    public int currentSubMenuItemsCount = 0;

    /// <summary>
    /// Light grey used for unselected submenu and non-current main-menu backgrounds.
    /// </summary>
    private static Color32 SubMenuColor = new Color32(224, 224, 224, 255);
    public void Init(MenuType tp, EncyclopediaMenuItemData data, Action<int, int, int, bool> onItemClick, bool firstItem)
    {
        _itemType = tp;
        // Submenu rows indent the title to x 50, second-level rows to x 96, and both keep the
        // background visible.
        if (_itemType == MenuType.SubMenu)
        {
            _selectedBg.color = SubMenuColor;
            _selectedBg.gameObject.SetActive(true);
            _title.transform.localPosition = new Vector3(50, _title.transform.localPosition.y);
        }
        else if (_itemType == MenuType.SecondSubMenu)
        {
            _selectedBg.gameObject.SetActive(true);
            ShowLine = false;
            _title.transform.localPosition = new Vector3(96, _title.transform.localPosition.y);
        }
        Data = data;
        _onItemClick = onItemClick;

        _firstItem = firstItem;

        // Must be captured before the Select call below, which can set the width from it.
        _bgWidth = _selectedBg.width;

        if (_firstItem)
        {
            Select(false);
        }
    }

    public EncyclopediaMenuItemData Data
    {
        get { return _data; }
        set
        {
            _data = value;
            _title.Alias = _data.menuAlias;
            if (_data.subMenu != null)
            {
                // Example with the arrow at x 500, arrow height 20 and title at x 50: with a
                // submenu the width is 500-10-8-50 = 432, stopping before the arrow; without one
                // it is 500+10+4-50 = 464.
                _title.width = (int)(_titleArrow.transform.localPosition.x - (_titleArrow.height / 2) - TitleArrowPad * 2 - _title.transform.localPosition.x);
                _titleArrow.gameObject.SetActive(true);
            }
            else
            {
                _title.width = (int)(_titleArrow.transform.localPosition.x + (_titleArrow.height / 2) + TitleArrowPad - _title.transform.localPosition.x);
            }
        }
    }

    public void Select(bool selected, bool current = false)
    {
        _selected = selected;
        _current = current;

        if (_firstItem)
        {
            _selectedBg.gameObject.SetActive(true);
            // The first item stays active and is hidden by alpha instead of by deactivation.
            _selectedBg.alpha = _selected ? 1 : 0;
        }
        else if (_itemType == MenuType.MainMenu)
        {
            _selectedBg.gameObject.SetActive(_selected);
            _selectedBg.color = _current ? Color.white : SubMenuColor;
        }
        else if (_itemType == MenuType.SubMenu)
        {
            _selectedBg.color = _selected ? Color.white : SubMenuColor;
        }

        // The width rule is keyed on colour: white means full width, any other colour matches the
        // line.
        _selectedBg.width = _selectedBg.color == Color.white ? _bgWidth : _line.width;

        // Bold for a selected main-menu row or for any current row.
        _title.trueTypeFont = ((_itemType == MenuType.MainMenu && _selected) || _current) ? GlobalVars.TahomaBoldFont : GlobalVars.TahomaFont;
        if (_data.subMenu == null)
        {
            // A leaf row that is already selected and current gets its collider disabled so it
            // cannot be clicked again.
            gameObject.GetComponent<Collider>().enabled = !(_selected && _current);
        }

        // Skips the line update for a current row whose submenu is still closed.
        if ((_data.subMenu == null) || SubMenuOpened || !_current)
        {
            UpdateLine();
        }
    }

    public bool SubMenuOpened
    {
        get { return _subMenuOpened; }
        set
        {
            _subMenuOpened = value;
            _titleArrow.flip = _subMenuOpened ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
            // Opening raises the arrow from y -50 to -48 along with the flip.
            _titleArrow.transform.localPosition = new Vector3(_titleArrow.transform.localPosition.x, _subMenuOpened ? -48 : -50);
            if (_subMenuOpened)
            {
                UpdateLine();
            }
        }
    }

    public void UpdateLine()
    {
        if (_itemType != MenuType.SecondSubMenu)
        {
            // ShowLineAlways wins. Otherwise the line is hidden for an open, current, selected
            // main row, and for a selected submenu row unless it has a closed submenu and is
            // current. Second-level rows are never changed here.
            ShowLine = ShowLineAlways || (!(_itemType == MenuType.MainMenu && _selected && _current && _subMenuOpened) && (!(_itemType == MenuType.SubMenu && _selected) || (SubMenu != null && !_subMenuOpened && _current)));
        }
    }

    public void SetFullHeight()
    {
        _selectedBg.height = 100;
    }

    public bool ShowLine
    {
        get { return _line.gameObject.activeSelf; }
        set 
        { 
            _line.gameObject.SetActive(value);
            // Centres the background below the origin: height 98 gives y -50, and 101 gives
            // -(103)/2 = -51 in integer math.
            _selectedBg.height = value ? 98 : 101;
            _selectedBg.transform.localPosition = new Vector3(0, -(_selectedBg.height + 2) / 2);
        }
    }

    public bool ShowLineAlways
    {
        get { return _showLineAlways; }
        set
        {
            _showLineAlways = value;
            if (_showLineAlways)
            {
                ShowLine = true;
            }
        }
    }

    public MenuType ItemType
    {
        get { return _itemType; }
    }

    public int Height
    {
        // Both states give 100: 98+2 with the line and 101-1 without; after SetFullHeight the
        // result is 102 or 99.
        get { return _selectedBg.height + (ShowLine ? 2 : -1); }
    }

    void OnClick()
    {
        // The click sound plays before the callback runs.
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1);
        _onItemClick(_data.menuIndex, _data.subMenuIndex, _data.secondSubMenuIndex, true);
        
    }

}

/*
 * Shows a row of filter tabs above a players grid, a table or a scroll view. One of the Init
 * overloads must store the filter group and the host before Unity calls Start. Start then builds
 * the group's buttons with the first one selected, places them in a single row and anchors the row
 * to the first host that is set, checking grid, then table, then scroll view. A click goes through
 * OnSelect, which marks exactly that button as selected and forwards its type to the grid's
 * ApplyFilter or, when there is no grid, to the stored callback. UpdateSize gives the buttons
 * equal widths and one shared font size.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;
using System;
using System.Collections.Generic;

public class PlayersGridFilter : MonoBehaviour
{
    private PlayersGrid _playersGrid = null;
    private BaseTable _baseTable = null;
    private SelravexUIScrollView _scrollView = null;

    private FilterGroup _filterGroup;
    private Action<FilterType> _applyFilter;

    [SerializeField]
    private UITable _buttonsTable;

    [SerializeField]
    private UIWidget _widget;
    public UIWidget Widget { get { return _widget; } }
    private List<PlayersGridFilterButton> _btns;

    [NonSerialized]
    public bool LastButtonHasBevel = false;

    [NonSerialized]
    public bool CanSelect = true;

    public FilterType CurrentType;

    void Start()
    {
        _btns = new List<PlayersGridFilterButton>();

        switch (_filterGroup)
        {
            case FilterGroup.Players:
                // With a grid, the buttons are drawn above the grid's widgets; without one, a
                // fixed depth of 2 is used.
                int depth = _playersGrid != null ? NGUITools.CalculateNextDepth(_playersGrid.gameObject) : 2;

                AddFilterButton(FilterType.eAll, depth, true);
                AddFilterButton(FilterType.eGk, depth, false);
                AddFilterButton(FilterType.eDefence, depth, false);
                AddFilterButton(FilterType.eMidfield, depth, false);
                AddFilterButton(FilterType.eAttack, depth);

                break;
            case FilterGroup.Quests:
                AddFilterButton(FilterType.eAllQuests, 2, true);
                AddFilterButton(FilterType.eDailyQuests, 2);
                AddFilterButton(FilterType.eAchievements, 2);

                break;

            case FilterGroup.Championship:
                AddFilterButton(FilterType.eTable, 2, true);
                AddFilterButton(FilterType.eResults, 2);
                AddFilterButton(FilterType.eFixtures, 2);

                break;
            default:
                break;
        }

        // Hides the second back sprite of the last button only.
        if(LastButtonHasBevel)
        {
            _btns[_btns.Count - 1].SecondBack.gameObject.SetActive(false);
        } 

        // One column per button keeps all the buttons on a single row.
        _buttonsTable.columns = _btns.Count;
        _widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
        int horOffset;

        // NGUI's SetAnchor sets left and bottom relative to the host's left and bottom edges, and
        // right and top relative to its right and top edges. Each branch then re-anchors the
        // bottom to the host's top. As a result the row fills a band of height + 5 inside the top
        // of a grid, sits 5 units above a table, or reaches 5 units below a scroll view's top
        // edge. Horizontally the row extends past the host on each side by the table padding minus
        // horOffset.
        if(_playersGrid != null)
        {
            horOffset = 8;
            _widget.SetAnchor(_playersGrid.gameObject, (int)(-_buttonsTable.padding.x + horOffset), _playersGrid.height - _widget.height + 5, (int)_buttonsTable.padding.x - horOffset, 0);
            _widget.bottomAnchor.Set(1, -(_widget.height + 5));
        }
        else if (_baseTable != null)
        {
            horOffset = 5;
            _widget.SetAnchor(_baseTable.gameObject, (int)(-_buttonsTable.padding.x + horOffset), _baseTable.height - _widget.height - 5, (int)_buttonsTable.padding.x - horOffset, _widget.height + 5);
            _widget.bottomAnchor.Set(1, 5);
            _widget.UpdateAnchors();
        }
        else if (_scrollView != null)
        {
            _widget.SetAnchor(_scrollView.gameObject, -(int)_buttonsTable.padding.x, (int)(_scrollView.panel.height) - 5, (int)_buttonsTable.padding.x, _widget.height - 5);
            _widget.bottomAnchor.Set(1, -5);
        }
 
        UpdateSize();
    }

    /// <summary>
    /// The Init overloads only store values; Start reads them, so one of them must be called before
    /// this component's first frame.
    /// </summary>
    public void Init(FilterGroup filterGroupType, Action<FilterType> applyFilter)
    {
        _filterGroup = filterGroupType;
        _applyFilter = applyFilter;
    }

    public void Init(FilterGroup filterGroupType, PlayersGrid playersGrid)
    {
        _filterGroup = filterGroupType;
        _playersGrid = playersGrid;
    }

    public void Init(FilterGroup filterGroupType, BaseTable table, Action<FilterType> applyFilter = null)
    {
        _filterGroup = filterGroupType;
        _baseTable = table;
        _applyFilter = applyFilter;
    }
    public void Init(FilterGroup filterGroupType, SelravexUIScrollView scrollView, Action<FilterType> applyFilter )
    {
        _filterGroup = filterGroupType;
        _scrollView = scrollView;
        _applyFilter = applyFilter;
    }
    private PlayersGridFilterButton AddFilterButton(FilterType filterType, int depth, bool select = false)
    {
        // Every button created here sends its clicks to OnSelect(GameObject).
        PlayersGridFilterButton button = SelravexUtils.AddChild<PlayersGridFilterButton>(_buttonsTable.gameObject, GlobalVars.PlayersGridFilterBtnPath);

        button.Type = filterType;
        button.Select = select;
        button.EventListener.onClick += OnSelect;
        SelravexUtils.AdjustDepth(button.gameObject, depth, true);

        _btns.Add(button);

        return button;
    }

    public void UpdateSize()
    {
        // There is nothing to size before Start has created the list.
        if (_btns == null)
        {
            return;
        }

        // Padding counts on both sides of every column. For example, a width of 1000, a padding.x
        // of 10 and 5 columns give (1000 - 100) / 5 = 180 per button.
        int buttonWidth = (int)(_widget.width - _buttonsTable.padding.x * _buttonsTable.columns * 2) / _buttonsTable.columns;

        float finalFontSize = 60f;

        // Each label is reset to size 60 and measured at its new width. The smallest printed
        // height, capped at 60, becomes the font size for all labels, so every button shows text
        // of the same size.
        foreach (PlayersGridFilterButton button in _btns)
        {
            button.Label.fontSize = 60;
            button.Width = buttonWidth;
            finalFontSize = Mathf.Min(finalFontSize, button.Label.printedSize.y);
        }

        foreach (PlayersGridFilterButton button in _btns)
        {
            button.Label.fontSize = (int)finalFontSize;
        }

        _buttonsTable.Reposition();
        // After repositioning, the table is moved left by half the widget's width and up by half
        // its height.
        _buttonsTable.transform.localPosition = new Vector3(-_widget.width * 0.5f, _widget.height * 0.5f);
    }

    public void OnSelect(GameObject go) 
    {
        PlayersGridFilterButton filterButton = go.GetComponent<PlayersGridFilterButton>();

        if (filterButton != null)
        {
            // Clicks pass withSound as true, while calls made by type are silent by default.
            OnSelect(filterButton.Type, true);
        }
    }

    public void OnSelect(FilterType type, bool withSound = false)
    {
        // While CanSelect is false, the selection, the filtering and CurrentType all stay
        // unchanged.
        if (CanSelect)
        {
            foreach (PlayersGridFilterButton button in _btns)
            {
                // A type that matches no button deselects every button and leaves CurrentType as
                // it was.
                if (button.Type == type)
                {
                    button.Select = true;

                    if (withSound)
                    {
                        SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
                    }

                    // The grid takes precedence; the callback runs only when no grid was given.
                    if (_playersGrid != null)
                    {
                        _playersGrid.ApplyFilter(button.Type);
                    }
                    else if (_applyFilter != null)
                    {
                        _applyFilter(button.Type);
                    }

                    CurrentType = button.Type;
                }
                else
                {
                    button.Select = false;
                }
            }
        }
    }
    public void DisableBtn(FilterType type)
    {
        
        // Only the first matching button is hidden. Removing its column makes UpdateSize divide
        // the width among one fewer column.
        foreach (PlayersGridFilterButton button in _btns)
        {
            if (button.Type == type)
            {
                button.gameObject.SetActive(false);
                _buttonsTable.columns -= 1;
                UpdateSize();
                break;
            }
        }
    }
}

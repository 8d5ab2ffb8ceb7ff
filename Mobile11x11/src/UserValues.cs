/*
 * Builds a horizontal strip of value items for one kind of screen over a background sprite.
 * Setting ValuesType creates the ValueItem children for that kind, styles the background and picks
 * a layout; RecalculateLayout measures each item's widget bounds, and OnScreenResize places the
 * items from those cached sizes. Items are laid out left to right in the order they were added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserValues : MonoBehaviour
{
    public enum Type
    {
        PlayersList,
        Transfer,
        Specialists,
        PVPTours
    }
    private enum LayoutType {
        Standard,
        CenterOriented,
        LeftOriented
    }

    private const int refreshBtnPad = 7;
    private const int CENTER_ORIENTED_PADDING = 30;

    [SerializeField]
    private Selravex.UI.SelravexUISprite _bg;

    private Type _valuesType;
    private LayoutType _layoutType;
    private ValueItem _moneyItem;
    private ValueItem _expItem;
    private ValueItem _boosterItem;
    private ValueItem _timeItem;
    private ValueItem _playerItem;
    private ValueItem _top11Item;

    private List<ValueItem> items;
    private List<int> objWidth;
    private List<int> objDx;
    private int sumObjWidth;
    private int spaceCount;

    public Selravex.UI.SelravexUISprite Bg
    {
        get
        {
            return _bg;
        }
    }

    public ValueItem MoneyItem
    {
        get
        {
            return _moneyItem;
        }
    }

    public ValueItem ExpItem
    {
        get
        {
            return _expItem;
        }
    }

    public ValueItem BoosterItem
    {
        get
        {
            return _boosterItem;
        }
    }

    public ValueItem TimeItem
    {
        get
        {
            return _timeItem;
        }
    }

    public ValueItem PlayerItem
    {
        get
        {
            return _playerItem;
        }
    }

    public ValueItem Top11Item
    {
        get
        {
            return _top11Item;
        }
    }

    /// <summary>
    /// TimeItem is assigned only for PlayersList and Transfer, so these refresh accessors depend on
    /// one of those types having been set.
    /// </summary>
    public UIButton RefreshButton
    {
        get
        {
            return TimeItem.ButtonRefresh;
        }
    }

    public bool RefreshButtonEnabled
    {
        get
        {
            return TimeItem.RefreshButtonEnabled;
        }
        set
        {
            TimeItem.RefreshButtonEnabled = value;
        }
    }

    public Selravex.UI.SelravexUILabel RefreshLabel
    {
        get
        {
            return TimeItem.LabelRefresh;
        }
    }

    private void Awake()
    {
    }

    public Type ValuesType
    {
        get
        {
            return _valuesType;
        }
        set
        {
            _valuesType = value;
            // Each set creates new items and a fresh list, and layout works only on the items in
            // this list.
            items = new List<ValueItem>();
            switch (_valuesType)
            {
                case Type.PlayersList:
                    _expItem = AddItem(ValueItem.Type.Experience);
                    _boosterItem = AddItem(ValueItem.Type.Booster);
                    // Sized before RecalculateLayout measures the bounds, so the measured width
                    // reflects this size.
                    _boosterItem.SetSize(290);
                    _playerItem = AddItem(ValueItem.Type.Player);
                    _top11Item = AddItem(ValueItem.Type.Top11);

                    _timeItem = AddItem(ValueItem.Type.ListTime);
                    _layoutType = LayoutType.Standard;
                    break;
                case Type.Transfer:
                    _bg.spriteName = "white_texture";
                    _bg.color = new Color32(45, 140, 167, 255);
                    _moneyItem = AddItem(ValueItem.Type.Money);
                    _boosterItem = AddItem(ValueItem.Type.Booster);
                    _playerItem = AddItem(ValueItem.Type.Player);
                    _timeItem = AddItem(ValueItem.Type.Time);
                    _layoutType = LayoutType.Standard;
                    break;
                case Type.Specialists:
                    _moneyItem = AddItem(ValueItem.Type.Money);
                    _boosterItem = AddItem(ValueItem.Type.Booster);
                    _layoutType = LayoutType.CenterOriented;

                    break;
                case Type.PVPTours:
                    _bg.spriteName = "white_texture";
                    _bg.color = new Color32(45, 140, 167, 255);
                    _boosterItem = AddItem(ValueItem.Type.Booster);
                    _boosterItem.SetSize(290);
                    _moneyItem = AddItem(ValueItem.Type.Money);
                    _moneyItem.SetSize(320);
                    _layoutType = LayoutType.LeftOriented;
                    break;
            }

            // Measuring must come before placing, which reads the cached widths and offsets.
            RecalculateLayout();
            OnScreenResize();
        }
    }

    public void RecalculateLayout()
    {
        objWidth = new List<int>();
        objDx = new List<int>();
        sumObjWidth = 0;
        int width;
        int dx;
        for (int i = 0; i < items.Count; i++)
        {
            // dx is the left edge of the item's bounds relative to its origin; placement uses it
            // to line items up by their visible edge.
            width = GetObjectWidth(items[i].transform, out dx);
            objWidth.Add(width);
            objDx.Add(dx);
            sumObjWidth += width;
        }

        // Spare width is split into units: one at each end and three between neighbours, so five
        // items give 14 units.
        spaceCount = 3 * (items.Count - 1) + 2;
    }

    public void OnScreenResize()
    {
        // Does nothing until ValuesType has created the items; it reuses the sizes from the last
        // RecalculateLayout, so a change in an item's width needs that call first.
        if (items != null)
        {
            switch (_layoutType)
            {
                case LayoutType.Standard:
                    PlaceByStandardLayout();
                    break;
                case LayoutType.CenterOriented:
                    PlaceByCenterOrientedLayout();
                    break;
                case LayoutType.LeftOriented:
                    PlaceByLeftLayout();
                    break;
            }
        }
    }

    private void PlaceByStandardLayout()
    {
        int totalPadding = this._bg.width - (sumObjWidth + refreshBtnPad);
        // Example: background 1000 wide with five items summing to 600 leaves 393; 393 / 14 rounds
        // to 28, so the first item starts at 28 and the gaps are 84.
        int pad = Mathf.RoundToInt((float)totalPadding / (float)spaceCount);
        int itemOffset = 3 * pad;
        Vector3 pos;
        for (int i = 0; i < items.Count; i++)
        {
            pos = items[i].transform.localPosition;
            // Subtracting dx puts the item's left bound, not its origin, at the running position.
            pos.x = pad - objDx[i];
            pos.y = 1;
            items[i].transform.localPosition = pos;

            pad += objWidth[i] + itemOffset;
        }
    }

    // Place objects aligned to center with fixed spaces
    private void PlaceByCenterOrientedLayout()
    {
        // Example: background 800 with items of 200 and 250 gives a fixed width of 480 and a start
        // of 160; integer division drops any odd half.
        int fixedSpaceWidth = sumObjWidth + CENTER_ORIENTED_PADDING * (items.Count - 1);
        int startWidthOffset = (int)(this._bg.width - fixedSpaceWidth) / 2;

        Vector3 pos;

        pos = new Vector3();

        for (int i = 0; i < items.Count; i++)
        {
            pos.y = 1;
            pos.x = startWidthOffset;
            items[i].transform.localPosition = pos;

            startWidthOffset += objWidth[i] + objDx[i] + CENTER_ORIENTED_PADDING;
        }
    }

    private void PlaceByLeftLayout()
    {
        // Fixed margin of 25 and gaps of 75, whatever the background width.
        var padding = 25;
        var itemOffset = 3 * padding;
        Vector3 pos;
        for (int i = 0; i < items.Count; i++)
        {
            pos = items[i].transform.localPosition;
            pos.x = padding - objDx[i];
            pos.y = 1;
            items[i].transform.localPosition = pos;

            padding += objWidth[i] + itemOffset;
        }
    }

    private int GetObjectWidth(Transform obj, out int dx)
    {
        // Bounds of all widgets under the item, measured relative to the item itself.
        Bounds objBounds = NGUIMath.CalculateRelativeWidgetBounds(obj);
        dx = Mathf.RoundToInt(objBounds.min.x);

        return Mathf.RoundToInt(objBounds.size.x);
    }

    private ValueItem AddItem(ValueItem.Type type)
    {
        // Instantiates the item prefab as a child; appending it here sets its place in the layout
        // order.
        ValueItem item = Selravex.SelravexUtils.AddChild<ValueItem>(gameObject, GlobalVars.ValueItemPath);
        item.ValueType = type;
        items.Add(item);

        return item;
    }
}

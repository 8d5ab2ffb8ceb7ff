/*
 * A shared palette popup, created on first access under the UI root. Awake fills its table with
 * one ColorItem per entry in the fixed colour list and routes their hover and press events to the
 * callbacks given in Init. Show and Hide drive a TweenAlpha whose end is handled in OnTweenEnd.
 * While the picker is shown, any press on an object without one of the allowed tags hides it and
 * calls the hide callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Selravex.UI;

public class ColorPicker : MonoBehaviour
{
    [SerializeField] private UIPanel _colorsPanel;
    [SerializeField] private TweenAlpha _colorsPanelTween;
    [SerializeField] private UITable _colorsTable;

    private Action<ColorItem, bool> _onHoverItem;
    private Action<ColorItem, bool> _onPressItem;
    private Action _onHide;
    /// <summary>
    /// Tags of objects whose press does not close the picker; when this is null, every press closes
    /// it.
    /// </summary>
    private List<string> _dontHideTags;
    /// <summary>
    /// Tells OnTweenEnd whether to fade the panel back in after a reverse play or to deactivate it.
    /// </summary>
    private bool _needShow;

    public UIPanel ColorsPanel
    {
        get { return _colorsPanel; }
    }

    /// <summary>
    /// Cleared in OnDestroy, so the next access builds a new picker.
    /// </summary>
    private static ColorPicker _instance = null;

    public static ColorPicker Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Selravex.SelravexUtils.AddChild<ColorPicker>(SelravexUIRoot.Instance.gameObject, GlobalVars.ColorPickerPath);
                _instance.name = "_colorPicker";
            }
            return _instance;
        }
    }

    /// <summary>
    /// The order of this list sets the order of the items in the table.
    /// </summary>
    private static readonly Color[] colors = 
    { 
        new Color32(127, 0, 0, 255),
        new Color32(229, 0, 0, 255),
        new Color32(248, 100, 18, 255),
        new Color32(199, 168, 114, 255),
        new Color32(250, 234, 1, 255),
        new Color32(230, 251, 130, 255),
        new Color32(23, 155, 47, 255),
        new Color32(53, 97, 74, 255),
        new Color32(92, 202, 107, 255),
        new Color32(124, 174, 209, 255),
        new Color32(38, 164, 238, 255),
        new Color32(0, 77, 152, 255),
        new Color32(44, 52, 87, 255),
        new Color32(92, 61, 139, 255),
        new Color32(165, 0, 68, 255),
        new Color32(254, 68, 141, 255),
        new Color32(255, 255, 255, 255),
        new Color32(194, 194, 194, 255),
        new Color32(130, 130, 130, 255),
        new Color32(10, 10, 10, 255),
    };

    private void Awake()
    {
        for (var i = 0; i < colors.Length; i++)
        {
            var item = Selravex.SelravexUtils.AddChild<ColorItem>(_colorsTable.gameObject, GlobalVars.ColorItemPath);
            item.ColorSprite.color = colors[i];
            item.EventListener.onHover += OnHoverItem;
            item.EventListener.onPress += OnPressItem;
        }
    }

    /// <summary>
    /// Forwards the event only when a callback is set; the item is looked up on the object that
    /// raised the event.
    /// </summary>
    private void OnHoverItem(GameObject go, bool isOver)
    {
        if (_onHoverItem != null)
        {
            var item = go.GetComponent<ColorItem>();
            _onHoverItem(item, isOver);
        }
    }

    private void OnPressItem(GameObject go, bool isPressed)
    {
        if (_onPressItem != null)
        {
            var item = go.GetComponent<ColorItem>();
            _onPressItem(item, isPressed);
        }
    }

    public void Init(Action<ColorItem, bool> hoverItem, Action<ColorItem, bool> pressItem, Action hideColorPicker, List<string> dontHideTags)
    {
        _onHoverItem = hoverItem;
        _onPressItem = pressItem;
        _onHide = hideColorPicker;
        _dontHideTags = dontHideTags;
    }

    /// <summary>
    /// Converts localPos from relative's space using the overload that takes the UI root's
    /// transform, and uses the result as the panel's local position.
    /// </summary>
    public void SetPosition(Transform relative, Vector3 localPos)
    {
        _colorsPanel.transform.localPosition = relative.TransformPoint(SelravexUIRoot.Instance.transform, localPos);
    }

    /// <summary>
    /// Show always plays the tween in reverse first; because _needShow is set, OnTweenEnd then
    /// plays it forward, so an already visible picker fades out and back in.
    /// </summary>
    public void Show()
    {
        ColorsPanel.depth = 0;
        Selravex.SelravexUtils.BringForward(gameObject);
        _needShow = true;
        gameObject.SetActive(true);
        _colorsPanelTween.PlayReverse();
        // Removing before adding keeps a single subscription when Show is called repeatedly.
        UICamera.onPress -= OnAnyPress;
        UICamera.onPress += OnAnyPress;
    }

    public void Hide()
    {
        _needShow = false;
        // The panel is deactivated when this reverse play ends, in OnTweenEnd.
        _colorsPanelTween.PlayReverse();
        UICamera.onPress -= OnAnyPress;
        if (_onHide != null)
        {
            _onHide();
        }
    }

    public void OnTweenEnd()
    {
        if (_colorsPanelTween.direction == AnimationOrTween.Direction.Reverse)
        {
            if (_needShow)
            {
                _colorsPanelTween.PlayForward();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void OnAnyPress(GameObject go, bool state)
    {
        // Only press-down events count, and Hide runs unless the pressed object's tag is in the
        // list.
        if (state)
        {
            if (_dontHideTags == null || _dontHideTags.IndexOf(go.tag) == -1)
            {
                Hide();
            }
        }
    }

    /// <summary>
    /// Drops the hover and press callbacks but keeps the hide callback, which Hide then calls.
    /// </summary>
    public void Clear()
    {
        _onHoverItem = null;
        _onPressItem = null;
        Hide();
    }

    private void OnDestroy()
    {
        UICamera.onPress -= OnAnyPress;
        _instance = null;
    }
}

/*
 * Shows a popup grid of every logo type for picking. Awake adds one AllianceLogo per type and fits
 * the background and column count to the screen width. Show tints every logo with the caller's
 * three colors, raises the popup above its panel and fades it in. A press on any object whose tag
 * is not in the caller's list hides it. Clicking a logo reports that logo's type number to the
 * caller and then hides the list. Fading runs on one TweenAlpha, and OnTweenEnd turns a finished
 * fade-out into a fade-in while a show is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Selravex.UI;


public class AllianceLogosList : MonoBehaviour
{
    private const int scrollPad = 45;
    private const int bgScreenPad = 20;

    [SerializeField] private SelravexUISprite _bg;
    [SerializeField] private SelravexUIScrollView _scrollView;
    [SerializeField] private UIWidget _scrollViewMover;
    [SerializeField] private UIGrid _grid;
    [SerializeField] private TweenAlpha _alphaTween;

    private Action<int> _onSelectLogo;
    private Action _onHide;
    private List<string> _dontHideTags;
    private bool _needShow;
    private UIScrollBar _verticalScroll;
    private int bgStartWidth;

    void Awake()
    {
        bgStartWidth = _bg.width;
        AllianceLogo logo = AddLogo(1);

        // The type count is half the sprite count of the logo atlas, since each type uses two
        // layer sprites. With 40 sprites there are 20 types; logo 1 already exists, so the loop
        // adds types 2 to 20.
        int totalCount = logo.LogoParts[1].atlas.spriteList.Count / 2;
        for (int i = 2; i <= totalCount; i++)
        {
            AddLogo(i);
        }
        _grid.Reposition();
        _scrollView.ResetPosition();

        OnScreenResize();
        UICamera.onScreenResize += OnScreenResize;
    }

    void OnScreenResize()
    {
        float startW = bgStartWidth;

        _scrollViewMover.rightAnchor.Set(1, 0);
        _scrollView.panel.rightAnchor.Set(1, -scrollPad);

        // Finds the right screen edge in the background's parent space. The free room past the
        // background's starting width, minus the pad, sets how many extra grid columns fit.
        Vector3 pos = Utils.TransformPoint(SelravexUIRoot.Instance.transform, _bg.transform.parent, SelravexUIRoot.Instance.ScreenWidth / 2, 0, 0);
        float rest = pos.x - _bg.transform.localPosition.x - startW - bgScreenPad;
        // Example: rest 700 and cellWidth 340 give dx = 2, so the background grows by 680 and
        // there are 4 columns per line. A negative rest, such as -100, floors to -1 and removes a
        // column.
        int dx = Mathf.FloorToInt(rest / _grid.cellWidth);

        _bg.width = Mathf.RoundToInt(startW + _grid.cellWidth * dx);

        // Reposition runs only when the column count changes.
        if (_grid.maxPerLine != 2 + dx )
        {
            _grid.maxPerLine = 2 + dx;
            _grid.Reposition();
        }

        Utils.UpdateAnchors(gameObject);
    }

    AllianceLogo AddLogo(int type)
    {
        AllianceLogo logo = Selravex.SelravexUtils.AddChild<AllianceLogo>(_grid.gameObject, GlobalVars.AllianceLogoPath);
        logo.LogoType = type;
        logo.SetSize(340);
        // The type is stored in the object name so that OnLogoClick can parse it back. The "Click"
        // tag lets callers that list it among their don't-hide tags keep the popup open when a
        // logo is pressed.
        logo.LogoParts[0].name = type.ToString();
        logo.LogoParts[0].tag = "Click";
        UIEventListener.Get(logo.LogoParts[0].gameObject).onClick += OnLogoClick;
        // Dragging over a logo scrolls the list instead of being taken by the click target.
        logo.LogoParts[0].gameObject.AddComponent<UIDragScrollView>();
        return logo;
    }

    public void Init(Action<int> SelectLogo, Action hideLogosList, List<string> dontHideTags)
    {
        _onSelectLogo = SelectLogo;
        _onHide = hideLogosList;
        _dontHideTags = dontHideTags;
    }

    public void Show(Color[] colors)
    {
        List<Transform> children = _grid.GetChildList();
        foreach (Transform child in children)
        {
            AllianceLogo logo = child.GetComponent<AllianceLogo>();
            logo.SetColor(0, colors[0]);
            logo.SetColor(1, colors[1]);
            logo.SetColor(2, colors[2]);
        }
        // Depths are cleared first so that CalculateNextDepth gives the background the first free
        // depth above the rest of its panel. The mover sits one above it.
        _bg.depth = 0;
        _scrollViewMover.depth = 0;
        _scrollView.panel.depth = 0;
        _bg.depth = NGUITools.CalculateNextDepth(UIPanel.Find(_bg.transform).gameObject);
        _scrollViewMover.depth = _bg.depth + 1;

        Selravex.SelravexUtils.BringForward(_scrollView.gameObject);

        _needShow = true;
        // The fade always starts with a reverse. When it ends, OnTweenEnd plays it forward because
        // _needShow is set, so a popup that is already visible fades out and then back in.
        _alphaTween.PlayReverse();
        // The handler is removed before it is added, so repeated Show calls leave exactly one
        // subscription.
        UICamera.onPress -= OnAnyPress;
        UICamera.onPress += OnAnyPress;
    }

    public void Hide()
    {
        _needShow = false;
        // The same reverse fade is used to hide. With _needShow false, OnTweenEnd does not fade
        // back in.
        _alphaTween.PlayReverse();
        UICamera.onPress -= OnAnyPress;
        if (_onHide != null)
        {
            _onHide();
        }
    }

    public void OnTweenEnd()
    {
        if (_alphaTween.direction == AnimationOrTween.Direction.Reverse)
        {
            if (_needShow)
            {
                _alphaTween.PlayForward();
            }
        }
    }

    void OnAnyPress(GameObject go, bool state)
    {
        if (state)
        {
            // With no tag list, any press hides the popup.
            if(_dontHideTags == null || _dontHideTags.IndexOf(go.tag) == -1)
            {
                Hide();    
            }
        }
    }

    void OnLogoClick( GameObject obj )
    {
        if (_onSelectLogo != null)
        {
            SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
            // The name holds the type number set in AddLogo.
            _onSelectLogo(int.Parse(obj.name));
            Hide();
        }
    }

    public bool Active
    {
        // The popup counts as active only when the background is fully opaque, so a fade in
        // progress counts as inactive.
        get { return _bg.alpha == 1f; }
    }

    /// <summary>
    /// UICamera events are static, so both handlers are removed here to stop calls on a destroyed
    /// object.
    /// </summary>
    protected virtual void OnDestroy()
    {
        UICamera.onScreenResize -= OnScreenResize;
        UICamera.onPress -= OnAnyPress;
    }
}

/*
 * Configures one header value display: a background, a label, an icon, a purchase button and a
 * refresh button. Assigning ValueType picks the sprite, sizes, label format and which buttons stay
 * visible, then re-runs anchoring. The ListTime, Player, Top11 and UnionPoints kinds also make the
 * background pressable, and a press plays a click and shows the hint keyed by _hintAlias. Booster
 * instead routes its button to the payment game state. SetSize and RefreshButtonEnabled adjust the
 * item after its type is set.
 */
using UnityEngine;

public class ValueItem : MonoBehaviour
{
    /// <summary>
    /// Each value selects one case in the ValueType setter. The Time, ListTime and TimeWithoutIcon
    /// kinds switch the label to time formatting.
    /// </summary>
    public enum Type
    {
        Money,
        Booster,
        Experience,
        Time,
        ListTime,
        TimeWithoutIcon,
        Player,
        Top11,
        UnionPoints
    }

    [SerializeField]
    private Selravex.UI.SelravexUISprite _bg;
    [SerializeField]
    private Selravex.UI.SelravexUILabel _label;
    [SerializeField]
    private Selravex.UI.SelravexUISprite _icon;
    [SerializeField]
    private UIButton _button;

    [SerializeField]
    private UIButton _buttonRefresh;
    [SerializeField]
    private Selravex.UI.SelravexUISprite _buttonRefreshSprite;
    [SerializeField]
    private Selravex.UI.SelravexUILabel _labelRefresh;

    private Type _type;
    private HeaderHint hint;
    /// <summary>
    /// Key handed to Utils.AddHeaderHint. It is set only by the kinds that subscribe OnTimePress,
    /// so other kinds never read it.
    /// </summary>
    private string _hintAlias;

    public Selravex.UI.SelravexUISprite Bg
    {
        get
        {
            return _bg;
        }
    }

    public Selravex.UI.SelravexUILabel Label
    {
        get
        {
            return _label;
        }
    }
    public Selravex.UI.SelravexUISprite Icon
    {
        get
        {
            return _icon;
        }
    }
    public UIButton Button
    {
        get
        {
            return _button;
        }
    }
    public UIButton ButtonRefresh
    {
        get
        {
            return _buttonRefresh;
        }
    }
    public Selravex.UI.SelravexUISprite ButtonRefreshSprite
    {
        get
        {
            return _buttonRefreshSprite;
        }
    }
    public Selravex.UI.SelravexUILabel LabelRefresh
    {
        get
        {
            return _labelRefresh;
        }
    }

    /// <summary>
    /// Each case only sets what it needs and restores nothing. Changes left by an earlier type,
    /// such as a hidden icon or a moved anchor, stay in place after a later assignment.
    /// </summary>
    public Type ValueType
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
            switch (_type)
            {
                // Money keeps a fixed 123x98 icon and hides both buttons, so the item is
                // display-only.
                case Type.Money:
                    _icon.spriteName = "money_icon_big";
                    _icon.width = 123;
                    _icon.height = 98;
                    _bg.width = 350;

                    _button.gameObject.SetActive(false);
                    _buttonRefresh.gameObject.SetActive(false);
                    break;
                // Booster is the only kind that leaves the purchase button active, and uses it as
                // the way into the payment screen.
                case Type.Booster:
                    _icon.spriteName = "booster_icon_big";
                    _icon.width = 98;
                    _icon.height = 99;
                    _bg.width = 350;

                    // The onClick handler is added on each Booster assignment, so setting the type
                    // twice opens the dialog twice.
                    EventDelegate.Add(_button.onClick, ShowPaymentsDialog);
                    _buttonRefresh.gameObject.SetActive(false);
                    break;
                case Type.Experience:
                    _icon.spriteName = "xp_icon_big";
                    _icon.width = 98;
                    _icon.height = 99;
                    _bg.width = 350;

                    _button.gameObject.SetActive(false);

                    // Relative 1 ties the label's right edge to the background's right edge, with
                    // an inset of 14 units.
                    _label.rightAnchor.Set(_bg.transform, 1f, -14f);
                    _buttonRefresh.gameObject.SetActive(false);
                    break;
                // MakePixelPerfect sizes the icon to its sprite's own size. Unlike most kinds,
                // Time leaves the refresh button's active state untouched.
                case Type.Time:
                    _label.Type = Selravex.UI.SelravexUILabel.Types.Time;
                    _icon.spriteName = "refresh_icon";
                    _icon.MakePixelPerfect();
                    _bg.width = 350;
                    _button.gameObject.SetActive(false);
                    break;
                // ListTime also leaves the refresh button as it was, so a caller can show it
                // beside the regeneration timer.
                case Type.ListTime:
                    _label.Type = Selravex.UI.SelravexUILabel.Types.Time;
                    _hintAlias = "regen_time_hint";
                    // The time, player, Top11 and union items share OnTimePress; it just plays a
                    // click and shows the hint for _hintAlias.
                    UIEventListener.Get(_bg.gameObject).onPress += OnTimePress;
                    // A collider is needed for the background to receive presses.
                    NGUITools.AddWidgetCollider(_bg.gameObject);

                    _icon.spriteName = "lightning_icon";
                    _icon.MakePixelPerfect();
                    _bg.width = 350;
                    _button.gameObject.SetActive(false);
                    break;
                // With the icon hidden, the label's left edge is anchored to the background's left
                // edge (relative 0) plus 16, so the text takes the icon's space.
                case Type.TimeWithoutIcon:
                    _label.Type = Selravex.UI.SelravexUILabel.Types.Time;
                    _label.leftAnchor.target = this._bg.transform;
                    _label.leftAnchor.relative = 0f;
                    _label.leftAnchor.absolute = 16;
                    _label.rightAnchor.absolute = 6;
                    _icon.gameObject.SetActive(false);
                    _bg.width = 350;
                    _button.gameObject.SetActive(false);
                    break;
                case Type.Player:
                    _icon.spriteName = "player_icon";
                    _icon.width = 85;
                    _icon.height = 97;
                    _bg.width = 350;
                    // Nudges the label 2 units left to sit closer to the narrower player icon.
                    _label.leftAnchor.absolute = -2;
                    _button.gameObject.SetActive(false);
                    _buttonRefresh.gameObject.SetActive(false);

                    _hintAlias = "players_amount";
                    NGUITools.AddWidgetCollider(_bg.gameObject);
                    UIEventListener.Get(_bg.gameObject).onPress += OnTimePress;
                    break;
                case Type.Top11:
                    _icon.spriteName = "TOP-11";
                    _icon.width = 98;
                    _icon.height = 99;
                    // Top11 uses a narrower 230-unit background than the 350 used by most kinds.
                    _bg.width = 230;

                    _button.gameObject.SetActive(false);

                    _label.rightAnchor.Set(_bg.transform, 1f, -14f);
                    _buttonRefresh.gameObject.SetActive(false);

                    _hintAlias = "top11_hint";
                    NGUITools.AddWidgetCollider(_bg.gameObject);
                    UIEventListener.Get(_bg.gameObject).onPress += OnTimePress;
                    break;
                case Type.UnionPoints:
                    _icon.spriteName = "union_points";
                    _icon.width = 99;
                    _icon.height = 99;
                    // UnionPoints gets the widest background, 375 units.
                    _bg.width = 375;
                    _button.gameObject.SetActive(false);
                    _buttonRefresh.gameObject.SetActive(false);

                    _hintAlias = "union_poins_hint";
                    NGUITools.AddWidgetCollider(_bg.gameObject);
                    UIEventListener.Get(_bg.gameObject).onPress += OnTimePress;
                    break;
            }
            // Anchors are refreshed after the width and anchor changes so the layout measures the
            // final bounds.
            Utils.UpdateAnchors(this.gameObject);
        }
    }

    public bool RefreshButtonEnabled
    {
        get
        {
            // Reads and writes _buttonRefresh; the refresh sprite and label images are greyed to
            // match.
            return _buttonRefresh.isEnabled;
        }
        set
        {
            _buttonRefresh.isEnabled = value;
            _buttonRefreshSprite.SetGrayscale(!value);
            // ImagesInfo lists the inline sprites in the label's text. When it is null there is
            // nothing extra to grey.
            if (_labelRefresh.ImagesInfo != null)
            {
                foreach (var item in _labelRefresh.ImagesInfo)
                {
                    item.Sprite.SetGrayscale(!value);
                }
            }
        }
    }

    /// <summary>
    /// The signature matches UIEventListener.onPress, which passes the pressed object and true on
    /// press or false on release.
    /// </summary>
    private void OnTimePress(GameObject go, bool state)
    {
        // Acts on press down only, ignoring the release.
        if (state)
        {
            PlaySound();
            ShowHint();
        }
    }

    private void PlaySound()
    {
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1f);
    }

    /// <summary>
    /// The hint is attached to the label and shown 30 units above it. The returned hint is not kept
    /// by the callers.
    /// </summary>
    private HeaderHint ShowHint()
    {
        return Utils.AddHeaderHint(_hintAlias, _label.gameObject, new Vector3(0f, 30f));
    }

    /// <summary>
    /// Changes the game state to E_PAYMENT; the game manager decides what screen that opens.
    /// </summary>
    private void ShowPaymentsDialog()
    {
        GameManager.Instance.SetState(eGameState.E_PAYMENT);
    }

    /// <summary>
    /// Overrides the background width chosen by the ValueType setter, so call it after setting the
    /// type. For example, SetSize(300) changes only the width, while SetSize(300, 80) changes both.
    /// </summary>
    public void SetSize(int bgWidth, int bgHeight = 0)
    {
        // Width is always applied; a zero height keeps the current height.
        _bg.width = bgWidth;

        if (bgHeight != 0)
            _bg.height = bgHeight;

        // Re-runs anchoring so the label, icon and buttons follow the new background bounds.
        Utils.UpdateAnchors(this.gameObject);
    }

    /// <summary>
    /// Clears the hint, if one is held, so it does not outlive this item.
    /// </summary>
    private void OnDestroy()
    {
        if (hint != null)
        {
            hint.Clear();
        }
    }
}

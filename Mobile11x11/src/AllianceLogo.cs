/*
 * Controls a logo widget built from layered sprites. Slot 0 of LogoParts is the background, and
 * slots 1 and 2 are the two emblem layers, which are picked by sprite name. BgType swaps which of
 * the two background sprites is shown and puts it in slot 0. LogoType turns a type number into the
 * layer sprite names. SetColor tints one slot by index, and SetSize resizes the widget and
 * refreshes its anchors.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;


public class AllianceLogo : MonoBehaviour
{
    public enum BackgroundType
    {
        Cropped,
        Square,
    }

    [SerializeField] private SelravexUISprite _bg1;
    [SerializeField] private SelravexUISprite _bg2;
    [SerializeField] private SelravexUISprite[] _logoParts;
    [SerializeField] private UIWidget _widget;
    private BackgroundType _bgType;

    public SelravexUISprite[] LogoParts
    {
        get
        {
            return _logoParts;
        }
    }

    public BackgroundType BgType
    {
        get
        {
            return _bgType;
        }
        set
        {
            _bgType = value;
            // The tint is read from the old slot-0 sprite before the swap, then put on the new
            // one, so changing the background shape keeps its color.
            Color color = _logoParts[0].color;
            switch (_bgType)
            {
                case BackgroundType.Cropped:
                    _bg1.gameObject.SetActive(true);
                    _bg2.gameObject.SetActive(false);
                    _logoParts[0] = _bg1;
                    break;
                case BackgroundType.Square:
                    _bg1.gameObject.SetActive(false);
                    _bg2.gameObject.SetActive(true);
                    _logoParts[0] = _bg2;
                    break;
                default:
                    break;
            }
            _logoParts[0].color = color;
        }
    }

    private const string part1NameFormat = "logo-{0}-1";
    private const string part2NameFormat = "logo-{0}-2";

    public int LogoType
    {
        set
        {
            // The number is padded to three digits: type 12 gives "logo-012-1" and "logo-012-2". A
            // value of 0 is replaced by the configured default type by calling this setter again.
            if (value != 0)
            {
                _logoParts[1].spriteName = string.Format(part1NameFormat, value.ToString("000"));
                _logoParts[2].spriteName = string.Format(part2NameFormat, value.ToString("000"));
            }
            else
            {
                LogoType = Singleton<Globals>.Instance.Parms.AllianceParam.LogoDefaultType;
            }
        }
    }

    /// <summary>
    /// colorNum 0 tints the background, and 1 and 2 tint the emblem layers. Any other index is
    /// outside the array.
    /// </summary>
    public void SetColor(int colorNum, Color color)
    {
        _logoParts[colorNum].color = color;
    }

    public void SetSize(int size)
    {
        _widget.width = _widget.height = size;
        // Anchors are refreshed after the resize so that anchored children follow the new size.
        Utils.UpdateAnchors(gameObject);
    }
}

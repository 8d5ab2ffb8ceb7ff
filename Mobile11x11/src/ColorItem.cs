/*
 * Exposes the sprite and event listener of one palette swatch, which ColorPicker tints and
 * subscribes to.
 */
using UnityEngine;
using Selravex.UI;

public class ColorItem : MonoBehaviour
{
    [SerializeField] private SelravexUISprite _colorSprite;
    [SerializeField] private UIEventListener _eventListener;

    public SelravexUISprite ColorSprite
    {
        get { return _colorSprite; }
    }

    public UIEventListener EventListener
    {
        get { return _eventListener; }
    }
}

/*
 * Wraps a dialog button. Awake hooks a click sound, which OnDestroy unhooks again. ButtonType maps
 * to normal and pressed sprite names. While disabled, the button turns off its collider, uses gray
 * sprites and can grayscale inline label images. Width and Height forward to the background
 * sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Selravex;
using Selravex.UI;

public class DialogButton : MonoBehaviour
{
    public const int DEFAULT_LABEL_FIT_OFFSET = 40;

    [SerializeField]
    protected Selravex.UI.SelravexUISprite _bg;

    [SerializeField]
    protected Selravex.UI.SelravexUILabel _label;

    [SerializeField]
    protected UIButton _button;

    [SerializeField]
    protected Selravex.UI.SelravexUISprite _glow;

    [SerializeField]
    protected TweenAlpha _glowTween;

    [SerializeField]
    protected UIButtonScale _scaleScript;

    protected ButtonType _buttonType;
    private string _sound;
    protected bool _enabled = true;
    protected bool _grayscaleImagesOnDisable = true;

    [NonSerialized]
    public bool CloseDialogOnClick = true;

    public bool PlaySoundOnClick = true;

    public string Sound
    {
        get { return _sound; }
        set { _sound = value; }
    }

    void Awake()
    {
        EventDelegate.Add(_button.onClick, OnButtonClick);
    }

    /// <summary>
    /// The type is always stored, but its sprites are applied only while the button is enabled.
    /// ButtonEnabled reapplies the stored type when the button is enabled again. A type not in the
    /// switch keeps the current sprites.
    /// </summary>
    public ButtonType Type
    {
        set
        {
            _buttonType = value;
            if (_enabled)
            {
                switch (value)
                {
                    case ButtonType.DialogBlue:
                        _button.normalSprite = "dialog_button_blue";
                        _button.pressedSprite = "dialog_button_blue_glow";
                        break;
                    case ButtonType.DialogGreen:
                        _button.normalSprite = "dialog_button_green";
                        _button.pressedSprite = "dialog_button_green_glow";
                        break;
                    case ButtonType.DialogOrange:
                        _button.normalSprite = "dialog_button_orange";
                        _button.pressedSprite = "dialog_button_orange_glow";
                        break;
                    case ButtonType.DialogRed:
                        _button.normalSprite = "dialog_button_red";
                        _button.pressedSprite = "dialog_button_red_glow";
                        break;
                    case ButtonType.DialogPurple:
                        _button.normalSprite = "dialog_button_purple";
                        _button.pressedSprite = "dialog_button_purple_glow";
                        break;
                }
            }
        }
    }

    public UIButton Button
    {
        get { return _button; }
    }

    /// <summary>
    /// The new label's depth is placed just above the background's children.
    /// </summary>
    public SelravexUILabel Label
    {
        get { return _label; }
        set 
        { 
            _label = value; 
            _label.depth = NGUITools.CalculateNextDepth(_bg.gameObject);
        }
    }

    public SelravexUISprite Bg
    {
        get { return _bg; }
    }

    public UIButtonScale ScaleScript
    {
        get { return _scaleScript; }
    }

    public int Width
    {
        get { return _bg.width; }
        set { _bg.width = value; }
    }

    public int Height
    {
        get { return _bg.height; }
        set { _bg.height = value; }
    }

    /// <summary>
    /// Images are refreshed only while the button is disabled, because an enabled button never
    /// shows gray images.
    /// </summary>
    public bool GrayscaleImagesOnDisable
    {
        get { return _grayscaleImagesOnDisable; }
        set
        {
            if (_grayscaleImagesOnDisable != value)
            {
                _grayscaleImagesOnDisable = value;
                if (!_enabled)
                {
                    UpdateImagesGrayscale();
                }
            }
        }
    }

    /// <summary>
    /// Needs a Collider on the same object. UpdateImagesGrayscale runs even when the value does not
    /// change.
    /// </summary>
    public bool ButtonEnabled
    {
        get { return _enabled; }
        set
        {
            if (_enabled != value)
            {
                _enabled = value;  
                GetComponent<Collider>().enabled = value;
                if (_enabled)
                {
                    _bg.SetGrayscale(false);
                    Type = _buttonType;
                }
                else
                {
                    _button.normalSprite = "dialog_button_gray";
                    _button.pressedSprite = "dialog_button_gray_glow";
                }
            }
            UpdateImagesGrayscale();
        }
    }

    private void UpdateImagesGrayscale()
    {
        if (_label.ImagesInfo != null)
        {
            foreach (SelravexUILabel.ImageData imageData in _label.ImagesInfo)
            {
                // An image is gray only when the button is disabled and GrayscaleImagesOnDisable
                // is set.
                imageData.Sprite.SetGrayscale(GrayscaleImagesOnDisable && !_enabled);
            }
        }
    }

    public void UpdateImages()
    {
        UpdateImagesGrayscale();
    }

    public void AdjustDepth(int value, bool setPanels = false)
    {
        gameObject.AdjustDepth(value, setPanels);
    }

    public bool GlowAnimation
    {
        get { return _glow.gameObject.activeSelf; }
        set { _glow.gameObject.SetActive(value); }
    }

    public void AdjustWidthToLabel(int offset = DEFAULT_LABEL_FIT_OFFSET, int minWidth = 0)
    {
        // Example: a printed width of 120 with offset 40 gives 200. A minWidth of 250 would give
        // 250.
        _bg.width = Mathf.Max((int)_label.printedSize.x + offset * 2, minWidth);
        _label.UpdateAnchors();
    }

    protected void OnButtonClick()
    {
        PlaySound();
    }

    protected void PlaySound()
    {
        // No sound plays when PlaySoundOnClick is off or no sound is set.
        if (PlaySoundOnClick && !String.IsNullOrEmpty(_sound))
        {
			SoundManager.Instance.PlayFX(_sound);
        }
    }
    
    void OnDestroy()
    {
        EventDelegate.Remove(_button.onClick, OnButtonClick);
    }
}

/*
 * A tab button with a selected look and an unselected look, and two sizing modes. By default the
 * label is anchored to the widget and inset by LabelPad on both sides, and size changes refresh
 * the anchors. With AutoSize on, the label is detached, grows to fit its text, and the widget
 * width follows as the label width plus twice the padding. Selecting a tab swaps the backgrounds
 * and label style and turns off the tab's collider.
 */
using UnityEngine;
using Selravex.UI;

public class TabButton : MonoBehaviour
{
    [SerializeField]
    protected UIWidget _widget;
    [SerializeField]
    protected SelravexUISprite _selectedBg;
    [SerializeField]
    protected SelravexUISprite _unselectedBg;
    [SerializeField]
    protected SelravexUILabel _label;
    [SerializeField]
    protected UIButton _button;

    protected bool _selected;

    protected bool _autoSize = false;
    protected int _labelPad;

    void Awake()
    {
        // Takes the default padding from the label's left anchor offset as set up in the prefab.
        this._labelPad = this._label.leftAnchor.absolute;
    }

    public SelravexUILabel Label
    {
        get
        {
            return this._label;
        }
    }

    public UIButton Button
    {
        get
        {
            return this._button;
        }
    }

    public bool AutoSize
    {
        get
        {
            return this._autoSize;
        }
        set
        {
            if (this._autoSize != value)
            {
                this._autoSize = value;
                if (this._autoSize)
                {
                    // Detaching the anchor lets the label keep its own width. ProcessText updates
                    // that width before it is read.
                    this._label.SetAnchor((Transform)null);
                    this._label.overflowMethod = UILabel.Overflow.ResizeFreely;
                    this._label.ProcessText();
                    this.Width = this._label.width + this._labelPad * 2;
                }
                else
                {
                    // Turning AutoSize off re-anchors the label to the widget, so the label again
                    // follows the widget's width.
                    this._label.SetAnchor(this._widget.transform);
                }
            }
        }
    }

    public int Width
    {
        get
        {
            return this._widget.width;
        }
        set
        {
            this._widget.width = value;
            // Anchors are refreshed only in anchored mode, because in AutoSize mode the label has
            // no anchor to update.
            if (!this._autoSize)
            {
                this.gameObject.UpdateAnchors();
            }
        }
    }

    public int Height
    {
        get
        {
            return this._widget.height;
        }
        set
        {
            if (this._autoSize)
            {
                Vector3 pos = this._label.transform.localPosition;
                // In AutoSize mode the label's y position is scaled by the height ratio. For
                // example, y 20 with the height going from 40 to 60 gives y 30.
                pos.y = pos.y / this._widget.height * value;
                this._label.transform.localPosition = pos;
            }
            this._widget.height = value;
            if (!this._autoSize)
            {
                this.gameObject.UpdateAnchors();
            }
        }
    }

    public int LabelPad
    {
        get
        {
            return this._labelPad;
        }
        set
        {
            this._labelPad = value;
            if (this._autoSize)
            {
                this.Width = this._label.width + this._labelPad * 2;
                Vector3 pos = this._label.transform.localPosition;
                pos.x = this._labelPad;
                this._label.transform.localPosition = pos;
            }
            else
            {
                // The right anchor offset is negated, so the label is inset by the same amount
                // from each side.
                this._label.leftAnchor.absolute = value;
                this._label.rightAnchor.absolute = -value;
                this.gameObject.UpdateAnchors();
            }
        }
    }

    public bool Selected
    {
        get
        {
            return this._selected;
        }
        set
        {
            this._selected = value;
            this._selectedBg.gameObject.SetActive(value);
            this._unselectedBg.gameObject.SetActive(!value);

            if (value)
            {
                this._label.color = Color.black;
                this._label.effectStyle = UILabel.Effect.None;
            }
            else
            {
                this._label.color = Color.white;
                this._label.effectStyle = UILabel.Effect.Shadow;
                this._label.effectDistance = new Vector2(3, 4);
            }

            // Requires a Collider on the same GameObject. The selected tab then takes no clicks,
            // while unselected tabs stay clickable.
            this.gameObject.GetComponent<Collider>().enabled = !value;
        }
    }

    public SelravexUISprite UnselectedSprite
    {
        get
        {
            return this._unselectedBg;
        }
    }
}

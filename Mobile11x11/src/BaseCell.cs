/*
 * Holds one table cell: a content object, its owning row, a fixed start width and the current
 * size, plus optional horizontal alignment of the content inside the cell. The row sets
 * StartWidth, which seeds Width, and later changes Width during layout. Changes to Width and
 * Height reach the UpdateWidth and UpdateHeight hooks only when the value differs. A cell can
 * subscribe to game events. When an event carries this cell's data object, the cell reassigns Data
 * to itself and asks its row's table to sort.
 */
using UnityEngine;
using System;
using Selravex.UI;

public class BaseCell : ExtentionBehaviour
{
    [SerializeField]
    protected GameObject content;

    [NonSerializedAttribute]
    public BaseRow Row;

    [NonSerializedAttribute]
    public CellDataAlign Align;

    [NonSerializedAttribute]
    public bool Resizable = false;

    [NonSerializedAttribute]
    public float ResizeFactor = 1f;

    [NonSerializedAttribute]
    public object Param;

    [NonSerializedAttribute]
    public int PosInRow;

    protected object _data;

    private int _width;
    private int _startWidth;

    private int _height;

    private InGameEvent[] _events;

    public GameObject Content
    {
        get
        {
            return this.content;
        }
    }

    public virtual object Data
    {
        get
        {
            return this._data;
        }
        set
        {
            this._data = value;
        }
    }

    /// <summary>
    /// The setter calls UpdateWidth only when the value changes, so assigning the same width
    /// repeatedly does no layout work.
    /// </summary>
    public virtual int Width
    {
        get
        {
            return this._width;
        }
        set
        {
            if (this._width != value)
            {
                this._width = value;
                this.UpdateWidth();
            }
        }
    }

    public virtual int StartWidth
    {
        get
        {
            return this._startWidth;
        }
        // Also writes Width, so a new start width resets any width that row layout has added
        // through resizing.
        set
        {
            if (this._startWidth != value)
            {
                this._startWidth = value;
                this.Width = this._startWidth;
            }
        }
    }

    public virtual int Height
    {
        get
        {
            return this._height;
        }
        set
        {
            if (this._height != value)
            {
                this._height = value;
                this.UpdateHeight();
            }
        }
    }

    protected virtual void UpdateWidth()
    {
    }

    protected virtual void UpdateHeight()
    {
    }

    /// <summary>
    /// Moves the content horizontally inside the cell's 0..Width span, using the content's measured
    /// bounds. For example, with Width 100 and bounds from 0 to 40, Center gives x = (100 - 40 - 0)
    /// / 2 = 30, so the content occupies 30..70. Left sets x to -min.x, which puts the content's
    /// left edge at 0. Right puts the content's right edge at Width.
    /// </summary>
    public virtual void UpdateAlign()
    {
        Bounds bds = NGUIMath.CalculateRelativeWidgetBounds(this.content.transform);

        switch (this.Align)
        {
            case CellDataAlign.Left:
                this.content.transform.localPosition = new Vector3(Mathf.RoundToInt(-bds.min.x), this.content.transform.localPosition.y);
                break;
            case CellDataAlign.Center:
                this.content.transform.localPosition = new Vector3(Mathf.RoundToInt((this.Width - bds.max.x - bds.min.x) / 2), this.content.transform.localPosition.y);
                break;
            case CellDataAlign.Right:
                this.content.transform.localPosition = new Vector3(Mathf.RoundToInt(this.Width - bds.max.x), this.content.transform.localPosition.y);
                break;
        }
    }

    /// <summary>
    /// Keeps the array so that OnDestroy can remove the same listeners. A second call replaces the
    /// stored array, and only the latest array is unsubscribed.
    /// </summary>
    public void UpdateOnEvents(InGameEvent[] events)
    {
        this._events = events;

        EventManager.Instance.addEventListener(events, new Action<CallEventArgs>(this.OnEvent));
    }

    public void UpdateOnEvent(InGameEvent e)
    {
        this.UpdateOnEvents(new InGameEvent[] { e });
    }

    protected virtual void OnEvent(CallEventArgs callEventArgs)
    {
        // Compares by reference, so only the exact object bound to this cell triggers a refresh.
        if (this._data == callEventArgs.Content)
        {
            // Reassigning the same object runs any overriding Data setter again, so the cell
            // redraws from its data.
            this.Data = this._data;

            if (this.Row != null)
            {
                // Re-sorts the table using this cell's column index, because the changed value may
                // alter the row order.
                this.Row.Table.Sort(this.PosInRow, true);
            }
        }
    }

    /// <summary>
    /// In the base class every pair of rows compares as equal (0). Overrides supply the order that
    /// a column sort uses.
    /// </summary>
    public virtual int RowsComparer(BaseRow a, BaseRow b)
    {
        return 0;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (this._events != null)
        {
            for (int i = 0; i < this._events.Length; ++i)
            {
                // A fresh delegate for the same instance method compares equal to the one that was
                // added, so the listener is found and removed.
                EventManager.Instance.removeEventListener(this._events[i], new Action<CallEventArgs>(this.OnEvent));
            }
        }
    }
}

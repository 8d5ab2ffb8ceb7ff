/*
 * Builds one table row out of cells placed left to right inside a content object, with a
 * background widget that follows the row's width and height. Init must run first, because it
 * creates the cell list that AddCell, Data and layout all use. AddCell instantiates cells, stamps
 * each one with its row, height and index, and appends it. UpdateWidth then either copies the
 * layout of another row or stretches the resizable cells to fill a target width and lays every
 * cell out. Assigning Data passes the same object to each cell.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BaseRow : MonoBehaviour
{
    [SerializeField]
    protected UIWidget bg;
    [SerializeField]
    protected GameObject content;

    [NonSerializedAttribute]
    public BaseTable Table;

    /// <summary>
    /// The cached sum of start widths, sum of resize factors and list of resizable cells are
    /// computed together on the first layout. DestroyCells clears the cache by setting cellsWidth
    /// back to 0.
    /// </summary>
    protected object _data;
    protected List<BaseCell> cells;

    protected int _width;
    protected int _height;

    protected int cellsWidth = 0;
    protected float factorsSum = 0;
    protected List<BaseCell> resizableCells;

    public BaseRow()
    {
    }

    public virtual void Init()
    {
        this.cells = new List<BaseCell>();
        // The initial height comes from the background widget as set up in the prefab.
        this._height = this.bg.height;
    }

    public BaseCell GetCellByPos(int pos)
    {
        if (pos >= 0 && pos < this.cells.Count)
        {
            return this.cells[pos];
        }
        return null;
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
            for (int i = 0,cnt = this.cells.Count; i < cnt; ++i)
            {
                this.cells[i].Data = this._data;
            }
        }
    }

    public virtual int Width
    {
        get
        {
            return this._width;
        }
        set
        {
            this._width = value;
            // Unity's bool conversion of the widget skips the resize when bg is unassigned or
            // destroyed.
            if ((this.bg) && this.bg.width != this._width)
            {
                this.bg.width = this._width;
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
            this._height = value;
            if ((this.bg) && this.bg.height != this._height)
            {
                this.bg.height = this._height;
            }
        }
    }

    public virtual void OnUpdatePosition(int pos)
    {
    }

    public UIWidget Bg
    {
        get
        {
            return this.bg;
        }
    }

    public GameObject Content
    {
        get
        {
            return this.content;
        }
    }

    /// <summary>
    /// With no prefab, a bare BaseCell is added as an empty spacer. PosInRow is the index the cell
    /// will occupy, taken before it is appended.
    /// </summary>
    public virtual BaseCell AddCell(GameObject prefab, int width, object param = null)
    {
        BaseCell cell;

        if (prefab)
        {
            cell = NGUITools.AddChild(this.content, prefab).GetComponent<BaseCell>();
        }
        else
        {
            cell = NGUITools.AddChild<BaseCell>(this.content);
        }

        // Setting StartWidth also sets Width. The height is taken from the row so that every cell
        // matches it.
        cell.StartWidth = width;
        cell.Height = this.Height;
        cell.Row = this;
        cell.Param = param;
        cell.PosInRow = this.cells.Count;

        this.cells.Add(cell);
        
        return cell;
    }

    public BaseCell AddCell(string prefabPath, int width, object param = null)
    {
        GameObject prefab = GlobalLoad.Get<GameObject>(prefabPath, string.Empty);
        return this.AddCell(prefab, width, param);
    }

    public T AddCell<T>(GameObject prefab, int width, object param = null) where T : BaseCell
    {   
        return this.AddCell(prefab, width, param).GetComponent<T>();
    }

    public T AddCell<T>(string prefabPath, int width, object param = null) where T : BaseCell
    {
        return this.AddCell(prefabPath, width, param).GetComponent<T>();
    }

    public virtual BaseCell AddSpace(int width)
    {
        BaseCell cell = this.AddCell((GameObject)null, width);
        return cell;
    }

    /// <summary>
    /// With a source row, widths and positions are copied index by index, so the source must have
    /// at least as many cells as this row. Without a source, resizable cells share the space that
    /// remains in wdt in proportion to their ResizeFactor. For example, start widths 100, 50
    /// (factor 1) and 50 (factor 3) make cellsWidth 200. With wdt 400 and a content x of 0,
    /// widthDelta = 200 / 4 = 50, so the widths become 100, 100 and 200, placed at x 0, 100 and
    /// 200.
    /// </summary>
    public virtual void UpdateWidth(BaseRow source, int wdt)
    {
        if (source != null)
        {
            for (int i = 0; i < this.cells.Count; ++i)
            {   
                this.cells[i].Width = source.cells[i].Width;
                this.cells[i].transform.localPosition = source.cells[i].transform.localPosition;
            }

            this.Width = source.Width;

            return;
        }

        // The totals are recomputed only while the cache is 0. If every start width is 0, this
        // recomputation happens on each call.
        if (this.cellsWidth == 0)
        {
            this.cellsWidth = 0;
            this.factorsSum = 0;
            this.resizableCells = new List<BaseCell>();
            foreach (BaseCell cell in this.cells)
            {
                this.cellsWidth += cell.StartWidth;
                if (cell.Resizable)
                {
                    this.factorsSum += cell.ResizeFactor;
                    this.resizableCells.Add(cell);
                }
            }
        }
        if (this.resizableCells.Count > 0)
        {
            // The numerator is an integer and factorsSum is a float, so the division is
            // fractional. A target narrower than the start widths gives a negative delta, which
            // shrinks the resizable cells.
            float widthDelta = (wdt - (int)this.content.transform.localPosition.x - this.cellsWidth) / this.factorsSum;
            foreach (var cell in this.resizableCells)
            {
                cell.Width = cell.StartWidth + Mathf.RoundToInt(cell.ResizeFactor * widthDelta);
            }
            this.Width = wdt;
        }
        else
        {
            // When no cell can resize, the target width is ignored. The row becomes exactly as
            // wide as its cells plus the content offset.
            this.Width = this.cellsWidth + (int)this.content.transform.localPosition.x;
        }

        // Reuses wdt as a running x position, so the cells sit edge to edge from 0 in the
        // content's local space.
        wdt = 0;
        foreach (BaseCell cell in this.cells)
        {
            cell.transform.localPosition = new Vector3(wdt, cell.transform.localPosition.y);
            wdt += cell.Width;
        }
    }

    public virtual void AdjustContentDepth(int adjustment)
    {
        Selravex.SelravexUtils.AdjustDepth(this.content, adjustment, true);
    }

    public virtual void DestroyCells()
    {
        if (this.cells != null)
        {
            foreach (BaseCell cell in this.cells)
            {
                NGUITools.Destroy(cell.gameObject);
            }
            // Setting cellsWidth to 0 forces the next UpdateWidth to rebuild the totals for
            // whatever cells are added next.
            this.cells.Clear();
            this.cellsWidth = 0;
        }
    }
}

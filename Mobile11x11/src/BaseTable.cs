/*
 * Builds a scrollable, sortable NGUI table. Init runs lazily from CreateTable and creates the
 * table scaffold prefab, an optional header and a scrollbar. SetRows then creates or reuses one
 * row object per data item, places subtitle objects between rows and gives each row its data. Row
 * order is kept in GameObject names such as 0000 and 0001, which are rewritten after every sort
 * before the UITable repositions. The reposition callback restarts the alternating row index after
 * each subtitle and turns the scrollbar on or off. OnUpdate polls pivot and size every frame and
 * moves the scroll view, header and clip region to match, and the table tracks at most one current
 * hint.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Selravex;

public abstract class BaseTable : UIWidget {

	protected List<BaseRow> rows;
	protected BaseTableScript script;
	protected GameObject rowPrefab;

	protected string subtitlePrefabPath = string.Empty;
	protected TableHeader header;
	protected List<BaseSubtitle> subtitles;

	protected BaseHint currentHint;
	protected BaseRow currentHintRow;
	[NonSerialized]
	public bool ShowHintOnClick = false;
	/// <summary>
	/// Strength passed to NGUIMath.SpringDampen in OnHintScrollViewMove; a higher value stops
	/// scroll momentum faster while a hint is shown.
	/// </summary>
	protected float HintScrollDamphenStrength = 9f;

	protected HeaderHint currentHeaderHint;
	protected HeaderCell currentHeaderHintCell;

	[NonSerialized]
	public int ContentDepthAdjustment = 500;

	protected int scrollViewPadLeft;
	protected int scrollViewPadRight;
	protected int scrollViewPadTop;
	protected int scrollViewPadBottom;

	protected int headerPadTop;
	protected int headerPadBottom;

	protected int headerHeight;
	protected int subtitleHeight;

	protected int scrollBarPaddingRight;
	protected int scrollBarPaddingLeft;
	protected int scrollBarPaddingTop;
	protected int scrollBarPaddingBottom;
	/// <summary>
	/// Horizontal space kept for the scrollbar: its left and right paddings plus the bar background
	/// width, set in CreateScrollBar and subtracted from the width given to rows.
	/// </summary>
	protected int scrollWidth;

	/// <summary>
	/// A negative value keeps the thumb size the scroll view computes; zero or more pins the thumb
	/// to this value on every scrollbar change.
	/// </summary>
	protected float scrollbarFixedSize = -1;

	/// <summary>
	/// -1 means unsorted: rows keep data order and SetRows names them by data index.
	/// </summary>
	protected int sortingColumn = -1;

	protected bool inited;
	/// <summary>
	/// Cleared while a sort runs and set again one frame later by EnableSorting, so further Sort
	/// calls in the same frame are ignored.
	/// </summary>
	protected bool sortingEnabled = true;
	protected bool reverseSort;

	/// <summary>
	/// Last pivot and size seen by OnUpdate, compared each frame to detect a change.
	/// </summary>
	private UIWidget.Pivot oldPivot;
	private int oldWidth;
	private int oldHeight;

	/// <summary>
	/// Must run once before rows are set. The padding fields are read here for header and scrollbar
	/// placement, so they need their values before Init runs.
	/// </summary>
	protected void Init(string rowPrefabPath, string headerPrefabPath = "", string subtitlePrefabPath = "")
    {
		this.UpdateAnchors();

		script = SelravexUtils.AddChild<BaseTableScript>(gameObject, GlobalVars.BaseTablePath);
		rowPrefab = GlobalLoad.Get<GameObject>(rowPrefabPath, string.Empty);
		this.subtitlePrefabPath = subtitlePrefabPath;

		rows = new List<BaseRow>();
		subtitles = new List<BaseSubtitle>();

		oldWidth = width;
		oldHeight = height;

		// An empty path builds a table without a header, and headerHeight then stays 0.
		if (headerPrefabPath != string.Empty)
		{
			CreateHeader(headerPrefabPath);
		}

		// The parameterless overload does nothing here; an override calls CreateScrollBar(path),
		// which sets scrollWidth before UpdateSize reads it.
		CreateScrollBar();
		// oldWidth and oldHeight equal the current size at this point, so UpdateSize moves nothing
		// and only sizes the mover and rows.
		UpdateSize();

		script.Table.onReposition += OnTableReposition;
		SetClipRegion();
		// With a parent, the table's widgets get the next widget depth under the parent and the
		// scroll view panel the next panel depth above the parent's panel, so the table draws over
		// its container.
		if (this.gameObject.transform.parent != null)
		{
			SelravexUtils.AdjustDepth(this.gameObject, NGUITools.CalculateNextDepth(this.gameObject.transform.parent.gameObject));
			script.ScrollView.panel.depth = SelravexUtils.CalculateNextPanelDepth(UIPanel.Find(this.gameObject.transform.parent).gameObject, script.ScrollView.panel.sortingOrder);
		}

		inited = true;
	}
	protected abstract void Init();

	protected virtual void CreateHeader(string headerPrefabPath)
	{
		header = SelravexUtils.AddChild<TableHeader>(this.gameObject, headerPrefabPath);
		header.transform.localPosition += Vector3.down * headerPadTop;
		header.Init();
		header.Table = this;
		CreateCells(header, true);
		header.AdjustContentDepth(ContentDepthAdjustment);
		headerHeight = header.Height + headerPadTop + headerPadBottom;
		// The scroll scaffold moves down by half the header block; e.g. header height 40 with pads
		// 5 and 5 gives headerHeight 50 and a 25-unit shift.
		script.gameObject.transform.localPosition += Vector3.down * headerHeight / 2;
	}
	protected abstract void CreateCells(BaseRow row, bool header);

	protected virtual UIScrollBar CreateScrollBar(string barPrefabPath)
	{
		_verticalScroll = SelravexUtils.AddChild<UIScrollBar>(script.gameObject, barPrefabPath);

		UIWidget bgSprite = (_verticalScroll as UIProgressBar).backgroundWidget;
		// The bar background is anchored inside the right edge of the scroll view: its left edge
		// sits the bar width plus padding inward, and its top and bottom are inset by their
		// paddings.
		bgSprite.leftAnchor.Set(script.ScrollView.transform, 1f, -(bgSprite.width + scrollBarPaddingLeft));
		bgSprite.rightAnchor.Set(script.ScrollView.transform, 1f, -scrollBarPaddingLeft);
		bgSprite.topAnchor.Set(script.ScrollView.transform, 1f, -scrollBarPaddingTop);
		bgSprite.bottomAnchor.Set(script.ScrollView.transform, 0f, scrollBarPaddingBottom);
		bgSprite.ResetAndUpdateAnchors();
		bgSprite.SetDirty();

		script.ScrollView.verticalScrollBar = _verticalScroll;
		script.ScrollView.showScrollBars = UIScrollView.ShowCondition.Always;
		if (scrollbarFixedSize >= 0)
		{
			// With a fixed size, ResetScrollTumbSize runs on every onChange and writes
			// scrollbarFixedSize back into barSize.
			EventDelegate.Add((_verticalScroll as UIProgressBar).onChange, ResetScrollTumbSize);
		}
		// E.g. a 10-wide bar background with paddings 4 and 4 reserves 18 units.
		scrollWidth = scrollBarPaddingLeft + scrollBarPaddingRight + (_verticalScroll as UIProgressBar).backgroundWidget.width;
		return _verticalScroll;
	}

	protected virtual void ResetScrollTumbSize()
	{
		_verticalScroll.barSize = scrollbarFixedSize;
	}

	private UIScrollBar _verticalScroll;

	protected virtual void CreateScrollBar()
	{
	}

	public virtual void CreateTable()
	{
		Debug.LogError("You need to override CreateTable() to use it, or call CreateTable<T>(...) instead");
	}

	public virtual void CreateTable<T>(List<T> tableData, Dictionary<int, object> subtitleData,
		int sortingColumnIndex = -1)
	{
		// Init runs only on the first call. A null tableData leaves existing rows untouched, but
		// sortingColumn is still replaced.
		if (!inited)
		{
			Init();
		}

		sortingColumn = sortingColumnIndex;
		if (tableData != null)
		{
			SetRows(tableData, subtitleData);
		}
	}

	public virtual void CreateTable<T>(List<T> tableData,
	int sortingColumnIndex = -1)
	{
		CreateTable(tableData, null, sortingColumnIndex);
	}

	/// <summary>
	/// Reuses existing row and subtitle objects where it can. The rebuild pass runs when cells must
	/// be refreshed, more rows are needed, or subtitles exist or are given; otherwise current rows
	/// only get new data and surplus rows are destroyed. A null list counts as empty, which
	/// destroys all rows and subtitles.
	/// </summary>
	public virtual void SetRows<T>(List<T> tableData, Dictionary<int, object> subtitleData = null, bool refreshCells = false)
	{
		if (tableData == null)
		{
			tableData = new List<T>();
		}

		if (refreshCells || tableData.Count > rows.Count || subtitles.Count > 0 || subtitleData != null)
		{
			// count is both the index of the next reusable subtitle and the number of subtitles
			// placed before the current data item.
			int count = 0;
			for (int i = 0; i < tableData.Count; i++)
			{
				if (subtitleData != null && subtitleData.ContainsKey(i))
				{
					if (count >= subtitles.Count)
					{
						BaseSubtitle subtitle = SelravexUtils.AddChild<BaseSubtitle>(script.Table.gameObject, subtitlePrefabPath);
						if (subtitleHeight != 0)
							subtitle.Height = subtitleHeight;
						subtitles.Add(subtitle);

						subtitle.gameObject.AdjustDepth(ContentDepthAdjustment);
					}

					subtitles[count].TableDataIndex = i;
					// The name is taken before count grows, so a subtitle comes just before its
					// row. E.g. subtitles at items 0 and 2 give subtitle 0000, row 0001, row 0002,
					// subtitle 0003, row 0004.
					subtitles[count].gameObject.name = (i + count).ToString("D4");

					subtitles[count].Data = subtitleData[i];
					count++;
				}

				if (i >= rows.Count)
				{
					BaseRow row = NGUITools.AddChild(script.Table.gameObject, rowPrefab).GetComponent<BaseRow>();
					row.Init();
					row.Table = this;
					UIEventListener.Get(row.gameObject).onClick += OnRowClick;
					rows.Add(row);
					SetupRow(row);
					CreateCells(row, false);
					row.AdjustContentDepth(ContentDepthAdjustment);
				}
				else if (refreshCells == true)
				{
					rows[i].DestroyCells();
					CreateCells(rows[i], false);
					rows[i].AdjustContentDepth(ContentDepthAdjustment);
				}

				// While a sort column is set, names are left for Sort to rewrite.
				if (sortingColumn == -1)
				{
					rows[i].gameObject.name = (i + count).ToString("D4");
				}
			}

			if (header != null && rows.Count > 0)
				header.Content.transform.localPosition = new Vector3(rows[0].Content.transform.localPosition.x, header.Content.transform.localPosition.y);
		}

		UpdateRowsWidth(width - scrollWidth);

		// Surplus rows are destroyed from the end, so the first tableData.Count row objects are
		// the ones kept.
		if (tableData.Count < rows.Count)
		{
			DestroyRows(tableData.Count);
		}

		// Subtitles are trimmed to the number of subtitle entries, and all of them are destroyed
		// when no subtitle data is given.
		if (subtitleData != null)
		{
			if (subtitleData.Count < subtitles.Count)
			{
				DestroySubtitles(subtitleData.Count);
			}
		}
		else
		{
			DestroySubtitles(0);
		}

		for (int i = 0; i < tableData.Count; i++)
		{
			// Data is assigned only after every row exists and has its cells, so each row's setter
			// can fill those cells.
			rows[i].Data = tableData[i];
		}

		if (sortingColumn != -1)
		{
			// update=true keeps the current sort direction rather than toggling it.
			Sort(sortingColumn, true);
		}
		else
		{
			script.Table.Reposition();
		}

		script.Table.enabled = false;

		if (rows.Count > 0)
		{
			// The table widget takes the first row's actual width plus the scrollbar strip.
			width = rows[0].Width + scrollWidth;
		}
	}

	/// <summary>
	/// Clicking the current column reverses the list and flips reverseSort. Another column sorts by
	/// that column and resets to ascending. With update=true, as SetRows uses it, the call is
	/// ignored unless columnIndex is the current column; it then sorts again and re-applies the
	/// stored direction.
	/// </summary>
	public virtual void Sort(int columnIndex, bool update = false)
	{
		if (!sortingEnabled || (sortingColumn != columnIndex && update))
			return;

		if (rows.Count > 0)
		{
            Debug.Log("sort table");
			sortingEnabled = false;
			if ((sortingColumn == columnIndex) && !update)
            {
                reverseSort = !reverseSort;
                rows.Reverse();
			}
			else
			{
				// One comparer, taken from the first row's cell at this position, orders every
				// row.
				rows.Sort(rows[0].GetCellByPos(columnIndex).RowsComparer);

				if (header)
				{
					// Reset old sorted header
					if (sortingColumn != -1)
						(header.GetCellByPos(sortingColumn) as HeaderCell).SortingCell = false;
					// Set new sorted header
					(header.GetCellByPos(columnIndex) as HeaderCell).SortingCell = true;
				}

				if (update)
				{
					if (reverseSort)
						rows.Reverse();
				}
				else 
				{
					reverseSort = false;
				}

				sortingColumn = columnIndex;
			}

			// Names follow the new list order.
			for (int i = 0; i < rows.Count; i++)
			{
				rows[i].gameObject.name = i.ToString("D4");
			}

			script.Table.Reposition();

			// With no rows, none of this runs and sortingEnabled stays true.
			StartCoroutine(EnableSorting());
		}
	}

	protected IEnumerator EnableSorting()
	{
		yield return null;
		sortingEnabled = true;
	}

	/// <summary>
	/// Each row gets an alternating position index counted only over active rows, restarting at 0
	/// where a subtitle's TableDataIndex equals the row's list position. E.g. with subtitles at 0
	/// and 3, rows 0, 1 and 2 get 0, 1 and 2, and row 3 gets 0.
	/// </summary>
	protected virtual void OnTableReposition()
	{
		script.ScrollView.ResetPosition();

		BaseSubtitle subtitle;
		int index = 0;
		for (int i = 0; i < rows.Count; i++)
		{
			subtitle = subtitles.Find(x => x.TableDataIndex == i);
			if (subtitle != null)
			{
				index = 0;
			}

			if (rows[i].gameObject.activeSelf)
			{
				rows[i].OnUpdatePosition(index);
				index++;
			}
		}

		if (_verticalScroll != null)
		{
			// The scrollbar is active only when the content is taller than the view.
			if (script.ScrollView.shouldMoveVertically)
			{
				_verticalScroll.enabled = true;
			}
			else
			{
				_verticalScroll.enabled = false;
			}
		}
	}

	public virtual void ApplyFilter(FilterType type)
	{
	}

	/// <summary>
	/// Reorders and renames the rows only; sortingColumn, reverseSort, the header sort marks and
	/// the sortingEnabled guard are left as they are.
	/// </summary>
	public virtual void CustomSort(Comparison<BaseRow> comparsionFunc)
	{
		rows.Sort(comparsionFunc);

		for (int i = 0; i < rows.Count; i++)
		{
			rows[i].gameObject.name = i.ToString("D4");
		}

		script.Table.Reposition();
	}

	public virtual void RemoveRow(BaseRow row)
	{
		// Remaining rows keep their names, and subtitles are not touched.
		rows.Remove(row);
		NGUITools.Destroy(row.gameObject);
		script.Table.Reposition();
	}

	public virtual void RemoveAllRows()
	{
		while (rows.Count > 0)
		{
			NGUITools.Destroy(rows[0].gameObject);
			rows.RemoveAt(0);
		}
		script.Table.Reposition();
	}

	#region GAME CODE

	protected virtual void UpdateSize()
	{
		// Shifts the scroll view and header to keep the pivot fixed. E.g. with a centre pivot and
		// width growing from 400 to 500, dx = 0.5 × (400 − 500) = −50. With a bottom pivot (y 0)
		// and height growing by 100, dy = +100; with a top pivot, dy = 0.
		float dx = pivotOffset.x * (oldWidth - width);
		float dy = (1f - pivotOffset.y) * (height - oldHeight);

		Vector3 pos = script.ScrollView.transform.localPosition;
		pos.x += dx;
		pos.y += dy;
		script.ScrollView.transform.localPosition = pos;
		SetClipRegion();

		if (header)
		{
			pos = header.transform.localPosition;
			pos.x += dx;
			pos.y += dy;
			header.transform.localPosition = pos;
		}

		script.ScrollViewMover.width = width - scrollWidth;
		// The mover covers the area below the header and left of the scrollbar.
		script.ScrollViewMover.height = height - headerHeight;

		UpdateRowsWidth(width - scrollWidth);
	}

	/// <summary>
	/// Every row after the first gets the first row as reference. The header and subtitles then
	/// take the first row's resulting width rather than wdt.
	/// </summary>
	protected virtual void UpdateRowsWidth(int wdt)
	{
		for (int i = 0; i < rows.Count; i++)
			rows[i].UpdateWidth(i > 0 ? rows[0] : null, wdt);

		if (rows.Count > 0)
			wdt = rows[0].Width;

		if (header != null)
			header.UpdateWidth(null, wdt);

		for (int i = 0; i < subtitles.Count; i++)
			subtitles[i].Width = wdt;

		Utils.UpdateAnchors(gameObject);
	}

	/// <summary>
	/// E.g. width 400, right pad 10, left pad 0, height 300, vertical pads 0 and headerHeight 50
	/// give centre (205, −150) and size 410 × 250.
	/// </summary>
	protected virtual void SetClipRegion()
	{
		// Calculate clip region
		Vector4 region = script.ScrollView.panel.baseClipRegion;
		region.x = Mathf.CeilToInt((width + scrollViewPadRight - scrollViewPadLeft) / 2);
		region.y = -Mathf.CeilToInt((height + scrollViewPadTop - scrollViewPadBottom) / 2);
		region.z = width + scrollViewPadLeft + scrollViewPadRight;
		region.w = (height - headerHeight + scrollViewPadBottom + scrollViewPadTop);

		script.ScrollView.panel.baseClipRegion = region;
	}

	/// <summary>
	/// The scroll view and header take an absolute x of −pivot.x × width, while y moves by the
	/// change in pivot. E.g. top-left (0, 1) to centre (0.5, 0.5) with 400 × 300 gives x = −200 and
	/// y + 150.
	/// </summary>
	protected virtual void UpdatePivot()
	{
		Vector2 pivot = pivotOffset;
		Vector2 prevPivot = NGUIMath.GetPivotOffset(oldPivot);

		float dx = -pivot.x * width;
		float dy = (prevPivot.y - pivot.y) * height;

		script.ScrollView.transform.localPosition = new Vector3(dx, script.ScrollView.transform.localPosition.y + dy);

		if (header != null)
			header.transform.localPosition = new Vector3(dx, header.transform.localPosition.y + dy);

		script.ScrollViewMover.rawPivot = this.pivot;
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();
		// Nothing happens until Init has created script; a pivot change is handled before a size
		// change.
		if (script != null)
		{
			if (oldPivot != this.pivot)
			{
				UpdatePivot();
				oldPivot = this.pivot;
			}

			if (oldWidth != this.width || oldHeight != this.height)
			{
				UpdateSize();
				oldWidth = this.width;
				oldHeight = this.height;
			}
		}
	}

	protected virtual void OnRowClick(GameObject row)
	{
		if (ShowHintOnClick)
			ShowHint(row.GetComponent<BaseRow>());
	}
	protected virtual void OnRowDoubleClick(GameObject rowBgObj) { }

	/// <summary>
	/// A new row, or a missing hint, creates a hint through AddHint and measures the UI root edges.
	/// Asking again for the same row while its hint exists only clears currentHintRow; the hint is
	/// not hidden, and the next call creates a new one.
	/// </summary>
	public virtual void ShowHint(BaseRow row)
	{
		if (currentHintRow != row || currentHint == null)
		{
			currentHintRow = row;
			currentHint = AddHint(row);

			// GetSides gives left, top, right and bottom edge points, so [1] is the top and [3]
			// the bottom. E.g. screen height 800 and a top at y 380 give RootPadTop 20.
			Vector3[] sides = GetSides(SelravexUIRoot.Instance.transform);
			currentHint.RootPadTop = SelravexUIRoot.Instance.ScreenHeight / 2 - Mathf.RoundToInt(sides[1].y);
			currentHint.RootPadBottom = SelravexUIRoot.Instance.ScreenHeight / 2 + Mathf.RoundToInt(sides[3].y);

			currentHint.OnRefresh += OnHintAdded;
		}
		else
		{
			currentHintRow = null;
		}
	}

	protected virtual BaseHint AddHint(BaseRow row) { return null; }

	/// <summary>
	/// If the hint needs the content shifted, the scroll view springs by AdditionalGlobalShift and
	/// the hint is placed again every frame until the shift reads 0. Otherwise the hint is shown at
	/// once.
	/// </summary>
	protected virtual void OnHintAdded()
	{
		if ((currentHint != null) && (currentHint.AdditionalGlobalShift!= 0))
		{
			Vector3 diff = script.ScrollView.transform.localPosition;
			diff.y += currentHint.AdditionalGlobalShift;
			SpringPanel.Begin(script.ScrollView.gameObject, diff, 10.0f);

			StartCoroutine(ShowCoroutine());
		}
		else
		{
			ShowCurrentHint();
		}
	}

	/// <summary>
	/// Runs until the hint is gone or reports no shift, placing and showing it at the end of each
	/// frame.
	/// </summary>
	private IEnumerator ShowCoroutine()
	{
		while ((currentHint != null) && (currentHint.AdditionalGlobalShift != 0))
		{
			ShowCurrentHint();
			yield return new WaitForEndOfFrame();
		}
	}

	protected virtual void ShowCurrentHint()
	{
		if (currentHint != null)
		{
			SetHintPosition();
			currentHint.Show();
		}
	}

	protected virtual void OnHintScrollViewMove()
	{
		Vector3 momentum = script.ScrollView.currentMomentum;
		NGUIMath.SpringDampen(ref momentum, HintScrollDamphenStrength, RealTime.deltaTime);
		script.ScrollView.currentMomentum = momentum;
	}

	/// <summary>
	/// Unsubscribes itself and the momentum damper before showing, so each subscription acts for
	/// one stop of the scroll view.
	/// </summary>
	protected virtual void UpdateHintPosition()
	{
		script.ScrollView.onStoppedMoving -= UpdateHintPosition;
		script.ScrollView.onMomentumMove -= OnHintScrollViewMove;
		ShowCurrentHint();
	}

	protected virtual void SetHintPosition()
	{
		currentHint.SetPosition();
	}

	/// <summary>
	/// The same cell with a live hint does nothing; any other cell hides the old hint first. The x
	/// offset centres the hint over the title: for a 100-wide cell with 40-wide printed text, left
	/// gives 20, centre 50 and right 80.
	/// </summary>
	public virtual void ShowHeaderHint(HeaderCell cell)
	{
		if ((currentHeaderHintCell != cell) || (currentHeaderHint == null))
		{
			if (currentHeaderHint != null)
			{
				currentHeaderHint.Hide();
			}
			currentHeaderHintCell = cell;

			int pos = 0;
			switch (cell.Align)
			{
				case CellDataAlign.Left:
					pos = Mathf.RoundToInt(cell.Title.printedSize.x / 2.0f);
					break;
				case CellDataAlign.Center:
					pos = Mathf.RoundToInt(cell.Width / 2);
					break;
				case CellDataAlign.Right:
					pos = Mathf.RoundToInt(cell.Width - cell.Title.printedSize.x / 2.0f);
					break;
			}
			currentHeaderHint = Utils.AddHeaderHint(cell.HintAlias, cell.gameObject, new Vector3(pos, 0.0f), true);
		}
	}

	protected virtual void SetupRow(BaseRow row) { }

	/// <summary>
	/// Destroys the row objects from fromIndex to the end and drops them from the list; a null list
	/// is skipped.
	/// </summary>
	protected virtual void DestroyRows(int fromIndex = 0)
	{
		if (rows != null)
		{
			for (int i = fromIndex; i < rows.Count; i++)
			{
				NGUITools.Destroy(rows[i].gameObject);
			}
			rows.RemoveRange(fromIndex, rows.Count - fromIndex);
		}
	}

	protected virtual void DestroySubtitles(int fromIndex = 0)
	{
		if (subtitles != null)
		{
			for (int i = fromIndex; i < subtitles.Count; i++)
			{
				NGUITools.Destroy(subtitles[i].gameObject);
			}
			subtitles.RemoveRange(fromIndex, subtitles.Count - fromIndex);
		}
	}

	public void HideHint()
	{
		if (currentHint != null)
		{
			currentHint.Hide();
		}
	}

	/// <summary>
	/// Adds a collider so the object gets clicks, plus a UIDragScrollView so dragging on it still
	/// scrolls the table.
	/// </summary>
	protected virtual void ListenClick(GameObject go, UIEventListener.VoidDelegate onClick)
	{
		NGUITools.AddWidgetCollider(go);
		UIEventListener.Get(go).onClick += onClick;
		NGUITools.AddMissingComponent<UIDragScrollView>(go);
	}

	protected virtual void OnDestroy()
	{
		RemoveFromPanel();
	}

	public void SetScrollViewOnTop()
	{
		script.ScrollView.panel.gameObject.BringForward();
	}

	#endregion

	public SelravexUIScrollView ScrollView
	{
		get
		{
			return script.ScrollView;
		}
	}
}

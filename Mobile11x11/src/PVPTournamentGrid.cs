/*
 * Builds a scrollable grid of tournament cells from a list of tournament parameters. CreateGrid
 * instantiates the grid prefab, hooks OnReposition and calls UpdateData, which replaces all cells.
 * Update watches this widget's own size, and on a change UpdadeSize resizes the scroll area, its
 * clip region and every cell. UpdateData reads script, so CreateGrid has to run first.
 */
using UnityEngine;
using System.Collections.Generic;
using Selravex;

public class PVPTournamentGrid : UIWidget
{
  private PVPTournamentGridScript script;
  private List<PVPTournamentGridCell> _cells = new List<PVPTournamentGridCell>();

  private int _oldWidth;
  private int _oldHeight;
  private int scrollbarWidth = 0;
  private int cellPadX;
  
  [System.NonSerialized]
  public System.Action<Mobile11x11.Player> CellClickAction;

  private UICamera cam;
  private int eventMask;
  private int cullingMask;
  private List<EventDelegate> btnOnClick;
  private string btnPressedSprite;

  public PVPTournamentGridScript Script
  {
    get { return script; }
  }
  public List<PVPTournamentGridCell> Cells
  {
    get { return _cells; }
  }
  public void CreateGrid(List<Mobile11x11.PvPTournamentParamItem> list)
  {
    script = SelravexUtils.AddChild<PVPTournamentGridScript>(gameObject, GlobalVars.PVPTournamentGridPath);
    UIGrid grid = script.Grid;
    // Appends OnReposition to the grid's existing callback chain rather than replacing it.
    grid.onReposition = (UIGrid.OnReposition) System.Delegate.Combine(grid.onReposition, (UIGrid.OnReposition) OnReposition);
    SelravexUtils.AdjustDepth(gameObject, NGUITools.CalculateNextDepth(gameObject));
    UpdateData(list);
  }

  public SelravexUIScrollView ScrollView {
    get { return script.ScrollView; }
  }

  void OnDestroy ()
  {
  }
  
  public void UpdateData(List<Mobile11x11.PvPTournamentParamItem> list)
  {
    // Old cells are dropped from the list and destroyed before new ones are built. An empty list
    // returns before UpdadeSize, so the layout keeps its previous sizes.
    _cells.Clear();
    
    List<Transform> childs = script.Grid.GetChildList();
    foreach (Transform child in childs)
      NGUITools.Destroy(child.gameObject);
    if (list.Count == 0)
    {
      return;
    }
    
    foreach (Mobile11x11.PvPTournamentParamItem player in list)
    {
      PVPTournamentGridCell cell = SelravexUtils.AddChild<PVPTournamentGridCell>(script.Grid.gameObject, GlobalVars.PVPTournamentCellPath);
      cell.Tour = player;
      _cells.Add(cell);
    }
    
    UpdadeSize();
  }

  void Update ()
  {
    // The stored size starts at 0 × 0, so the first frame resizes unless the widget itself is 0 ×
    // 0.
    if (_oldWidth != width || _oldHeight != height)
    {
      UpdadeSize();
      
      _oldWidth = width;
      _oldHeight = height;
    }
  }

  private void UpdadeSize()
  {
    if (script == null)
      return;
    var tr = script.ScrollViewMover.transform;
    script.ScrollViewMover.width = width - scrollbarWidth;
    script.ScrollViewMover.height = height;
    // The mover is shifted left by half the scrollbar width so the remaining space sits beside the
    // bar. With scrollbarWidth 0 it stays at the origin.
    tr.localPosition = new Vector3(-scrollbarWidth * .5f, 0f);
    SetClipRegion();

    // Integer division splits the free width across maxPerLine columns, which must be above zero.
    // For example, width 1200, scrollbarWidth 0 and maxPerLine 2 give cells 600 wide. The grid
    // step then adds cellPadX as spacing.
    var cellWidth = (width - scrollbarWidth) / script.Grid.maxPerLine;
    foreach (var cell in _cells)
    {
      cell.Width = cellWidth;
    }

    script.Grid.cellWidth = cellWidth + cellPadX;
    script.Grid.Reposition();
    script.ScrollView.ResetPosition();
  }

  private void SetClipRegion()
  {
    // The clip region is centred on the mover and sized to it, so the panel clips exactly to the
    // visible scroll area.
    var mscp = script.ScrollViewMover.transform.localPosition;
    var clipRegion = new Vector4(mscp.x, mscp.y, script.ScrollViewMover.width, script.ScrollViewMover.height);

    script.ScrollView.panel.baseClipRegion = clipRegion;
  }
  
  void OnReposition ()
  {
    // With a single cell, the grid is shifted left by half a cell width. For example, cellWidth
    // 610 moves it to x = -305.
    if (script.Grid.GetChildList().Count == 1)
    {
      Transform tr = script.Grid.transform;
      tr.localPosition = new Vector3(-script.Grid.cellWidth * .5f, tr.localPosition.y);
    }
  }
}

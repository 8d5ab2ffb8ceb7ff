/*
 * Builds and maintains a scrollable, filterable grid of player cells inside a PlayersGridScript
 * child. CreateGrid must run first: it creates that child and picks the row height by game state.
 * It then fills the grid through UpdateData and subscribes to sold and bought events, which later
 * remove the matching cell. UpdateData sorts the players, adds one small or big cell prefab per
 * player, re-sizes the cells and re-applies the stored filter. Update re-lays everything out when
 * the widget size changes, and a cell click waits 0.35 seconds before opening the profile dialog
 * that fits the game state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using selrizo;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Контроллер сетки игроков.
/// </summary>
public class PlayersGrid : UIWidget
{
    /// <summary>
    /// Used only in E_MASTERCLASS, where a cell click hands the player to this callback instead of
    /// opening a profile dialog.
    /// </summary>
    [NonSerialized] public Action<Player> CellClickAction;

    private int scrollbarWidth;
    private int cellPadX;
    private eGameState _type;
    private PlayersGridScript script;
    private List<PlayersGridCell> _cells;
    /// <summary>
    /// Non-null while a click is waiting in HandleClick; OnCellClick uses it to tell a first click
    /// from a second one.
    /// </summary>
    private Coroutine _handleClick;
    private PlayersGridCell _clickedCell;
    private FilterType _filterType;
    /// <summary>
    /// Last size seen by Update; any difference from the current width or height triggers a
    /// re-layout.
    /// </summary>
    private int _oldWidth;
    private int _oldHeight;
    private UICamera cam;
    private int eventMask;
    private int cullingMask;
    List<EventDelegate> btnOnClick;
    string btnPressedSprite;
    private bool showFilter = true;

    public PlayersGridScript Script
    {
        get { return script; }
    }

    public List<PlayersGridCell> Cells
    {
        get { return _cells; }
    }

    public void CreateGrid(List<TransferSlot> list, eGameState type, bool isHome = true)
    {
        var ls = new PlayerList();
        foreach (TransferSlot slot in list)
        {
            ls.Add(slot);
        }
        CreateGrid(ls, type, isHome);
    }

    public void CreateGrid(PlayerList list, eGameState type, bool isHome = true)
    {
        _type = type;

        script = SelravexUtils.AddChild<PlayersGridScript>(gameObject, GlobalVars.PlayersGridPath);

        script.GridFilter.gameObject.SetActive(showFilter);
        script.GridFilter.Init(FilterGroup.Players, this);

        UIGrid grid = script.Grid;
        grid.onReposition += OnReposition;

        // Row heights match the prefabs UpdateData chooses: 290 for the small-cell states and 344
        // for the big-cell states.
        switch (_type)
        {
            case eGameState.E_TEAM_BUILDER:
            case eGameState.E_TEAM_SUBSTITUTION:
            case eGameState.E_WORLD_TOUR:
                script.Grid.cellHeight = 290;
                break;
            case eGameState.E_PLAYER_LIST:
            case eGameState.E_TRANSFER:
            case eGameState.E_MASTERCLASS:
                script.Grid.cellHeight = 344;
                break;
        }

        SelravexUtils.AdjustDepth(gameObject, NGUITools.CalculateNextDepth(gameObject), true);

        _cells = new List<PlayersGridCell>();

        UpdateData(list, isHome);

        EventManager.Instance.addEventListener(InGameEvent.PLAYER_SOLD, RemovePlayer);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_BOUGHT, RemovePlayer);

        // During the substitution or initial-position tutorial, starting a drag hides the tutorial
        // hand.
        if (MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution() ||
            MonoBehaviourSingleton<TutorialController>.Instance.IsInitPosition())
        {
            script.ScrollView.onDragStarted = () =>
            {
                EventManager.Instance.callEvent(InGameEvent.TUTORIAL_HAND_HIDE, null);
            };
        }
    }

    public void SetLastFilterBevel()
    {
        script.GridFilter.LastButtonHasBevel = true;
    }

    public SelravexUIScrollView ScrollView
    {
        get { return script.ScrollView; }
    }

    void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SOLD, RemovePlayer);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_BOUGHT, RemovePlayer);
    }

    public void UpdateData(List<TransferSlot> list, bool isHome = true)
    {
        PlayerList pl = new PlayerList();
        foreach (TransferSlot slot in list)
        {
            pl.Add(slot);

            Debug.Log(slot.LastName);
        }
        UpdateData(pl, isHome);
    }

    public void UpdateData(PlayerList list, bool isHome = true)
    {
        // Old cells are dropped and their objects destroyed first, so each call replaces the grid
        // rather than adding to it.
        _cells.Clear();
        List<Transform> children = script.Grid.GetChildList();
        foreach (Transform child in children)
            NGUITools.Destroy(child.gameObject);

        // An empty list leaves the grid empty and returns before the size update and the filter
        // re-application.
        if (list.Count == 0)
        {
            return;
        }

        PlayerList list2 = new PlayerList((List<Player>)list);
        list2.Sort(PlayersCompare);

        foreach (Player p in list2)
        {
            PlayersGridCell cell = null;
            switch (_type)
            {
                case eGameState.E_TEAM_BUILDER:
                case eGameState.E_TEAM_SUBSTITUTION:
                case eGameState.E_WORLD_TOUR:
                    cell = SelravexUtils.AddChild<PlayersGridCell>(script.Grid.gameObject, GlobalVars.PlayersGridSmallCellPath);
                    break;
                case eGameState.E_PLAYER_LIST:
                case eGameState.E_TRANSFER:
                case eGameState.E_MASTERCLASS:
                    cell = SelravexUtils.AddChild<PlayersGridCell>(script.Grid.gameObject, GlobalVars.PlayersGridBigCellPath);
                    break;
            }

            cell.Type = _type;
            cell.Player = p;

            // The delegate finds OnCellClick by name and passes this cell as its argument, so
            // renaming that method or changing its parameter breaks the click. EventDelegate.Set
            // replaces any handler already on the trigger.
            EventDelegate cEvent = new EventDelegate(this, "OnCellClick");
            cEvent.parameters[0].value = cell;
            EventDelegate.Set(
                cell.gameObject.GetComponent<UIEventTrigger>().onClick, cEvent);

            _cells.Add(cell);

        }

        // In the player list, parts of the fourth sorted cell get tags so the tutorial can point
        // at its talent, level and train button.
        if (_type == eGameState.E_PLAYER_LIST)
        {
            _cells[3].Talent.tag = "TutorialTalent";
            _cells[3].Avatar.Level.Level.tag = "TutorialLevel";
            _cells[3].Button.tag = "TutorialTrain";
        }

        UpdadeSize();


        ApplyFilter(_filterType);
    }

    /// <summary>
    /// Sort order: gold-priced transfer slots first, then by position, then by shirt number. A
    /// player that is not a TransferSlot counts as not gold-priced.
    /// </summary>
    private static int PlayersCompare(Player p1, Player p2)
    {
        if (p1 is TransferSlot || p2 is TransferSlot)
        {
            // A BOOSTERS-priced slot sorts before any player that isn't one, including a plain
            // Player. When both or neither are BOOSTERS-priced, the order falls through to
            // position and then shirt number.
            if ((p2 as TransferSlot)?.PriceType == ResourceType.BOOSTERS &&
                (p1 as TransferSlot)?.PriceType != ResourceType.BOOSTERS)
            {
                return 1;
            }

            if ((p1 as TransferSlot)?.PriceType == ResourceType.BOOSTERS &&
                (p2 as TransferSlot)?.PriceType != ResourceType.BOOSTERS)
            {
                return -1;
            }
        }


        if (p1.Position > p2.Position)
            return 1;
        if (p1.Position < p2.Position)
            return -1;

        if (p1.Number > p2.Number)
            return 1;
        if (p1.Number < p2.Number)
            return -1;

        return 0;
    }

    void Update()
    {
        // Checking the size each frame keeps cell widths and the clip region in step with layout
        // changes made elsewhere.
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

        if (showFilter)
            script.GridFilter.UpdateSize();

        Transform tr2 = script.ScrollViewMover.transform;
        // The scroll area loses the scrollbar width and, when shown, the filter height. Its centre
        // moves by half of each so it sits beside the scrollbar and below the filter.
        script.ScrollViewMover.width = width - scrollbarWidth;
        script.ScrollViewMover.height = height - (showFilter ? script.GridFilter.Widget.height : 0);
        tr2.localPosition = new Vector3(-scrollbarWidth*0.5f, showFilter ? -script.GridFilter.Widget.height*0.5f : 0);

        SetClipRegion();

        int coeff = script.Grid.maxPerLine;
        // Cells split the usable width evenly by maxPerLine with integer division. Width 1000,
        // scrollbar 20 and two per line give cells 490 wide and columns 490 plus cellPadX.
        int size = (width - scrollbarWidth) / coeff;
        foreach (PlayersGridCell cell in _cells)
            cell.Width = size;

        script.Grid.cellWidth = size + cellPadX;
        script.Grid.Reposition();
    }

    void SetClipRegion()
    {
        Vector3 pos = script.ScrollViewMover.transform.localPosition;
        Vector4 size = new Vector4(pos.x, pos.y, script.ScrollViewMover.width, script.ScrollViewMover.height);
        // The panel's clip region takes the scroll area's position and size, so the visible area
        // follows the layout above.
        script.ScrollView.panel.baseClipRegion = size;
    }

    public void ApplyFilter(FilterType type)
    {
        // Each cell applies the filter itself; the grid then re-lays out its children and resets
        // the scroll view's position.
        _filterType = type;
        foreach (PlayersGridCell cell in _cells)
        {
            cell.ApplyFilter(type);
        }

        script.Grid.Reposition();
        script.ScrollView.ResetPosition();

       
    }

    private void RemovePlayer(ExtentionBehaviour.CallEventArgs arg)
    {
        PlayersGridCell cell;

        // Transfer slots are matched by Id and other players by shirt number; a player with no
        // cell in the grid is ignored.
        if (arg.Content is TransferSlot)
        {
            TransferSlot slot = (TransferSlot)arg.Content;
            cell = _cells.Find(c => c.Player is TransferSlot && ((TransferSlot)c.Player).Id == slot.Id);
        }
        else
        {
            Player player = (Player) arg.Content;
            cell = _cells.Find(c => c.Player.Number == player.Number);
        }

        if (cell != null)
        {
            _cells.Remove(cell);
            // The cell leaves the grid's child list before it is destroyed, so the Reposition
            // below lays out only the remaining cells.
            script.Grid.RemoveChild(cell.transform);
            NGUITools.Destroy(cell.gameObject);

            script.Grid.Reposition();
        }
    }

    private void OnCellClick(PlayersGridCell cell)
    {
        // A second click while one is pending cancels it: the coroutine stops, the first cell's
        // button collider is enabled again and no dialog opens.
        if (_handleClick != null)
        {
            StopCoroutine(_handleClick);
            _handleClick = null;
            _clickedCell.Button.GetComponent<Collider>().enabled = true;
        }
        else
        {
            // The clicked cell's button collider stays off during the wait, and HandleClick turns
            // it back on.
            cell.Button.GetComponent<Collider>().enabled = false;
            _clickedCell = cell;
            _handleClick = StartCoroutine(HandleClick(cell));
        }
    }

    private IEnumerator HandleClick(PlayersGridCell cell)
    {
        yield return new WaitForSeconds(0.35f);

        _handleClick = null;

        cell.Button.GetComponent<Collider>().enabled = true;

        // The dialog depends on the game state. The substitution tutorial blocks it for
        // substitution and world tour, and the initial-position tutorial blocks it for the team
        // builder. In the team builder a ReadyToPvP cell opens the opponent profile instead of the
        // builder one.
        switch (_type)
        {
            case eGameState.E_TEAM_SUBSTITUTION:
            case eGameState.E_WORLD_TOUR:
                if (!MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution())
                    PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.Opponent, cell.Player);
                break;
            case eGameState.E_TEAM_BUILDER:
                if (!MonoBehaviourSingleton<TutorialController>.Instance.IsInitPosition())
                {
                    if (cell.ReadyToPvP)
                        PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.Opponent, cell.Player);
                    else
                        PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.Builder, cell.Player);
                }
                break;
            case eGameState.E_PLAYER_LIST:
                PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.PlayersList, cell.Player);
                break;
            case eGameState.E_TRANSFER:
                if (cell.Player is TransferSlot)
                    PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.Transfer, cell.Player);
                else
                    PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.PlayersList, cell.Player);
                break;
            case eGameState.E_MASTERCLASS:
                if (CellClickAction != null)
                    CellClickAction(cell.Player);
                break;
        }
    }

    private void OnReposition()
    {
        // With a single child the grid moves left by half a cell width, for example to -150 with
        // 300-wide cells.
        if (script.Grid.GetChildList().Count == 1)
        {
            Transform tr = script.Grid.transform;
            tr.localPosition = new Vector3(-script.Grid.cellWidth*0.5f, tr.localPosition.y);
        }
    }
}

/*
 * Lets the user pick one master-class position for a player. Setting Player builds the avatar,
 * flag, name, level and position widgets. It then lays out fifteen CombinationSelector tiles on
 * Field in three columns, shows only those listed in MasterClassPositions and preselects one at
 * random. OnSelectorClick keeps one tile selected and mirrors its position in the _combination
 * widget. Combination reads the chosen position back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A clickable position tile with a highlight sprite, a UIEventListener and a large PlayerPosition
/// child that shows the tile's position.
/// </summary>
public class CombinationSelector : MonoBehaviour 
{
    private Selravex.UI.SelravexUISprite _sprite;
    private UIEventListener _listener;
    private PlayerPosition _playerPos;

    private Library11x11.Positions _pos;

    public UIEventListener Listener
    {
        get { return _listener; }
    }

    void Awake()
    {
        _sprite = GetComponentInChildren<Selravex.UI.SelravexUISprite>();
        _listener = GetComponent<UIEventListener>();

        _playerPos = Selravex.SelravexUtils.AddChild<PlayerPosition>(gameObject, GlobalVars.PlayerPositionBigPath);
        // The icon's own collider is turned off so the icon itself takes no clicks.
        _playerPos.SinglePosSpr.GetComponent<Collider>().enabled = false;

        // The tile starts unselected, with its highlight hidden and its collider on.
        Selected = false;
    }

    public Library11x11.Positions Position
    {
        get { return _pos; }
        // Setting the position redraws the child icon, so it needs the _playerPos that Awake
        // creates.
        set
        {
            _pos = value;
            _playerPos.SetPositions(_pos, Library11x11.Positions.NONE);
        }
    }

    public bool Selected
    {
        // This property is write-only. A selected tile shows its highlight and turns off its
        // collider, so clicking the selected tile again does nothing.
        set
        {
            _sprite.enabled = value;
            GetComponent<Collider>().enabled = !value;
        }
    }
}

public class PlayerCombinationContent : MonoBehaviour 
{
    private PlayerProfileAvatar _avatar;

    public Selravex.UI.SelravexUILabel Name;
    public Selravex.UI.SelravexUISprite Field;

    private Mobile11x11.Player _player;

    private PlayerPosition _combination;

    private CombinationSelector _currSelection;
    /// <summary>
    /// Keyed by position so that each entry in MasterClassPositions can find its tile.
    /// </summary>
    private Dictionary<Library11x11.Positions, CombinationSelector> _selectors;

    public Mobile11x11.Player Player
    {
        get { return _player; }
        // Assigning a player builds all the child widgets under this object, plus the selector
        // grid.
        set
        {
            _player = value;
            _avatar = Selravex.SelravexUtils.AddChild<PlayerProfileAvatar>(gameObject, GlobalVars.PlayerProfileAvatarPath);
            _avatar.transform.localPosition = new Vector3(-330, 0);
            _avatar.Player = _player;

            PlayerFlag flag = Selravex.SelravexUtils.AddChild<PlayerFlag>(gameObject, GlobalVars.PlayerFlagBigPath);
            flag.Player = _player;
            flag.transform.localPosition = new Vector3(-560, 440);

            Name.text = (_player.FirstName + " " + _player.LastName);

            PlayerLevel level = Selravex.SelravexUtils.AddChild<PlayerLevel>(gameObject, GlobalVars.PlayerLevelPath);
            level.Player = _player;
            level.transform.localPosition = new Vector3(-155, 440);

            PlayerPosition player_position = Selravex.SelravexUtils.AddChild<PlayerPosition>(gameObject, GlobalVars.PlayerPositionBigPath);
            player_position.SetPositions(_player.Position, Library11x11.Positions.NONE);
            player_position.transform.localPosition = new Vector3(-116, -450);
            Selravex.SelravexUtils.AdjustDepth(player_position.gameObject, 1, true);

            _combination = Selravex.SelravexUtils.AddChild<PlayerPosition>(gameObject, GlobalVars.PlayerPositionBigPath);
            _combination.transform.localPosition = new Vector3(610, -450);
            Selravex.SelravexUtils.AdjustDepth(_combination.gameObject, 1, true);

            // Rows sit at y = -272, -154, -36, 82 and 200, and columns at x = -218, 0 and 218.
            // CreateSelector leaves every tile hidden.
            _selectors = new Dictionary<Library11x11.Positions, CombinationSelector>();

            CombinationSelector selector = CreateSelector(Library11x11.Positions.DMC);
            selector.transform.localPosition = new Vector3(-218, -272);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.MC);
            selector.transform.localPosition = new Vector3(0, -272);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.AMC);
            selector.transform.localPosition = new Vector3(218, -272);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.DL);
            selector.transform.localPosition = new Vector3(-218, -154);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.DC);
            selector.transform.localPosition = new Vector3(0, -154);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.DR);
            selector.transform.localPosition = new Vector3(218, -154);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.ML);
            selector.transform.localPosition = new Vector3(-218, -36);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.DML);
            selector.transform.localPosition = new Vector3(0, -36);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.MR);
            selector.transform.localPosition = new Vector3(218, -36);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.STL);
            selector.transform.localPosition = new Vector3(-218, 82);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.STC);
            selector.transform.localPosition = new Vector3(0, 82);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.STR);
            selector.transform.localPosition = new Vector3(218, 82);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.GK);
            selector.transform.localPosition = new Vector3(-218, 200);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.AML);
            selector.transform.localPosition = new Vector3(0, 200);
            _selectors[selector.Position] = selector;

            selector = CreateSelector(Library11x11.Positions.AMR);
            selector.transform.localPosition = new Vector3(218, 200);
            _selectors[selector.Position] = selector;

            // Only the player's master-class positions are shown. A position that is not one of
            // the fifteen keys makes the dictionary indexer throw KeyNotFoundException.
            foreach (Library11x11.Positions position in Player.MasterClassPositions)
            {
                _selectors[position].gameObject.SetActive(true);
            }

            // The random result is used as an index into MasterClassPositions. The tile at that
            // index is then selected through the same path as a click.
            uint rnd = new Selravex.SelravexRandom().randomInt((uint)Player.MasterClassPositions.Count);
            OnSelectorClick(_selectors[Player.MasterClassPositions[(int)rnd]].gameObject);
        }
    }

    private CombinationSelector CreateSelector(Library11x11.Positions pos)
    {
        CombinationSelector selector = Selravex.SelravexUtils.AddChild<CombinationSelector>(Field.gameObject, GlobalVars.CombinationSelectorPath);
        selector.name = pos.ToString();
        Selravex.SelravexUtils.AdjustDepth(selector.gameObject, 1, true);
        selector.Position = pos;
        // Clicks on every tile reach OnSelectorClick with that tile's GameObject.
        selector.Listener.onClick += OnSelectorClick;
        selector.gameObject.SetActive(false);
        return selector;
    }

    public void OnSelectorClick(GameObject go)
    {
        // The previous tile is deselected first, so at most one tile is selected at a time.
        if (_currSelection != null)
        {
            _currSelection.Selected = false;
        }
        _currSelection = go.GetComponent<CombinationSelector>();
        _currSelection.Selected = true;
        _combination.SetPositions(_currSelection.Position, Library11x11.Positions.NONE);
    }

    public Library11x11.Positions Combination
    {
        // Reads the selected tile. The Player setter always preselects one, so read this only
        // after Player has been set.
        get { return _currSelection.Position; }
    }
}

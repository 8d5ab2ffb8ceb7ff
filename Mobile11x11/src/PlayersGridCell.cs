/*
 * Base class for a grid cell that shows one player. Assigning Player passes the player to the
 * avatar, perks, position, talent, flag and button children, then redraws through SetUI; the Type
 * setter also reruns SetUI once a player is present. The children are not created here, so a
 * subclass's Init, called from Awake, must build them before Player is first set. SetUI applies
 * the transfer styling first and SetupRarity runs last, so for any non-regular player the rarity
 * colors overwrite the transfer colors. From Awake until OnDestroy the cell listens for training,
 * healing and injury-type events, and it refreshes only when an event carries its own player.
 */
using UnityEngine;
using System;
using Mobile11x11;
using Selravex.UI;


public abstract class PlayersGridCell : MonoBehaviour
{
    [SerializeField]
    protected UIWidget _widget;

    [SerializeField]
    protected SelravexUISprite _back;

    [SerializeField]
    protected SelravexUISprite _shirtBack;

    [SerializeField]
    protected SelravexUISprite _lines;

    [SerializeField]
    protected SelravexUISprite _border;

    [SerializeField]
    protected SelravexUILabel _name;

    [SerializeField]
    protected ActionButton _btn;


    /// <summary>
    /// Saved by SetupRarity so that subclasses can restore or tint the background after a fade.
    /// </summary>
    protected Color _bgColor;
    protected Color _borderColor;

    protected PlayerAvatar _avatar;
    public PlayerAvatar Avatar { get { return _avatar; } }

    protected PlayerPerks _perks;
    protected PlayerPosition _position;

    protected PlayerTalent _talent;
    public PlayerTalent Talent { get { return _talent; } }

    protected PlayerFlag _flag;

    protected Player _player;
    public Player Player
    {
        get { return _player; }
        set
        {
            _player = value;
            _avatar.Player = _player;
            _perks.Player = _player;
            _position.Player = _player;
            _talent.Player = _player;
            _flag.Player = _player;
            _btn.Player = _player;
            SetUI();
        }
    }

    public ShirtInteraction ShirtInteraction;
    public bool ReadyToPvP;
    public DialogButton Button { get { return _btn.Button; } }

    protected eGameState _type;


    protected virtual void SetUI()
    {
        // Transfer cells hide the shirt number. A slot priced in boosters also gets lines, a
        // border, fixed highlight colors and a green button.
        if (_type == eGameState.E_TRANSFER)
        {
            _avatar.Num.gameObject.SetActive(false);

            var trailPlayer = _player as TransferSlot;

            if (trailPlayer != null && trailPlayer.PriceType == selrizo.ResourceType.BOOSTERS)
            {
                _lines.gameObject.SetActive(true);
                _border.gameObject.SetActive(true);
                _back.color = new Color32(254, 234, 167, 255);
                _shirtBack.color = new Color32(229, 209, 140, 255);
                _btn.Button.Type = ButtonType.DialogGreen;
            }

        }

        // This reads FirstName and LastName directly, so SetUI needs a non-null player; the Type
        // setter checks for this before calling it.
        _name.text = string.Format("{0} {1}", _player.FirstName, _player.LastName);

        SetupRarity();
    }


    protected virtual void SetupRarity()
    {
        PlayerRarity rarity = Globals.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);

        _bgColor = rarity.BgColor;

        // Only BLACK and PURPLE swap the background sprite, and only BLACK also recolors the
        // stripes and the name.
        switch (rarity.Rarity)
        {
            case eRarity.BLACK:
                _back.spriteName = "cell_back_black";
                _lines.color = RarityParams.BLACK_STRIPES_COLOR;
                _name.color = RarityParams.BLACK_PLAYER_NAME_COLOR;
                break;
            case eRarity.PURPLE:
                _back.spriteName = "cell_back_purple";
                break;
            default:
                break;
        }

        // Any rarity other than regular shows the lines and border and applies its own colors;
        // REGULAR changes nothing in this block.
        if (rarity.Rarity != eRarity.REGULAR)
        {
            _lines.gameObject.SetActive(true);
            _border.gameObject.SetActive(true);

            _borderColor = rarity.BorderColor;

            _border.color = _borderColor;
            _back.color = _bgColor;
            _shirtBack.color = rarity.AvatarBackColor;
        }
    }


    public virtual eGameState Type
    {
        set
        {
            _type = value;
            // Interaction is switched off first, so only the team builder and substitution states
            // leave it on.
            this.ShirtInteraction.enabled = false;
            _btn.Type = _type;

            switch (_type)
            {
                case eGameState.E_TEAM_BUILDER:
                case eGameState.E_TEAM_SUBSTITUTION:
                    this.ShirtInteraction.enabled = true;
                    break;
                default:
                    break;
            }

            if (_player != null)
                SetUI();
        }
    }

    public Vector3 ShirtPosition { get { return _avatar.transform.position; } }

    public Transform ShirtBackTr { get { return _shirtBack.transform; } }

    public int Width
    {
        get { return _widget.width; }
        set
        {
            // Anchors are refreshed before UpdateAlign, so the subclass lays out its widgets
            // against the new width.
            _widget.width = value;
            Utils.UpdateAnchors(gameObject);
            UpdateAlign();
        }
    }

    protected abstract void UpdateAlign();


    void Awake()
    {
        Init();
    }

    protected virtual void Init()
    {
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, OnPlayerUpdate);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, OnPlayerUpdate);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, OnPlayerUpdate);
    }

    public void ApplyFilter(FilterType type)
    {
        // Hides the whole cell when Utils.CheckPlayerPosition rejects its player for the chosen
        // filter.
        gameObject.SetActive(Utils.CheckPlayerPosition(_player, type));
    }

    public virtual void UpdateUI() { }

    public virtual void OnPlayerUpdate(ExtentionBehaviour.CallEventArgs eventArgs)
    {
        // The event content is cast to Player and compared by reference. Only the cell showing
        // that exact instance redraws and realigns.
        var player = (Player)eventArgs.Content;

        if (player == _player)
        {
            SetUI();
            UpdateAlign();
        }
    }

    /// <summary>
    /// Removes the same three listeners that Init added; an override must call base.
    /// </summary>
    protected virtual void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, OnPlayerUpdate);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, OnPlayerUpdate);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, OnPlayerUpdate);
    }

}

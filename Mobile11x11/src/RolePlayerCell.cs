/*
 * Shows one slot for a footballer role: either an empty slot with a plus sprite, or a chosen
 * player with avatar, perks, surname and a background styled by rarity. Setting Player, calling
 * RemovePlayer and Start all lead to UpdatePlayerView. That method builds the avatar and perks
 * children the first time a player appears, and afterwards only shows, hides and refills them. The
 * cancel button follows both the player and the Blocked flag through UpdateBlocking. Role and
 * Index only decide the side label.
 */
using System;
using UnityEngine;


using Selravex;
using Selravex.UI;

using Mobile11x11;
using Library11x11;

public class RolePlayerCell : ExtentionBehaviour
{
    [SerializeField]
    [Header("Background")]
    private SelravexUISprite _bg;
    [SerializeField]
    private SelravexUISprite _lines;
    private SelravexUISprite _bgBorder;
    [SerializeField]
    private SelravexUISprite _coloredBorder;
    
    [Header("Misc")]
    [SerializeField]
    private SelravexUISprite _plusSprite;
    
    [SerializeField]
    private SelravexUILabel _surnameLabel;
    
    [SerializeField]
    private SelravexUISprite _cancelButton;

    [SerializeField]
    private UISprite _noPerks;

    [SerializeField]
    private SelravexUILabel _side;
    
    PlayerAvatar _avatar;
    PlayerPerks _perks;

    bool _blocked;
    /// <summary>
    /// This property is write-only, and changing it immediately refreshes the cancel button.
    /// </summary>
    public bool Blocked
    {
        set
        {
            _blocked = value;
            UpdateBlocking();
        }
    }
    
    [NonSerialized]
    public FootballerRole Role;
    [NonSerialized]
    public int Index;
    
    public SelravexUISprite CancelButton
    {
        get
        {
            return _cancelButton;
        }
    }
    
    Player _player;
    public Player Player
    {
        get
        {
            return _player;
        }
        set
        {
            // The view is rebuilt only when a different player is assigned; assigning the same one
            // again does nothing.
            if (_player != value)
            {
                _player = value;
                UpdatePlayerView();
            }
        }
    }

    public bool ItemEnabled
    {
        set
        {
            // Turning the item off disables its collider and switches the plus sprite to its grey
            // version.
            GetComponent<Collider>().enabled = value;
            _plusSprite.spriteName = value ? "select_player" : "select_player_gray";
        }
    }
    
    void Start()
    {
        // This covers a cell that never had Player set, which then shows the empty slot.
        UpdatePlayerView();
    }
    
    void UpdatePlayerView()
    {
        if (_player != null)
        {
            // Children are created once and kept; later calls just reassign the player and
            // reactivate them.
            if (_avatar == null)
            {
                _avatar = gameObject.AddChild<PlayerAvatar>(GlobalVars.PlayerAvatarBigPath);
                _avatar.RemoveStaminaBar();

                _avatar.Type = PlayerAvatar.eType.BIG;

                _avatar.transform.localScale = new Vector3(0.95f, 0.95f, 1f);
                _avatar.transform.localPosition = new Vector3(0, 50, 0);
            }
            _avatar.Player = _player;
            _avatar.gameObject.SetActive(true);
            _avatar.CardIcon.gameObject.SetActive(false);
            
            if (_perks == null)
            {
                _perks = gameObject.AddChild<PlayerPerks>(GlobalVars.PlayerPerksPath);
                _perks.Type = PlayerPerks.eType.SMALL;
                _perks.Grid.cellWidth = 72;
                _perks.transform.localPosition = new Vector3(0, -115);
            }
            _perks.gameObject.SetActive(true);
            _perks.Player = _player;
            _perks.SetPivot(UIWidget.Pivot.Center);
            
            _plusSprite.gameObject.SetActive(false);
            
            Utils.ClampTextWithEllipsis(_surnameLabel, _player.LastName);
            _surnameLabel.gameObject.SetActive(true);
            
            SetupRarity();
        }
        else
        {
            // In an empty slot, the shared children are hidden rather than destroyed. The
            // background and label colour are reset so no rarity styling from the last player
            // remains.
            _plusSprite.gameObject.SetActive(true);

            if (_avatar != null)
            {
                _avatar.gameObject.SetActive(false);
            }
            if (_perks != null)
            {
                _perks.gameObject.SetActive(false);
            }
            
            _surnameLabel.color = Color.black;
            _surnameLabel.gameObject.SetActive(false);
            
            _lines.gameObject.SetActive(false);
            _coloredBorder.gameObject.SetActive(false);
            
            _bg.spriteName = "player_bg";
            _bg.color = Color.white;
        }

        // This icon is shown only for a player who has no perks.
        _noPerks.gameObject.SetActive(_player != null && _player.Perks.Count == 0);
        // The side label appears only for the FreeKick and Corner roles. Index 0 means left and
        // any other index means right.
        _side.gameObject.SetActive(Role == FootballerRole.FreeKick || Role == FootballerRole.Corner);
        _side.Alias = Index == 0 ? "corner_left_role" : "corner_right_role";

        UpdateBlocking();
    }
    
    void UpdateBlocking()
    {
        // The cancel button needs an unblocked cell that holds a player.
        _cancelButton.gameObject.SetActive(!_blocked && _player != null);
    }
    
    void SetupRarity()
    {
        if (_player != null)
        {
            var playerParams = Globals.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);
            // The name colour is reset to black first so the black-rarity colour does not carry
            // over to the next player.
            _surnameLabel.color = Color.black; 
            
            // Any non-regular rarity gets stripes and a coloured border. Black and purple have
            // their own backgrounds, and other rarities fall back to row_back. Border and
            // background tints come from the rarity parameters.
            if (playerParams.Rarity != eRarity.REGULAR)
            {
                _lines.gameObject.SetActive(true);
                _coloredBorder.gameObject.SetActive(true);
                
                _lines.color = RarityParams.DEFAULT_STRIPES_COLOR;
                switch (playerParams.Rarity)
                {
                    case eRarity.BLACK:
                        _bg.spriteName = "cell_back_black";
                        _lines.color = RarityParams.BLACK_STRIPES_COLOR;
                        _surnameLabel.color = RarityParams.BLACK_PLAYER_NAME_COLOR; 
                    break;
                    case eRarity.PURPLE:
                        _bg.spriteName = "cell_back_purple";
                    break;
                    default:
                        _bg.spriteName = "row_back";
                    break;
                }
                
                _coloredBorder.color = playerParams.BorderColor;
                _bg.color = playerParams.BgColor;
            }
            else
            {
                _bg.spriteName = "row_back";
                _bg.color = Color.white;
                _lines.gameObject.SetActive(false);
                _coloredBorder.gameObject.SetActive(false);
            }
        }
    }
    
    public void RemovePlayer()
    {
        // This clears the field directly instead of going through the setter, so the view
        // refreshes even when the slot was already empty.
        _player = null;
        UpdatePlayerView();
    }
}

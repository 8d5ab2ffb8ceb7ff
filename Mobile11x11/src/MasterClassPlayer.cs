/*
 * A player slot that shows either a chosen player or an empty placeholder with a plus sprite.
 * Assigning Player redraws only when the value changes. The avatar is created the first time it is
 * needed and is hidden, not destroyed, when the slot is emptied. The player's rarity sets the
 * background sprite and colors, the stripes and the border. The write-only Enabled property turns
 * clicks on or off and swaps the plus sprite to its gray version.
 */
using Mobile11x11;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class MasterClassPlayer : ExtentionBehaviour
{
    [SerializeField]
    private SelravexUISprite _bg;

    [SerializeField]
    private SelravexUISprite _lines;

    [SerializeField]
    private SelravexUISprite _bgBorder;

    [SerializeField]
    private SelravexUISprite _coloredBorder;

    [SerializeField]
    private SelravexUISprite _plusSprite;

    [SerializeField]
    private SelravexUILabel _surnameLabel;

    [SerializeField]
    private UIButton _button;

    [SerializeField]
    private UIButton _cancelButton;

    private PlayerAvatar _avatar;

    private Player _player;

    public UIButton Button
    {
        get
        {
            return _button;
        }
    }

    public UIButton CancelButton
    {
        get
        {
            return _cancelButton;
        }
    }

    /// <summary>
    /// Assigning the same player again does nothing, so there is no redraw.
    /// </summary>
    public Player Player
    {
        get
        {
            return _player;
        }
        set
        {
            if (_player != value)
            {
                _player = value;
                UpdatePlayerView();
            }
        }
    }

    /// <summary>
    /// Draws the empty state for slots that never get a player.
    /// </summary>
    private void Start()
    {
        UpdatePlayerView();
    }

    private void UpdatePlayerView()
    {
        if (_player != null)
        {
            // Created only once. Later players reuse this avatar, which is given a depth above the
            // slot's existing widgets.
            if (_avatar == null)
            {
                _avatar = SelravexUtils.AddChild<PlayerAvatar>(gameObject, GlobalVars.PlayerAvatarBigPath);
                _avatar.RemoveStaminaBar();
                _avatar.Type = PlayerAvatar.eType.BIG;
                _avatar.transform.localScale = new Vector3(1.12f, 1.12f, 1f);
                _avatar.transform.localPosition = new Vector3(0f, 12f, 0f);
                SelravexUtils.AdjustDepth(_avatar.gameObject, NGUITools.CalculateNextDepth(gameObject));
            }
            _avatar.Player = _player;
            _avatar.gameObject.SetActive(true);
            _plusSprite.gameObject.SetActive(false);
            _surnameLabel.text = _player.LastName;
            _surnameLabel.gameObject.SetActive(true);
            // Cancel is offered only while the player is not in active training.
            _cancelButton.gameObject.SetActive(_player.MasterClassTrainActive == false);
            SetupRarity();
        }
        else
        {
            _plusSprite.gameObject.SetActive(true);
            if (_avatar != null)
            {
                _avatar.gameObject.SetActive(false);
            }
            // Resets the label color that rarity may have changed, so the next player starts from
            // black.
            _surnameLabel.color = Color.black;
            _surnameLabel.gameObject.SetActive(false);
            _cancelButton.gameObject.SetActive(false);
            _lines.gameObject.SetActive(false);
            _coloredBorder.gameObject.SetActive(false);
            _bg.spriteName = "player_bg";
            _bg.color = Color.white;
        }
    }

    private void SetupRarity()
    {
        if (_player != null)
        {
            PlayerRarity playerRarityById = Singleton<Globals>.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);
            _surnameLabel.color = Color.black;
            // A rarity value of zero means a plain player. Any other value shows the stripes and
            // the colored border.
            if (playerRarityById.Rarity != 0)
            {
                _lines.gameObject.SetActive(true);
                _coloredBorder.gameObject.SetActive(true);
                // The default stripe color is set first, and only BLACK replaces it.
                _lines.color = RarityParams.DEFAULT_STRIPES_COLOR;
                switch (playerRarityById.Rarity)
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
                    _bg.spriteName = "player_bg";
                    break;
                }
                _coloredBorder.color = playerRarityById.BorderColor;
                _bg.color = playerRarityById.BgColor;
            }
            else
            {
                _bg.spriteName = "player_bg";
                _bg.color = Color.white;
                _lines.gameObject.SetActive(false);
                _coloredBorder.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the field directly instead of going through the setter, then redraws the empty state.
    /// </summary>
    public void OnCancelClick()
    {
        _player = null;
        UpdatePlayerView();
    }

    public bool Enabled
    {
        set
        {
            GetComponent<Collider>().enabled = value;
            _plusSprite.spriteName = (value ? "select_player" : "select_player_gray");
        }
    }
}

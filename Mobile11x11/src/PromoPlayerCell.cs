/*
 * Shows one player as a promo card. Awake creates an avatar, a perks row and a talent widget as
 * children at fixed vertical offsets, each placed above the depth the card already uses. The
 * Player setter passes the player to all three, then styles the card by rarity. Clicking the card
 * opens that player's profile as an opponent.
 */
using UnityEngine;
using Mobile11x11;
using Selravex;
using Selravex.UI;

public class PromoPlayerCell : MonoBehaviour {

    [SerializeField]
    private SelravexUISprite _lines;
    [SerializeField]
    private SelravexUISprite _border;
	[SerializeField]
	protected SelravexUILabel _description;

	protected PlayerAvatar _avatar;
	private PlayerPerks _perks;
    private PlayerTalent _talent;
	private Player _player;

	public virtual Player Player
	{
		get 
		{
			return _player;
		}
		set
		{
			_player = value;
			_avatar.Player = _player;
            _talent.Player = _player;
			// The alias is "simple_" followed by the player's Position; PromoPlayerWithLevelCell
			// replaces it afterwards.
			_description.Alias = "simple_" + _player.Position;
            _perks.Player = _player;
			// The grid cell width of 60 is applied again here, after the perks receive the player,
			// as well as in Awake.
			_perks.Grid.cellWidth = 60f;
			_perks.SetPivot(UIWidget.Pivot.Center);
			
			InitRarity();
		}
	}

	private void Awake()
	{
		_avatar = SelravexUtils.AddChild<PlayerAvatar>(gameObject, GlobalVars.PlayerAvatarPromoPath);
		_avatar.Type = PlayerAvatar.eType.PROMO;
		_avatar.transform.localPosition = new Vector3(0, 67, 0);
		SelravexUtils.AdjustDepth(_avatar.gameObject, NGUITools.CalculateNextDepth(gameObject), true);
		
		_perks = SelravexUtils.AddChild<PlayerPerks>(gameObject, GlobalVars.PlayerPerksPath);
		_perks.Type = PlayerPerks.eType.SMALL2;
		_perks.Grid.cellWidth = 60f;
		_perks.transform.localPosition = new Vector3(0, -149, 0);
		SelravexUtils.AdjustDepth(_perks.gameObject, NGUITools.CalculateNextDepth(gameObject), true);

        _talent = SelravexUtils.AddChild<PlayerTalent>(gameObject, GlobalVars.PlayerTalentBigPath);
        _talent.Table.padding = new Vector2(0, 0);
        _talent.transform.localPosition = new Vector3(0, -48, 0);
        SelravexUtils.AdjustDepth(_talent.gameObject, NGUITools.CalculateNextDepth(gameObject), true);
	}
	
	/// <summary>
	/// A REGULAR rarity changes nothing, so the lines, border, colours and sprite stay as the
	/// prefab left them. Any other rarity shows and tints the lines and border. Only BLACK and
	/// PURPLE also swap the background sprite, and BLACK also recolours the stripes.
	/// </summary>
	private void InitRarity()
	{
		PlayerRarity rarity = Globals.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);
		UISprite uiSprite = base.GetComponent<UISprite>();
		
		if (rarity.Rarity != eRarity.REGULAR)
		{
			_lines.gameObject.SetActive(true);
			_border.gameObject.SetActive(true);
			
            uiSprite.color = rarity.BgColor;
            _border.color = rarity.BorderColor;

            if (rarity.Rarity == eRarity.BLACK)
            {
                uiSprite.spriteName = "cell_back_black";
                _lines.color = RarityParams.BLACK_STRIPES_COLOR;
            }

		    if (rarity.Rarity == eRarity.PURPLE)
		    {
		        uiSprite.spriteName = "cell_back_purple";
		    }
		}
	}
	
	private void OnClick ()
	{
	    PlayerProfileDialog.Show (PlayerProfileContent.ProfileType.Opponent, _player);
	}
}

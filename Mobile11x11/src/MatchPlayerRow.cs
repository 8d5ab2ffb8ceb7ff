/*
 * Match row for a player. Setting Data casts the value to Player, restyles the row by rarity and
 * then passes the whole player object to every cell. Black and purple rarities swap the background
 * sprite, black also recolours the stripes and name, and any other non-regular rarity tints the
 * background. Every non-regular rarity shows the stripes and a border coloured by the rarity.
 */
using UnityEngine;
using Mobile11x11;
using Selravex;
using Selravex.UI;

public class MatchPlayerRow : BaseRow 
{

    [SerializeField]
	private Selravex.UI.SelravexUISprite _lines;
    [SerializeField]
    private Selravex.UI.SelravexUISprite _background;
    [SerializeField]
    private Selravex.UI.SelravexUISprite _border;

    public override object Data
    {
        get { return _data; }
        set
        {
            _data = value;
            SetRarity((Player)_data);
            foreach (BaseCell cell in cells)
            {
                cell.Data = _data;
            }
        }
    }
 
    private void SetRarity(Player player)
    {
        PlayerRarity rarity = Globals.Instance.Parms.RarityParams.GetPlayerRarityById(player.RarityId);
        // Regular rarity changes nothing, so the row keeps whatever styling it already has.
        if (rarity.Rarity != eRarity.REGULAR)
        {
            switch (rarity.Rarity)
            {
                case eRarity.BLACK:
                    _background.spriteName = "row_back_black";
                    _lines.color = RarityParams.BLACK_STRIPES_COLOR;
                    PlayerNameCell nameCell = this.GetComponentInChildren<PlayerNameCell>();
                    if (nameCell != null)
                    {
                        nameCell.Name.color = RarityParams.BLACK_PLAYER_NAME_COLOR;
                    }
                    break;
                case eRarity.PURPLE:
                    _background.spriteName = "row_back_purple";
                    break;
                default:
                    _background.color = rarity.BgColor;
                    break;
            }
            _lines.gameObject.SetActive(true);
            _border.gameObject.SetActive(true);
            _border.color = rarity.BorderColor;
        }
    }
    
    // Use this for initialization
    void Start () {
	}
	

	// Update is called once per frame
	void Update () {
	}
}

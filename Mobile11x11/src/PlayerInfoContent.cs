/*
 * Builds a player's profile panel from a Player. Init adds the avatar, flag, talent, level,
 * position and perks as children at fixed positions and gives each the player. It lays out the
 * name and flag in a table and styles the rarity label from the rarity parameters. The avatar,
 * flag, talent, level, position and perks are created on each call rather than reused.
 */
using Selravex;
using Selravex.UI;
using UnityEngine;

public class PlayerInfoContent : MonoBehaviour
{
    private const int STRIPE_MIN_WIDTH = 440;

    PlayerProfileAvatar _avatar;
    FlagCell _flag;
    PlayerPosition _position;
    PlayerTalent _talent;
    PlayerStaminaText _stamina;
    PlayerPerks _perks;
    PlayerLevel _level;

    [SerializeField]
    private SelravexUILabel _name;

    [SerializeField]
    private UITable _nameTable;

    [SerializeField]
    SelravexUILabel _rarityLbl;

    [SerializeField]
    SelravexUISprite _rarityBack;

    [SerializeField]
    SelravexUISprite[] _stripes;

    // Execution

    public void Init(Mobile11x11.Player player)
    {
        // Avatar
        _avatar = SelravexUtils.AddChild<PlayerProfileAvatar>(this.gameObject, GlobalVars.PlayerProfileAvatarPath);
        _avatar.transform.localPosition = new Vector3(-600, 200);
        _avatar.Player = player;

        // Flag
        _flag = SelravexUtils.AddChild<FlagCell>(_nameTable.gameObject, GlobalVars.FlagCellPath);
        _flag.name = "flag";
        _flag.SetId(player.CountryID);

        BoxCollider flagCollider = _flag.GetComponentInChildren<BoxCollider>();
        // The flag's collider is moved to half the sprite's width, centring it horizontally on the
        // flag.
        flagCollider.center = new Vector3(_flag.FlagSprite.width / 2f, 0);

        // Name & icon

        _nameTable.transform.localPosition = new Vector3(34, 524); ;

        _name.text = player.FirstName + " " + player.LastName;
        // The label's width is set to the width of the printed text, so the table places the flag
        // right after the name.
        _name.width = (int)_name.printedSize.x;
        _nameTable.Reposition();
        // The table is disabled right after repositioning, so the positions it set stay fixed
        // while the flag's height is set by hand just below.
        _nameTable.enabled = false;

        // The flag keeps the x the table gave it and is placed 7 units above the name's y.
        _flag.gameObject.transform.localPosition = new Vector3(_flag.transform.localPosition.x, _name.transform.localPosition.y + 7);

        // Talent
        _talent = SelravexUtils.AddChild<PlayerTalent>(this.gameObject, GlobalVars.PlayerTalentBigPath);
        _talent.transform.localPosition = new Vector3(230, 397);
        _talent.Player = player;
        // AdjustDepth is called on the talent, level, position and perks after each is added.
        SelravexUtils.AdjustDepth(_talent.gameObject);

        // Level
        _level = SelravexUtils.AddChild<PlayerLevel>(this.gameObject, GlobalVars.PlayerLevelPath);
        _level.transform.localPosition = new Vector3(182, 262);
        _level.Player = player;
        _level.hintCreator.enabled = true;
        SelravexUtils.AdjustDepth(_level.gameObject);

        // Position
        _position = SelravexUtils.AddChild<PlayerPosition>(this.gameObject, GlobalVars.PlayerPositionBigPath);
        _position.transform.localPosition = new Vector3(231, 139);
        _position.Player = player;
        SelravexUtils.AdjustDepth(_position.gameObject);

        // Perks
        _perks = SelravexUtils.AddChild<PlayerPerks>(this.gameObject, GlobalVars.PlayerPerksPath);
        UIGrid grid = _perks.GetComponent<UIGrid>();
        grid.pivot = UIWidget.Pivot.Center;

        _perks.transform.localPosition = new Vector3(188, 7);
        _perks.Type = PlayerPerks.eType.BIG;
        _perks.Player = player;
        SelravexUtils.AdjustDepth(_perks.gameObject);

        // For a rarity other than REGULAR, the back sprite is turned on with the name
        // "rarity_back_" plus the rarity id, and the label turns bold and white. For REGULAR these
        // are left as they are.
        PlayerRarity rarity = Singleton<Mobile11x11.Globals>.Instance.Parms.RarityParams.GetPlayerRarityById(player.RarityId);
        if (rarity.Rarity != eRarity.REGULAR)
        {
            _rarityBack.gameObject.SetActive(true);
            _rarityBack.spriteName = "rarity_back_" + player.RarityId;
            _rarityLbl.trueTypeFont = GlobalVars.TahomaBoldFont;
            _rarityLbl.color = Color.white;
        }
        // The label text is always set to the lowercased localized rarity alias.
        _rarityLbl.text = Localization.Get(rarity.Alias).String.ToLower();
    }
}

/// <summary>
/// Loads player rarity definitions from a YAML sequence, one PlayerRarity per mapping, and maps a
/// rarity id to the UI colours of its tier. Each lookup finds the definition by id and then
/// switches on its eRarity value. Tiers with no case in a switch get an all-zero Color, and the
/// border and avatar back lookups also log a warning. The id must exist in Rarities, because Find
/// returns null for an unknown id and the switch reads that result's Rarity.
/// </summary>
public class RarityParams {
    public RarityParams(Selravex.Yaml.Sequence data) {
        Rarities = new System.Collections.Generic.List<PlayerRarity>();
        // foreach casts each element to Mapping, so an element of another node type throws
        // InvalidCastException.
        foreach (Selravex.Yaml.Mapping node in data) {
            PlayerRarity playerRarity = new PlayerRarity(node);
            Rarities.Add(playerRarity);
        }
    }

    /// <summary>
    /// These are static and not readonly, so an assignment anywhere changes the colour for every
    /// caller.
    /// </summary>
    public static UnityEngine.Color NORMAL_BG_COLOR              = new UnityEngine.Color(0.561f, 0.588f, 0.62f);
    public static UnityEngine.Color DEFAULT_STRIPES_COLOR        = new UnityEngine.Color(1f, 1f, 1f, 0.3137f);

    public static UnityEngine.Color SILVER_BG_COLOR              = new UnityEngine.Color(0.843f, 0.843f, 0.843f);
    public static UnityEngine.Color SILVER_BORDER_COLOR          = new UnityEngine.Color(0.718f, 0.718f, 0.718f);
    public static UnityEngine.Color SILVER_AVATAR_BACK_COLOR     = new UnityEngine.Color(0.698f, 0.698f, 0.698f);

    public static UnityEngine.Color GOLD_BG_COLOR                = new UnityEngine.Color(1f, 0.921f, 0.655f);
    public static UnityEngine.Color GOLD_BORDER_COLOR            = new UnityEngine.Color(1f, 0.78f, 0.357f);
    public static UnityEngine.Color GOLD_AVATAR_BACK_COLOR       = new UnityEngine.Color(0.906f, 0.827f, 0.549f);

    public static UnityEngine.Color PURPLE_BORDER_COLOR          = new UnityEngine.Color(0.667f, 0.631f, 0.898f);
    public static UnityEngine.Color PURPLE_AVATAR_BACK_COLOR     = new UnityEngine.Color(0.627f, 0.572f, 1f);

    public static UnityEngine.Color BLACK_BORDER_COLOR           = new UnityEngine.Color(0.388f, 0.22f, 0f);
    public static UnityEngine.Color BLACK_STRIPES_COLOR          = new UnityEngine.Color(1f, 0.616f, 0.384f, 0.3137f);
    public static UnityEngine.Color BLACK_AVATAR_BACK_COLOR      = new UnityEngine.Color(0.067f, 0.062f, 0.058f);
    public static UnityEngine.Color BLACK_PLAYER_NAME_COLOR      = new UnityEngine.Color(1f, 0.878f, 0.396f);

    public static UnityEngine.Color WHITE_BG_COLOR               = new UnityEngine.Color(1f, 1f, 1f);

    public System.Collections.Generic.List<PlayerRarity> Rarities {
        get;
        private set;
    }

    /// <summary>
    /// Returns the first match, or null when no entry has this id.
    /// </summary>
    public PlayerRarity GetPlayerRarityById(int id) {
        return Rarities.Find(r => r.Id == id);
    }

    /// <summary>
    /// REGULAR, PURPLE and BLACK share the white background; only SILVER and GOLD get a tinted one.
    /// </summary>
    public UnityEngine.Color GetBgColorByRarityId(int id) {
        PlayerRarity playerRarity = GetPlayerRarityById(id);
        switch (playerRarity.Rarity) {
            case eRarity.REGULAR: return WHITE_BG_COLOR;
            case eRarity.SILVER: return SILVER_BG_COLOR;
            case eRarity.GOLD: return GOLD_BG_COLOR;
            case eRarity.PURPLE: return WHITE_BG_COLOR;
            case eRarity.BLACK: return WHITE_BG_COLOR;
            default: return new UnityEngine.Color();
        }
    }

    /// <summary>
    /// Only REGULAR differs from the background lookup, getting grey NORMAL_BG_COLOR in place of
    /// white; every other tier, including PURPLE and BLACK, delegates to it.
    /// </summary>
    public UnityEngine.Color GetProfileAvatarColorByRarityId(int id) {
        PlayerRarity playerRarity = GetPlayerRarityById(id);
        switch (playerRarity.Rarity) {
            case eRarity.REGULAR:
                return NORMAL_BG_COLOR;
            default:
                return GetBgColorByRarityId(id);
        }
    }

    /// <summary>
    /// REGULAR has no case here, so it falls through to the warning and gets a Color with all
    /// components 0.
    /// </summary>
    public UnityEngine.Color GetBorderColorByRarityId(int id) {
        PlayerRarity playerRarity = GetPlayerRarityById(id);
        switch (playerRarity.Rarity) {
            case eRarity.SILVER: return SILVER_BORDER_COLOR;
            case eRarity.GOLD: return GOLD_BORDER_COLOR;
            case eRarity.PURPLE: return PURPLE_BORDER_COLOR;
            case eRarity.BLACK: return BLACK_BORDER_COLOR;
        }
        UnityEngine.Debug.LogWarningFormat("Suspicious - requesting border color for Rarity id {0} which should not require border color", id);
        return new UnityEngine.Color();
    }

    /// <summary>
    /// Same pattern as the border lookup: only the four tinted tiers have a colour, and REGULAR
    /// falls through to the warning.
    /// </summary>
    public UnityEngine.Color GetAvatarBackColorByRarityId(int id) {
        PlayerRarity playerRarity = GetPlayerRarityById(id);
        switch (playerRarity.Rarity) {
            case eRarity.SILVER: return SILVER_AVATAR_BACK_COLOR;
            case eRarity.GOLD: return GOLD_AVATAR_BACK_COLOR;
            case eRarity.PURPLE: return PURPLE_AVATAR_BACK_COLOR;
            case eRarity.BLACK: return BLACK_AVATAR_BACK_COLOR;
        }
        UnityEngine.Debug.LogWarningFormat("Suspicious - requesting avatar back color for Rarity id {0} which should not require border color", id);
        return new UnityEngine.Color();
    }
}

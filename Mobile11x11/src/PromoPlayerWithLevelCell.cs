/*
 * Extends the promo card: the base setter runs first so every child holds the player, then the
 * description is replaced with the rarity's alias and the avatar's small level badge is shown at a
 * fixed offset.
 */
using Mobile11x11;
using UnityEngine;

public class PromoPlayerWithLevelCell : PromoPlayerCell
{
    public override Player Player
    {
        set
        {
            base.Player = value;

            PlayerRarity rarity = Globals.Instance.Parms.RarityParams.GetPlayerRarityById(value.RarityId);
            _description.Alias = rarity.Alias;

            _avatar.Level.gameObject.SetActive(true);
            _avatar.Level.Type = PlayerLevel.eType.SMALL;
            _avatar.Level.transform.localPosition = new Vector3(51f, -55f);
        }
    }
}

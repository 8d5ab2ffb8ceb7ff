/*
 * Stamina cell that, after the base class has applied the player data, shows a red-card sprite in
 * place of its background whenever the player has at least one red card.
 */
using UnityEngine;
using Selravex.UI;

public class BuilderStaminaRedCardCell : PlayerStaminaCell
{
    public SelravexUISprite RedCard;
    public override object Data
    {
        set
        {
            base.Data = value;
            // Data must be a Mobile11x11.Player, or the cast throws.
            var player = (Mobile11x11.Player)value;
            if (player.RedCards > 0)
            {
                RedCard.gameObject.SetActive(true);
                Bg.gameObject.SetActive(false);
            }
            else
            {
                RedCard.gameObject.SetActive(false);
                Bg.gameObject.SetActive(true);
            }
        }
    }
}

/*
 * Shows stamina as a percentage on a background tinted between red, yellow and green.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class PlayerStaminaCell : BaseCell 
{
	public UISprite Bg;
	public SelravexUILabel StaminaLabel;

    void Start(){
        UpdateOnEvent(InGameEvent.PLAYER_STAMINA_CHANGED);
    }

	public override object Data
	{
		set 
		{
			base.Data = value;
			int valInt = ((Player)value).Stamina;
            StaminaLabel.text = valInt + "%"; 
            Color from, to;
            if (valInt <= 25)
            {
                from = new Color32(255, 45, 0, 255);
                to = Color.yellow;
            }
            else
            {
                from = Color.yellow;
                to = new Color32(0, 203, 0, 255);
                valInt -= 25;
            }
            // At 25 or below, t is stamina/50, so 25 lands halfway from red to yellow. Above 25,
            // 25 is subtracted first, so 60 gives 0.7 toward green, and Lerp clamps 75 and up to
            // full green.
            Bg.color = Color.Lerp(from, to, valInt / 50f);
		}
	}
}

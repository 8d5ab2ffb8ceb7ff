/*
 * Shows a player's shirt number on a goalkeeper or outfield shirt, over a normal or red background
 * chosen by injury, and refreshes on a number-change event.
 */
using Library11x11;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class PlayerShirtBkgCell : BaseCell 
{
	public SelravexUILabel Num;
	public SelravexUISprite GkShirt;
	public SelravexUISprite NotGkShirt;
	public SelravexUISprite NormalBkg;
	public SelravexUISprite RedBkg;
	public GameObject ShirtPos;
	
	void Start()
	{
        UpdateOnEvent(InGameEvent.PLAYER_NUMBER_CHANGED);
	}
	
	public override object Data
	{
		set 
		{
			base.Data = value;
			Player player = (Player)value;
			
			Num.text = player.Number.ToString();
			
			if(player.Position == Positions.GK)
			{
				GkShirt.gameObject.SetActive(true);
				NotGkShirt.gameObject.SetActive(false);
			}
			else
			{
				GkShirt.gameObject.SetActive(false);
				NotGkShirt.gameObject.SetActive(true);
			}
			
			// The two backgrounds take opposite flags, so exactly one is visible.
			NormalBkg.gameObject.SetActive(!player.HasInjury);
			RedBkg.gameObject.SetActive(player.HasInjury);
		}
	}
}

/*
 * Shows a team's 1-based table position, with a gold, silver or bronze medal behind the top three.
 */
using UnityEngine;
using Selravex.UI;


public class PositionCell : BaseCell {

	[SerializeField]
	private SelravexUISprite medal;
	[SerializeField]
	private SelravexUILabel number;
	
	public SelravexUILabel Number { get { return number; } }
	
	private int defaultFontSize = -1;
	
	public override object Data {
		set {
			base.Data = value;
			// Reads the position from the owning ChampionshipTeamRow, so Row must be one; rowPos
			// is 0-based, e.g. rowPos 1 gives position 2 and the silver medal.
			int currPos = (Row as ChampionshipTeamRow).rowPos + 1;
			// -1 means the prefab font size has not been captured yet; medal rows get that size
			// back, while other rows use 48.
			if(defaultFontSize < 0) defaultFontSize = number.fontSize;
			
			if(currPos == 1 || currPos == 2 || currPos == 3)
			{
				medal.gameObject.SetActive(true);
				number.fontSize = defaultFontSize;
				medal.spriteName = (currPos == 1)? "gold_bkg" : ((currPos == 2)? "silver_bkg" : "bronze_bkg");
				number.text = currPos.ToString();
			}
			else
			{
				medal.gameObject.SetActive(false);
				number.fontSize = 48;
				number.text = currPos.ToString();
			}
		}
	}

}

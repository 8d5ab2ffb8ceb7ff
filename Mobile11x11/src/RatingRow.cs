/*
 * Fills one rating table row from a RatingPlayer: the text labels, a medal background for the top
 * three places, and an arrow or neutral marker for the position change.
 */
using UnityEngine;
using Selravex.UI;

public class RatingRow : MonoBehaviour
{
	public SelravexUILabel rowNumberLbl;
	public SelravexUILabel nameLbl;
	public SelravexUILabel lvlLbl;
	public SelravexUILabel ratingLbl;
	public UISprite posBgSpr;
	public GameObject upArrow;
	public GameObject downArrow;
	public GameObject nullDiff;


	private string firsPlaceSprName="gold";
	private string secondPlaceSprName="silver";
	private string thirdPlaceSprName="bronze";
	private string elsePlaceSprName="else_bg";
	


	public void Init(RatingPlayer _player)
	{
		rowNumberLbl.text=_player.numberInTop.ToString();
		nameLbl.text=_player.teamName;
		lvlLbl.text=_player.lvl.ToString();
		ratingLbl.text=_player.rating.ToString();

		// Ranks 1 to 3 get the gold, silver and bronze sprites; any other number, including 0 or a
		// negative one, gets the default background.
		switch (_player.numberInTop) 
		{
		case 1:
			posBgSpr.spriteName = firsPlaceSprName;
			break;
		case 2:
			posBgSpr.spriteName = secondPlaceSprName;
			break;
		case 3:
			posBgSpr.spriteName = thirdPlaceSprName;
			break;
		default:
			posBgSpr.spriteName = elsePlaceSprName;
			break;
		}
			
		// Init switches on exactly one of the three indicators and switches none off, so it
		// expects all three to start inactive.
		if (_player.diff == 0) 
		{
			nullDiff.SetActive(true);
		}
		else if (_player.diff > 0)
		{
			upArrow.SetActive(true);
			upArrow.GetComponentInChildren<SelravexUILabel>().text="+"+_player.diff.ToString();
		}
		else if (_player.diff < 0)
		{
			downArrow.SetActive(true);
			// No sign is added here because a negative int already prints with its minus, as in
			// -3.
			downArrow.GetComponentInChildren<SelravexUILabel>().text=_player.diff.ToString();
		}

	}
}

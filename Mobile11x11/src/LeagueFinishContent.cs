using Mobile11x11;
using selrizo.pvp;
using Selravex.UI;
using UnityEngine;

/// <summary>
/// Body of the season end dialog: the league and division the season ended in, its points and the
/// reward credited.
/// </summary>
public class LeagueFinishContent : MonoBehaviour
{
	[SerializeField]
	private UISprite _cupSprite;

	[SerializeField]
	private SelravexUILabel _leagueLabel;

	[SerializeField]
	private UILabel _pointsLabel;

	[SerializeField]
	private UILabel _boostersLabel;

	[SerializeField]
	private UILabel _moneyLabel;

	[SerializeField]
	private UILabel _xpLabel;

	public void Init(SeasonReward reward)
	{
		_cupSprite.spriteName = "cup-" + reward.league_level;
		// Division drawn as strokes, as in the league list: division 2 gives "league_N" then "-II".
		_leagueLabel.Type = SelravexUILabel.Types.Text;
		_leagueLabel.text = Localization.Get("league_" + reward.league_level).String + "-" + new string('I', reward.division_level);
		_pointsLabel.text = reward.points.ToString();
		_boostersLabel.text = reward.reward.boosters.delta.ToString();
		_moneyLabel.text = reward.reward.money.delta.ToString();
		_xpLabel.text = reward.reward.xp.delta.ToString();
	}
}

/*
 * Result screen for a finished tournament. One of three setters fills it: world-tour data, PvP
 * tournament data, or a PvP loss notification. Each sets the medal or cup look and the message,
 * then passes the amounts to SetReward to lay out the reward line. The PvP tournament setter also
 * adds the rewards to the player's state.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class WTResultsContent : MonoBehaviour
{
	[SerializeField] private SelravexUISprite _medal;
	[SerializeField] private SelravexUISprite _cup;
	[SerializeField] private SelravexUILabel _rewardText;
	[SerializeField] private SelravexUILabel _labelMessage;
	[SerializeField] private SelravexUILabel _labelReward;
	
	private WTTournamentData _tournament;
	public WTTournamentData Tournament
	{
		get { return _tournament; }
		set
		{
			_tournament = value;
			
			// World-tour results show a medal, and the cup is hidden.
			_cup.gameObject.SetActive(false);
			int money = 0;
			int boosters = 0;
			_tournament.GetCurrentTournamentPrize(out boosters, out money);
			switch(_tournament.Result)
			{
			case eWTPlayerResult.E_FIRST_PLACE:
				_labelMessage.Alias = "wt_you_won_gold";
				_medal.spriteName = "wt_gold_medal_big";
				break;
			case eWTPlayerResult.E_SECOND_PLACE:
				_labelMessage.Alias = "wt_you_won_silver";
				_medal.spriteName = "wt_silver_medal_big";
				break;
			default:
				_labelMessage.Alias = "wt_you_lost";
				_medal.spriteName = "wt_no_medal_big";
				break;
			}
			SetReward(boosters, money, 0);
		}
	}
	
	private PVPTournamentData _pvpTournament;
	public PVPTournamentData PvPTournament
	{
		get { return _pvpTournament; }
		set
		{
			// Each assignment adds league points, and on a first win boosters too, so it must be
			// set once per result.
			_pvpTournament = value;
			_medal.gameObject.SetActive(false);
			_cup.spriteName = _pvpTournament.Parm.Icon;
			_cup.MakePixelPerfect();
			int boosters = 0;
			int points = 0;
			if(!_pvpTournament.UserFinishedState.isUserLose) 
			{
				_labelMessage.Alias = "wt_you_won_gold";
				// Boosters are granted only when the won count for this tournament is exactly 1.
				if(Globals.Instance.State.PvPTournamentManager.GetWonCountById(_pvpTournament.GetTourID()) == 1) 
				{
					boosters = _pvpTournament.Parm.BoosterPrize;
					Globals.Instance.State.Resources.AddResourceCount(eCurrency.E_BOOST, boosters);
				}
				// A win pays the full reward through E_FINISHED, and a loss pays the reward up to
				// the stage where the user lost.
				points = _pvpTournament.Parm.GetFullRewardBeforeStage(eTourStage.E_FINISHED);
				Globals.Instance.State.LeagueManager.AddPoints(points);
			}
			else 
			{
				_labelMessage.Alias = "wt_you_lost";
				// A lost cup is drawn gray with the Unlit/Text shader.
				_cup.shader = Shader.Find("Unlit/Text");
				_cup.color = Color.gray;
				points = _pvpTournament.Parm.GetFullRewardBeforeStage(_pvpTournament.UserFinishedState.userStage);
				Globals.Instance.State.LeagueManager.AddPoints(points);
			}
			SetReward(0, boosters, points);
			
		}
	}
	
	private selrizo.PvPTournamentNotification _pvp_Notification;
	public selrizo.PvPTournamentNotification Pvp_Notification
	{
		get { return _pvp_Notification; }
		set
		{
			// A notification always shows a loss and only displays its points, without changing
			// resources.
			_pvp_Notification = value;
			_medal.gameObject.SetActive(false);
			PvPTournamentParamItem tourParm = Globals.Instance.Parms.PvPTournamentParams.GetItemByID(_pvp_Notification.tournament_id);
			_cup.spriteName = tourParm.Icon;
			_cup.MakePixelPerfect();
			_labelMessage.Alias = "wt_you_lost";
			_cup.shader = Shader.Find("Unlit/Text");
			_cup.color = Color.gray;
			SetReward(0, 0, _pvp_Notification.points);
		}
	}
	
	/// <summary>
	/// Each positive amount adds one icon/value pair, so count is 2, 4 or 6 and selects the
	/// matching "quest_reward" alias. Slot count/2 is that pair's image index. Example: money 0,
	/// boosters 3, points 50 gives "quest_reward4" with ["booster_icon_big", "3", "Cup", "50"],
	/// with offsets on image slots 0 and 1.
	/// </summary>
	private void SetReward(int money, int boosters, int pvp_points)
	{
		int count = 0;
		if (money > 0)
			count += 2;
		if (boosters > 0)
			count += 2;
		if (pvp_points > 0)
			count += 2;
		
		if(count > 0)
		{
			_labelReward.Alias = "quest_reward" + count; 
			object[] imagesWithValues = new object[count];
			
			// Reused as the write position in the array.
			count = 0;
			if (money > 0)
			{
				imagesWithValues[count] = "money_icon_big";
				imagesWithValues[count + 1] = money.ToString();
				_labelReward.ImagesInfo[count / 2].CustomOffsetY = 10;
				count += 2;
			}
			if (boosters > 0)
			{
				imagesWithValues[count] = "booster_icon_big";
				imagesWithValues[count + 1] = boosters.ToString();
				_labelReward.ImagesInfo[count / 2].CustomOffsetY = 6;
				count += 2;
			}
			if (pvp_points > 0)
			{
				imagesWithValues[count] = "Cup";
				imagesWithValues[count + 1] = pvp_points.ToString();
				_labelReward.ImagesInfo[count / 2].CustomOffsetY = 10;
				_labelReward.ImagesInfo[count / 2].CustomScale = 29;
				count += 2;
			}
			_labelReward.Format(imagesWithValues);
			
			// Centres the label within the reward text's width minus its right offset, then aligns
			// the reward text's y with the label's first line.
			_labelReward.transform.localPosition = new Vector3((_rewardText.width - (int)_rewardText.rightAnchor.absolute) / 2, _labelReward.transform.localPosition.y);
			_rewardText.transform.localPosition = new Vector3(_rewardText.transform.localPosition.x,
			                                                  _labelReward.transform.localPosition.y + _labelReward.GetLinePositionByText(0).y);
		}
		else
		{
			// With nothing to award, both labels are hidden.
			_labelReward.gameObject.SetActive(false);
			_rewardText.gameObject.SetActive(false);
		}
	}
}

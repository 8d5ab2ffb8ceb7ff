/*
 * Fills the league promotion panel from the current league and division. It shows the cup, a
 * league and division caption, and the daily reward amounts. Init must be called after the object
 * exists; it also subscribes to the global timer tick, and OnDestroy removes that subscription. On
 * each tick the remaining league time is redrawn while its label is visible.
 */
using Mobile11x11;
using Selravex.UI;
using Selravex.Utils;
using System;
using UnityEngine;

public class LeagueUpContent : MonoBehaviour
{
	[SerializeField]
	[Header("Cup")]
	private UISprite cupSpr;

	[SerializeField]
	private SelravexUILabel cupNumberLbl;

	[SerializeField]
	[Header("Your League")]
	private SelravexUILabel leaguePlaceLabel;

	[SerializeField]
	private UILabel placeValueLabel;

	[SerializeField]
	[Header("Record")]
	private UILabel newRecordLabel;

	[SerializeField]
	private UILabel noRecordLabel;

	[SerializeField]
	private SelravexUILabel previousRecordLabel;

	[SerializeField]
	private SelravexUILabel yourRecordLabel;

	[SerializeField]
	private SelravexUILabel recordLeaguePlaceLabel;

	[SerializeField]
	private UILabel recordPlaceValueLabel;

	[Header("Daily Reward")]
	[SerializeField]
	private UILabel managerXpLabel;

	[SerializeField]
	private UILabel moneyLabel;

	[SerializeField]
	private UILabel xpLabel;

	[Header("Time")]
	[SerializeField]
	private SelravexUILabel timeLabel;

	[SerializeField]
	private SelravexUILabel timeValueLabel;

	public void Init()
	{
		LeagueManager leagueManager = Singleton<Globals>.Instance.State.LeagueManager;
		LeagueParamsInfo.LeagueParam currentLeagueParam = leagueManager.CurrentLeagueParam;
		LeagueParamsInfo.LeagueDivisionParam currentDivisionParam = leagueManager.CurrentDivisionParam;
		InitCup(currentLeagueParam.LeagueNumber);
		InitLeague(currentLeagueParam.LeagueNumber, currentDivisionParam.Id, 0);
		InitDailyReward(currentDivisionParam.Daily.ManagerXp, currentDivisionParam.Daily.Money, currentDivisionParam.Daily.XP);
		GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
	}

	private void OnDestroy()
	{
		GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
	}

	private void InitCup(int league)
	{
		// Sprite names follow the league number, so league 4 shows "cup-4".
		cupSpr.spriteName = "cup-" + league;
		cupNumberLbl.text = league.ToString();
	}

	private void InitLeague(int league, int division, int place)
	{
		// The division becomes a run of the letter I, so league 2, division 3 shows the localized
		// "league_2" text followed by "-III".
		string divisionStrokes = "-" + new string('I', division);
		leaguePlaceLabel.Type = SelravexUILabel.Types.Text;
		leaguePlaceLabel.text = Localization.Get("league_" + league).String + divisionStrokes;
		// The place value is hidden and the caption carries the whole text.
		placeValueLabel.gameObject.SetActive(false);
	}

	private void InitDailyReward(int managerXp, int money, int xp)
	{
		managerXpLabel.text = managerXp.ToString();
		moneyLabel.text = money.ToString();
		xpLabel.text = xp.ToString();
	}

	public void OnRefresh()
	{
	}

	private void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		// Formatting is skipped while the label is inactive in the hierarchy, but the
		// negative-time check below still runs on every tick.
		if (timeValueLabel.gameObject.activeInHierarchy)
		{
			long timeLeft = Singleton<Globals>.Instance.State.LeagueManager.TimeLeft;
			Utils.FormatTime(timeLeft, timeValueLabel, "time", true, null, false, 2);
		}
		if (Singleton<Globals>.Instance.State.LeagueManager.TimeLeft < 0)
		{
			Debug.LogWarning(string.Format("League Time Left is less than zero. EndTime: {0} ServerTime: {1}", Singleton<Globals>.Instance.State.LeagueManager.EndDate, Singleton<Globals>.Instance.TimeInfo.ServerTime));
		}
	}
}

/*
 * Fills a match-result panel with a description of the competition, both teams' flags, names, kits
 * and manager levels, the final score, any penalty shootout tally, and then either the rewards
 * earned or a ball-possession split. Init picks its data source from the dialog type. A live match
 * reads the viewer data and time controllers plus the global game state; any other type reads the
 * replay data controller. The match-type label is set first for both paths. InitManagerLevel is
 * the shared helper that shows or hides each side's manager-level badge.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ViewerReplay;
using Selravex.UI;

public class MatchResultContent : MonoBehaviour
{
	private const int TimeNumberPos = -342;
	/// <summary>
	/// Height given to the time label when it shows the technical-win text instead of the normal
	/// end-of-game text.
	/// </summary>
	private const int TechnicalWinLabelHeight = 90;
	[SerializeField]
	private SelravexUILabel _matchTypeLbl;
	[Header("Reward")]
	[SerializeField]
	private UITable _rewardTable;
	[SerializeField]
	private SelravexUILabel _xpLbl;
	[SerializeField]
	private SelravexUILabel _moneyLbl;
	[SerializeField]
	private SelravexUILabel _mgrLbl;
	[SerializeField]
	private SelravexUILabel _ratingLbl;
	[Header("Home")]
	[SerializeField]
	private Flag _homeFlag;
	[SerializeField]
	private SelravexUILabel _homeName;
	[SerializeField]
	private SelravexUILabel _homeTop11;
	[SerializeField]
	private UILabel _homeManagerLevel;
	[SerializeField]
	private BigShirt _homeShirt;
	[Header("Opponent")]
	[SerializeField]
	private Flag _opponentFlag;
	[SerializeField]
	private SelravexUILabel _opponentName;
	[SerializeField]
	private SelravexUILabel _opponentTop11;
	[SerializeField]
	private UILabel _opponentManagerLevel;
	[SerializeField]
	private BigShirt _opponentShirt;
	[Header("Misc")]
	[SerializeField]
	private SelravexUILabel _timeNumberLbl;
	[SerializeField]
	private SelravexUILabel _scoreLbl;
	[SerializeField]
	private SelravexUILabel _penaltyScoreLbl;
	[SerializeField]
	private GameObject _ballProcessObj;
	[SerializeField]
	private SelravexUILabel _homeBallProcess;
	[SerializeField]
	private SelravexUILabel _opponentBallProcess;
	/// <summary>
	/// The chosen controller must already hold the finished match, because both paths read final
	/// scores. Objects that a branch does not touch keep whatever state the prefab gives them.
	/// </summary>
	public void Init(MatchStatisticDialog.DialogType type)
	{
		IViewerDataController viewerDataController;
		// A live match reads from the viewer data controller, and every other dialog type reads
		// from the replay controller. Both implement IViewerDataController, so the match-type
		// switch below works for either source.
		if (type == MatchStatisticDialog.DialogType.Match)
		{
			viewerDataController = Singleton<Viewer.DataController>.Instance;
		}
		else
		{
			viewerDataController = MonoBehaviourSingleton<ReplayDataController>.Instance;
		}
		switch (viewerDataController.MatchType)
		{
		case Mobile11x11.eMatchType.WORLD_TOUR:
		{
			_matchTypeLbl.Alias = "wt_tour_info";
			// For a world tour, MatchInfo1 is used as a country id and MatchInfo2 is cast to
			// eTourStage, whose enum name is then used as the localization key.
			Mobile11x11.Country countryById = Singleton<Mobile11x11.Globals>.Instance.Parms.Countries.GetCountryById(viewerDataController.MatchInfo1);
			_matchTypeLbl.Format(new object[]
			{
				countryById.GetLocalizedName(),
				Localization.Get(((Mobile11x11.eTourStage)viewerDataController.MatchInfo2).ToString()).String
			});
			break;
		}
		case Mobile11x11.eMatchType.CHAMPIONSHIP:
		case Mobile11x11.eMatchType.CHAMPIONSHIP_REPLAY:
		{
			_matchTypeLbl.Alias = "championship_tour_info";
			// Championship info passes both raw values straight into the format arguments without
			// localizing them.
			_matchTypeLbl.Format(new object[]
			{
				viewerDataController.MatchInfo1,
				viewerDataController.MatchInfo2
			});
			break;
		}
		case Mobile11x11.eMatchType.PVP_LEAGUE:
		case Mobile11x11.eMatchType.FAKE_PVP_LEAGUE:
		{
			_matchTypeLbl.Alias = "pvp_tour_info";
			// The league key is built by appending MatchInfo1 to "league_", so MatchInfo1 = 3
			// looks up "league_3".
			_matchTypeLbl.Format(new object[]
			{
				Localization.Get("league_" + viewerDataController.MatchInfo1).String
			});
			break;
		}
		case Mobile11x11.eMatchType.PVP_TOURNAMENT:
		{
			_matchTypeLbl.Alias = "pvp_tournament_info";
			// MatchInfo1 is used as the id in the tournament parameters, and the NameAlias of the
			// matching item is then localized.
			string tournamentName = Localization.Get(Singleton<Mobile11x11.Globals>.Instance.Parms.PvPTournamentParams.GetItemByID(viewerDataController.MatchInfo1).NameAlias).String;
			_matchTypeLbl.Format(new object[]
			{
				tournamentName,
				Localization.Get(((Mobile11x11.eTourStage)viewerDataController.MatchInfo2).ToString()).String
			});
			break;
		}
		default:
			// Hides the label for match types without a description, so the prefab's text is never
			// shown.
			_matchTypeLbl.gameObject.SetActive(false);
			break;
		}
		if (type == MatchStatisticDialog.DialogType.Match)
		{
			// Starts as the match time at the current playback frame. On the reward path it is
			// overwritten below with end-of-game text.
			_timeNumberLbl.Alias = Singleton<Viewer.DataController>.Instance.GetTimeNumberByNumberFrame(Singleton<Viewer.TimeController>.Instance.Frame).ToString();
			// The home column comes from the player's own team in global state, and the opponent
			// column from the current match.
			_homeFlag.CountryID = Singleton<Mobile11x11.Globals>.Instance.State.Team.CountryID;
			_homeName.text = Singleton<Mobile11x11.Globals>.Instance.State.Team.UIName;
			_homeTop11.text = Singleton<Mobile11x11.Globals>.Instance.State.Team.LastTimeTop11.ToString();
			MatchResultContent.InitManagerLevel(this._homeManagerLevel, Singleton<Mobile11x11.Globals>.Instance.State.ManagerLevel);
			_opponentFlag.CountryID = Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.CountryID;
			_opponentName.text = Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.UIName;
			_opponentTop11.text = Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.LastTimeTop11.ToString();
			MatchResultContent.InitManagerLevel(this._opponentManagerLevel, Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.ManagerLevel);
			_homeShirt.KitInfo = Singleton<Mobile11x11.Globals>.Instance.State.Team.Kit;
			_opponentShirt.KitInfo = Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.Kit;
			// Scores and shootouts are sampled at the last frame index (total count minus one), so
			// the result covers the whole match wherever playback currently is.
			int lastFrame = Singleton<Viewer.TimeController>.Instance.TottalCountGameFrame - 1;
			int localScore;
			int opponentScore;
			// The local team always goes in the first column, so the home and opponent score
			// accessors are swapped when the local team is not home.
			if (Singleton<Viewer.DataController>.Instance.LocalTeamIsHome)
			{
				localScore = Singleton<Viewer.DataController>.Instance.GetHomeScoreAtFrame(lastFrame);
				opponentScore = Singleton<Viewer.DataController>.Instance.GetOpponentScoreAtFrame(lastFrame);
			}
			else
			{
				localScore = Singleton<Viewer.DataController>.Instance.GetOpponentScoreAtFrame(lastFrame);
				opponentScore = Singleton<Viewer.DataController>.Instance.GetHomeScoreAtFrame(lastFrame);
			}
			// A value of -1 means no shootout took place, and it is the sentinel tested before the
			// penalty label is shown.
			int localPenalties = -1;
			int opponentPenalties = -1;
			List<bool> localShootout;
			if (Singleton<Viewer.DataController>.Instance.LocalTeamIsHome)
			{
				localShootout = Singleton<Viewer.DataController>.Instance.GetHomePenaltyShootoutAtFrame(lastFrame);
			}
			else
			{
				localShootout = Singleton<Viewer.DataController>.Instance.GetOpponentPenaltyShootoutAtFrame(lastFrame);
			}
			// A non-null local shootout list marks a shootout, and each true entry counts as a
			// scored kick: [true, false, true] gives 2. The opponent's list is read only in that
			// case, and if it is null the opponent count stays 0.
			if (localShootout != null)
			{
				localPenalties = 0;
				opponentPenalties = 0;
				foreach (bool scored in localShootout)
				{
					if (scored)
					{
						localPenalties++;
					}
				}
				List<bool> opponentShootout;
				if (Singleton<Viewer.DataController>.Instance.LocalTeamIsHome)
				{
					opponentShootout = Singleton<Viewer.DataController>.Instance.GetOpponentPenaltyShootoutAtFrame(lastFrame);
				}
				else
				{
					opponentShootout = Singleton<Viewer.DataController>.Instance.GetHomePenaltyShootoutAtFrame(lastFrame);
				}
				if (opponentShootout != null)
				{
					foreach (bool opponentScored in opponentShootout)
					{
						if (opponentScored)
						{
							opponentPenalties++;
						}
					}
				}
			}
			_scoreLbl.text = string.Format("{0}:{1}", localScore, opponentScore);
			// When needGenerateAditionTimes is set, the reward and penalty block is skipped and
			// the possession split is shown instead.
			if (!Singleton<Mobile11x11.MatchRecordController>.Instance.needGenerateAditionTimes)
			{
				int xp = 0;
				int money = 0;
				int managerPoints = 0;
				switch (viewerDataController.MatchType)
				{
				case Mobile11x11.eMatchType.PVP_TOURNAMENT:
				case Mobile11x11.eMatchType.PVP_LEAGUE:
				case Mobile11x11.eMatchType.FAKE_PVP_LEAGUE:
				{
					// A technical win switches the time label to its own alias and the taller
					// height, so the longer text fits.
					if (Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.State == Mobile11x11.eMatchState.TECHNICAL_WIN)
					{
						_timeNumberLbl.Alias = "end_game_technical_win";
						_timeNumberLbl.height = TechnicalWinLabelHeight;
					}
					else
					{
						_timeNumberLbl.Alias = "END_PLAY_GAME";
					}
					int rating = 0;
					// The PvP modes take rating, money and xp from the award manager. The last
					// argument is true only when the viewer is not showing a match replay.
					Singleton<Mobile11x11.AwardManager>.Instance.AwardPlayerFriendlies(out rating, out money, out xp, !MonoBehaviourSingleton<Viewer.ViewerController>.Instance.matchReplay);
					// The reward table is shown only if at least one amount is positive. Manager
					// points are always hidden for these modes.
					if (rating > 0 || xp > 0 || money > 0)
					{
						_rewardTable.gameObject.SetActive(true);
						_mgrLbl.parent.gameObject.SetActive(false);
						// Each amount of zero hides its label's parent, so that Reposition closes
						// the gap it would leave.
						if (rating != 0)
						{
							_ratingLbl.text = rating.ToString();
						}
						else
						{
							_ratingLbl.parent.gameObject.SetActive(false);
						}
						if (money != 0)
						{
							_moneyLbl.text = money.ToString();
						}
						else
						{
							_moneyLbl.parent.gameObject.SetActive(false);
						}
                        Debug.LogWarning(xp.ToString() + " !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
						if (xp != 0)
						{
							_xpLbl.text = xp.ToString();
						}
						else
						{
							_xpLbl.parent.gameObject.SetActive(false);
						}
						// The time label is moved to y = -342 whenever the reward table is shown.
						_timeNumberLbl.transform.localPosition = new Vector3(0f, -342f);
						_rewardTable.Reposition();
					}
					break;
				}
				default:
				{
					if (Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.State == Mobile11x11.eMatchState.TECHNICAL_WIN)
					{
						_timeNumberLbl.Alias = "end_game_technical_win";
						_timeNumberLbl.height = TechnicalWinLabelHeight;
					}
					else
					{
						_timeNumberLbl.Alias = "END_PLAY_GAME";
					}
					// Other modes read money, xp and manager points from the current match's
					// reward, and the rating entry is always hidden here.
					_rewardTable.gameObject.SetActive(true);
					_ratingLbl.parent.gameObject.SetActive(false);
					Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.GetReward(out money, out xp, out managerPoints);
					if (managerPoints != 0)
					{
						_mgrLbl.text = managerPoints.ToString();
					}
					else
					{
						_mgrLbl.parent.gameObject.SetActive(false);
					}
					if (money != 0)
					{
						_moneyLbl.text = money.ToString();
					}
					else
					{
						_moneyLbl.parent.gameObject.SetActive(false);
					}
					if (xp != 0)
					{
						_xpLbl.text = xp.ToString();
					}
					else
					{
						_xpLbl.parent.gameObject.SetActive(false);
					}
					// When all three amounts are zero, the table that was just activated is hidden
					// again and the time label keeps its position.
					if (xp == 0 && money == 0 && managerPoints == 0)
					{
						_rewardTable.gameObject.SetActive(false);
					}
					else
					{
						_timeNumberLbl.transform.localPosition = new Vector3(0f, -342f);
						_rewardTable.Reposition();
					}
					break;
				}
				}
				// After a shootout the label reads, for example, "(4:3)", with the local team
				// first; otherwise it is hidden.
				if (localPenalties > -1)
				{
					_penaltyScoreLbl.text = string.Format("({0}:{1})", localPenalties, opponentPenalties);
					_scoreLbl.text = string.Format("{0}:{1}", localScore, opponentScore);
				}
				else
				{
					_penaltyScoreLbl.gameObject.SetActive(false);
				}
			}
			else
			{
				_timeNumberLbl.transform.localPosition = new Vector3(0f, -342f);
				// Possession becomes rounded shares of the combined total, with the local team
				// first: 600 against 400 gives 60% and 40%.
				Library11x11.Statistics matchStatistic = Singleton<Viewer.DataController>.Instance.MatchStatistic;
				int localPossession;
				int opponentPossession;
				if (Singleton<Viewer.DataController>.Instance.LocalTeamIsHome)
				{
					localPossession = matchStatistic.BallPossession.Home;
					opponentPossession = matchStatistic.BallPossession.Guest;
				}
				else
				{
					localPossession = matchStatistic.BallPossession.Guest;
					opponentPossession = matchStatistic.BallPossession.Home;
				}
				_homeBallProcess.text = Mathf.RoundToInt((float)localPossession * 100f / ((float)localPossession + (float)opponentPossession)).ToString() + "%";
				_opponentBallProcess.text = Mathf.RoundToInt((float)opponentPossession * 100f / ((float)localPossession + (float)opponentPossession)).ToString() + "%";
				_ballProcessObj.SetActive(true);
				_penaltyScoreLbl.gameObject.SetActive(false);
			}
		}
		else
		{
			// The replay path takes both teams from the replay controller. Names pass through
			// Utils.GetNameWithPlayerCheck, and top-11 values come from the converted team.
			_homeFlag.CountryID = MonoBehaviourSingleton<ReplayDataController>.Instance.GetPlayerTeam.CountryId;
			_homeName.text = Utils.GetNameWithPlayerCheck(MonoBehaviourSingleton<ReplayDataController>.Instance.GetPlayerTeam.TeamName);
			_homeTop11.text = MonoBehaviourSingleton<ReplayDataController>.Instance.GetPlayerTeam.Convert().LastTimeTop11.ToString();
			MatchResultContent.InitManagerLevel(this._homeManagerLevel, MonoBehaviourSingleton<ReplayDataController>.Instance.GetPlayerTeam.ManagerLevel);
			_opponentFlag.CountryID = MonoBehaviourSingleton<ReplayDataController>.Instance.GetOpponentTeam.CountryId;
			_opponentName.text = Utils.GetNameWithPlayerCheck(MonoBehaviourSingleton<ReplayDataController>.Instance.GetOpponentTeam.TeamName);
			_opponentTop11.text = MonoBehaviourSingleton<ReplayDataController>.Instance.GetOpponentTeam.Convert().LastTimeTop11.ToString();
			MatchResultContent.InitManagerLevel(this._opponentManagerLevel, MonoBehaviourSingleton<ReplayDataController>.Instance.GetOpponentTeam.ManagerLevel);
			// Replay scores are written Home first, without the local-team swap used on the live
			// path.
			Library11x11.Scores finalScores = MonoBehaviourSingleton<ReplayDataController>.Instance.GetFinalScores();
			_scoreLbl.text = string.Format("{0}:{1}", finalScores.Home, finalScores.Guest);
			Library11x11.Scores penaltyScore = MonoBehaviourSingleton<ReplayDataController>.Instance.GetPenaltyScore();
			// A negative Home value in the penalty score means no shootout took place.
			if (penaltyScore.Home > -1)
			{
				_penaltyScoreLbl.text = string.Format("({0}:{1})", penaltyScore.Home, penaltyScore.Guest);
			}
			else
			{
				_penaltyScoreLbl.gameObject.SetActive(false);
			}
			_homeShirt.KitInfo = MonoBehaviourSingleton<ReplayDataController>.Instance.GetPlayerTeam.KitInfo;
			_opponentShirt.KitInfo = MonoBehaviourSingleton<ReplayDataController>.Instance.GetOpponentTeam.KitInfo;
		}
	}

	/// <summary>
	/// Hides the badge's parent when the level is 0 or below. The text is written in either case.
	/// </summary>
	private static void InitManagerLevel(UILabel label, int value)
	{
		label.parent.gameObject.SetActive(value > 0);
		label.text = value.ToString();
	}
}

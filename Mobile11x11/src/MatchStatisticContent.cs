/*
 * Fills the match-statistics panel. It first adds a TeamsInfo header, then writes goals, shots,
 * pass accuracy, cards, fouls, corners and possession for both sides. The dialog type selects the
 * source: the viewer data controller for a live match, or the replay controller otherwise. The
 * live path puts the local team in the first column by swapping home and guest when needed, and it
 * works out pass accuracy itself. The replay path writes its stored values Home first. Both paths
 * end with the same possession calculation.
 */
using Mobile11x11;
using UnityEngine;
using Library11x11;
using ViewerReplay;
using Selravex.UI;
using Selravex;

public class MatchStatisticContent : MonoBehaviour
{
	/// <summary>
	/// Fields ending in 1 fill the first column and those ending in 2 the second; on the live path
	/// the first column is always the local team.
	/// </summary>
	public SelravexUILabel Goals1;
	public SelravexUILabel Goals2;
	public SelravexUILabel Shots1;
	public SelravexUILabel Shots2;
	public SelravexUILabel AccuratePass1;
	public SelravexUILabel AccuratePass2;
	public SelravexUILabel YellowCards1;
	public SelravexUILabel YellowCards2;
	public SelravexUILabel RedCards1;
	public SelravexUILabel RedCards2;
	public SelravexUILabel Fouls1;
	public SelravexUILabel Fouls2;
	public SelravexUILabel Corners1;
	public SelravexUILabel Corners2;
	public SelravexUILabel BallPossession1;
	public SelravexUILabel BallPossession2;
	public void Init(MatchStatisticDialog.DialogType type)
	{
		// Adds a new header as a child each time Init runs, sets its container to 1610 wide,
		// re-anchors it and places it at y = 385 before filling it.
		TeamsInfo teamsInfo = SelravexUtils.AddChild<TeamsInfo>(base.gameObject, GlobalVars.TeamsInfoPath);
		teamsInfo.Container.width = 1610;
		Utils.UpdateAnchors(teamsInfo.gameObject);
		teamsInfo.transform.localPosition = new Vector3(0f, 385f);
		int possession1;
		int possession2;
		if (type == MatchStatisticDialog.DialogType.Match)
		{
			// The parameterless Init is used for a live match; the replay path passes both replay
			// teams explicitly.
			teamsInfo.Init();
			Statistics matchStatistic = Singleton<Viewer.DataController>.Instance.MatchStatistic;
			if (Singleton<Viewer.DataController>.Instance.LocalTeamIsHome)
			{
				Goals1.text = matchStatistic.Scores.Home.ToString();
				Goals2.text = matchStatistic.Scores.Guest.ToString();
				// Shots are shown as total/on target, for example "12/5".
				Shots1.text = matchStatistic.Shots.Home + "/" + matchStatistic.ShotsOnGoal.Home;
				Shots2.text = matchStatistic.Shots.Guest + "/" + matchStatistic.ShotsOnGoal.Guest;
				// Pass accuracy is accurate passes as a rounded percentage of all passes, so 45 of
				// 60 gives "75%".
				AccuratePass1.text = Mathf.Round((float)matchStatistic.AccuratePasses.Home * 100f / (float)matchStatistic.AllPasses.Home) + "%";
				AccuratePass2.text = Mathf.Round((float)matchStatistic.AccuratePasses.Guest * 100f / (float)matchStatistic.AllPasses.Guest) + "%";
				YellowCards1.text = matchStatistic.YellowCards.Home.ToString();
				YellowCards2.text = matchStatistic.YellowCards.Guest.ToString();
				RedCards1.text = matchStatistic.RedCards.Home.ToString();
				RedCards2.text = matchStatistic.RedCards.Guest.ToString();
				Fouls1.text = matchStatistic.Fouls.Home.ToString();
				Fouls2.text = matchStatistic.Fouls.Guest.ToString();
				Corners1.text = matchStatistic.Corners.Home.ToString();
				Corners2.text = matchStatistic.Corners.Guest.ToString();
				possession1 = matchStatistic.BallPossession.Home;
				possession2 = matchStatistic.BallPossession.Guest;
			}
			else
			{
				// Away branch: each guest value goes into the first column, so the local team
				// still reads on the left.
				Goals1.text = matchStatistic.Scores.Guest.ToString();
				Goals2.text = matchStatistic.Scores.Home.ToString();
				Shots1.text = matchStatistic.Shots.Guest + "/" + matchStatistic.ShotsOnGoal.Guest;
				Shots2.text = matchStatistic.Shots.Home + "/" + matchStatistic.ShotsOnGoal.Home;
				AccuratePass1.text = Mathf.Round((float)matchStatistic.AccuratePasses.Guest * 100f / (float)matchStatistic.AllPasses.Guest) + "%";
				AccuratePass2.text = Mathf.Round((float)matchStatistic.AccuratePasses.Home * 100f / (float)matchStatistic.AllPasses.Home) + "%";
				YellowCards1.text = matchStatistic.YellowCards.Guest.ToString();
				YellowCards2.text = matchStatistic.YellowCards.Home.ToString();
				RedCards1.text = matchStatistic.RedCards.Guest.ToString();
				RedCards2.text = matchStatistic.RedCards.Home.ToString();
				Fouls1.text = matchStatistic.Fouls.Guest.ToString();
				Fouls2.text = matchStatistic.Fouls.Home.ToString();
				Corners1.text = matchStatistic.Corners.Guest.ToString();
				Corners2.text = matchStatistic.Corners.Home.ToString();
				possession1 = matchStatistic.BallPossession.Guest;
				possession2 = matchStatistic.BallPossession.Home;
			}
		}
		else
		{
			teamsInfo.Init(MonoBehaviourSingleton<ReplayDataController>.Instance.GetPlayerTeam, MonoBehaviourSingleton<ReplayDataController>.Instance.GetOpponentTeam);
			StatisticsForReplay matchFinalStatistic = MonoBehaviourSingleton<ReplayDataController>.Instance.MatchFinalStatistic;
			Goals1.text = matchFinalStatistic.Scores.Home.ToString();
			Goals2.text = matchFinalStatistic.Scores.Guest.ToString();
			Shots1.text = matchFinalStatistic.Shots.Home + "/" + matchFinalStatistic.ShotsOnGoal.Home;
			Shots2.text = matchFinalStatistic.Shots.Guest + "/" + matchFinalStatistic.ShotsOnGoal.Guest;
			// Replay accuracy is printed as stored, with only a % sign appended and no division by
			// total passes.
			AccuratePass1.text = matchFinalStatistic.AccuratePasses.Home + "%";
			AccuratePass2.text = matchFinalStatistic.AccuratePasses.Guest + "%";
			YellowCards1.text = matchFinalStatistic.YellowCards.Home.ToString();
			YellowCards2.text = matchFinalStatistic.YellowCards.Guest.ToString();
			RedCards1.text = matchFinalStatistic.RedCards.Home.ToString();
			RedCards2.text = matchFinalStatistic.RedCards.Guest.ToString();
			Fouls1.text = matchFinalStatistic.Fouls.Home.ToString();
			Fouls2.text = matchFinalStatistic.Fouls.Guest.ToString();
			Corners1.text = matchFinalStatistic.Corners.Home.ToString();
			Corners2.text = matchFinalStatistic.Corners.Guest.ToString();
			possession1 = matchFinalStatistic.BallPossession.Home;
			possession2 = matchFinalStatistic.BallPossession.Guest;
		}
		// Possession from either path becomes rounded shares of the combined total: 550 and 450
		// give 55% and 45%.
		BallPossession1.text = Mathf.RoundToInt((float)possession1 * 100f / ((float)possession1 + (float)possession2)).ToString() + "%";
		BallPossession2.text = Mathf.RoundToInt((float)possession2 * 100f / ((float)possession1 + (float)possession2)).ToString() + "%";
	}
}

/*
 * Fills the league overview panel. Each row shows one league stage's name, its entry points and
 * its booster reward, and cup sprites mark passed, current and later stages. For a player already
 * in a league, a strip of that league's divisions is also filled. Awake reads the global league
 * manager and parameters and fills every stage row first. Highlighting the current stage and
 * building the division strip run only when the current league ID is nonzero.
 */
using Mobile11x11;
using Selravex.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeagueInfoContent : MonoBehaviour
{
	[SerializeField]
	[Header("Divisions")]
	private GameObject divisionContainer;

	[SerializeField]
	private SelravexUILabel leagueLabel;

	[SerializeField]
	private List<DivisionContainer> divisions;

	[SerializeField]
	private List<StageInfoContainer> nodeList = new List<StageInfoContainer>();

    /// <summary>
    /// Tints for the division backgrounds, picked by league number minus one, so the table covers
    /// league numbers 1 to 7.
    /// </summary>
    private static readonly Color32[] leagueColors = new[]{
        new Color32(185,219,149,255),
        new Color32(242,158,98,255),
        new Color32(173,173,173,255),
        new Color32(232,204,92,255),
        new Color32(140,194,249,255),
        new Color32(218,166,235,255),
        new Color32(248,164,145,255),
    };

	public void Awake()
	{
		LeagueManager leagueManager = Singleton<Globals>.Instance.State.LeagueManager;
		InitLeagueStages(Singleton<Globals>.Instance.Parms.LeaguesInfo.Stages);
		if (leagueManager.CurrentLeagueID != 0)
		{
			SelectNode(leagueManager.CurrentLeague);
		}
		// The division strip is optional in the prefab, so a missing container skips that step
		// instead of failing.
		if (leagueManager.CurrentLeagueID != 0 && divisionContainer != null)
		{
			InitDivisions(leagueManager.CurrentLeagueParam, leagueManager.CurrentDivisionParam);
		}
	}

	/// <summary>
	/// Rows and leagues are paired by position, with row i showing leagues[i], so the list needs at
	/// least as many entries as nodeList.
	/// </summary>
	private void InitLeagueStages(List<LeagueParamsInfo.LeagueParam> leagues)
	{
		for (int i = 0; i < nodeList.Count; i++)
		{
			StageInfoContainer stageInfoContainer = nodeList[i];
			LeagueParamsInfo.LeagueParam leagueParam = leagues[i];
			stageInfoContainer.stageName.Alias = leagueParam.NameAlias;
			// Entry points and reward both come from division 3 when the league has one, and from
			// division 1 otherwise.
			stageInfoContainer.countCups.text = (leagueParam.GetDivisionById(3) ?? leagueParam.GetDivisionById(1)).MinimumPoints + string.Empty;
			stageInfoContainer.reward.text = (leagueParam.GetDivisionById(3) ?? leagueParam.GetDivisionById(1)).Completion.Boosters + string.Empty;
			stageInfoContainer.selectRect.alpha = 0f;
		}
	}

	private void InitDivisions(LeagueParamsInfo.LeagueParam currentLeagueParams, LeagueParamsInfo.LeagueDivisionParam currentDivisionParam)
	{
		// A league with one division or none hides the whole strip and leaves its labels as they
		// were.
		if (currentLeagueParams.Divisions.Count <= 1)
		{
			divisionContainer.SetActive(false);
			return;
		}
		leagueLabel.Alias = currentLeagueParams.NameAlias;
		Color32 color = leagueColors[currentLeagueParams.LeagueNumber - 1];
		for (int i = 0; i < divisions.Count; i++)
		{
			// Inside the loop this name means the list element, not the serialized field with the
			// same name.
			DivisionContainer divisionContainer = divisions[i];
			LeagueParamsInfo.LeagueDivisionParam leagueDivisionParam = currentLeagueParams.GetDivisionById(i + 1);
			// Only the slot whose 1-based position equals the current division ID shows its
			// background, and every slot gets the league tint.
			divisionContainer.background.gameObject.SetActive(i + 1 == currentDivisionParam.Id);
			divisionContainer.background.color = color;
			divisionContainer.value.text = leagueDivisionParam.MinimumPoints + string.Empty;
		}
	}

	/// <summary>
	/// Expects a 1-based stage from 1 to nodeList.Count. For index 3, every row first gets its
	/// cupAlpha sprite, rows 1 to 3 then get cup-1 to cup-3, and row 3 is overwritten with
	/// cupGlow-3 and its frame shown.
	/// </summary>
	private void SelectNode(int index)
	{
		for (int i = 0; i < nodeList.Count; i++)
		{
			StageInfoContainer stageInfoContainer = nodeList[i];
			stageInfoContainer.cup.spriteName = "cupAlpha-" + (i + 1);
			stageInfoContainer.selectRect.alpha = 0f;
		}
		for (int j = 0; j < index; j++)
		{
			nodeList[j].cup.spriteName = "cup-" + (j + 1);
		}
		nodeList[index - 1].cup.spriteName = "cupGlow-" + index;
		nodeList[index - 1].selectRect.alpha = 1f;
	}

	private void DeselectAll()
	{
		int stage = 1;
		foreach (StageInfoContainer node in nodeList)
		{
			node.cup.spriteName = "cupAlpha-" + stage;
			node.selectRect.alpha = 0f;
			stage++;
		}
	}

	/// <summary>
	/// Marks rows like the numeric overload but finds the stage by label alias. With several
	/// matches the last one wins; with none, all rows stay dimmed and an error is logged.
	/// </summary>
	private void SelectNode(string name)
	{
		int stage = 1;
		int selectedIndex = -1;
		foreach (StageInfoContainer node in nodeList)
		{
			node.cup.spriteName = "cupAlpha-" + stage;
			node.selectRect.alpha = 0f;
			if (node.stageName.Alias.Equals(name))
			{
				selectedIndex = stage - 1;
			}
			stage++;
		}
		if (selectedIndex == -1)
		{
			Debug.LogError("index == -1");
			return;
		}
		for (int i = 0; i < selectedIndex; i++)
		{
			nodeList[i].cup.spriteName = "cup-" + (i + 1);
		}
		nodeList[selectedIndex].cup.spriteName = "cupGlow-" + (selectedIndex + 1);
		nodeList[selectedIndex].selectRect.alpha = 1f;
	}

	[Serializable]
	private class StageInfoContainer
	{
		public SelravexUILabel stageName;

		public UISprite selectRect;

		public UISprite cup;

		public SelravexUILabel countCups;

		public SelravexUILabel reward;
	}

	[Serializable]
	private class DivisionContainer
	{
		public GameObject division;

		public UISprite background;

		public SelravexUILabel name;

		public UILabel value;
	}
}

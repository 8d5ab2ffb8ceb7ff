/*
 * Rebuilds a ranked alliance list each time the object is enabled. It destroys the old grid rows
 * and adds one RatingCell per cached alliance with its 1-based rank. It then waits until the end
 * of the frame, when destroyed rows are gone, and lays out the grid again.
 */
using System.Collections;
using System.Collections.Generic;
using Mobile11x11;
using Selravex;
using UnityEngine;

public class LeagueRatingContent : MonoBehaviour
{
	public UIGrid grid;

	public UIScrollView scrollView;

	public Color selectColor;

	private IEnumerator Start()
	{
		Transform t = grid.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Object.Destroy(t.GetChild(i).gameObject);
		}
		grid.Reposition();
		scrollView.ResetPosition();
		List<AllianceInfo> alliances = Singleton<Globals>.Instance.State.Alliance.LastListAlliances;
		GameObject gridGo = grid.gameObject;
		for (int i = 0; i < alliances.Count; i++)
		{
			RatingCell cell = SelravexUtils.AddChild<RatingCell>(gridGo, GlobalVars.AllianceRatingCellPath);
			cell.Init(alliances[i], i + 1, selectColor);
		}
		yield return new WaitForEndOfFrame();
		grid.Reposition();
		scrollView.ResetPosition();
	}

	private void OnEnable()
	{
		StartCoroutine(Start());
	}
}

/*
 * Fills the stadium construction dialog. It adds a kit-coloured fans icon to the progress bar,
 * shows the image for the stadium's next upgrade level, and shows the player's fan count on the
 * bar and label.
 */
using Selravex.UI;
using Mobile11x11;
using UnityEngine;
using Selravex;

public class StadiumConstructionContent : MonoBehaviour
{
	[SerializeField]
	private ProgressBar _fansBar;

	[SerializeField]
	private SelravexUILabel _fansLabel;

	[SerializeField]
	private GameObject _buildingContainer;

	public void Start()
	{
		// Uses the first stadium returned by the building lookup.
		var stadium = Globals.Instance.FindBuildingsWithType(eBuildingType.STADIUM)[0];
		
		var fansIcon = _fansBar.gameObject.AddChild<FansIcon>(GlobalVars.FansIconPath);
		fansIcon.Kit = Globals.Instance.State.Team.Kit;
		fansIcon.gameObject.AdjustDepth(5, true);

		var imgHolder = _buildingContainer.AddBuildingImageBox();
		imgHolder.SetBuildingImage(stadium, (int)stadium.NextUpgrade.Level);

		int fansCount = (int) Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_FANS);
		// End and current values are both set to the fan count, so the bar shows full and the
		// label reads, e.g., 1200/1200.
		_fansBar.EndValue = fansCount;
		_fansBar.CurrentValue = fansCount;
		_fansLabel.text = _fansBar.CurrentValue + "/" + _fansBar.EndValue;
	}
}

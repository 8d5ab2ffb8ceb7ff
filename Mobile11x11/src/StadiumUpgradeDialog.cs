/*
 * Opens the stadium upgrade screen only while the player has fewer fans than the stadium's next
 * upgrade needs; otherwise it opens the construction dialog. Awake links the content back to this
 * dialog, and OnShow fires the stadium-upgrade tutorial trigger.
 */
using Mobile11x11;
using UnityEngine;

public class StadiumUpgradeDialog : FullscreenDialog
{

	private StadiumUpgradeContent _content;

	public StadiumUpgradeDialog()
	{}

	public static void Show()
	{
		var stadium = Globals.Instance.FindBuildingsWithType(eBuildingType.STADIUM)[0];
		var fansRequirement = (int) stadium.NextUpgrade.Dependencies[0].Fans;
		var playerFans = (int) Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_FANS);
		// For example, 4000 fans against 5000 needed mounts this dialog, while 5000 or more goes
		// to construction.
		if(playerFans < fansRequirement)
			SelravexUIRoot.Instance.Mount<StadiumUpgradeDialog>("stadium_upgrade_dialog");
		else
		{
			StadiumConstructionDialog.Show();
		}
	}

    protected override void Awake()
	{
		base.Awake();
		CreateDialog();

		Title = "stadium_upgrade_dialog_title";

		_content = AddContent<StadiumUpgradeContent>(GlobalVars.StadiumUpgradeContentPath);
		_content.dlg = this;
	}

	protected override void OnShow()
	{
		base.OnShow();

		MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.STADIUM_UPGRADE);
	}
}

/*
 * Dialog that announces a new VIP level. It is shown at most once for each time NeedToShow is set,
 * with a single continue button and no close button.
 */
using UnityEngine;

public class VipLevelUpDialog : MainDialog {
	private VipLevelUpContent vipLevelUpContent;
	
	public static bool NeedToShow = false;

	/// <summary>
	/// The flag is cleared before mounting, so repeated calls show one dialog. Init relies on Awake
	/// having created vipLevelUpContent by the time Mount returns.
	/// </summary>
	public static void ShowIfNeed(int level) {
		if (NeedToShow) {
			NeedToShow = false;
			VipLevelUpDialog dialog = SelravexUIRoot.Instance.Mount<VipLevelUpDialog>("vip_levelup_dialog");
			dialog.vipLevelUpContent.Init(level);
		}
	}

	protected override void Awake() {
		base.Awake();
		CreateDialog ();

		Title = "new_vip_title";
		ShowCloseButton(false);
		
		vipLevelUpContent = AddContent<VipLevelUpContent>(GlobalVars.VipLevelUpContentPath);
		
		SetContentPad(80, 80, 25, 60);
		
		openSound = GlobalVars.SoundDialogOpen;
		
		DialogButton btn = Utils.CreateDialogButton();
		btn.Type = ButtonType.DialogGreen;
		btn.Label.Alias = "continue";
		AddButtons(new DialogButton[] { btn });
	}
}

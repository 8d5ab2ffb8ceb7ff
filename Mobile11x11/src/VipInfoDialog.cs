/*
 * Info dialog for VIP levels. Show brings an existing instance to the top or mounts a new one.
 * Awake builds the frame and content, and each refresh re-initialises that content.
 */
using Mobile11x11;

public class VipInfoDialog : MainDialog {
	private VipInfoContent vipInfoContent;

	public static void Show() {
		Utils.MoveOnTopOrMount<VipInfoDialog>("vip_info_dialog");
	}
	
	protected override void Awake() {
		base.Awake();
		CreateDialog();
		
		Title = "vip_info_dialog_title";
		
		vipInfoContent = AddContent<VipInfoContent>(GlobalVars.VipInfoContentPath);
		
		SetContentPad(30, 30, 12, 50);
	}
	
	protected override void OnRefresh() {
		vipInfoContent.Init();
	}
}

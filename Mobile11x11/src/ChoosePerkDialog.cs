using Library11x11;
using Mobile11x11;

/// <summary>
/// The end of the perk course: the player takes one of the perks on offer, which is sent to the
/// server (mc_complete). Closing without a choice keeps the offer, so it can be claimed again.
/// </summary>
public class ChoosePerkDialog : MainDialog
{
	private ChoosePerkContent _content;
	private Player _player;

	public static ChoosePerkDialog Show(Player player)
	{
		ChoosePerkDialog dialog = SelravexUIRoot.Instance.Mount<ChoosePerkDialog>("choose_perk_dialog");
		if (dialog != null)
		{
			dialog._player = player;
			dialog._content.Init(player, dialog.OnPerkSelect);
		}
		return dialog;
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "choose_perk";
		_content = AddContent<ChoosePerkContent>(GlobalVars.ChoosePerkContentPath);
		SetContentPad(40, 40, 40, 40);
	}

	/// <summary>
	/// The offer is cleared before the dialog closes, so the master class panel keeps its claim
	/// button off until the server's answer ends the course.
	/// </summary>
	private void OnPerkSelect(Pair<Perk, int> perk)
	{
		_player.MasterClassPerks = null;
		SFSllxll.Instance.MasterClassTrainingCompleteRequest(_player, perk);
		DestroyDialog();
	}
}

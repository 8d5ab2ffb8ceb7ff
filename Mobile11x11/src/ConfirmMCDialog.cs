using Mobile11x11;
using selrizo;

/// <summary>
/// Confirms the start of a master class course for a player; "train" asks the server to start it
/// (mc_start), and its answer charges the union points and takes a veteran.
/// </summary>
public class ConfirmMCDialog : MainDialog
{
	private ConfirmMCContent _content;
	private Player _player;
	private MasterClassType _mcType;

	public static ConfirmMCDialog Show(Player player, MasterClassType mcType)
	{
		ConfirmMCDialog dialog = SelravexUIRoot.Instance.Mount<ConfirmMCDialog>("confirm_mc_dialog");
		if (dialog != null)
		{
			dialog._player = player;
			dialog._mcType = mcType;
			dialog._content.Init(player, mcType);
		}
		return dialog;
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "attention";
		_content = AddContent<ConfirmMCContent>(GlobalVars.ConfirmMCContentPath);
		SetContentPad(100, 100, 60, 60);

		DialogButton cancelButton = Utils.CreateDialogButton();
		cancelButton.Type = ButtonType.DialogBlue;
		cancelButton.Label.Alias = "cancel_vip";

		DialogButton trainButton = Utils.CreateDialogButton();
		trainButton.Type = ButtonType.DialogGreen;
		trainButton.Label.Alias = "action_train";
		EventDelegate.Add(trainButton.Button.onClick, OnTrainClick);

		AddButtons(cancelButton, trainButton);
	}

	private void OnTrainClick()
	{
		SFSllxll.Instance.MasterClassTrainingRequest(_player, _mcType);
	}
}

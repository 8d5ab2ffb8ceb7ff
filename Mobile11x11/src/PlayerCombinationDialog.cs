/// <summary>
/// Dialog where the user confirms a master-class combination for a player with a single green train
/// button. Show mounts the dialog and, when that succeeds, sets the title and assigns the player to
/// the content that Awake added. OnSaveClick stores the chosen position as the player's Combination
/// and clears MasterClassPositions. It then sends the training-complete request, raises
/// PLAYER_GET_COMBINATION with the player and closes the dialog.
/// </summary>
public class PlayerCombinationDialog : MainDialog
{
    private PlayerCombinationContent _playerCombinationContent;

    public static void Show(Mobile11x11.Player player)
    {
        PlayerCombinationDialog dialog = SelravexUIRoot.Instance.Mount<PlayerCombinationDialog>("player_combination_dialog");
        if (dialog != null)
        {
            dialog.Title = "combination_title";
            dialog.TitleLabelFontSize = 55;
            dialog._playerCombinationContent.Player = player;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();

        _playerCombinationContent = AddContent<PlayerCombinationContent>(GlobalVars.PlayerCombinationContentPath);
        SetContentPad(40, 40, 40, 40);

        DialogButton closeButton = Utils.CreateDialogButton();
        closeButton.Type = ButtonType.DialogGreen;
        closeButton.Label.Alias = "action_train";
        EventDelegate.Add(closeButton.Button.onClick, OnSaveClick);
        closeButton.Sound = GlobalVars.SoundTrainingComplete;

        DialogButton[] buttons = {
			closeButton
		};
        AddButtons(buttons);
    }

    private void OnSaveClick()
    {
        _playerCombinationContent.Player.Combination = _playerCombinationContent.Combination;
        _playerCombinationContent.Player.MasterClassPositions = null;

        SFSllxll.Instance.MasterClassTrainingCompleteRequest(_playerCombinationContent.Player);

        EventManager.Instance.callEvent(InGameEvent.PLAYER_GET_COMBINATION, _playerCombinationContent.Player);

        DestroyDialog();
    }
}

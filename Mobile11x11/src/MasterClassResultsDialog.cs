/*
 * A results dialog opened through Show. Awake builds the content area, padding, the
 * training-complete open sound and a single profile button. Init then sets the title from the
 * training type and passes the player to the content.
 */
using selrizo;
using Mobile11x11;
using UnityEngine;

public class MasterClassResultsDialog : MainDialog
{
    private MasterClassResultsContent masterclassResultsContent;

    public static void Show(Player player)
    {
        MasterClassResultsDialog masterClassResultsDialog = SelravexUIRoot.Instance.Mount<MasterClassResultsDialog>("master_class_results_dialog");
        // If the mount returns null, Show does nothing.
        if (masterClassResultsDialog != null)
        {
            masterClassResultsDialog.Init(player);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();
        masterclassResultsContent = AddContent<MasterClassResultsContent>(GlobalVars.MasterClassResultsContentPath);
        SetContentPad(64, 64, 64, 94);
        base.openSound = GlobalVars.SoundTrainingComplete;
        DialogButton dialogButton = Utils.CreateDialogButton();
        dialogButton.Type = ButtonType.DialogBlue;
        dialogButton.Label.Alias = "profile";
        dialogButton.PlaySoundOnClick = false;
        EventDelegate.Add(dialogButton.Button.onClick, OnProfileClick);
        DialogButton[] buttons = new DialogButton[1] { dialogButton };
        AddButtons(buttons);
    }

    private void Init(Player player)
    {
        // Only perk training uses the perk title. Position and talent training both use the talent
        // title.
        Title = ((player.MasterClassType != MasterClassType.PERK_TRAINING) ? "new_talent_dialog_title" : "new_perk_dialog_title");
        masterclassResultsContent.Player = player;
    }

    private void OnProfileClick()
    {
        // Closes this dialog, then opens the profile of the same player in the players-list view.
        DestroyDialog();
        PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.PlayersList, masterclassResultsContent.Player);
    }
}

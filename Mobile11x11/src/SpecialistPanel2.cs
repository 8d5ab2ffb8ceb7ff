/*
 * One card in the defeat dialog. Each of the three Init methods sets the title, picture and
 * description, creates a button and binds its click handler. Every handler clears
 * DefeatInfoCanceled, so the next defeat dialog uses the 24-hour interval. It then opens the
 * matching screen and closes the dialog through Dlg.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class SpecialistPanel2 : MonoBehaviour
{
    [SerializeField]
    private SelravexUILabel titleLabel;

    [SerializeField]
    private UISprite picture;

    [SerializeField]
    private SelravexUILabel descriptionLabel;

    [SerializeField]
    private DialogButtonCreator buttonCreator;

    /// <summary>
    /// Each Init call creates a new button, so a panel should be initialised once.
    /// </summary>
    private DialogButton button;

    [System.NonSerialized]
    public DefeatDialog Dlg;
    
    public void InitTraining()
    {
        titleLabel.Alias = "menu_training";
        picture.spriteName = "coach";
        descriptionLabel.Alias = "training_descriptoin";
        button = buttonCreator.CreateButton();
        EventDelegate.Add(button.Button.onClick, OnTrainingClick);
    }
    
    public void InitMasterClass()
    {
        titleLabel.Alias = "menu_master_class";
        picture.spriteName = "veteran";
        descriptionLabel.Alias = "master_class_descriptoin";
        button = buttonCreator.CreateButton();
        EventDelegate.Add(button.Button.onClick, OnMasterClick);
    }
    
    public void InitTransfer()
    {
        titleLabel.Alias = "menu_transfer";
        picture.spriteName = "scout";
        descriptionLabel.Alias = "transfer_descriptoin";
        button = buttonCreator.CreateButton();
        EventDelegate.Add(button.Button.onClick, OnTransferClick);
    }


    void OnTrainingClick()
    {
        // Switches to the player list before destroying the dialog.
        Settings.Instance.DefeatInfoCanceled = false;
        GameManager.Instance.SetState(eGameState.E_PLAYER_LIST);
        Dlg.DestroyDialog();
        
    }
    
    void OnMasterClick()
    {
        // Opens the master class dialog before this dialog is destroyed.
        Settings.Instance.DefeatInfoCanceled = false;
        MasterClassDialog.Show();
        Dlg.DestroyDialog();
    }

    void OnTransferClick()
    {
        Settings.Instance.DefeatInfoCanceled = false;
        // Switches to the transfer screen, then closes the dialog.
        GameManager.Instance.SetState(eGameState.E_TRANSFER);
        Dlg.DestroyDialog();
    }
}

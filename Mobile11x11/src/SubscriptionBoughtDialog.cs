/*
 * Shows a dialog confirming a subscription purchase, with one green button that opens the quests
 * dialog. Show mounts the dialog and then hands the pack info to the content, which Awake has
 * already added, along with the frame and the button.
 */
using System;
using Selravex.Utils;
using Library11x11;
using UnityEngine;

public class SubscriptionBoughtDialog : MainDialog
{
    private SubscriptionBoughtContent subscriptionBoughtContent;
    
    public static void Show(Mobile11x11.PackInfo packInfo)
    {
        // The next line uses subscriptionBoughtContent, which is assigned only in Awake.
        SubscriptionBoughtDialog dialog = SelravexUIRoot.Instance.Mount<SubscriptionBoughtDialog>("subscription_bought_dialog");
        dialog.subscriptionBoughtContent.Init(packInfo);
    }
    
    protected override void Awake()
    {
        base.Awake();
        CreateDialog();
        Title = "subscription_title";
        ShowCloseButton(false);
        subscriptionBoughtContent = AddContent<SubscriptionBoughtContent>(GlobalVars.SubscriptionBoughtContentPath);
        // Padding values are passed in the order SetContentPad takes them.
        SetContentPad(60, 83, 60, 60);
        openSound = GlobalVars.SoundDialogOpen;
        DialogButton button = Utils.CreateDialogButton();
        button.Type = ButtonType.DialogGreen;
        button.Label.Alias = "quests_title";
        // A click calls GoToQuests, which opens the quests dialog through its static Show.
        EventDelegate.Add(button.Button.onClick, GoToQuests);
        DialogButton[] buttons = new DialogButton[] { button };
        AddButtons(buttons);
        AlwaysOnTop = true;
    }
    
    private void GoToQuests()
    {
        QuestsDialog.Show();
    }
}

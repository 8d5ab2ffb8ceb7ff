/*
 * Shows a level-up dialog for one manager level and, when it closes, passes control back to the
 * queue that shows the next one. Show stores the level in a static field before mounting, because
 * Awake builds the content from that field. DestroyDialog then fires the tutorial's main-GUI
 * trigger and asks ManagerNewLevelController for the next queued level.
 */
using Mobile11x11;
using UnityEngine;

public class ManagerLvlUpDialog : MainDialog
{
    private ManagerLvlUpDialogContent _content;

    private static int _lvl;

    public static ManagerLvlUpDialog Show(int lvl)
    {
        _lvl = lvl;
        UIRoot11x11.MountingInProcess = false;
        ManagerLvlUpDialog dialog = SelravexUIRoot.Instance.Mount<ManagerLvlUpDialog>("manager_up_lvl_dialog");
        UIRoot11x11.MountingInProcess = false;
        return dialog;
    }

    public override void DestroyDialog(GameObject go)
    {
        base.DestroyDialog(go);
        MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.MAIN_GUI);
        Singleton<ManagerNewLevelController>.Instance.ShowNextDialog();
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();

        Title = "manager_lvl_up_dialog_title";

        DialogButton button = Utils.CreateDialogButton();
        button.Type = ButtonType.DialogGreen;
        button.Label.Alias = "continue";
        button.CloseDialogOnClick = true;
        AddButtons(button);

        ShowCloseButton(false);

        _content =AddContent<ManagerLvlUpDialogContent>(GlobalVars.ManagerLvlUpDialogContentPath);
        // Reads the level stored by the most recent Show call, not a value passed to this
        // instance.
        _content.Init(_lvl);
        SetContentPad(20, 30, 60, 60);

        AlwaysOnTop = true;
    }
}

/*
 * Modal shown when a championship division ends. It has no close button, uses
 * ChampionshipFinishedContent as its body with wide side padding, and has a single green continue
 * button.
 */
using Mobile11x11;
public class ChampionshipFinishedDialog : MainDialog
{
    public static ChampionshipFinishedDialog Show()
    {
        return SelravexUIRoot.Instance.Mount<ChampionshipFinishedDialog>("championship_finished_dialog", null);
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();

        Title = "championship_finished_title";
        ShowCloseButton(false);
        AddContent<ChampionshipFinishedContent>(GlobalVars.ChampionshipFinishedPath);

        SetContentPad(150, 150, 80, 80);

        DialogButton continueButton = Utils.CreateDialogButton();
        continueButton.Type = ButtonType.DialogGreen;
        continueButton.Label.Alias = "continue";

        AddButtons(continueButton);
    }
}

/// <summary>
/// Dialog that mounts or raises the payments dialog, sets its title alias and fills it with
/// PaymentsContent.
/// </summary>
public class PaymentsDialog : MainDialog
{
    public static PaymentsDialog Show()
    {
        return Utils.MoveOnTopOrMount<PaymentsDialog>("payments_dialog");
    }

    protected override void Awake()
    {
        base.Awake();
        CreateDialog();

        Title = "payments_dialog_title";

        AddContent<PaymentsContent>(GlobalVars.PaymentsContentPath);
    }
}

using Mobile11x11;
using selrizo;

/// <summary>
/// Shown when an action lacks a free specialist: the specialist's card, with a button that leads
/// to hiring one more.
/// </summary>
public class InsufficientSpecDialog : MainDialog
{
	private InsufficientSpecContent _content;
	private SpecialistType _type;

	/// <summary>
	/// player is the injured player a doctor or surgeon is missing for; the card does not show it.
	/// Returns null if the dialog could not be mounted.
	/// </summary>
	public static InsufficientSpecDialog Show(SpecialistType type, Player player = null)
	{
		InsufficientSpecDialog dialog = SelravexUIRoot.Instance.Mount<InsufficientSpecDialog>("insufficient_spec_dialog");
		if (dialog != null)
		{
			dialog._type = type;
			// Before the content's Start, which reads the type once.
			dialog._content.SetType(type);
		}
		return dialog;
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "attention";
		_content = AddContent<InsufficientSpecContent>(GlobalVars.InsufficientSpecContentPath);
		SetContentPad(130, 130, 70, 100);

		DialogButton okButton = Utils.CreateDialogButton();
		okButton.Type = ButtonType.DialogBlue;
		okButton.Label.Alias = "ok";

		DialogButton hireButton = Utils.CreateDialogButton();
		hireButton.Type = ButtonType.DialogGreen;
		hireButton.Label.Alias = "hire";
		EventDelegate.Add(hireButton.Button.onClick, OnHireClick);

		AddButtons(okButton, hireButton);
	}

	/// <summary>
	/// The button closes the dialog too (a dialog button's default).
	/// </summary>
	private void OnHireClick()
	{
		BuySpecDialog.Show(_type);
	}
}

/*
 * Mounts the ads dialog and fills it with AdsContent, giving the content a reference back so it
 * can close the dialog.
 */
using Selravex;

public class AdsDialog : MainDialog
{
	private AdsContent _content;

	public static void Show()
	{
		SelravexUIRoot.Instance.Mount<AdsDialog>("ads_dialog", null);
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "send_ads_title";
		_content = AddContent<AdsContent>(GlobalVars.AdsContentPath);
		_content.Dlg = this;
		SetContentPad(50, 50, 50, 50);
    }
}

/*
 * Mounts the stadium info dialog, adds its content with padding, and uses the same fold/unfold
 * sound for opening and closing.
 */
using UnityEngine;

public class StadiumInfoDialog : MainDialog
{
	private StadiumInfoContent _stadiumInfoContent;

	public StadiumInfoDialog()
	{}

	public static void Show()
	{
		SelravexUIRoot.Instance.Mount<StadiumInfoDialog>("stadium_info_dialog");
	}

    protected override void Awake()
	{
		base.Awake();
		CreateDialog();

		Title = "info";

		_stadiumInfoContent = AddContent<StadiumInfoContent>(GlobalVars.StadiumInfoContentPath);
		SetContentPad(46,46,60,60);

		openSound = GlobalVars.SoundFoldUnfoldWindow;
		closeSound = GlobalVars.SoundFoldUnfoldWindow;
	}

}

/*
 * Mounts the leagues dialog by name; Awake builds the frame, the title key and the padded league
 * content.
 */
using Selravex.UI;
using UnityEngine;

public class LeagueInfoDialog : MainDialog
{
	public static void Show()
	{
		SelravexUIRoot.Instance.Mount<LeagueInfoDialog>("league_info_dialog");
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		base.Title = "leagues";
		AddContent<LeagueInfoContent>(GlobalVars.LeagueInfoContentPath);
		SetContentPad(20, 20, 30, 30);
	}
}

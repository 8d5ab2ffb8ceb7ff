/*
 * Dialog shown when the squad is full. It displays the TeamList size against MaxTeamSize, read
 * once in Awake, and offers one green button that closes the dialog and runs SellClick.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class MaxPlayerSlotsDialog : MainDialog {

	public static MaxPlayerSlotsDialog Show()
	{
		return SelravexUIRoot.Instance.Mount<MaxPlayerSlotsDialog>("max_player_slots");
	}

	protected override void Awake()
	{
		base.Awake();

		CreateDialog();
		Title = "not_enough_slots";
		MaxPlayerSlotsContent content = AddContent<MaxPlayerSlotsContent>(GlobalVars.MaxPlayerSlotsContentPath);
		content.Init(Globals.Instance.State.Team.TeamList.Count, Globals.Instance.State.Team.MaxTeamSize);
		var bonus = Utils.CreateDialogButton();
		bonus.Type = ButtonType.DialogGreen;
		EventDelegate.Add(bonus.Button.onClick, SellClick);
		bonus.CloseDialogOnClick = true;
		bonus.Label.Type = SelravexUILabel.Types.Bold;
		bonus.Label.text = Localization.Get("sale_players").String.ToUpper();
		bonus.Width = 650;
		AddButtons(bonus);
		SetContentPad(50, 50, 50, 50);
	}

	private void SellClick()
	{
 		// Closes any open player profile, then switches an already open TransferDialog to tab 1,
 		// or enters the transfer state with argument 1.
 		BaseDialog dialog = SelravexUIRoot.Instance.GetModuleComponent<PlayerProfileDialog>();
		if(dialog != null)
		{
			dialog.DestroyDialog(null);
		}
		dialog = SelravexUIRoot.Instance.GetModuleComponent<TransferDialog>();
		if(dialog != null)
		{
			(dialog as TransferDialog).SelectTab(1);
		}
		else
		{
			GameManager.Instance.SetState(eGameState.E_TRANSFER, 1);
		}
	}

}

/*
 * Shows a dialog for healing an injured player and keeps its buttons in step with game events.
 * Show mounts the dialog and calls Init, which picks the title, subscribes to specialist purchases
 * after a match and to injury-type changes for heavy injuries, then builds the buttons.
 * UpdateButtons chooses between a cancel/heal pair and a paid-heal plus specialists pair; the
 * paid-heal button is refreshed on every global timer tick. UpdateData and OnInjuryTypeChange
 * rebuild this state, and OnDestroy drops every subscription.
 */
using System;
using selrizo;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using Selravex.Utils;
using Mobile11x11;

public class HealPlayerDialog : MainDialog
{
	public static void Show(Player player, bool afterMatch = false)
	{
		var dialog = SelravexUIRoot.Instance.Mount<HealPlayerDialog>("heal_player_dialog");
		dialog.Init(player, afterMatch);
	}
	
	
	HealPlayerContent healPlayerContent;
	
	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "heal_player_title";
		healPlayerContent = AddContent<HealPlayerContent>(GlobalVars.HealPlayerContentPath);
		SetContentPad(50, 50, 66, 42);
		openSound = GlobalVars.SoundDialogOpen;
		// This listener is registered in Awake for the dialog's whole life; OnCurrentTimerEnd
		// ignores events for any other player.
		EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, OnCurrentTimerEnd);
	}
	
	void Init(Player player, bool afterMatch)
	{
		ShowCloseButton(afterMatch);
		if (afterMatch)
		{
			Title = "injury_player_title";
			EventManager.Instance.addEventListener(InGameEvent.SFS_BUY_SPECIALIST, UpdateData);
		}
		healPlayerContent.Init(this, player, afterMatch);
		if (healPlayerContent.Player.Injury == selrizo.InjuryType.HEAVY)
			EventManager.Instance.addEventListener(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, OnInjuryTypeChange);
		UpdateButtons();
	}
	
	void UpdateButtons()
	{
		// Проверка наличия Хирурга для лечения
		var CkHealWithoutspeciailst = true;
		if (healPlayerContent.AfterMatch)
		{
			eShopProblems Problem;
			CkHealWithoutspeciailst = Globals.Instance.CkPlayerHealAvailabilityBySpec (healPlayerContent.Player, out Problem);
		}
		
		// The old tick listener and buttons are removed first, so repeated calls from UpdateData
		// do not stack handlers or duplicate buttons.
		GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateHealButton);
		if (buttons != null)
		{
			foreach (var button in buttons)
				NGUITools.Destroy(button.gameObject);
		}
		
		if (CkHealWithoutspeciailst)
		{
			var cancel = Utils.CreateDialogButton();
			cancel.Type = ButtonType.DialogBlue;
			cancel.Label.Alias = "cancel";
			
			var heal = Utils.CreateDialogButton();
			heal.Type = ButtonType.DialogGreen;
			heal.Label.Alias = "heal";
			heal.CloseDialogOnClick = false;
			EventDelegate.Add(heal.Button.onClick, HealPlayer);
			
			AddButtons(cancel, heal);
		}
		else
		{
			var specialists = Utils.CreateDialogButton();
			specialists.Type = ButtonType.DialogBlue;
			specialists.Label.Alias = "specialists_dialog_title";
			specialists.CloseDialogOnClick = false;
			EventDelegate.Add(specialists.Button.onClick, ShowSpecialists);
			
			// Полное выздоровление
			var heal = Utils.CreateDialogButton();
			heal.Type = ButtonType.DialogGreen;
			heal.Label.Alias = "string_image_value58";
			heal.CloseDialogOnClick = false;
			EventDelegate.Add(heal.Button.onClick, HealPlayer);
			
			// Heal is passed first because UpdateHealButton writes to buttons[0].
			AddButtons(heal, specialists);
			
			UpdateHealButton();
			GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdateHealButton);
		}
		
	}
	
	void ShowSpecialists()
	{
		SpecialistsDialog.Show();
	}
	
	void HealPlayer()
	{
		eShopProblems problem = eShopProblems.E_NONE;
		int cost;
		// On success the request is sent and the dialog closes; on failure problem holds flags,
		// which are tested bitwise below.
		if (Globals.Instance.CkPlayerHealAvailabilityByCost(healPlayerContent.Player, out problem,out cost))
		{
			SFSllxll.Instance.HealInjuryRequest(healPlayerContent.Player);
			DestroyDialog();
		}
		else
		{
			if ((problem & eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) != 0)
			{
				// HealPlayer is handed to the resource dialog as its callback, so the same cost
				// check can run again from there.
				NotEnoughResourcesDialog dialog = NotEnoughResourcesDialog.Show(eCurrency.E_MONEY, cost, "not_enough_resources_money_heal_text", HealPlayer);
				dialog.openSound = null;
			}
			else
			{
				Utils.ShowProblemDialog(problem);
			}
		}
	}
	
	void UpdateHealButton(CallEventArgs args = null)
	{
		// Fills the heal label with the time left, an icon name and the finish-healing cost; it is
		// called on each tick to keep the countdown current.
		buttons[0].Label.Format(Utils.FormatTime(healPlayerContent.Player.InjuryTimeLeft), "booster_icon_big", healPlayerContent.Player.FinishHealingCost);
	}
	
	void OnCurrentTimerEnd(CallEventArgs args)
	{
		if (args.Content == healPlayerContent.Player)
			DestroyDialog();
	}
	
	void OnInjuryTypeChange(CallEventArgs arg)
	{
		if (arg.Content == healPlayerContent.Player)
		{
			// The handler unsubscribes at once, so only the first injury-type change for this
			// player is handled.
			EventManager.Instance.removeEventListener(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, OnInjuryTypeChange);
			
			eShopProblems problem = eShopProblems.E_NONE;
			if (Globals.Instance.CkPlayerHealAvailabilityBySpec (healPlayerContent.Player, out problem))
			{
				if (healPlayerContent.AfterMatch)
					UpdateData(null);
				else
					healPlayerContent.UpdateCount();
			}
			else
			{
				if (healPlayerContent.AfterMatch)
					UpdateData(null);
				else
				{
					DestroyDialog();
					Utils.ShowProblemDialog(problem, param: healPlayerContent.Player);
				}
			}
		}
	}
	
	void UpdateData(CallEventArgs args)
	{
		// A null argument forces a refresh, as OnInjuryTypeChange uses it; a purchase triggers a
		// refresh only for doctors or surgeons.
		if ((args == null) || ((args.Content as PurchaseSpecialist).specialist == SpecialistType.DOCTOR) || ((args.Content as PurchaseSpecialist).specialist == SpecialistType.SURGEON))
		{
			healPlayerContent.UpdateData();
			UpdateButtons();
			// The buttons were rebuilt, so the table layout and the dialog size are recalculated.
			dialogScript.ButtonsTable.Reposition();
			UpdateSize();
		}
	}
	
	protected override void OnDestroy()
	{
		// Every handler that Init, Awake or UpdateButtons may have registered is removed here,
		// whether or not it was actually added.
		EventManager.Instance.removeEventListener(InGameEvent.SFS_BUY_SPECIALIST, UpdateData);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, OnCurrentTimerEnd);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, OnInjuryTypeChange);
		GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateHealButton);
		
		base.OnDestroy();
	}
}

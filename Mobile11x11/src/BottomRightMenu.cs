/*
 * Drives the bottom-right menu buttons. Start attaches notification counters to the achievement
 * and matches buttons and subscribes to alliance events, and the Show methods open the dialog or
 * screen that each button leads to. The alliance icon is greyed out while the local alliance is
 * not initialised, and each of the listed alliance events checks that again. Awake publishes the
 * instance through Instance, so other code can only reach it after Awake has run.
 */
using UnityEngine;
using Selravex;
using Mobile11x11;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using System;

public class BottomRightMenu : Module11x11
{
	// Singleton
	private static BottomRightMenu _instance;
	public static BottomRightMenu Instance
	{
		get
		{
			return _instance;
		}
	}

	public UIButton Alliance;
	public UIButton Achivement;
	public UIButton Matches;

	private void Awake()
	{
		_instance = this;
	}

	private void Start()
	{
		// Quests notification
		NotificationCntr notification = SelravexUtils.AddChild<NotificationCntr>(Achivement.gameObject, GlobalVars.NotificationCntrPath);
		// The counter gets the next free depth under the button, so it draws above the button's
		// own widgets.
		SelravexUtils.AdjustDepth(notification.gameObject, NGUITools.CalculateNextDepth(Achivement.gameObject), true);
		notification.transform.localPosition = new Vector3(-80f, 75f);
		notification.Type = NotificationCntr.eCounterType.QuestAndAchievement;

		// PvP notification
		notification = SelravexUtils.AddChild<NotificationCntr>(Matches.gameObject, GlobalVars.NotificationCntrPath);
		SelravexUtils.AdjustDepth(notification.gameObject, NGUITools.CalculateNextDepth(Matches.gameObject), true);
		notification.transform.localPosition = new Vector3(-258f, 81f);
		notification.Type = NotificationCntr.eCounterType.PvPTournament;

		// Any of these alliance changes may change whether the player has an alliance, so each one
		// re-runs the grayscale check. The same list is passed to removeEventListener in
		// OnDestroy.
		EventManager.Instance.addEventListener(
			new InGameEvent[] {
				InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, 
				InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED,
				InGameEvent.UI_ALLIANCE_UPDATED,
				InGameEvent.UI_ALLIANCE_MEBMERS_UPDATE,
				InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE,
				InGameEvent.UI_YOU_WAITING_TO_APPROVE,
				InGameEvent.UI_YOU_LEAVE_ALLIANCE,
				InGameEvent.SFS_ALLIANCE_WAS_CREATED	
			},
			OnAllianceStateChanged);

		// Sets the starting state before any event has fired: grey while the player has no
		// initialised alliance.
		Alliance.transform.FindChild("Icon").GetComponent<Selravex.UI.SelravexUISprite>().SetGrayscale(!Globals.Instance.State.Alliance.Local.IsInited);
	}

	protected override void OnDestroy()
	{
		// Uses the same event array as Start, so each subscription made there is removed.
		EventManager.Instance.removeEventListener(
			new InGameEvent[] {
				InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, 
				InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED,
				InGameEvent.UI_ALLIANCE_UPDATED,
				InGameEvent.UI_ALLIANCE_MEBMERS_UPDATE,
				InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE,
				InGameEvent.UI_YOU_WAITING_TO_APPROVE,
				InGameEvent.UI_YOU_LEAVE_ALLIANCE,
				InGameEvent.SFS_ALLIANCE_WAS_CREATED	
			},
			OnAllianceStateChanged);
		base.OnDestroy();
	}

	// Menu buttons handlings

	/*** Alliance ***/

	public void ShowAlliance()
	{
		// A player with an alliance goes to its management dialog if admin or owner, or to the own
		// alliance's profile for any other role. A player without one sees the join dialog, or,
		// when joining is unavailable, the map selects the guild house instead.
		if (Globals.Instance.State.Alliance.Local.IsInited)
		{
			if (Globals.Instance.State.Alliance.Role == eAllianceRoles.E_ADMIN ||
			    Globals.Instance.State.Alliance.Role == eAllianceRoles.E_OWNER)
			{
				AllianceDialog.Show();
			}
			else
			{
				AllianceProfileDialog.Show(Globals.Instance.State.Alliance.Local.ID);
			}
		}
		else
		{
			if (Globals.Instance.IsJoinAllianceAvailable())
			{
				JoinAllianceDialog.Show();
			}
			else
			{
				Building guild = Globals.Instance.State.GetBuilding(eBuildingType.GUILD_HOUSE);
				CenterMenu.Instance.SelectBuilding(guild);
			}
		}
	}

	/*** Quests ***/

	public void ShowQuests()
	{
		QuestsDialog.Show();
	}

	/*** Settings ***/

	public void ShowSettings()
	{
		SettingsDialog.Show();
	}

	/*** Team Builder ***/

	public void ShowTeamBuilder()
	{
		// While the player is in a tournament the button opens the tournament view; otherwise the
		// game state switches to the match centre.
		if (Globals.Instance.State.PvPTournamentManager.IsInTournament)
		{
			Utils.ShowPvPTournament();
		}
		else
		{
			GameManager.Instance.SetState(eGameState.E_MATCH_CENTRE, null);
		}
	}

	private void OnAllianceStateChanged(CallEventArgs args)
	{
		Alliance.transform.FindChild("Icon").GetComponent<Selravex.UI.SelravexUISprite>().SetGrayscale(!Globals.Instance.State.Alliance.Local.IsInited);
	}

}

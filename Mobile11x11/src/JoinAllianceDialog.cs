/*
 * Mounts the join-alliance dialog by name, adds the JoinAllianceContent list under the
 * join_alliance_title title, and closes the dialog once the player is accepted into an alliance.
 */
using Selravex.UI;
using UnityEngine;


public class JoinAllianceDialog : MainDialog
{

	public static void Show()
	{
		SelravexUIRoot.Instance.Mount ("join_alliance_dialog");
	}
	
	public void Awake()
	{
		base.Awake();
		
		CreateDialog();
		Title = "join_alliance_title";

		AddContent<JoinAllianceContent>(GlobalVars.JoinAllianceContent);
		
		EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinSuccess);
	}
	
	void OnDestroy()
	{
		base.OnDestroy();
		
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinSuccess);
	}
	
	void OnJoinSuccess(ExtentionBehaviour.CallEventArgs arg)
	{
		DestroyDialog();
	}
}

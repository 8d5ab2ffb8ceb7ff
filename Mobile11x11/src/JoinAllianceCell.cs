/*
 * Renders one alliance row in the join list and runs the join flow for it. Setting Data fills the
 * logo, flag, title, level, member count and rating, then picks one of four states. A row whose ID
 * matches the local alliance gets a green cancel_approve button that leaves. A manager level below
 * the minimum shows the required level. A full alliance shows the full label. Otherwise a blue
 * join button appears. The cell reapplies Data whenever membership events fire. OnJoinClick adds
 * listeners for the reply events, and each reply handler removes all of them through RemoveEvents.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;
using Selravex;

public class JoinAllianceCell : MonoBehaviour
{
	[SerializeField]
	private Flag		_flag;
	[SerializeField]
	private SelravexUILabel	_title;
	[SerializeField]
	private SelravexUILabel	_level;
	[SerializeField]
	private SelravexUILabel	_members;
	[SerializeField]
	private SelravexUILabel	_rating;
	[SerializeField]
	private DialogButtonCreator _join;
	/// <summary>
	/// Built in Awake from _join; the Data setter relies on it.
	/// </summary>
	private DialogButton	_joinButton;
	[SerializeField]
	private GameObject	_needMgrLevel;
	[SerializeField]
	private SelravexUILabel	_mgrLevel;
	[SerializeField]
	private SelravexUILabel	_allianceFull;

	/// <summary>
	/// Created in Awake, so Data must not be set before Awake has run.
	/// </summary>
	private AllianceLogo _logo;
	private AllianceInfo _data;
	
	public AllianceInfo Data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
			_logo.LogoType = _data.Emblem.Type;
			// Slots 0, 1 and 2 are background, primary and secondary, the same order
			// CreateAllianceDialogContent uses.
			_logo.SetColor(0, _data.Emblem.BackgroundColor);
			_logo.SetColor(1, _data.Emblem.PrimaryColor);
			_logo.SetColor(2, _data.Emblem.SecondaryColor);
			_flag.CountryID = _data.CountryID;
			_title.text = _data.Title;
			_level.Format(_data.Level);
			// For example, 12 members at a level whose maximum is 20 shows "12/20".
			_members.text = _data.MembersCount + "/" + Globals.Instance.Parms.AllianceParam.MaxMembers(_data.Level);
			_rating.text = _data.Points.ToString();

			// The branches are checked in order and the first match wins, so a row for the local
			// alliance shows the cancel button even when it is full.
			if(Globals.Instance.State.Alliance.Local.ID == _data.ID)
			{
				_joinButton.gameObject.SetActive(true);
			    _joinButton.Type = ButtonType.DialogGreen;
				_joinButton.Label.Alias = "cancel_approve";
				// EventDelegate.Set replaces the click handlers instead of adding one, so
				// reapplying Data does not stack handlers.
				EventDelegate.Set(_joinButton.Button.onClick, CancelApprove);
				_needMgrLevel.SetActive(false);
				_allianceFull.gameObject.SetActive(false);
			}
			else if (Globals.Instance.State.ManagerLevel < _data.MinManagerLevel)
			{
				_joinButton.gameObject.SetActive(false);
				_needMgrLevel.SetActive(true);
				_mgrLevel.text = _data.MinManagerLevel.ToString();
				_allianceFull.gameObject.SetActive(false);
			}
			else if (_data.MembersCount >= Globals.Instance.Parms.AllianceParam.MaxMembers(_data.Level))
			{
				_joinButton.gameObject.SetActive(false);
				_needMgrLevel.SetActive(false);
				_allianceFull.gameObject.SetActive(true);
			}
			else
			{
				_joinButton.gameObject.SetActive(true);
			    _joinButton.Type = ButtonType.DialogBlue;
				_joinButton.Label.Alias = "join_the_guild";
				EventDelegate.Set(_joinButton.Button.onClick, OnJoinClick);
				_needMgrLevel.SetActive(false);
				_allianceFull.gameObject.SetActive(false);
			}
		}
	}
	
	void Awake()
	{
		_joinButton	= _join.CreateButton();
		_logo		= SelravexUtils.AddChild<AllianceLogo>(gameObject, GlobalVars.AllianceLogoPath);
		_logo.BgType = AllianceLogo.BackgroundType.Square;
		_logo.SetSize(212);
		_logo.transform.localPosition = new Vector3(-670, 2);
		
		// Each of these events reapplies the current data, so the row's state follows membership
		// changes.
		EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WAITING_TO_APPROVE, UpdateData);
		EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, UpdateData);
		EventManager.Instance.addEventListener(InGameEvent.UI_YOU_LEAVE_ALLIANCE, UpdateData);
		EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, UpdateData);
	}

	void UpdateData(ExtentionBehaviour.CallEventArgs args)
	{
		// Runs the Data setter again with the same info; the event args are ignored.
		Data = _data;
	}
	
	void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAITING_TO_APPROVE, OnWaitToApprove);
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinSuccess);
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAITING_TO_APPROVE, UpdateData);
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, UpdateData);
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_LEAVE_ALLIANCE, UpdateData);
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, UpdateData);
	}
	
	/// <summary>
	/// If the local alliance is already initialised, only a message naming it appears. Otherwise
	/// the reply listeners are added and the join request is sent.
	/// </summary>
	public void OnJoinClick()
	{
		var localAlliance = Globals.Instance.State.Alliance;
		if(localAlliance.Local.IsInited)
		{
			var msgDialog = Utils.ShowMessageDialog(string.Empty, localAlliance.Local.WaitingForApprove ? "alliance_already_waiting_approve" : "alliance_already_join");
			msgDialog.Label.Format(localAlliance.Local.Title);
		}
		else
		{
			// One listener per possible reply; each handler calls RemoveEvents, so all four go
			// once the first reply arrives.
			EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WAITING_TO_APPROVE, OnWaitToApprove);
			EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinSuccess);
			EventManager.Instance.addEventListener(InGameEvent.UI_MAX_MEMBERS_LIMIT, OnJoinErrorFull);
			EventManager.Instance.addEventListener(InGameEvent.UI_PLAYER_ALREADY_IN_ALLIANCE, OnJoinErrorAlreadyInAlliance);
			Globals.Instance.State.Alliance.JoinToAlliance(_data.ID);
		}
	}
	
	public void OnCellClick()
	{
		AllianceProfileDialog.Show(_data.ID);
	}

	public void CancelApprove()
	{
		Globals.Instance.State.Alliance.LeaveFromAlliance();
	}
	
	/// <summary>
	/// Shows the profile, drops the reply listeners, redraws this row and clears MountingInProcess
	/// before showing the message.
	/// </summary>
	void OnWaitToApprove(ExtentionBehaviour.CallEventArgs arg)
	{
		AllianceProfileDialog.Show(_data.ID);
		RemoveEvents();
		UpdateData(null);
		UIRoot11x11.MountingInProcess = false;
		Utils.ShowMessageDialog(string.Empty, "join_message_approve");
	}
	
	void OnJoinSuccess(ExtentionBehaviour.CallEventArgs arg)
	{
		AllianceProfileDialog.Show(_data.ID);
		RemoveEvents();
		UpdateData(null);
		UIRoot11x11.MountingInProcess = false;
		var msgDialog = Utils.ShowMessageDialog(string.Empty, "join_message");
		msgDialog.Label.Format(_data.Title);
	}

	void OnJoinErrorFull(ExtentionBehaviour.CallEventArgs arg)
	{
		RemoveEvents();
		// Raising the local count to the cap makes the redraw take the full branch.
		_data.MembersCount = Globals.Instance.Parms.AllianceParam.MaxMembers(_data.Level);
		UpdateData(null);
		Utils.ShowMessageDialog("error", "alliance_full");
	}
	
	void OnJoinErrorAlreadyInAlliance(ExtentionBehaviour.CallEventArgs arg)
	{
		// Only the listeners are removed and a message shown; the row is not redrawn.
		RemoveEvents();
		Utils.ShowMessageDialog("error", "user_already_in_alliance");
	}

	private void RemoveEvents()
	{
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAITING_TO_APPROVE, OnWaitToApprove);
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinSuccess);
		EventManager.Instance.removeEventListener(InGameEvent.UI_MAX_MEMBERS_LIMIT, OnJoinErrorFull);
		EventManager.Instance.removeEventListener(InGameEvent.UI_PLAYER_ALREADY_IN_ALLIANCE, OnJoinErrorAlreadyInAlliance);
	}
}

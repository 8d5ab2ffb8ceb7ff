/*
 * One row in an alliance member or applicant list. Awake creates four buttons, each given
 * UIDragScrollView so drags over them scroll the list. Setting Data fills the labels and picks the
 * buttons: members get a role label, a rating and roles and remove buttons unless protected, and
 * applicants get accept and reject. The handlers send requests through the alliance state.
 * UpdateData reapplies Data, which the role dialog calls after changing the role.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;
using selrizo;


public class AllianceUserCell : MonoBehaviour
{
	[SerializeField] private Flag _flag;
	[SerializeField] private SelravexUILabel _teamName;
	[SerializeField] private SelravexUILabel _role;
	[SerializeField] private SelravexUILabel _mgrLevel;
	[SerializeField] private GameObject _teamLevelObj;
	[SerializeField] private SelravexUILabel _teamLevel;
	[SerializeField] private GameObject _ratingObj;
	[SerializeField] private SelravexUILabel _rating;

    [SerializeField] private DialogButtonCreator _rolesBtnCreator;
    [SerializeField] private DialogButtonCreator _removeBtnCreator;
    [SerializeField] private DialogButtonCreator _acceptBtnCreator;
    [SerializeField] private DialogButtonCreator _rejectBtnCreator;

    private DialogButton _rolesButton;
    private DialogButton _removeMemberButton;
    private DialogButton _acceptButton;
    private DialogButton _rejectButton;

    private CommonUserInfo _data;

    public DialogButton AcceptButton
    {
        get
        {
            return _acceptButton;
        }
    }

    public DialogButton RejectButton
    {
        get
        {
            return _rejectButton;
        }
    }

    void Awake()
    {
        _rolesButton = _rolesBtnCreator.CreateButton();
        _rolesButton.gameObject.AddComponent<UIDragScrollView>();

        _removeMemberButton = _removeBtnCreator.CreateButton();
        _removeMemberButton.gameObject.AddComponent<UIDragScrollView>();

        _acceptButton = _acceptBtnCreator.CreateButton();
        _acceptButton.gameObject.AddComponent<UIDragScrollView>();

        _rejectButton = _rejectBtnCreator.CreateButton();
        _rejectButton.gameObject.AddComponent<UIDragScrollView>();
    }

	public CommonUserInfo Data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
			_flag.CountryID = _data.CountryId;
			_teamName.text = _data.DisplayName;
			_mgrLevel.text = _data.ManagerLevel.ToString();
			_teamLevel.text = _data.Level.ToString();
            if (_data.IsMember)
            {
                _role.Alias = _data.Role.Alias();
                // Member rows place the team level at a fixed x.
                _teamLevelObj.transform.localPosition = new Vector3(-494.5f, _teamLevelObj.transform.localPosition.y);
                _ratingObj.SetActive(true);
                _rating.text = _data.Rating.ToString();
                // Roles and remove are hidden for the owner, for the local user's own row, and for
                // admin rows when the local user is an admin. A local admin viewing a moderator
                // sees both buttons, but viewing another admin sees neither.
                if (_data.Role == eAllianceRoles.E_OWNER || _data.PlayerId == SFSConnection.Instance.UserData.UserID || (_data.Role == eAllianceRoles.E_ADMIN && Singleton<Globals>.Instance.State.Alliance.Role == eAllianceRoles.E_ADMIN))
                {
                    _rolesButton.gameObject.SetActive(false);
                    _removeMemberButton.gameObject.SetActive(false);
                }
                else
                {
                    _rolesButton.gameObject.SetActive(true);
                    _removeMemberButton.gameObject.SetActive(true);
                }

                _acceptButton.gameObject.SetActive(false);
                _rejectButton.gameObject.SetActive(false);
            }
            else
            {
                _rolesButton.gameObject.SetActive(false);
                _removeMemberButton.gameObject.SetActive(false);
                _acceptButton.gameObject.SetActive(true);
                _rejectButton.gameObject.SetActive(true);
            }
		}
	}

    public void OnRolesClick()
    {
        // Passes this cell so the dialog can write back the role and call UpdateData.
        AllianceSelectRoleDialog.Show(this);
    }

    public void OnRemoveMemberClick()
    {
        // The member is removed only after the approval dialog is confirmed.
        Utils.ShowApprovalDialog(string.Empty, "remove_alliance_member_message", "ok", ApprovalRemove, "cancel");
    }

    public void OnAcceptClick()
    {
        Singleton<Globals>.Instance.State.Alliance.ApproveJoining(_data.PlayerId, selrizo.ReplyToJoin.APPROVED);
    }

    public void OnRejectClick()
    {
        Singleton<Globals>.Instance.State.Alliance.ApproveJoining(_data.PlayerId, selrizo.ReplyToJoin.REJECTED);
    }

    void ApprovalRemove()
    {
        Singleton<Globals>.Instance.State.Alliance.RemoveUserFromAlliance(_data.PlayerId);
    }

    /// <summary>
    /// Runs the Data setter again with the same object, so labels and buttons reflect changes made
    /// to it.
    /// </summary>
    public void UpdateData()
    {
        Data = _data;
    }
}

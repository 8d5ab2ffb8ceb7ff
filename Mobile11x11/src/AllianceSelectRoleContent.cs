/*
 * Body of the role-choice dialog for one alliance member. Setting Data shows the player's flag and
 * name, lights the pin for their current role and starts SelectedRole at that role. Each click
 * handler leaves only its own pin visible and sets SelectedRole. The dialog compares SelectedRole
 * with the stored role when saving.
 */
using UnityEngine;
using Selravex.UI;
using selrizo;



public class AllianceSelectRoleContent : MonoBehaviour
{
    [SerializeField] private Flag _flag;
	[SerializeField] private SelravexUILabel _teamName;
    [SerializeField] private SelravexUISprite _pin1;
    [SerializeField] private SelravexUISprite _pin2;
    [SerializeField] private SelravexUISprite _pin3;
    [SerializeField] private SelravexUILabel _role1;
    [SerializeField] private SelravexUILabel _role2;
    [SerializeField] private SelravexUILabel _role3;

    public eAllianceRoles SelectedRole;

    private AllianceUserCell _cell;

    public AllianceUserCell Data
    {
        get
        {
            return _cell;
        }
       
        set
        {
            _cell = value;
            _flag.CountryID = _cell.Data.CountryId;
			_teamName.text = _cell.Data.DisplayName;

            // The setter only switches a pin on and never switches the others off. Owner and
            // applicant roles light no pin.
            switch (_cell.Data.Role)
            {
                case eAllianceRoles.E_MEMBER:
                    _pin1.gameObject.SetActive(true);
                    break;
                case eAllianceRoles.E_ADMIN:
                    _pin2.gameObject.SetActive(true);
                    break;
                case eAllianceRoles.E_MODERATOR:
                    _pin3.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }

            // Starting from the current role means that saving without a click sends no change.
            SelectedRole = _cell.Data.Role;
		}
	}

    public void OnMemberClick()
    {
        _pin1.gameObject.SetActive(true);
        _pin2.gameObject.SetActive(false);
        _pin3.gameObject.SetActive(false);
        SelectedRole = eAllianceRoles.E_MEMBER;
    }

    public void OnAdminClick()
    {
        _pin1.gameObject.SetActive(false);
        _pin2.gameObject.SetActive(true);
        _pin3.gameObject.SetActive(false);
        SelectedRole = eAllianceRoles.E_ADMIN;
    }

    public void OnModerClick()
    {
        _pin1.gameObject.SetActive(false);
        _pin2.gameObject.SetActive(false);
        _pin3.gameObject.SetActive(true);
        SelectedRole = eAllianceRoles.E_MODERATOR;
    }
}

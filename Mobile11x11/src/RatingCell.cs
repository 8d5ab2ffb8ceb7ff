/*
 * Renders one alliance row in the rating list. Awake creates a square alliance logo of size 212 at
 * the logoPos marker. The Data setter uses that logo, so Data must be set after Awake. Init fills
 * the row, sets its rank medal and highlights the player's own alliance.
 */
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class RatingCell : MonoBehaviour
{
	[SerializeField]
	private Flag _flag;

	[SerializeField]
	private SelravexUILabel _title;

	[SerializeField]
	private SelravexUILabel indexLbl;

	[SerializeField]
	private UISprite indexBg;

	[SerializeField]
	private SelravexUILabel _members;

	[SerializeField]
	private SelravexUILabel _rating;

	public Transform logoPos;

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
			// Logo colour slots 0, 1 and 2 take the emblem's background, primary and secondary
			// colours.
			_logo.LogoType = _data.Emblem.Type;
			_logo.SetColor(0, _data.Emblem.BackgroundColor);
			_logo.SetColor(1, _data.Emblem.PrimaryColor);
			_logo.SetColor(2, _data.Emblem.SecondaryColor);
			_flag.CountryID = _data.CountryID;
			_title.text = _data.Title;
			// Members are shown against the cap for the alliance level, for example "12/30".
			_members.text = string.Concat(_data.MembersCount, "/", Singleton<Globals>.Instance.Parms.AllianceParam.MaxMembers(_data.Level));
			_rating.text = _data.Points + string.Empty;
		}
	}

	public void Init(AllianceInfo data, int number, Color selectColor)
	{
		Data = data;
		SetIndex(number);
		// A player with no alliance has a null Local, and no row is highlighted.
		if (Singleton<Globals>.Instance.State.Alliance.Local != null && data.ID == Singleton<Globals>.Instance.State.Alliance.Local.ID)
		{
			GetComponent<UISprite>().color = selectColor;
		}
	}

	private void SetIndex(int index)
	{
		indexLbl.text = index + string.Empty;
		indexBg.gameObject.SetActive(true);
		// Ranks 1 to 3 get medal backgrounds and others hide it, the same as in the league member
		// cell.
		switch (index)
		{
		case 1:
			indexBg.spriteName = "gold_bkg";
			break;
		case 2:
			indexBg.spriteName = "silver_bkg";
			break;
		case 3:
			indexBg.spriteName = "bronze_bkg";
			break;
		default:
			indexBg.gameObject.SetActive(false);
			break;
		}
	}

	private void Awake()
	{
		_logo = SelravexUtils.AddChild<AllianceLogo>(base.gameObject, GlobalVars.AllianceLogoPath);
		_logo.BgType = AllianceLogo.BackgroundType.Square;
		_logo.SetSize(212);
		_logo.transform.localPosition = logoPos.localPosition;
	}
}

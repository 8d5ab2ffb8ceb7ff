/*
 * Renders one member row in the league list. Awake places a shirt at the marker's spot. SetData
 * fills the rank, shirt, level, top11, points, name, VIP badge and alliance, and it tints the row
 * and returns true for the logged-in user.
 */
using selrizo.pvp;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class MyLeagueUserCell : MonoBehaviour
{
	public Transform shirtPos;

	public UISprite indexBg;

	public UISprite vipSp;

	public SelravexUILabel indexLbl;

	public SelravexUILabel nameLbl;

	public SelravexUILabel allianceLbl;

	public SelravexUILabel managerLvlLbl;

	public SelravexUILabel top11Lbl;

	public SelravexUILabel cupsCountLbl;

	protected ShirtCell shirtCell;

	private void Awake()
	{
		shirtCell = SelravexUtils.AddChild<ShirtCell>(base.gameObject, GlobalVars.ShirtCellPath);
		// Only x and y are copied, so the shirt sits at z = 0.
		shirtCell.transform.localPosition = new Vector3(shirtPos.localPosition.x, shirtPos.localPosition.y);
	}

	public bool SetData(PvPLeagueMember member, int index, Color selectColor)
	{
		SetIndex(index);
		shirtCell.SetData(member.tshirt, false);
		managerLvlLbl.text = member.manager_level + string.Empty;
		top11Lbl.text = member.top11 + string.Empty;
		cupsCountLbl.text = member.league_points + string.Empty;
		nameLbl.text = member.team_name;
		if (member.vip_level > 0)
		{
			// The VIP sprite is named by the level number itself; without VIP the badge is hidden.
			vipSp.spriteName = member.vip_level + string.Empty;
		}
		else
		{
			vipSp.gameObject.SetActive(false);
		}
		if (string.IsNullOrEmpty(member.alliance_title))
		{
			allianceLbl.enabled = false;
		}
		else
		{
			allianceLbl.text = member.alliance_title;
			// With an alliance title the name moves up to y = 23, giving two stacked lines.
			nameLbl.gameObject.transform.localPosition = new Vector3(nameLbl.gameObject.transform.localPosition.x, 23f);
		}
		if (member.profile_id == SFSllxll.Instance.UserData.UserID)
		{
			GetComponent<UISprite>().color = selectColor;
			return true;
		}
		return false;
	}

	private void SetIndex(int index)
	{
		indexLbl.text = index + string.Empty;
		indexBg.gameObject.SetActive(true);
		// Ranks 1 to 3 get gold, silver and bronze backgrounds, and every other rank hides the
		// background.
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
}

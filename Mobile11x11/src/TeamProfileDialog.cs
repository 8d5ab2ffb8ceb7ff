/*
 * Opens a team profile dialog whose title shows the team name with a country flag to its left. The
 * body is a TeamProfileContent filled from the same TeamInfo. Show sets the title first and then
 * the content, which Awake has added.
 */
using Library11x11;
using Mobile11x11;
using Selravex;
using Selravex.Utils;
using UnityEngine;

public class TeamProfileDialog : MainDialog
{
	private TeamProfileContent _teamProfileContent;

	/// <summary>
	/// Gap between the flag and the title text. It is used both to place the flag and to shift the
	/// label.
	/// </summary>
	public float FlagOffset = 25f;

	public static void Show(TeamInfo info)
	{
		TeamProfileDialog teamProfileDialog = SelravexUIRoot.Instance.Mount<TeamProfileDialog>("team_profile_dialog");
		if (teamProfileDialog != null)
		{
			teamProfileDialog.UpdateTitle(info);
			teamProfileDialog._teamProfileContent.TeamInfo = info;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		base.CreateDialog();
		this._teamProfileContent = base.AddContent<TeamProfileContent>(GlobalVars.TeamProfileContentPath);
		base.SetContentPad(10, 10, 10, 10);
	}

	private void UpdateTitle(TeamInfo info)
	{
		base.TitleText = info.UIName;
		FlagCell flagCell = SelravexUtils.AddChild<FlagCell>(this.TitleLabel.gameObject, GlobalVars.FlagCellPath);
		flagCell.SetId(info.CountryID);
		Vector3 localPosition = new Vector3(0f, 2f, 1f);
		// The flag's X is minus (half the label width plus the flag width plus the offset).
		// Example: label 200, flag 40, offset 25 gives x = -(100 + 40 + 25) = -165.
		localPosition.x = -(this.TitleLabel.width * 0.5f + (float)flagCell.FlagSprite.width + this.FlagOffset);
		flagCell.transform.localPosition = localPosition;
		BoxCollider componentInChildren = flagCell.GetComponentInChildren<BoxCollider>();
		// Moves the collider centre to half its width, so the box spans from the flag's origin to
		// the right.
		componentInChildren.center = new Vector2(componentInChildren.size.x / 2f, componentInChildren.center.y);
		localPosition = this.TitleLabel.transform.localPosition;
		// Shifts the label right by half of flag plus gap, so the flag and label stay centred as a
		// group. With the numbers above the shift is (40 + 25) / 2 = 32.5.
		localPosition.x += ((float)flagCell.FlagSprite.width + this.FlagOffset) * 0.5f;
		this.TitleLabel.transform.localPosition = localPosition;
	}
}

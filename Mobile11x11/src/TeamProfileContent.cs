/*
 * Renders a team preview: a player grid, the team name, the team skill value, and a small avatar
 * for each player placed on a pitch sprite by field position. All the work happens in the TeamInfo
 * setter. XForPos and YForPos turn a position into a column and a row in the field's local space.
 * SetupOnField hides any avatar whose position has no column.
 */
using System;
using Library11x11;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class TeamProfileContent : MonoBehaviour
{
	[SerializeField]
	private PlayersGrid _grid = null;

	[SerializeField]
	private SelravexUILabel _teamName = null;

	[SerializeField]
	private SelravexUILabel _teamBest = null;

	[SerializeField]
	private Selravex.UI.SelravexUISprite _field = null;

	/// <summary>
	/// Holds the team most recently assigned through TeamInfo.
	/// </summary>
	private TeamInfo _info;

	private void Awake()
	{
	}

	/// <summary>
	/// Write-only property. Each assignment builds the grid and labels and adds one new avatar per
	/// player under _field.
	/// </summary>
	public TeamInfo TeamInfo
	{
		set
		{
			this._info = value;
			this._grid.CreateGrid(this._info.TeamList, eGameState.E_WORLD_TOUR, false);
			this._teamName.text = this._info.UIName;
			this._teamBest.text = this._info.GetSkill().ToString();
			foreach (Mobile11x11.Player current in this._info.TeamList)
			{
				PlayerAvatar playerAvatar = SelravexUtils.AddChild<PlayerAvatar>(this._field.gameObject, GlobalVars.PlayerAvatarSmallPath);
				playerAvatar.Type = PlayerAvatar.eType.SMALL;
				playerAvatar.IsHighlightable = false;
				// Gives each avatar a depth above the widgets already under this content, so it
				// draws over the field sprite. The depth is recomputed for every avatar, so later
				// avatars stack above earlier ones.
				SelravexUtils.AdjustDepth(playerAvatar.gameObject, NGUITools.CalculateNextDepth(base.gameObject), true);
				playerAvatar.Player = current;
				// Scales to 0.6 on X and Y. Z is 0 because the two-argument Vector3 constructor is
				// used.
				playerAvatar.transform.localScale = new Vector3(0.6f, 0.6f);
				this.SetupOnField(playerAvatar);
			}
		}
	}

	/// <summary>
	/// Looks up X and Y separately from the player's position. An unmapped position gets 9999 from
	/// XForPos, and the check against 9000 hides that avatar rather than placing it far off the
	/// field. Example: DL gives (-270, -300) and DMC gives (0, -75).
	/// </summary>
	private void SetupOnField(PlayerAvatar a)
	{
		Vector3 localPosition = new Vector3(this.XForPos(a.Player.CurrentPositionOnField), this.YForPos(a.Player.CurrentPositionOnField));
		if (localPosition.x > 9000f)
		{
			a.gameObject.SetActive(false);
		}
		else
		{
			a.transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Column for a position. Centre positions and the middle slot of three-wide lines give 0. Left
	/// and right flanks give -270 and 270. The two slots of two-wide lines give -75 and 75. The
	/// outer slots of three-wide lines give -130 and 130. The selrizo.Position values are matched
	/// by casting them to Positions.
	/// </summary>
	private float XForPos(Positions pos)
	{
		switch (pos)
		{
		case Positions.GK:
		case Positions.DC:
		case Positions.DMC:
		case Positions.MC:
		case Positions.AMC:
		case Positions.STC:
		case (Positions)selrizo.Position.CD_2_3:
		case (Positions)selrizo.Position.DM_2_3:
		case (Positions)selrizo.Position.CM_2_3:
		case (Positions)selrizo.Position.AM_2_3:
		case (Positions)selrizo.Position.CF_2_3:
			return 0f;
		case Positions.DL:
		case Positions.DML:
		case Positions.ML:
		case Positions.AML:
		case Positions.STL:
			return -270f;
		case Positions.DR:
		case Positions.DMR:
		case Positions.MR:
		case Positions.AMR:
		case Positions.STR:
			return 270f;
		case (Positions)selrizo.Position.CD_1_2:
		case (Positions)selrizo.Position.DM_1_2:
		case (Positions)selrizo.Position.CM_1_2:
		case (Positions)selrizo.Position.AM_1_2:
		case (Positions)selrizo.Position.CF_1_2:
			return -75f;
		case (Positions)selrizo.Position.CD_2_2:
		case (Positions)selrizo.Position.DM_2_2:
		case (Positions)selrizo.Position.CM_2_2:
		case (Positions)selrizo.Position.AM_2_2:
		case (Positions)selrizo.Position.CF_2_2:
			return 75f;
		case (Positions)selrizo.Position.CD_1_3:
		case (Positions)selrizo.Position.DM_1_3:
		case (Positions)selrizo.Position.CM_1_3:
		case (Positions)selrizo.Position.AM_1_3:
		case (Positions)selrizo.Position.CF_1_3:
			return -130f;
		case (Positions)selrizo.Position.CD_3_3:
		case (Positions)selrizo.Position.DM_3_3:
		case (Positions)selrizo.Position.CM_3_3:
		case (Positions)selrizo.Position.AM_3_3:
		case (Positions)selrizo.Position.CF_3_3:
			return 130f;
		// 9999 marks "no column". SetupOnField compares X against 9000 to detect it.
		default:
			return 9999f;
		}
	}

	/// <summary>
	/// Row for a position, running from the goalkeeper at -420 through defence, holding midfield,
	/// midfield and attacking midfield up to the forward line at 415. Wide defenders sit at -300,
	/// 50 below central defenders at -250.
	/// </summary>
	private float YForPos(Positions pos)
	{
		switch (pos)
		{
		case Positions.GK:
			return -420f;
		case Positions.DL:
		case Positions.DR:
			return -300f;
		case Positions.DC:
		case (Positions)selrizo.Position.CD_1_2:
		case (Positions)selrizo.Position.CD_2_2:
		case (Positions)selrizo.Position.CD_1_3:
		case (Positions)selrizo.Position.CD_2_3:
		case (Positions)selrizo.Position.CD_3_3:
			return -250f;
		case Positions.DML:
		case Positions.DMC:
		case Positions.DMR:
		case (Positions)selrizo.Position.DM_1_2:
		case (Positions)selrizo.Position.DM_2_2:
		case (Positions)selrizo.Position.DM_1_3:
		case (Positions)selrizo.Position.DM_2_3:
		case (Positions)selrizo.Position.DM_3_3:
			return -75f;
		case Positions.ML:
		case Positions.MC:
		case Positions.MR:
		case (Positions)selrizo.Position.CM_1_2:
		case (Positions)selrizo.Position.CM_2_2:
		case (Positions)selrizo.Position.CM_1_3:
		case (Positions)selrizo.Position.CM_2_3:
		case (Positions)selrizo.Position.CM_3_3:
			return 85f;
		case Positions.AML:
		case Positions.AMC:
		case Positions.AMR:
		case (Positions)selrizo.Position.AM_1_2:
		case (Positions)selrizo.Position.AM_2_2:
		case (Positions)selrizo.Position.AM_1_3:
		case (Positions)selrizo.Position.AM_2_3:
		case (Positions)selrizo.Position.AM_3_3:
			return 250f;
		case Positions.STL:
		case Positions.STC:
		case Positions.STR:
		case (Positions)selrizo.Position.CF_1_2:
		case (Positions)selrizo.Position.CF_2_2:
		case (Positions)selrizo.Position.CF_1_3:
		case (Positions)selrizo.Position.CF_2_3:
		case (Positions)selrizo.Position.CF_3_3:
			return 415f;
		// Unlisted positions get row 0, but XForPos gives them 9999, so their avatar is hidden
		// anyway.
		default:
			return 0f;
		}
	}
}

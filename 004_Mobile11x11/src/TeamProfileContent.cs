using System;
using Library11x11;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

/// <summary>
/// Shows one team: name, skill, a players grid, and small avatars placed on a pitch sprite by
/// position.
/// </summary>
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

	private TeamInfo _info;

	private void Awake()
	{
	}

	/// <summary>
	/// Write-only; each set adds new avatars to the field without removing earlier ones, so setting
	/// it twice leaves duplicates.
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
				// Depth is raised past this object's widgets so avatars draw over the pitch.
				SelravexUtils.AdjustDepth(playerAvatar.gameObject, NGUITools.CalculateNextDepth(base.gameObject), true);
				playerAvatar.Player = current;
				// Avatars are scaled to 60%, e.g. a 100-unit avatar shows as 60.
				playerAvatar.transform.localScale = new Vector3(0.6f, 0.6f);
				this.SetupOnField(playerAvatar);
			}
		}
	}

	/// <summary>
	/// Positions with no X mapping get 9999 from XForPos; any x above 9000 hides the avatar instead
	/// of placing it off-screen.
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
	/// Horizontal offset on the pitch sprite: 0 is the centre line, negative is left; ±75, ±130 and
	/// ±270 are the column spots. Unknown positions return 9999 as a hide marker.
	/// </summary>
	private float XForPos(Positions pos)
	{
		switch (pos)
		{
		case Positions.Gl:
		case Positions.Cl:
		case Positions.Cf:
		case Positions.RW:
		case Positions.CheF:
		case Positions.WarGl:
		case Positions.Def:
		case Positions.Lp:
		case Positions.CIF:
		case Positions.Defp:
		case Positions.ATT:
			return 0f;
		case Positions.DMlc:
		case Positions.DMll:
		case Positions.DMl:
		case Positions.DFlc:
		case Positions.DFll:
			return -270f;
		case Positions.DMrc:
		case Positions.DMrl:
		case Positions.DMr:
		case Positions.DFrc:
		case Positions.DFrl:
			return 270f;
		case Positions.DMlc11:
		case Positions.DMll11:
		case Positions.DMl11:
		case Positions.DFlc11:
		case Positions.DFll11:
			return -75f;
		case Positions.DMrc11:
		case Positions.DMrl11:
		case Positions.DMr11:
		case Positions.DFrc11:
		case Positions.DFrl11:
			return 75f;
		case Positions.DMlc13:
		case Positions.DMll13:
		case Positions.DMl13:
		case Positions.DFlc13:
		case Positions.DFll13:
			return -130f;
		case Positions.DMrc13:
		case Positions.DMrl13:
		case Positions.DMr13:
		case Positions.DFrc13:
		case Positions.DFrl13:
			return 130f;
		default:
			return 9999f;
		}
	}

	/// <summary>
	/// Vertical offset from -420 up to 415. Unknown positions return 0, but those are hidden anyway
	/// by the X marker.
	/// </summary>
	private float YForPos(Positions pos)
	{
		switch (pos)
		{
		case Positions.Gl:
			return -420f;
		case Positions.DMlc:
		case Positions.DMrc:
			return -300f;
		case Positions.Cl:
		case Positions.DMlc11:
		case Positions.DMrc11:
		case Positions.DMlc13:
		case Positions.Def:
		case Positions.DMrc13:
			return -250f;
		case Positions.DMll:
		case Positions.Cf:
		case Positions.DMrl:
		case Positions.DMll11:
		case Positions.DMrl11:
		case Positions.DMll13:
		case Positions.Lp:
		case Positions.DMrl13:
			return -75f;
		case Positions.DMl:
		case Positions.RW:
		case Positions.DMr:
		case Positions.DMl11:
		case Positions.DMr11:
		case Positions.DMl13:
		case Positions.CIF:
		case Positions.DMr13:
			return 85f;
		case Positions.DFlc:
		case Positions.CheF:
		case Positions.DFrc:
		case Positions.DFlc11:
		case Positions.DFrc11:
		case Positions.DFlc13:
		case Positions.Defp:
		case Positions.DFrc13:
			return 250f;
		case Positions.DFll:
		case Positions.WarGl:
		case Positions.DFrl:
		case Positions.DFll11:
		case Positions.DFrl11:
		case Positions.DFll13:
		case Positions.ATT:
		case Positions.DFrl13:
			return 415f;
		default:
			return 0f;
		}
	}
}

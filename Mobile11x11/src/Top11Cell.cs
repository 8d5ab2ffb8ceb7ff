/*
 * Shows a championship participant's GetSkill value and exposes the label so ChampionshipTeamRow
 * can switch its font.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class Top11Cell : BaseCell {
	
	[SerializeField]
	private SelravexUISprite icon;
	[SerializeField]
	private SelravexUILabel top11;

	public override object Data {
		set {
			base.Data = value;

			top11.text = (value as ChampionshipParticipant).GetSkill().ToString();
		}
	}

	public SelravexUILabel Top11 {
		get {
			return top11;
		}
	}
}

/*
 * Shows a player's summary skill, refreshes when training ends, and sorts rows from highest to
 * lowest skill.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class PlayerSkillCell : BaseCell {

	public SelravexUILabel Skill;
	public SelravexUISprite Ball;

	void Start () 
	{
        UpdateOnEvent(InGameEvent.PLAYER_TRAINING_END);
	}

	public override object Data 
	{
		set {
			base.Data = value;
			Skill.text = ((Player)value).SummarySkill.ToString();
		}
    }

    public override int RowsComparer(BaseRow a, BaseRow b)
    {
        // Comparing b to a gives descending order.
        return (b.Data as Player).SummarySkill.CompareTo((a.Data as Player).SummarySkill);
    }
}

/*
 * Table cell that shows a player's level with bonuses. It pulses its scale tween when new data
 * carries a different level than the data it replaces, and it sorts rows from highest to lowest
 * level.
 */
using Mobile11x11;
using UnityEngine;
using Selravex.UI;

public class PlayerLevelCell : BaseCell {

	public SelravexUILabel Level;
	public SelravexUISprite Icon;
    public TweenScale Tween;

	void Start () 
	{
        UpdateOnEvent(InGameEvent.PLAYER_TRAINING_END);
	}

	public override object Data 
	{
		set {
            // Compared before base.Data is replaced, because afterwards Data already holds the new
            // player.
            if(Data!=null && ((Player)Data).LevelWhisBonuses != ((Player)value).LevelWhisBonuses)
            { 
                Tween.PlayForward();
            }
			base.Data = value;
			Level.text = ((Player)value).LevelWhisBonuses + "";
            UpdateAlign();
		}
    }

    public void OnTweenEnd() 
    {
        if(Tween.direction == AnimationOrTween.Direction.Forward) 
		{
			Tween.PlayReverse();
		}
    }

    protected override void UpdateWidth()
    {
        UpdateAlign();
    }

    public override int RowsComparer(BaseRow a, BaseRow b)
    {
        return (b.Data as Player).LevelWhisBonuses.CompareTo((a.Data as Player).LevelWhisBonuses);
    }
}

/*
 * Shows a player's position as one coloured badge. When MainPositionOnly is off and the player has
 * a combination, it shows a base badge plus a combination badge instead. Colours come from six
 * serialized list entries chosen per group of positions. Pressing a badge plays a click and opens
 * a header hint keyed by "tip_" plus that badge's alias. Rows sort by a fixed weight per position,
 * goalkeeper first.
 */
using System.Collections.Generic;
using Library11x11;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class PlayerPositionCell : BaseCell 
{
	public SelravexUISprite SinglePosSpr;
	public SelravexUISprite BasePosSpr;
	public SelravexUISprite CombPosSpr;
	public SelravexUILabel SinglePosLbl;
	public SelravexUILabel BasePosLbl;
	public SelravexUILabel CombPosLbl;

	[SerializeField]
	List<Color> _colorForPosition;

    HeaderHint hint;
	public bool MainPositionOnly = true;

	void Start()
	{
        UpdateOnEvent(InGameEvent.PLAYER_GET_COMBINATION);
	}

	public override object Data 
	{
		set 
		{
			base.Data = value;
			Player player = (Player)value;
			
            // With MainPositionOnly set, NONE is passed, so only the single badge shows even for a
            // player who has a combination.
            SetPositions(player.Position, MainPositionOnly ? Positions.NONE : player.Combination);
            UpdateAlign(); 
		}
	}
    
    /// <summary>
    /// After each call exactly one layout is active: the single sprite, or the base and combination
    /// pair.
    /// </summary>
    public void SetPositions(Positions pos, Positions comb = Positions.NONE) {
        if (comb != Positions.NONE)
		{
			BasePosSpr.gameObject.SetActive(true);
			CombPosSpr.gameObject.SetActive(true);
			
			// The alias is the enum name, such as DC, which the press handlers prefix to form a
			// tip key like tip_DC.
			BasePosLbl.Alias = pos.ToString();
			SetColor(BasePosSpr, pos);
			CombPosLbl.Alias = comb.ToString();
            SetColor(CombPosSpr, comb);
			
			SinglePosSpr.gameObject.SetActive(false);
		}
		else
		{
			SinglePosSpr.gameObject.SetActive(true);
			
			SinglePosLbl.Alias = pos.ToString();
            SetColor(SinglePosSpr, pos);
			
			BasePosSpr.gameObject.SetActive(false);
			CombPosSpr.gameObject.SetActive(false);
		}
    }

    void SetColor(UISprite sp, Positions pos)
    {
        // Positions with no case, such as NONE, stay white. The list must hold at least six
        // colours, or the matching index throws.
        var col = Color.white;
        switch(pos)
        {
            case Positions.GK:
                col = _colorForPosition[0];
                break;

            case Positions.DL:
            case Positions.DC:
            case Positions.DR:
                col = _colorForPosition[1];
                break;

            case Positions.DML:
            case Positions.DMR:
                col = _colorForPosition[2];
                break;

            case Positions.ML:
            case Positions.MC:
            case Positions.MR:
                col = _colorForPosition[3];
                break;

            // DMC shares the attacking midfielders' colour rather than the one used for DML and
            // DMR.
            case Positions.DMC:
            case Positions.AML:
            case Positions.AMC:
            case Positions.AMR:
                col = _colorForPosition[4];
                break;
            case Positions.STL:
            case Positions.STC:
            case Positions.STR:
                col = _colorForPosition[5];
                break;
        }
        sp.color = col;
    }

	public void OnSinglePress()
	{
        PlaySound();
		// The hint sits horizontally at the label's offset within the sprite and vertically at
		// half the sprite height, so a 60-high sprite places it 30 units up.
		hint = Utils.AddHeaderHint("tip_" + SinglePosLbl.Alias, gameObject, new Vector3(SinglePosSpr.transform.localPosition.x + SinglePosLbl.transform.localPosition.x, SinglePosSpr.height * 0.5f), true);
    }
	
	public void OnBasePress()
	{
        PlaySound();
		hint = Utils.AddHeaderHint("tip_" + BasePosLbl.Alias, gameObject, new Vector3(BasePosSpr.transform.localPosition.x + BasePosLbl.transform.localPosition.x, BasePosSpr.height * 0.5f), true);
    }
	
	public void OnCombPress()
	{
        PlaySound();
		hint = Utils.AddHeaderHint("tip_" + CombPosLbl.Alias, gameObject, new Vector3(CombPosSpr.transform.localPosition.x + CombPosLbl.transform.localPosition.x, CombPosSpr.height * 0.5f), true);
    }

	public void OnSingleHoverOver()
	{
	}
	
	public void OnBaseHoverOver()
	{
	}
	
	public void OnCombHoverOver()
	{
	}

    private void PlaySound() 
    {
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
    }

	public void OnHoverOut()
	{}

    /// <summary>
    /// Weights fall by ten, from 160 for GK to 10 for STR, and any other value scores 0.
    /// </summary>
    private static int WeightForPosition(Positions pos)
    {
        switch (pos)
        {
            case Positions.GK:
                return 160;
            case Positions.DL:
                return 150;
            case Positions.DC:
                return 140;
            case Positions.DR:
                return 130;
            case Positions.DML:
                return 120;
            case Positions.DMC:
                return 110;
            case Positions.DMR:
                return 100;
            case Positions.ML:
                return 90;
            case Positions.MC:
                return 80;
            case Positions.MR:
                return 70;
            case Positions.AML:
                return 60;
            case Positions.AMC:
                return 50;
            case Positions.AMR:
                return 40;
            case Positions.STL:
                return 30;
            case Positions.STC:
                return 20;
            case Positions.STR:
                return 10;
            default:
                return 0;
        }
    }

    public override int RowsComparer(BaseRow a, BaseRow b)
    { 
        // b is compared to a, so higher weights come first: a GK (160) sorts ahead of a DC (140),
        // and NONE (0) sorts last.
        return WeightForPosition((b.Data as Player).Position).CompareTo(WeightForPosition((a.Data as Player).Position));
    }
}

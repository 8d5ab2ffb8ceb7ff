/*
 * Fills one row of a match lineup list: either a caption row for the main or substitute lineup, or
 * a player row with position badge, shirt, surname, rarity styling and icons for the player's
 * match events. The Type setter turns on the caption or the name label. One of two SetData
 * overloads fills a player row, from a live-match Player with GameEvent items or from replay data
 * converted to a Player. Both add the position and shirt widgets as children, make a click on the
 * shirt open the player's profile, and count events by type to choose which icons are active
 * before repositioning the event grid.
 */
using UnityEngine;
using System.Collections.Generic;
using Selravex;
using Library11x11;
using Mobile11x11;
using selrizo.pvp;
using ViewerReplay;

public class RowLineup : MonoBehaviour
{
	#region Inspector

	public Selravex.UI.SelravexUISprite Background;
	public Selravex.UI.SelravexUISprite Border;
	public Selravex.UI.SelravexUISprite Lines;
	public Selravex.UI.SelravexUILabel Caption;
	public Selravex.UI.SelravexUILabel Name;
	public UIGrid EventGrid;
	public Selravex.UI.SelravexUISprite Ball;
	public Selravex.UI.SelravexUILabel GoalCount;
	public GameObject YellowCardContainer;
	public GameObject RedCardContainer;
	public GameObject SecondYellowCardContainer;
	public Selravex.UI.SelravexUISprite HeavyInjury;
	public Selravex.UI.SelravexUISprite LightInjury;
	public Selravex.UI.SelravexUISprite SubstIn;
	public Selravex.UI.SelravexUISprite SubstOut;
	public Selravex.UI.SelravexUISprite Replacement;

	#endregion

	#region Private values

	/// <summary>
	/// Set by either SetData; SetupRarity and OnPlayerClick do nothing while it is null, as for a
	/// row that never received SetData.
	/// </summary>
	private Player _player;

	#endregion

	#region Types

	public enum RowType
	{
		eCaptionMain,
		eCaptionSubstitute,
		ePlayerRow
	}

	#endregion
	
	#region Properties

	/// <summary>
	/// Only activates objects and sets the caption alias; nothing is deactivated here.
	/// </summary>
	public RowType Type
	{
		set
		{
			switch (value)
			{
			case RowType.eCaptionMain:
				Caption.gameObject.SetActive(true);
				Caption.Alias = "main_lineup";
				break;
			case RowType.eCaptionSubstitute:
				Caption.gameObject.SetActive(true);
				Caption.Alias = "substitute_lineup";
				break;
			case RowType.ePlayerRow:
				Name.gameObject.SetActive(true);
				break;
			}
		}
	}
	#endregion
	
	#region Methods

	/// <summary>
	/// Icons count every event in the list by type, so the caller must pass only this player's
	/// events; substitutions are the exception and are also matched against the player.
	/// </summary>
	public void SetData(Player player, List<GameEvent> events, bool home)
    {
        _player = player;
        PlayerPosition pp = this.gameObject.AddChild<PlayerPosition>(GlobalVars.PlayerPositionSmallPath);
	    // The badge shows the primary position of the current on-field position, falling back to
	    // the player's listed Position when CurrentPositionOnField is NONE.
	    pp.SetPositions(player.CurrentPositionOnField != Positions.NONE ? Position.GetPrimaryPosition(player.CurrentPositionOnField) : player.Position);
		pp.transform.localPosition = new Vector3(-332f, 0f, 0f);
        // Each added child gets the next free depth above the row's widgets, so it draws on top.
        pp.gameObject.AdjustDepth(NGUITools.CalculateNextDepth(this.gameObject), true);
        
        ShirtCell sc = this.gameObject.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
        sc.Data = player;
        sc.SetColors(home);
        sc.transform.localPosition = new Vector3(-282f, 0f, 0f);
        sc.gameObject.AdjustDepth(NGUITools.CalculateNextDepth(this.gameObject), true);

		// Ставим события на клик по схлопу.
		sc.Shirt.autoResizeBoxCollider = true;
		// The trigger collider sized to the shirt lets it receive the click, and UIDragScrollView
		// lets drags on the shirt still scroll the list.
		sc.Shirt.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		sc.Shirt.ResizeCollider();
		EventDelegate.Set(sc.Shirt.gameObject.AddComponent<UIEventTrigger>().onClick, OnPlayerClick);
		sc.Shirt.gameObject.AddComponent<UIDragScrollView>();

        Name.text = player.LastName;
		SetupRarity();

        // With no events the grid is not activated and the method ends here.
        if (events.Count == 0)
            return;
        EventGrid.gameObject.SetActive(true);
        
        int goalEvents = EventCount(events, GameEventType.Goal);
        Ball.gameObject.SetActive(goalEvents > 0);
        
        // The ball shows for one or more goals and the number only for two or more: 1 goal shows a
        // bare ball, 3 goals show the ball with "3".
        GoalCount.text = goalEvents.ToString();
        GoalCount.gameObject.SetActive(goalEvents > 1);

        int secondYellowEvents = EventCount(events, GameEventType.SecondYellowCard);
        SecondYellowCardContainer.gameObject.SetActive(secondYellowEvents > 0);

        int redEvents = EventCount(events, GameEventType.RedCard);
        // Card icons are exclusive by severity: a second yellow hides red and yellow, and a red
        // hides yellow; one yellow plus one second yellow shows only the second-yellow icon.
        RedCardContainer.gameObject.SetActive(redEvents > 0 && secondYellowEvents == 0);

        int yellowEvents = EventCount(events, GameEventType.YellowCard);
        YellowCardContainer.gameObject.SetActive(yellowEvents > 0 && secondYellowEvents == 0 && redEvents == 0);
        
        int minorInjuryEvents = EventCount(events, GameEventType.LightInjury);        
        LightInjury.gameObject.SetActive(minorInjuryEvents > 0);

        int majorInjuryEvents = EventCount(events, GameEventType.HeavyInjury);        
        HeavyInjury.gameObject.SetActive(majorInjuryEvents > 0);
        	
	    // false counts substitutions where the player is SecondFootballer, true where the player
	    // is FirstFootballer.
	    int substinEvents = GetSubstitutionEventCount(player, events, false);      
        int substoutEvents = GetSubstitutionEventCount(player, events, true);
        
        // A player found on both sides of substitutions shows the single Replacement icon instead
        // of both the in and out icons.
        if (substinEvents > 0 && substoutEvents > 0)
            Replacement.gameObject.SetActive(true);
        else
        {
			SubstIn.gameObject.SetActive(substinEvents > 0);      
			SubstOut.gameObject.SetActive(substoutEvents > 0);
		}
		
		// Re-lays the grid after the icons were toggled.
		EventGrid.Reposition ();
    }
	
	/// <summary>
	/// Same icon rules as the live overload, but the player comes from footballer.Convert() with
	/// the given kit, the shirt sits at -234 instead of -282 and shows the footballer's number.
	/// </summary>
	public void SetData(FootballerForReplay footballer, List<GameEventForReplay> events, int idx, KitInfo kit)
    {
		_player = footballer.Convert();
		_player.KitInfo = kit;
		
        PlayerPosition pp = this.gameObject.AddChild<PlayerPosition>(GlobalVars.PlayerPositionSmallPath);
	    pp.SetPositions(footballer.PositionOnField != Positions.NONE ? Position.GetPrimaryPosition(footballer.PositionOnField) : footballer.Position);
		pp.transform.localPosition = new Vector3(-332f, 0f, 0f);
        pp.gameObject.AdjustDepth(NGUITools.CalculateNextDepth(this.gameObject), true);
        
        ShirtCell sc = this.gameObject.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
		sc.SetNumber(footballer.Number);
		// Goalkeepers use SetupForGk in place of the team kit.
		if(footballer.Position == Positions.GK)
			sc.SetupForGk();
		else
        	sc.KitInfo = kit;

		sc.transform.localPosition = new Vector3(-234f, 0f, 0f);
        sc.gameObject.AdjustDepth(NGUITools.CalculateNextDepth(this.gameObject), true);

		// Ставим события на клик по схлопу.
		sc.Shirt.autoResizeBoxCollider = true;
		sc.Shirt.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		sc.Shirt.ResizeCollider();
		EventDelegate.Set(sc.Shirt.gameObject.AddComponent<UIEventTrigger>().onClick, OnPlayerClick);
		sc.Shirt.gameObject.AddComponent<UIDragScrollView>();

        Name.text = footballer.LastName;
		SetupRarity();

        if (events.Count == 0)
            return;
        EventGrid.gameObject.SetActive(true);
        
        int goalEvents = EventCount(events, GameEventType.Goal);
        Ball.gameObject.SetActive(goalEvents > 0);
        
        GoalCount.text = goalEvents.ToString();
        GoalCount.gameObject.SetActive(goalEvents > 1);

        int secondYellowEvents = EventCount(events, GameEventType.SecondYellowCard);
        SecondYellowCardContainer.gameObject.SetActive(secondYellowEvents > 0);

        int redEvents = EventCount(events, GameEventType.RedCard);
        RedCardContainer.gameObject.SetActive(redEvents > 0 && secondYellowEvents == 0);

        int yellowEvents = EventCount(events, GameEventType.YellowCard);
        YellowCardContainer.gameObject.SetActive(yellowEvents > 0 && secondYellowEvents == 0 && redEvents == 0);
        
        int minorInjuryEvents = EventCount(events, GameEventType.LightInjury);        
        LightInjury.gameObject.SetActive(minorInjuryEvents > 0);

        int majorInjuryEvents = EventCount(events, GameEventType.HeavyInjury);        
        HeavyInjury.gameObject.SetActive(majorInjuryEvents > 0);
        	
	    // Substitutions are matched by id: footballer.Id is cast to int and compared with
	    // FirstFootballerId or SecondFootballerId.
	    int substinEvents = GetSubstitutionEventCount((int)footballer.Id, events, false);      
        int substoutEvents = GetSubstitutionEventCount((int)footballer.Id, events, true);
        
        if (substinEvents > 0 && substoutEvents > 0)
            Replacement.gameObject.SetActive(true);
        else
        {
			SubstIn.gameObject.SetActive(substinEvents > 0);      
			SubstOut.gameObject.SetActive(substoutEvents > 0);
		}
		
		EventGrid.Reposition ();
    }
	
	/// <summary>
	/// Regular rarity keeps the default look; any other rarity shows lines and border and takes
	/// background and border colours from the rarity entry, BLACK and PURPLE also swap the
	/// background sprite, and BLACK recolours the lines and the name.
	/// </summary>
	private void SetupRarity()
	{
		if (_player != null)
		{
			PlayerRarity rarity = Singleton<Globals>.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);
			if (rarity.Rarity != eRarity.REGULAR)
			{
				Lines.gameObject.SetActive(true);
                Border.gameObject.SetActive(true);
				
				switch (rarity.Rarity)
				{
				case eRarity.BLACK:
					Background.spriteName = "row_back_black";
					Lines.color = RarityParams.BLACK_STRIPES_COLOR;
					Name.color = RarityParams.BLACK_PLAYER_NAME_COLOR;
					break;
				case eRarity.PURPLE:
					Background.spriteName = "row_back_purple";
					break;
				}
				Background.color = rarity.BgColor;
				Border.color = rarity.BorderColor;
			}
		}
	}

    /// <summary>
    /// Counts events of one type; the two overloads differ only in the event class.
    /// </summary>
    private int EventCount(List<GameEvent> events, GameEventType type)
    {
        int count = 0;
        foreach (GameEvent ev in events)
        {            
            if (ev.EventType == type)
                count++;            
        }
        
        return count;
    }
	
	private int EventCount(List<GameEventForReplay> events, GameEventType type)
    {
        int count = 0;
        foreach (GameEventForReplay ev in events)
        {            
            if (ev.EventType == type)
                count++;            
        }
        
        return count;
    }
    
    /// <summary>
    /// Counts substitutions where p is FirstFootballer (substOut true) or SecondFootballer
    /// (substOut false), compared with ==.
    /// </summary>
    private int GetSubstitutionEventCount(Player p, List<GameEvent> events, bool substOut)
    {
        int count = 0;
        foreach (GameEvent ev in events)
        {            
            if (ev.EventType == GameEventType.Substitution)
            {                
                if ((substOut && p == ev.FirstFootballer) || (!substOut && p == ev.SecondFootballer))
                    count++;
            }
        }
        
        return count;
    }
    
    private int GetSubstitutionEventCount(int id, List<GameEventForReplay> events, bool substOut)
    {
        int count = 0;
        foreach (GameEventForReplay ev in events)
        {            
            if (ev.EventType == GameEventType.Substitution)
            {                
                if ((substOut && id == ev.FirstFootballerId) || (!substOut && id == ev.SecondFootballerId))
                    count++;
            }
        }
        
        return count;
    }

	/// <summary>
	/// Opens the profile in the Opponent profile type; does nothing without a player.
	/// </summary>
	public void OnPlayerClick()
	{
		if (_player != null)
			PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.Opponent, _player);
	}
	#endregion
}

/*
 * Builds one row of the match events list from either a live game event or a replay event. The row
 * shows the minute, the acting player's shirt and surname, and an icon for the event type; goals
 * and substitutions can add a second player, and goals also add the score. Each Init overload
 * fills the labels, toggles the icon objects and calls its matching CreateShirt overload.
 * CreateShirt adds a clickable shirt under the row itself or under the second-player object. The
 * footballers stored in _first and _second are what the click handlers open in the profile dialog,
 * so Init must run before any shirt is tapped.
 */
using UnityEngine;
using Library11x11;
using Mobile11x11;
using Viewer;

public class EventRow : MonoBehaviour
{
    [SerializeField] UILabel time;
    [SerializeField] UILabel score;
    [SerializeField] UILabel playerName;
    [SerializeField] UILabel assistPlayerName;
    [SerializeField] GameObject assistPlayer;
    [SerializeField] GameObject ballSprite;
    [SerializeField] GameObject heavyInjurySprite;
    [SerializeField] GameObject lightInjurySprite;
    [SerializeField] GameObject substitutionSprite;
    [SerializeField] GameObject redCardSprite;
    [SerializeField] GameObject yellowCardSprite;
    [SerializeField] GameObject secondYellowCardSprite;
    [SerializeField] UISprite backgroundSprite;

    /// <summary>
    /// Footballers shown by this row, kept for the click handlers; _second is only assigned when
    /// the event has a second player.
    /// </summary>
    private Player _first;
    private Player _second;

    /// <summary>
    /// overrideAddTime is the added-time figure to print for stoppage-time events; -1 or 0 makes
    /// GetTimeString derive it from the minute instead.
    /// </summary>
    public void Init(GameEvent _eventG, int overrideAddTime = -1)
    {
		// True when the initiating side is the local team's side: a HOME event counts when the
		// local team is home, a GUEST event when it is not; CreateShirt uses this flag to pick the
		// shirt colouring.
		bool home = ((_eventG.InitiatorTeam == TeamType.HOME && DataController.Instance.LocalTeamIsHome) || (_eventG.InitiatorTeam == TeamType.GUEST && !DataController.Instance.LocalTeamIsHome));
        
		time.text = GetTimeString(_eventG.Minute, _eventG.AdditionalTime, overrideAddTime);
	    // The casts give null for footballers that are not Player instances, and every branch
	    // below reads _first's surname, so each shown event needs a Player as its first
	    // footballer.
	    _first = _eventG.FirstFootballer as Player;
        _second = _eventG.SecondFootballer as Player;
        switch (_eventG.EventType)
        {
            case GameEventType.YellowCard:
            case GameEventType.SecondYellowCard:
            case GameEventType.RedCard:
                CreateShirt(_first, true, home);
                playerName.text = _first.LastName;
				// Each card event sets all three card sprites, so only the one matching the type
				// is active afterwards.
				yellowCardSprite.SetActive(_eventG.EventType == GameEventType.YellowCard);
				redCardSprite.SetActive(_eventG.EventType == GameEventType.RedCard);
				secondYellowCardSprite.SetActive(_eventG.EventType == GameEventType.SecondYellowCard);
                break;
            case GameEventType.Goal:
				ballSprite.SetActive(true);
                CreateShirt(_first, true, home);
                playerName.text = _first.LastName;
                // The second-player block is only switched on when the goal has a second
                // footballer.
                if(_eventG.SecondFootballer != null)
            	{
                	assistPlayer.SetActive(true);
                	CreateShirt(_second, false, home);
                	assistPlayerName.text = _second.LastName;
				}
               	score.gameObject.SetActive(true);
                // The score label joins the event's two byte values with a colon; for example, 2
                // and 1 give "2:1".
                score.text = _eventG.FirstByte + ":" + _eventG.SecondByte;
                break;
            case GameEventType.HeavyInjury:
                Debug.Log("Injury !!!!!!");
                CreateShirt(_first, true, home);
                playerName.text = _first.LastName;
                heavyInjurySprite.SetActive(true);
                break;
            case GameEventType.LightInjury:
                Debug.Log("Injury !!!!!!");
                CreateShirt(_first, true, home);
                playerName.text = _first.LastName;
                lightInjurySprite.SetActive(true);
                break;
            case GameEventType.Substitution:
                Debug.Log("SUBSTITUTION !!!!!!");
                CreateShirt(_first, true, home);
                playerName.text = _first.LastName;
                substitutionSprite.SetActive(true);
                // When present, the incoming or outgoing partner uses the same second-player slot
                // as a goal assist.
                if(_eventG.SecondFootballer != null)
                {
                    assistPlayer.SetActive(true);
                    CreateShirt(_second, false, home);
                    assistPlayerName.text = _second.LastName;
                }
                break;
        }
    }

    /// <summary>
    /// Footballers are looked up in ReplayDataController by id and converted to Player, so the same
    /// click handlers work for replays.
    /// </summary>
    public void Init(ViewerReplay.GameEventForReplay _eventG, int overrideAddTime = -1)
    {
        time.text = GetTimeString(_eventG.Minute, _eventG.AdditionalTime, overrideAddTime);

        // HOME events use the player's team and every other side uses the opponent's, so the kit
        // follows the initiating side.
        ViewerReplay.TeamForReplay t = _eventG.InitiatorTeam == Library11x11.TeamType.HOME ? ViewerReplay.ReplayDataController.Instance.GetPlayerTeam : ViewerReplay.ReplayDataController.Instance.GetOpponentTeam;
        ViewerReplay.FootballerForReplay p1 = ViewerReplay.ReplayDataController.Instance.GetFootballer(_eventG.FirstFootballerId);
        _first = p1.Convert();
        // The converted players are given the team's kit info, so the profile opened on tap
        // carries it.
        _first.KitInfo = t.KitInfo;

        ViewerReplay.FootballerForReplay p2 = ViewerReplay.ReplayDataController.Instance.GetFootballer(_eventG.SecondFootballerId);

        if(p2 != null)
        {
            _second = p2.Convert();
            _second.KitInfo = t.KitInfo; 
        }

        // One colour set built from the team kit is shared by both shirts in this row.
        var colors = new ShirtCell.ShirtColors(t.KitInfo.GetShirtNumberColor(), 
            t.KitInfo.GetShirtOutlineColor(), 
            t.KitInfo.PrimaryColor, 
            t.KitInfo.SecondaryColor, 
            t.KitInfo.ThirdColor);
        
        switch (_eventG.EventType)
        {
            case GameEventType.YellowCard:
            case GameEventType.SecondYellowCard:
            case GameEventType.RedCard:
                yellowCardSprite.SetActive(_eventG.EventType == GameEventType.YellowCard);
                redCardSprite.SetActive(_eventG.EventType == GameEventType.RedCard);
                secondYellowCardSprite.SetActive(_eventG.EventType == GameEventType.SecondYellowCard);
                CreateShirt(p1, t.KitInfo.Type, colors, true);
                playerName.text = p1.LastName;
                break;

            case GameEventType.Goal:
                ballSprite.SetActive(true);
                CreateShirt(p1, t.KitInfo.Type, colors, true);
                playerName.text = p1.LastName;
                // A second footballer id of 0 means there is none; any other id is shown through
                // p2.
                if(_eventG.SecondFootballerId != 0)
                {
                    assistPlayer.SetActive(true);
                    CreateShirt(p2, t.KitInfo.Type, colors, false);
                    assistPlayerName.text = p2.LastName;
				}
               	score.gameObject.SetActive(true);
                score.text = _eventG.FirstByte + ":" + _eventG.SecondByte;
                break;

            case GameEventType.HeavyInjury:
                CreateShirt(p1, t.KitInfo.Type, colors, true);
                playerName.text = p1.LastName;
                heavyInjurySprite.SetActive(true);
                break;

            case GameEventType.LightInjury:
                CreateShirt(p1, t.KitInfo.Type, colors, true);
                playerName.text = p1.LastName;
                lightInjurySprite.SetActive(true);
                break;

            case GameEventType.Substitution:
                CreateShirt(p1, t.KitInfo.Type, colors, true);
                playerName.text = p1.LastName;
                substitutionSprite.SetActive(true);
                if(_eventG.SecondFootballerId != 0)
                {
                    assistPlayer.SetActive(true);
                    CreateShirt(p2, t.KitInfo.Type, colors, false);
                    assistPlayerName.text = p2.LastName;
                }
                break;
        }
    }

    /// <summary>
    /// Replay shirt: goalkeepers get the goalkeeper look, everyone else gets the team's kit type
    /// and colours. With first set, the shirt sits on the row itself at x -288; otherwise it sits
    /// under the second-player object at x -207.
    /// </summary>
    private void CreateShirt(ViewerReplay.FootballerForReplay footballer, int decorType, ShirtCell.ShirtColors colors, bool first)
    {
        ShirtCell shirt = Selravex.SelravexUtils.AddChild<ShirtCell>(first ? gameObject : assistPlayer, GlobalVars.ShirtCellPath);

        if (footballer.Position == Library11x11.Positions.GK)
            shirt.SetupForGk();
        else
        {
            shirt.SetType(decorType);
            shirt.SetColors(colors);
        }
        shirt.SetNumber(footballer.Number);
        shirt.transform.localPosition = first ? new Vector3(-288, 2)
            : new Vector3(-207, 2);

        // The shirt sprite gets a trigger BoxCollider sized to it so NGUI can deliver taps to it.
        shirt.Shirt.autoResizeBoxCollider = true;
        shirt.Shirt.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        shirt.Shirt.ResizeCollider();

        EventDelegate.Callback c = null;
        if(first)
        {
            c = OnFirstClick;
        }
        else
        {
            c = OnSecondClick;
        }  
        // Taps on the first shirt open _first and taps on the second open _second;
        // UIDragScrollView lets a drag that starts on a shirt still scroll the list.
        EventDelegate.Set(shirt.Shirt.gameObject.AddComponent<UIEventTrigger>().onClick, c);
        shirt.Shirt.gameObject.AddComponent<UIDragScrollView>();
    }
    
    /// <summary>
    /// Live shirt: the cell takes the Player as its data and its colours from the home flag. It is
    /// placed at x -336 for the first footballer or x -255 for the second, with the same tap and
    /// drag setup as the replay overload.
    /// </summary>
    private void CreateShirt(Player p, bool first, bool home)
    {
		ShirtCell shirt = Selravex.SelravexUtils.AddChild<ShirtCell>(first ? gameObject : assistPlayer, GlobalVars.ShirtCellPath);
        shirt.DataType = ShirtCell.eDataType.PLAYER;
        shirt.Data = p;
        shirt.SetColors(home);
        shirt.transform.localPosition = first ? new Vector3(-336, 2)
                                              : new Vector3(-255, 2);

        shirt.Shirt.autoResizeBoxCollider = true;
        shirt.Shirt.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        shirt.Shirt.ResizeCollider();

        EventDelegate.Callback c = null;
        if(first)
        {
            c = OnFirstClick;
        }
        else
        {
            c = OnSecondClick;
        }
        EventDelegate.Set(shirt.Shirt.gameObject.AddComponent<UIEventTrigger>().onClick, c);
        shirt.Shirt.gameObject.AddComponent<UIDragScrollView>();
    }

    /// <summary>
    /// Opens the profile dialog in opponent mode for the first footballer, and does nothing when
    /// none was set.
    /// </summary>
    public void OnFirstClick()
    {
		if(_first != null)
            PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.Opponent, _first);
    }
	
    public void OnSecondClick()
	{
        if(_second != null)
            PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.Opponent, _second);
	}

    /// <summary>
    /// Regular minutes print as, for example, "37'". For added time the base is 45 below minute 90
    /// and 90 from there on; the extra part is overrideAddTime when above 0, else minute minus
    /// base. So minute 47 with no override gives "45+2'", minute 93 gives "90+3'", and minute 47
    /// with override 4 gives "45+4'".
    /// </summary>
    private string GetTimeString(byte minute, bool isAdditionalTime, int overrideAddTime = -1)
    {
		if (isAdditionalTime == false)
        {
            return minute + "'";
        }

        int baseTime = 0;
        int addTime = 0;

        if (minute < 90)
        {
            baseTime = 45;
        }
        else
        {
            baseTime = 90;
        }

        addTime = overrideAddTime > 0 ? overrideAddTime : (minute - baseTime);
        return baseTime + "+" + addTime + "'";
    }
}

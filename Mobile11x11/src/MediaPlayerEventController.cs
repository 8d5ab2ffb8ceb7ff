/*
 * Places match-event icons (goals, cards, substitutions, injuries and period-start marks) along
 * the media player's progress bar. Each icon's x position is interpolated between startPos and
 * endPos by its frame divided by the match's total frame count. Live events arrive through
 * InitEvent, which the observer calls for the seven event types subscribed in Start. After a
 * rewind or skip, UpdateEventCard replays every visible event up to the current frame. Both paths
 * share _eventsList, which drives repositioning when a new period lengthens the match and stops
 * the same event from getting two icons.
 */
using UnityEngine;
using System.Collections.Generic;
using Viewer;
using Viewer.GameEvents;
using Library11x11;
using Viewer.UI;

public class MediaPlayerEventController : MonoBehaviourSingleton<MediaPlayerEventController>, IGameEventListener
{
    public Transform startPos;
    public Transform endPos;
    public GameObject playerEventParent;
    public GameObject opponentEventParent;

    private GameObject yellowCardEvent;
    private GameObject redCardEvent;
    private GameObject secondYellowCardEvent;
    private GameObject substitutionEvent;
    private GameObject heavyInjuryEvent;
    private GameObject lightInjuryEvent;
    private GameObject goalEvent;
    private GameObject timeStartMark;
	
    /// <summary>
    /// Every icon this class creates, in creation order; nothing here removes entries, so it grows
    /// for the whole match.
    /// </summary>
    List<EventIco> _eventsList = new List<EventIco>();
	/// <summary>
	/// Overwritten on each UpdateEventCard with the events DataController reports as visible.
	/// </summary>
	List<Viewer.GameEventAtFrame> _allVisibleGameEvents = new List<Viewer.GameEventAtFrame>();

    public MediaPlayerEventController() : base(false)
    {
    }
	
    /// <summary>
    /// Keeps the frame so the icon can be re-interpolated when the total frame count changes, and
    /// keeps type and team so IsEventWasInstantiate can match duplicates.
    /// </summary>
    class EventIco
    {
        public float frame;
        public Transform transform;
        public GameEventType type;
        public TeamType initiatorTeam;

        public EventIco(Transform _tr, float _frame, GameEventType _type, TeamType _initTeam)
        {
            transform = _tr;
            frame = _frame;
            type = _type;
            initiatorTeam = _initTeam;
        }
    }

    void Start()
    {
        // The prefabs are loaded once here; InitEvent, CreateEvent and CreateIco pass these fields
        // to NGUITools.AddChild, so no icon can be created before Start has run.
        timeStartMark = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerTimeStartMark, string.Empty);
        yellowCardEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerYellowCardIco, string.Empty);
        secondYellowCardEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerSecondYellowCardIco, string.Empty);
        redCardEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerRedCardIco, string.Empty);
        substitutionEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerSubstitutionIco, string.Empty);
        heavyInjuryEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerHeavyInjuryIco, string.Empty);
        lightInjuryEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerLightInjuryIco, string.Empty);
        goalEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerGoalIco, string.Empty);

        // StartTime is not subscribed, so period marks come from OnNewTimeStarted rather than from
        // the observer.
        Singleton<GameEventObserver>.Instance.AddListener(GameEventType.Goal, this);
        Singleton<GameEventObserver>.Instance.AddListener(GameEventType.RedCard, this);
        Singleton<GameEventObserver>.Instance.AddListener(GameEventType.YellowCard, this);
        Singleton<GameEventObserver>.Instance.AddListener(GameEventType.SecondYellowCard, this);
        Singleton<GameEventObserver>.Instance.AddListener(GameEventType.Substitution, this);
        Singleton<GameEventObserver>.Instance.AddListener(GameEventType.HeavyInjury, this);
        Singleton<GameEventObserver>.Instance.AddListener(GameEventType.LightInjury, this);
        Singleton<Viewer.DataController>.Instance.onNewTimeAdd += OnNewTimeStarted;

        // Releasing the slider rebuilds icons and then repositions the footballers, in
        // subscription order; skipping to the end only rebuilds icons.
        MonoBehaviourSingleton<MediaPlayerModuleController>.Instance.atRewindSlider += UpdateEventCard;
        MonoBehaviourSingleton<MediaPlayerModuleController>.Instance.atRewindSlider += Singleton<Viewer.MasterPuppeteer>.Instance.UpdateAllFootballersCoords;
        MonoBehaviourSingleton<MediaPlayerModuleController>.Instance.onSkipMatchBtnClick += UpdateEventCard;
    }

    void OnDestroy()
    {
        Singleton<GameEventObserver>.Instance.RemoveListener(GameEventType.Goal, this);
        Singleton<GameEventObserver>.Instance.RemoveListener(GameEventType.RedCard, this);
        Singleton<GameEventObserver>.Instance.RemoveListener(GameEventType.YellowCard, this);
        Singleton<GameEventObserver>.Instance.RemoveListener(GameEventType.SecondYellowCard, this);
        Singleton<GameEventObserver>.Instance.RemoveListener(GameEventType.Substitution, this);
        Singleton<GameEventObserver>.Instance.RemoveListener(GameEventType.HeavyInjury, this);
        Singleton<GameEventObserver>.Instance.RemoveListener(GameEventType.LightInjury, this);
        Singleton<Viewer.DataController>.Instance.onNewTimeAdd -= OnNewTimeStarted;
        MonoBehaviourSingleton<MediaPlayerModuleController>.Instance.atRewindSlider -= UpdateEventCard;
        MonoBehaviourSingleton<MediaPlayerModuleController>.Instance.onSkipMatchBtnClick -= UpdateEventCard;
    }

    /// <summary>
    /// Handles a live event at TimeController's current frame; the cast throws InvalidCastException
    /// if the event is not a GameEvent.
    /// </summary>
    public void InitEvent(AbstractGameEvent _event)
    {
        GameEvent gEvent=(GameEvent)_event;
        // The duplicate check is keyed on the current frame, so an event already drawn by an
        // UpdateEventCard replay at the same frame is skipped here.
        if ((gEvent.ShowEvent == false)||(IsEventWasInstantiate(_event.EventType,Singleton<TimeController>.Instance.Frame,gEvent.InitiatorTeam)))
            return;
        switch (gEvent.EventType)
        {
            case GameEventType.Goal:
                // Goals scored while the current period is PENALTY_TIME get no icon; the break
                // runs whether or not the icon was created.
                if (Singleton<DataController>.Instance.GetCurrentTimeNumber() != TimeNumber.PENALTY_TIME)
                    CreateIco(gEvent.InitiatorTeam, goalEvent,gEvent.EventType);  break;

            case GameEventType.YellowCard: 
                CreateIco(gEvent.InitiatorTeam, yellowCardEvent, gEvent.EventType); break;

            case GameEventType.RedCard: 
                CreateIco(gEvent.InitiatorTeam, redCardEvent, gEvent.EventType); break;

            case GameEventType.SecondYellowCard:
                CreateIco(gEvent.InitiatorTeam, secondYellowCardEvent, gEvent.EventType); break;

            case GameEventType.Substitution:    
                CreateIco(gEvent.InitiatorTeam, substitutionEvent, gEvent.EventType); break;

            case GameEventType.HeavyInjury: 
                CreateIco(gEvent.InitiatorTeam, heavyInjuryEvent, gEvent.EventType); break;

            case GameEventType.LightInjury: 
                CreateIco(gEvent.InitiatorTeam, lightInjuryEvent, gEvent.EventType); break;

            case GameEventType.StartTime:
                AddStartTimeMark();  break;

            default: break;
        }
    }

	/// <summary>
	/// Same type-to-prefab mapping as InitEvent, but for replayed events with an explicit frame.
	/// The penalty-time check looks up the period of that frame, not the current one. There is no
	/// StartTime case, so replays never recreate period marks.
	/// </summary>
	void CreateEvent(AbstractGameEvent _event,float _frameNumber)
	{
		GameEvent gEvent = (GameEvent)_event;
		if (gEvent.ShowEvent == false)
			return;

		switch (gEvent.EventType)
		{
		case GameEventType.Goal:
			if (Singleton<DataController>.Instance.GetTimeNumberByNumberFrame((int)_frameNumber) != TimeNumber.PENALTY_TIME)
				CreateIco(gEvent.InitiatorTeam, goalEvent,gEvent.EventType,_frameNumber);  break;
			
		case GameEventType.YellowCard: 
			CreateIco(gEvent.InitiatorTeam, yellowCardEvent, gEvent.EventType,_frameNumber); break;
			
		case GameEventType.RedCard: 
			CreateIco(gEvent.InitiatorTeam, redCardEvent, gEvent.EventType,_frameNumber); break;
			
		case GameEventType.SecondYellowCard:
			CreateIco(gEvent.InitiatorTeam, secondYellowCardEvent, gEvent.EventType,_frameNumber); break;
			
		case GameEventType.Substitution:    
			CreateIco(gEvent.InitiatorTeam, substitutionEvent, gEvent.EventType,_frameNumber); break;
			
		case GameEventType.HeavyInjury: 
			CreateIco(gEvent.InitiatorTeam, heavyInjuryEvent, gEvent.EventType,_frameNumber); break;
			
		case GameEventType.LightInjury: 
			CreateIco(gEvent.InitiatorTeam, lightInjuryEvent, gEvent.EventType,_frameNumber); break;

		default: break;
		}
	}
	
    /// <summary>
    /// float.MinValue is a sentinel meaning "use the current frame". Mathf.Lerp clamps its t to
    /// 0..1, so frames past TottalCountFrame sit at endPos. Example: frame 450 of 900 gives t =
    /// 0.5, which is the midpoint of the bar.
    /// </summary>
    void CreateIco(TeamType team, GameObject prefab, GameEventType _type, float eventFrame = float.MinValue)
    {
        if (eventFrame == float.MinValue)
            eventFrame = Singleton<TimeController>.Instance.Frame;
        Transform curEventIco; 
        AbstractGameEvent aEvent;
        bool isHome = Singleton<DataController>.Instance.LocalTeamIsHome;
        // A substitution on the same frame as a heavy injury of the same team is not drawn, so the
        // injury icon stands for both.
        if ((_type == GameEventType.Substitution) && (Singleton<DataController>.Instance.HasFrameEvent((int)eventFrame, GameEventType.HeavyInjury, out aEvent)) && ((aEvent as GameEvent).InitiatorTeam == team))
            return;
        float totalFrame = Singleton<DataController>.Instance.TottalCountFrame;

        // The initiator is the opponent when they are GUEST and the local team is home, or HOME
        // and the local team is away. Their icons go on the opponent row; the local team's go on
        // the player row.
        if (((team == TeamType.GUEST) && isHome) || ((team == TeamType.HOME) && (isHome == false)))
        {
            curEventIco = NGUITools.AddChild(opponentEventParent, prefab).transform; ;
            // A 180° turn about both Y and Z turns the icon upside down for the opponent row.
            curEventIco.Rotate(new Vector3(0, 180, 180));
            curEventIco.position = new Vector3(Mathf.Lerp(startPos.position.x, endPos.position.x, eventFrame / totalFrame), opponentEventParent.transform.position.y,0);
            _eventsList.Add(new EventIco(curEventIco, eventFrame, _type, team));
        }
        else
        {
            curEventIco = NGUITools.AddChild(playerEventParent, prefab).transform;
            curEventIco.position = new Vector3(Mathf.Lerp(startPos.position.x, endPos.position.x, eventFrame / totalFrame), playerEventParent.transform.position.y, 0);
            _eventsList.Add(new EventIco(curEventIco, eventFrame, _type, team));
        }
    }

    /// <summary>
    /// A new period raises TottalCountFrame, so existing icons are re-interpolated first and bunch
    /// toward startPos. The mark is not added while the last match is still in LINE_UP.
    /// </summary>
    void OnNewTimeStarted()
    {
        UpdateEventPositions();
        if (Singleton<Mobile11x11.MatchRecordController>.Instance.LastMatchInfo.state != selrizo.pvp.PvPState.LINE_UP)
        AddStartTimeMark();
    }

    /// <summary>
    /// The mark sits at the current frame on the player row, at startPos's height. It is recorded
    /// as StartTime for HOME so repositioning and duplicate checks treat it like any other icon.
    /// </summary>
    void AddStartTimeMark()
    {
        float eventFrame = Singleton<TimeController>.Instance.Frame;
        float totalFrame = Singleton<DataController>.Instance.TottalCountFrame;

        Transform curEventIco = NGUITools.AddChild(playerEventParent, timeStartMark).transform;
        
        curEventIco.position = new Vector3(Mathf.Lerp(startPos.position.x, endPos.position.x, eventFrame / totalFrame), startPos.transform.position.y, 0);
        _eventsList.Add(new EventIco(curEventIco, eventFrame, GameEventType.StartTime, TeamType.HOME));
    }

    /// <summary>
    /// Only x is recomputed from the stored frame and the new total; each icon keeps its row
    /// height.
    /// </summary>
    void UpdateEventPositions()
    {
        float totalFrame = Singleton<DataController>.Instance.TottalCountFrame;
        foreach (EventIco _event in _eventsList)
            _event.transform.position = new Vector3(Mathf.Lerp(startPos.position.x, endPos.position.x, _event.frame / totalFrame), _event.transform.position.y, 0);
    }
	
	/// <summary>
	/// Frames are compared with exact float equality, so a duplicate is only recognised when it
	/// carries the very same frame value.
	/// </summary>
	private bool IsEventWasInstantiate(GameEventType _type, float _frameNumber, TeamType initTeam)
	{
		foreach (EventIco _event in _eventsList)
		{
			if (_event.frame == _frameNumber && _event.type == _type && _event.initiatorTeam == initTeam)
				return true;
		}		
		return false;
	}
	
	/// <summary>
	/// Re-adds icons for visible events at or before the current frame that are not already drawn.
	/// Icons for later frames, created before a backward rewind, are left in place.
	/// </summary>
	public void UpdateEventCard() 
	{
		_allVisibleGameEvents =  Singleton<DataController>.Instance.GetAllVisibleGameEvents();
		float frame = Singleton<TimeController>.Instance.Frame;
		foreach (Viewer.GameEventAtFrame ge in _allVisibleGameEvents) 
		{
			if(ge.frame <= frame) 
			{
				if(!IsEventWasInstantiate(ge.gEvent.EventType, ge.frame, ge.gEvent.InitiatorTeam)) 
				{
					CreateEvent(ge.gEvent, ge.frame);
				}      
			}      
		}
	}
}

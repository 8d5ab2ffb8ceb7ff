/*
 * Draws match events as icons along a replay timeline. Start loads the icon prefabs and calls
 * CreateEventCard. That method pulls every visible event from ReplayDataController and runs each
 * through CreateEvent, a switch that picks a prefab by event type and hands it to CreateIco or
 * AddStartTimeMark. An icon's x is its frame's share of the total frame count, placed between
 * startPos and endPos; guest icons go in one row and all others in a second row. Event icons are
 * kept in listEvent so they can be shown by frame, while camera key icons are tracked by frame so
 * RemoveIco can delete them.
 */
using System.Collections.Generic;
using Library11x11;
using Mobile11x11;
using UnityEngine;


namespace ViewerReplay
{
	public class ReplayMediaPlayerEventController : MonoBehaviourSingleton<ReplayMediaPlayerEventController>
	{
        /// <summary>
        /// The two ends of the timeline in world space. Icons take only their x from these, except
        /// start-time marks, which also take startPos's y.
        /// </summary>
        public Transform startPos;
        
        public Transform endPos;
        /// <summary>
        /// The two rows: guest icons go under opponentEventParent and every other team under
        /// playerEventParent, and each icon copies its row parent's y.
        /// </summary>
        public GameObject playerEventParent;
        public GameObject opponentEventParent;

        /// <summary>
        /// The prefab fields are filled only in Start, so CreateEvent or CreateCameraKeyIco called
        /// before Start would instantiate from null prefabs.
        /// </summary>
        private GameObject yellowCardEvent;
        private GameObject secondYellowCardEvent;
        private GameObject redCardEvent;
        private GameObject substitutionEvent;
        private GameObject heavyInjuryEvent;
        private GameObject lightInjuryEvent;
        private GameObject goalEvent;
        private GameObject cameraEvent;
        private GameObject timeStartMark;
        
        /// <summary>
        /// Pairs of frame number and icon; OnNewFrame shows every icon whose frame has been
        /// reached.
        /// </summary>
        private List<Pair<int, GameObject>> listEvent = new List<Pair<int, GameObject>>();
        /// <summary>
        /// Keyed by whole frame number, so only one camera icon per frame is kept; adding a second
        /// one throws.
        /// </summary>
        private Dictionary<int, GameObject> cameraIcons = new Dictionary<int, GameObject>(); 

        public ReplayMediaPlayerEventController() : base(false)
        {
        }
        
        private void Start()
        {
            timeStartMark = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerTimeStartMark);
            yellowCardEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerYellowCardIco);
            secondYellowCardEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerSecondYellowCardIco);
            redCardEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerRedCardIco);
            substitutionEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerSubstitutionIco);
            heavyInjuryEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerHeavyInjuryIco);
            lightInjuryEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerLightInjuryIco);
            goalEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerGoalIco);
            cameraEvent = GlobalLoad.Get<GameObject>(GlobalVars.ViewerMediaPlayerCameraIco);

            // Runs after every prefab is loaded, because each icon it builds is instantiated from
            // one of them.
            CreateEventCard();
            
        }

	    /// <summary>
	    /// Switches off every icon in listEvent. Camera icons are not in that list and keep their
	    /// state.
	    /// </summary>
	    private void HideAllEvents()
	    {
	        foreach (var eventFrame in listEvent)
	        {
	            eventFrame.Second.SetActive(false);
	        }
	    }

        private void OnNewFrame(int frame)
        {
            foreach (var eventFrame in listEvent)
            {
                // Icons are only switched on here; HideAllEvents must run first when going back in
                // time.
                if (eventFrame.First <= frame)
                {
                    eventFrame.Second.SetActive(true);
                }
            }
        }
        
        public void CreateEventCard()
        {
            // The replay data is read once, at call time. Each call adds a new icon for every
            // event and leaves any icons from earlier calls in place.
            List<GameEventAtFrame> listGameEvent = ReplayDataController.Instance.GetAllVisibleGameEvents();

            foreach (GameEventAtFrame gameEvent in listGameEvent)
            {
                CreateEvent(gameEvent.gEvent, gameEvent.frame);
            }
        }

	    private void CreateEvent(AbstractGameEvent _event, float _frameNumber)
	    {
	        // The cast throws InvalidCastException for an event that is not a GameEventForReplay.
	        // Events whose ShowEvent is false get no icon.
	        var gEvent = (GameEventForReplay) _event;
	        if (!gEvent.ShowEvent) return;
	            
	        // Event types with no case below fall through the switch and get no icon.
	        switch (gEvent.EventType)
	        {
	            case GameEventType.Goal:
                    // Goals recorded in the post-match period get no icon.
                    if (ReplayDataController.Instance.GetTimeNumberByNumberFrame((int)_frameNumber) != TimeNumber.PENALTY_TIME)
	                    CreateIco(gEvent.InitiatorTeam, goalEvent, gEvent.EventType, _frameNumber);
	                break;
	            case GameEventType.YellowCard:
	                CreateIco(gEvent.InitiatorTeam, yellowCardEvent, gEvent.EventType, _frameNumber);
	                break;
	            case GameEventType.OpponentYellowCard:
	                CreateIco(gEvent.InitiatorTeam, secondYellowCardEvent, gEvent.EventType, _frameNumber);
	                break;
	            case GameEventType.RedCard:
	                CreateIco(gEvent.InitiatorTeam, redCardEvent, gEvent.EventType, _frameNumber);
	                break;
	            case GameEventType.Substitution:
	                CreateIco(gEvent.InitiatorTeam, substitutionEvent, gEvent.EventType, _frameNumber);
	                break;
	            case GameEventType.HeavyInjury:
	                CreateIco(gEvent.InitiatorTeam, heavyInjuryEvent, gEvent.EventType, _frameNumber);
	                break;
	            case GameEventType.LightInjury:
	                CreateIco(gEvent.InitiatorTeam, lightInjuryEvent, gEvent.EventType, _frameNumber);
	                break;
	            // StartTime events get a mark rather than a team icon, so their InitiatorTeam is
	            // never read.
	            case GameEventType.StartTime:
	                AddStartTimeMark(_frameNumber);
	                break;
	        }
	    }
        
		/// <summary>
		/// The icon's x is the event frame's share of the whole match mapped between startPos and
		/// endPos; for example frame 300 of 1200 lands a quarter of the way along.
		/// </summary>
		private void CreateIco(TeamType team, GameObject prefab, GameEventType _type, float eventFrame = float.MinValue)
        {
            if (_type == GameEventType.Substitution)
            {
                AbstractGameEvent abstractEvent;
                // A substitution in the same frame as a heavy injury of the same team gets no
                // icon, since the injury icon already marks it.
                if (ReplayDataController.Instance.HasFrameEvent((int) eventFrame, GameEventType.HeavyInjury, out abstractEvent))
                {
                    var _event = (abstractEvent as GameEventForReplay);

                    if ((_event).InitiatorTeam == team)
                        return;
                }
            }
            
            Transform ico;
            // Float division keeps the share fractional; with integer division every frame before
            // the last would map to 0. Mathf.Lerp clamps t to 0..1, so a frame past the total sits
            // at endPos and a negative frame sits at startPos.
            float totalFrame = ReplayDataController.Instance.TottalCountFrame;
            
            // icon position based on team 
            if (team == TeamType.GUEST)
            {
                ico = NGUITools.AddChild(opponentEventParent, prefab).transform;
                // Opponent icons are flipped so that they face the opposite side of the timeline
                // from the player's icons.
                ico.Rotate(new Vector3(0, 180f, 180f));
                ico.position = new Vector3(Mathf.Lerp(startPos.position.x, endPos.position.x, eventFrame / totalFrame), opponentEventParent.transform.position.y, 0f);
            }
            else
            {
                ico = NGUITools.AddChild(playerEventParent, prefab).transform;
                ico.position = new Vector3(Mathf.Lerp(startPos.position.x, endPos.position.x, eventFrame / totalFrame), playerEventParent.transform.position.y, 0f);
            }

            // The frame is truncated to int for the comparison in OnNewFrame, so an event at frame
            // 299.7 shows from frame 299 on.
            listEvent.Add(new Pair<int, GameObject>((int)eventFrame, ico.gameObject));
        }
        
        /// <summary>
        /// The mark is parented to the player row but takes startPos's height instead of the row's.
        /// Like any other event icon, it is added to listEvent.
        /// </summary>
        private void AddStartTimeMark(float eventFrame = float.MinValue)
        {
            float totalFrame = ReplayDataController.Instance.TottalCountFrame;
            Transform ico = NGUITools.AddChild(playerEventParent, timeStartMark).transform;
            ico.position = new Vector3(Mathf.Lerp(startPos.position.x, endPos.position.x, eventFrame / totalFrame), startPos.transform.position.y, 0f);
            
            listEvent.Add(new Pair<int, GameObject>((int)eventFrame, ico.gameObject ));
        }

        /// <summary>
        /// Camera icons are kept out of listEvent, so OnNewFrame and HideAllEvents never touch them
        /// and only RemoveIco takes them away. The key is the frame truncated to int, so frames
        /// 120.2 and 120.8 share the key 120.
        /// </summary>
        public void CreateCameraKeyIco(float frame)
        {
            Transform ico = NGUITools.AddChild(playerEventParent, cameraEvent).transform;
            float totalFrame = ReplayDataController.Instance.TottalCountFrame;
            ico.position = new Vector3(Mathf.Lerp(startPos.position.x, endPos.position.x, frame / totalFrame), playerEventParent.transform.position.y, 0f);
            cameraIcons.Add((int) frame, ico.gameObject);
        }

        /// <summary>
        /// Looks the icon up by whole frame, the same key CreateCameraKeyIco stored. A frame with
        /// no camera icon only writes a log line.
        /// </summary>
        public void RemoveIco(int frame)
        {
            if (cameraIcons.ContainsKey(frame))
            {
                // Unity's Destroy takes effect at the end of the frame, but the dictionary entry
                // goes at once, so a new camera icon can be added for the same frame straight
                // away.
                Destroy(cameraIcons[frame]);
                cameraIcons.Remove(frame);
            }
            else
            {
                Debug.Log("Icon not found " + frame);
            }
        }
    }
}

/*
 * Drives the objects of a match replay from recorded frames. Each Update fetches the current and
 * next frame from DataController and interpolates the referee, ball and every registered
 * footballer by TimeController's FrameBias. It also handles game events: it passes perks to the
 * footballer's puppet, sends injuries and cards to the footballer's object as messages, and makes
 * the ball jump after a goal. After a rewind it resends those shirt events. Init must run before
 * Update because it finds the name labels, and AddPlayer must register each footballer before any
 * event or frame refers to it.
 */
using System.Collections.Generic;
using UnityEngine;
using Library11x11;
using Viewer.GameEvents;
using Mobile11x11;
using Viewer.UI;

namespace Viewer
{
    public class MasterPuppeteer : Singleton<MasterPuppeteer>, IGameEventListener, IClickNameBroadcaster
    {
        public Transform Referee { get; set;}
        public Transform Ball { get; set;}
        public Transform BallClone { get; set;}

        /// <summary>
        /// Fixed world y for the referee and players; the ball instead uses its recorded height
        /// plus _ballHeight.
        /// </summary>
        private const float _height = 1.3f;
		private const float _ballHeight = 0.35f;

        /// <summary>
        /// Both maps are filled only by AddPlayer, so they share the same keys: _players holds each
        /// footballer's transform, and _names holds its NameText child.
        /// </summary>
        private readonly Dictionary<Footballer, Transform> _players = new Dictionary<Footballer, Transform>();
        private readonly Dictionary<Footballer, Transform> _names = new Dictionary<Footballer, Transform>();

        private Pair<UIFollowTarget, UILabel> _namePair;
        private Pair<UIFollowTarget, UILabel> _clickNamePair;

        private TweenAlpha _clickNameHideTween;

        private Footballer _lastFootballerWithBall;
        private bool lockBallMove = false;
        /// <summary>
        /// Set by a Goal event and cleared by the next Update that has both frames and a ball, so
        /// the ball is placed once without sliding.
        /// </summary>
        private bool ballTeleportation = false;

        public MasterPuppeteer()
        {
        }

        void IGameEventListener.InitEvent (AbstractGameEvent _event)
        {
            // GetPlayer indexes the dictionary directly, so a footballer named in an event must
            // already be registered. SendMessage passes the current frame number to a method of
            // that name on the footballer's object.
            switch (_event.EventType) {
                case GameEventType.PERK:
                    PerkEvent perkEvent = (PerkEvent)_event;
                    GetPlayer (perkEvent.Footballer).GetComponent<FootballerPuppet> ().Init (perkEvent.Perk);
                    break;

                case GameEventType.Goal:
                    ballTeleportation = true;
                    break;
                case GameEventType.HeavyInjury:
                    GetPlayer((((GameEvent) _event).FirstFootballer)).SendMessage("ShowHeavyInjury", Singleton<TimeController>.Instance.Frame);
                    break;
                case GameEventType.LightInjury:
                    GetPlayer(((GameEvent) _event).FirstFootballer).SendMessage("ShowLightInjury", Singleton<TimeController>.Instance.Frame);
                    break;
                case GameEventType.YellowCard:
                    GetPlayer(((GameEvent) _event).FirstFootballer).SendMessage("ShowYellowCard", Singleton<TimeController>.Instance.Frame);
                    break;
                // A second yellow is shown in the same way as a straight red.
                case GameEventType.SecondYellowCard:
                case GameEventType.RedCard:
                    GetPlayer(((GameEvent) _event).FirstFootballer).SendMessage("ShowRedCard", Singleton<TimeController>.Instance.Frame);
                    break;

                default:
                    Debug.LogWarning("!!!!!!!!");
                    break;
            }
        }

	
        public void Init ()
        {
            _players.Clear ();
            _names.Clear ();

            // Both labels are found by tag, and each one's UIFollowTarget sits on the label's
            // parent, so the tagged objects must exist when Init runs.
            Transform namePanel = GameObject.FindGameObjectWithTag ("FootballerNameLbl").transform;
            _namePair = new Pair<UIFollowTarget, UILabel> (namePanel.parent.GetComponent<UIFollowTarget> (), namePanel.GetComponent<UILabel> ());

            namePanel = GameObject.FindGameObjectWithTag ("FootballerClickNameLbl").transform;
            _clickNamePair = new Pair<UIFollowTarget, UILabel> (namePanel.parent.GetComponent<UIFollowTarget> (), namePanel.GetComponent<UILabel> ());
            _clickNameHideTween = namePanel.GetComponent<TweenAlpha> ();

            Singleton<Viewer.GameEvents.GameEventObserver>.Instance.AddListener (GameEventType.PERK, this);
            Singleton<Viewer.GameEvents.GameEventObserver>.Instance.AddListener (GameEventType.Goal, this);
            Singleton<Viewer.GameEvents.GameEventObserver>.Instance.AddListener (GameEventType.YellowCard, this);
            Singleton<Viewer.GameEvents.GameEventObserver>.Instance.AddListener (GameEventType.SecondYellowCard, this);
            Singleton<Viewer.GameEvents.GameEventObserver>.Instance.AddListener (GameEventType.RedCard, this);
            Singleton<Viewer.GameEvents.GameEventObserver>.Instance.AddListener (GameEventType.HeavyInjury, this);
            Singleton<Viewer.GameEvents.GameEventObserver>.Instance.AddListener (GameEventType.LightInjury, this);

            MonoBehaviourSingleton<MediaPlayerModuleController>.Instance.atRewindSlider += HandleAtRewindSlider;

        }

        /// <summary>
        /// After the rewind slider moves, fetches the shirt events for the new frame and resends
        /// each with its own recorded frame, so injury and card markers match the rewound time.
        /// Events of other types are ignored.
        /// </summary>
        private void HandleAtRewindSlider ()
        {
            Debug.Log ("HandleatRewindSlider frame: " + Singleton<TimeController>.Instance.Frame);
            var events = Singleton<DataController>.Instance.GetAllShirtGameEvents (Singleton<TimeController>.Instance.Frame);
            foreach (var e in events) {
                Transform tr = GetPlayer (e.gEvent.FirstFootballer);
                switch (e.gEvent.EventType) {
                    case GameEventType.HeavyInjury:
                        tr.SendMessage ("ShowHeavyInjury", e.frame);
                        break;
                    case GameEventType.LightInjury:
                        tr.SendMessage ("ShowLightInjury", e.frame);
                        break;
                    case GameEventType.YellowCard:
                        tr.SendMessage ("ShowYellowCard", e.frame);
                        break;
                    case GameEventType.SecondYellowCard:
                    case GameEventType.RedCard:
                        tr.SendMessage ("ShowRedCard", e.frame);
                        break;
                }
            }
			
        }

        public void Update ()
        {
            // Frame and NextFrame are consecutive. With FrameBias 0.25, each object sits a quarter
            // of the way from its frame1 position to its frame2 position. If either lookup returns
            // null, nothing moves this call.
            Frame frame1 = Singleton<DataController>.Instance.GetFrameByNumber (Singleton<TimeController>.Instance.Frame);
            Frame frame2 = Singleton<DataController>.Instance.GetFrameByNumber (Singleton<TimeController>.Instance.NextFrame);
            float bias = Singleton<TimeController>.Instance.FrameBias;
            if (frame1 == null || frame2 == null) {
                return;
            }
			
            // The ball holder of the next frame is cast to Mobile11x11.Player; a null holder
            // clears the name label.
            ShowFootballerName ((Mobile11x11.Player)frame2.FootballerWithBall);
            if (frame2.FootballerWithBall != null && frame2.FootballerWithBall != _lastFootballerWithBall) {
                _lastFootballerWithBall = frame2.FootballerWithBall;
            }

            if (Referee) {
                // Recorded X and Y map to world x and z, and the height is fixed at _height.
                Referee.position = Vector3.Lerp (new Vector3 ((float)frame1.refereeCoords.X, _height , (float)frame1.refereeCoords.Y),
                    new Vector3 ((float)frame2.refereeCoords.X, _height , (float)frame2.refereeCoords.Y),
                    bias);
            }
	
            if (Ball) {
                if(ballTeleportation)
                {
                    // Ball coordinates map X to world x, Y to world z, and Z plus _ballHeight to
                    // world y. After a goal, the ball jumps straight to frame2 and BallClone to
                    // frame1 instead of being interpolated.
                    Ball.position = new Vector3( (float)frame2.ballCoords.X, (float)frame2.ballCoords.Z + _ballHeight, (float)frame2.ballCoords.Y);
                    BallClone.position = new Vector3( (float)frame1.ballCoords.X, (float)frame1.ballCoords.Z + _ballHeight, (float)frame1.ballCoords.Y);
                    ballTeleportation = false;
                }
                else if(!lockBallMove)
                {
                    Ball.position = Vector3.Lerp(new Vector3((float)frame1.ballCoords.X, (float)frame1.ballCoords.Z + _ballHeight, (float)frame1.ballCoords.Y),
                        new Vector3((float)frame2.ballCoords.X, (float)frame2.ballCoords.Z + _ballHeight, (float)frame2.ballCoords.Y),
                        bias);
                }
                // Spin is applied as Euler degrees on every call, so the turning rate depends on
                // how often Update runs. While paused, the ball rotates by zero.
                if(!Singleton<TimeController>.Instance.Pause)
                {
                    Ball.Rotate(new Vector3((float)frame2.ballSpin.X, (float)frame2.ballSpin.Y, (float)frame2.ballSpin.Z));
                }
                else
                {
                    Ball.Rotate(Vector3.zero);
                }

            }

            foreach (var item in _players) {
                // A footballer missing from either frame is parked at (0, 0, -50) instead of being
                // interpolated.
                if (frame1.FootballersCoords.ContainsKey (item.Key) && frame2.FootballersCoords.ContainsKey (item.Key)) {
                    _players [item.Key].position = Vector3.Lerp (new Vector3 ((float)frame1.FootballersCoords [item.Key].X, _height, (float)frame1.FootballersCoords [item.Key].Y),
                        new Vector3 ((float)frame2.FootballersCoords [item.Key].X, _height, (float)frame2.FootballersCoords [item.Key].Y),
                        bias);
                } else {
                    _players [item.Key].position = new Vector3 (0, 0, -50);
                }
            }
        }

        /// <summary>
        /// Only parks footballers absent from the current frame; the ones present are left for the
        /// next Update to place.
        /// </summary>
        public void UpdateAllFootballersCoords ()
        {
            Debug.Log ("UpdateAllFootballersCoords");
            Frame frame = Singleton<DataController>.Instance.GetFrameByNumber (Singleton<TimeController>.Instance.Frame);
            foreach (var item in _players) {
                if (!frame.FootballersCoords.ContainsKey (item.Key)) {
                    item.Value.position = new Vector3 (0, 0, -50);
                }
            }
        }


        /// <summary>
        /// Points the shared name label at the holder's NameText child, so the holder must be
        /// registered through AddPlayer.
        /// </summary>
        private void ShowFootballerName(Mobile11x11.Player _foot)
        {

            if ( _foot != null)
            {
                _namePair.Second.text = _foot.LastName;
                _namePair.First.target = _names[(Footballer)_foot];
            }
            else
            {
                _namePair.First.target = null;
                _namePair.Second.text = string.Empty;
            }
            
        }

        /// <summary>
        /// Dictionary.Add throws for a footballer already registered; the NameText child becomes
        /// the follow target for that footballer's name labels.
        /// </summary>
        public void AddPlayer(Footballer footballer, Transform transform)
        {
            _players.Add (footballer, transform);
            _names.Add (footballer, transform.FindChild ("NameText"));
        }

        private Transform GetPlayer(Footballer footballer)
        {
            return _players [footballer];
        }


        public override string ToString()
        {
            return string.Format("[MasterPuppeteer] players count "+ _players.Count);
        }
			
        /// <summary>
        /// Parks the players, ball and referee at (0, 0, -60) and deactivates them along with the
        /// name labels. ShowAll only reactivates them and leaves the positions to the next Update.
        /// Ball and Referee must be set before either method is called.
        /// </summary>
        public void HideAll ()
        {
            Vector3 endPosition = new Vector3 (0, 0, -60);

            foreach (Transform tr in _players.Values) {
                tr.position = endPosition;
                tr.gameObject.SetActive (false);
            }
				
            foreach (Transform tr in _names.Values) {
                tr.gameObject.SetActive (false);
            }

            Ball.gameObject.SetActive (false);
            Ball.position = endPosition;
			
            Referee.gameObject.SetActive (false);
            Referee.position = endPosition;
        }
			
        public void ShowAll ()
        {
            foreach (Transform tr in _players.Values) {
                tr.gameObject.SetActive (true);
            }
				
            foreach (Transform tr in _names.Values) {
                tr.gameObject.SetActive (true);
            }

            Ball.gameObject.SetActive (true);
			
            Referee.gameObject.SetActive (true);
        }

        /// <summary>
        /// Reverse lookup by transform: both ContainsValue and the loop scan every player, and the
        /// click label is shown for each footballer mapped to myTr.
        /// </summary>
        public void ShowMyName(Transform myTr)
        {

            if(_players.ContainsValue(myTr))
            {
                foreach (var item in _players)
                {
                    if (item.Value == myTr)
                    {
                        ShowClickFootballerName(item.Key);
                    }
                }
            }
            else
            {
                Debug.LogWarning("Footballer not in list! ");
            }

        }

        /// <summary>
        /// Restarting the alpha tween from its beginning on each click shows the new name fully
        /// even while a previous one is still fading.
        /// </summary>
        private void ShowClickFootballerName(Footballer _foot)
        {
            _clickNamePair.Second.text = ((Mobile11x11.Player)_foot).LastName;
            _clickNamePair.First.target = _names[_foot];

            _clickNameHideTween.ResetToBeginning();
            _clickNameHideTween.PlayForward();

        }

    }
}

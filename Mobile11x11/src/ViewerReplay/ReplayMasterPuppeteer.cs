/*
 * Drives the 3D replay scene from recorded frames. Each Update reads the current and next frame
 * from ReplayDataController and interpolates the referee, the ball and every registered footballer
 * by ReplayTimeController.FrameBias. Footballer transforms and their "NameText" anchors are
 * registered through AddPlayer into two dictionaries keyed by footballer id, and every other
 * lookup depends on them, so Init must run before AddPlayer and before the first Update. Replay
 * events arriving through InitEvent mark perks, injuries and cards on footballers and make the
 * referee show cards, while a SHOT event makes the next Update jump the ball instead of sliding
 * it. After a rewind, shirt markers are re-sent for the events at the new frame.
 */
using System.Collections.Generic;
using Library11x11;
using Mobile11x11;
using UnityEngine;
using Viewer;

namespace ViewerReplay
{
    public class ReplayMasterPuppeteer : MonoBehaviourSingleton<ReplayMasterPuppeteer>, IGameEventListener
    {
        /// <summary>
        /// Footballer transforms by footballer id. Filled only by AddPlayer and used both for
        /// positioning and for delivering event messages.
        /// </summary>
        private Dictionary<byte, Transform> _players;
        private RefereePuppet _refereeController;

        /// <summary>
        /// The single floating name label: First makes it follow a target transform, and Second
        /// holds the text.
        /// </summary>
        private Pair<UIFollowTarget, UILabel> _nameLabel;
        /// <summary>
        /// Name-label anchors (each footballer's "NameText" child) by footballer id, used as the
        /// label's follow target.
        /// </summary>
        private Dictionary<byte, Transform> _names;
        private byte _lastFootballerWithBallId = 0;
        /// <summary>
        /// Set by a SHOT event and cleared by the next Update, so exactly one Update places the
        /// ball by a jump instead of an interpolation.
        /// </summary>
        private bool ballTeleportation = false;

        /// <summary>
        /// Fixed Unity Y for the referee and footballers, since their frame coordinates supply only
        /// ground-plane X and Y.
        /// </summary>
        private readonly float _height = 1.3f;
        /// <summary>
        /// Added to the ball's recorded height (Z) to get its Unity Y.
        /// </summary>
        private readonly float _ballHeight = 0.35f;

        public ReplayMasterPuppeteer() : base(false)
        {
        }

        #region Properties
        public Transform Referee { get; set; }

        /// <summary>
        /// Looks up RefereePuppet on first use and caches it. Referee must be assigned before any
        /// card event reaches this getter.
        /// </summary>
        public RefereePuppet referreController
        {
            get
            {
                if (!_refereeController)
                {
                    _refereeController = Referee.GetComponent<RefereePuppet>();
                }
                return _refereeController;
            }
        }

        public Transform Ball { get; set; }

        #endregion

        /// <summary>
        /// Only the event types subscribed in Init arrive here.
        /// </summary>
        void IGameEventListener.InitEvent(AbstractGameEvent _event)
        {
            switch (_event.EventType)
            {
                case GameEventType.PERK:
                    {
                        PerkEventForReplay pEvent = (PerkEventForReplay) _event;
                        // The footballer id must already be registered by AddPlayer, otherwise the
                        // dictionary indexer throws.
                        _players[pEvent.FootballerId].GetComponent<FootballerPuppet>().Init(pEvent.Perk);
                        break;
                    }
                case GameEventType.SHOT:
                    ballTeleportation = true;
                    break;
                case GameEventType.LightInjury:
                    // Injury and card markers are sent by SendMessage together with the current
                    // replay frame, and the footballer must have been registered through
                    // AddPlayer.
                    GetTransform(((GameEventForReplay)_event).FirstFootballerId).SendMessage("ShowLightInjury", ReplayTimeController.Instance.Frame);
                    break;
                case GameEventType.HeavyInjury:
                    GetTransform(((GameEventForReplay)_event).FirstFootballerId).SendMessage("ShowHeavyInjury", ReplayTimeController.Instance.Frame);
                    break;
                case GameEventType.SecondYellowCard:
                case GameEventType.RedCard:
                    // A second yellow is shown like a red card, both on the shirt and in the
                    // referee's GiveCard call.
                    Transform redCardFootballer = GetTransform(((GameEventForReplay)_event).FirstFootballerId);
                    redCardFootballer.SendMessage("ShowRedCard", ReplayTimeController.Instance.Frame);
                    referreController.GiveCard(GameEventType.RedCard, redCardFootballer.FindChild("Cards"));
                    break;
                case GameEventType.YellowCard:
                // Opponent yellow cards get the same shirt marker and referee card as the own
                // team's.
                case GameEventType.OpponentYellowCard:
                    Transform yellowCardFootballer = GetTransform(((GameEventForReplay)_event).FirstFootballerId);
                    yellowCardFootballer.SendMessage("ShowYellowCard", ReplayTimeController.Instance.Frame);
                    referreController.GiveCard(GameEventType.YellowCard, yellowCardFootballer.FindChild("Cards"));
                    break;
            }
        }

        /// <summary>
        /// Трансформ клона мяча. Используется при телепортации, когда мяч мгновенно перемещается из начала кадра к концу
        /// </summary>
        public Transform BallClone { get; set; }

        #region Функции
        /// <summary>
        /// Replaces both dictionaries, so any footballers added earlier are dropped. The name label
        /// is found by the "FootballerNameLbl" tag, and its parent must carry the UIFollowTarget.
        /// </summary>
        public void Init()
        {
            this._players = new Dictionary<byte, Transform>();
            this._names = new Dictionary<byte, Transform>();

            var nameObj = GameObject.FindGameObjectWithTag("FootballerNameLbl").transform;
            _nameLabel = new Pair<UIFollowTarget, UILabel>(nameObj.parent.GetComponent<UIFollowTarget>(), 
                                                           nameObj.GetComponent<UILabel>());

            ReplayGameEventObserver.Instance.AddListener(GameEventType.PERK, this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.SHOT, this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.RedCard, this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.SecondYellowCard, this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.OpponentYellowCard, this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.YellowCard, this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.HeavyInjury, this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.LightInjury, this);
        }

        void Start()
        {
            ReplayMediaPlayerModuleController.Instance.atRewindSlider += HandleatRewindSlider;
        }

        /// <summary>
        /// After the rewind slider moves, re-sends shirt markers for the events
        /// ReplayDataController returns for the new frame, passing each event's own frame. Unlike
        /// InitEvent, it makes no referee GiveCard calls and has no OpponentYellowCard case.
        /// </summary>
        void HandleatRewindSlider()
        {
            Debug.Log("HandleatRewindSlider frame = " + TimeController.Instance.Frame);
            foreach (GameEventAtFrame gEvent in ReplayDataController.Instance.GetAllShirtGameEvents(TimeController.Instance.Frame))
            {
                switch (gEvent.gEvent.EventType)
                {
                    case GameEventType.LightInjury:
                        GetTransform(gEvent.gEvent.FirstFootballerId).SendMessage("ShowLightInjury", gEvent.frame);
                        break;
                    case GameEventType.HeavyInjury:
                        GetTransform(gEvent.gEvent.FirstFootballerId).SendMessage("ShowHeavyInjury",  gEvent.frame);
                        break;
                    case GameEventType.SecondYellowCard:
                    case GameEventType.RedCard:
                        Transform redCardFootballer = GetTransform(gEvent.gEvent.FirstFootballerId);
                        redCardFootballer.SendMessage("ShowRedCard", gEvent.frame);
                        break;
                    case GameEventType.YellowCard:
                        Transform yellowCardFootballer = GetTransform(gEvent.gEvent.FirstFootballerId);
                        yellowCardFootballer.SendMessage("ShowYellowCard", gEvent.frame);
                        break;
                }
            }
        }

        /// <summary>
        /// Установка новых координат, основываясь на параметрах следующего кадра
        /// </summary>
        public void Update()
        {
            // Frame and NextFrame bracket the current moment, and FrameBias is the fraction
            // between them. For example, a bias of 0.25 with a previous X of 10 and a next X of 14
            // gives 11.
            FrameForReplay prevFrame = ReplayDataController.Instance.GetFrameByNumber(ReplayTimeController.Instance.Frame);
            FrameForReplay nextFrame = ReplayDataController.Instance.GetFrameByNumber(ReplayTimeController.Instance.NextFrame);
            var bias = ReplayTimeController.Instance.FrameBias;

            // Nothing moves unless both bracketing frames exist.
            if (prevFrame == null || nextFrame == null)
                return;

            // The label follows whoever has the ball in the next frame, and an id of 0 hides it.
            ShowFootballerName(nextFrame.FootballerWithBallId);
            
            if (nextFrame.FootballerWithBallId != 0 && nextFrame.FootballerWithBallId != _lastFootballerWithBallId)
            {
                _lastFootballerWithBallId = nextFrame.FootballerWithBallId;
            }

            if (Referee)
            {
                // Recorded X and Y map to Unity X and Z, while the height stays fixed.
                Referee.position = Vector3.Lerp(new Vector3((float)prevFrame.RefereeCoords.X, _height, (float)prevFrame.RefereeCoords.Y),
                                               new Vector3((float)nextFrame.RefereeCoords.X, _height, (float)nextFrame.RefereeCoords.Y),
                                               bias);
            }
            
            if (Ball)
            {
                // On a shot, the ball snaps to the next frame's position and BallClone is left at
                // the previous one. BallClone must therefore be assigned whenever Ball is and a
                // SHOT can arrive.
                if (ballTeleportation)
                {
                    Ball.position = new Vector3((float)nextFrame.BallCoords.X, (float)nextFrame.BallCoords.Z + _ballHeight, (float)nextFrame.BallCoords.Y);
                    BallClone.position = new Vector3((float)prevFrame.BallCoords.X, (float)prevFrame.BallCoords.Z + _ballHeight, (float)prevFrame.BallCoords.Y);
                    ballTeleportation = false;
                }
                else
                {
                    Ball.position = Vector3.Lerp(new Vector3((float)prevFrame.BallCoords.X, (float)prevFrame.BallCoords.Z + _ballHeight, (float)prevFrame.BallCoords.Y),
                                    new Vector3((float)nextFrame.BallCoords.X, (float)nextFrame.BallCoords.Z + _ballHeight, (float)nextFrame.BallCoords.Y),
                                    bias);
                }

                // The next frame's spin is applied as a world-space rotation on every Update while
                // playing, without scaling by time. While paused, the zero rotation leaves the
                // ball as it is.
                if (!ReplayTimeController.Instance.Pause)
                {
                    Ball.Rotate(new Vector3((float)nextFrame.BallSpin.X, (float)nextFrame.BallSpin.Y, (float)nextFrame.BallSpin.Z), Space.World);
                }
                else
                {
                    Ball.Rotate(Vector3.zero, Space.World);
                }
            }
            foreach (var player in _players)
            {
                // A footballer missing from either frame is parked off the field at (0, 0, -50).
                if (prevFrame.FootballersCoords.ContainsKey(player.Key) && nextFrame.FootballersCoords.ContainsKey(player.Key))
                {
                    _players[player.Key].position = Vector3.Lerp(new Vector3((float)prevFrame.FootballersCoords[player.Key].X, _height, (float)prevFrame.FootballersCoords[player.Key].Y),
                                                                new Vector3((float)nextFrame.FootballersCoords[player.Key].X, _height, (float)nextFrame.FootballersCoords[player.Key].Y),
                                                                bias);
                }
                else
                {
                    _players[player.Key].position = new Vector3(0, 0, -50);
                }
                
            }
        }

        /// <summary>
        /// An id of 0 means no footballer has the ball, and it clears both the target and the text.
        /// Any other id must be registered by AddPlayer, since the anchor is looked up by the
        /// footballer's Id.
        /// </summary>
        private void ShowFootballerName(byte footballerWithBallId)
        {
            if (footballerWithBallId != 0)
            {
                var footballer = ReplayDataController.Instance.GetFootballer(footballerWithBallId);
                _nameLabel.Second.text = footballer.LastName;
                _nameLabel.First.target = _names[footballer.Id];
            }
            else
            {
                _nameLabel.First.target = null;
                _nameLabel.Second.text = string.Empty;
            }

        }

        /// <summary>
        /// Возвращает трансформ объекта по идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор объекта</param>
        public Transform GetTransform(byte id)
        {
            if (_players.ContainsKey(id))
            {
                return _players[id];
            }
            return null;
        }

        /// <summary>
        /// Добавление нового игрока по его идентификатору.
        /// </summary>
        /// <param name="footballerId">Идентификатор игрока</param>
        /// <param name="transform">Трансформ игрока</param>
        public void AddPlayer(byte footballerId, Transform transform)
        {
            this._players.Add(footballerId, transform);
            this._names.Add(footballerId, transform.FindChild("NameText"));
        }
        #endregion
    }

}

/*
 * Shows a timed on-screen message for replay game events: a goal, a time out, the end of the game,
 * a walkover, or the start of second additional time. Start subscribes to the game event observer
 * and OnDestroy unsubscribes. InitEvent receives the events and calls ShowLabel with a label
 * alias. OnReplayStart scans the stored frames ahead of time and maps frame indices to time-out,
 * end-game or walkover aliases, so a later event at that frame reuses the stored alias. ShowLabel
 * sets the alias and font size, may open the insets dialog after the final time out, shows the
 * text and hides it four seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Viewer.GameEvents;
using Library11x11;

namespace Viewer.UI
{
    public class ViewerGameMessage : MonoBehaviourSingleton<ViewerGameMessage>, IGameEventListener
    {
        /// <summary>
        /// Alias to Selravex.UI.SelravexUILabel sctionta have to use when Goal
        /// </summary>
        public static string goalAlias = "goal_message";
        /// <summary>
        /// Alias to Selravex.UI.SelravexUILabel sctionta have to use when Time out
        /// </summary>
        public static string timeOutAlias = "time_out_message";
        /// <summary>
        /// Alias to Selravex.UI.SelravexUILabel sctionta have to use when End Game
        /// </summary>
        public static string endGameAlias = "end_game_message";
        /// <summary>
        /// Alias to Selravex.UI.SelravexUILabel sctionta have to use when Start 2 Additional Time
        /// </summary>
        public static string startSecondAddTimeAlias = "start_second_add_time_message";
        /// <summary>
        /// Alias to Selravex.UI.SelravexUILabel sctionta have to use when Walkover
        /// </summary>
        public static string walkoverAlias = "walkover_message";
        /// <summary>
        /// ShowLabel picks one of these sizes. A goal gets 174 and the other messages get 100, and
        /// any alias not matched falls back to GOAL_FONT_SIZE.
        /// </summary>
        public static int GOAL_FONT_SIZE = 174;
        public static int END_GAME_FONT_SIZE = 100;
        public static int TIMEOUT_FONT_SIZE = 100;
        public static int SECOND_EXTRA_TIME_SIZE = 100;

        [SerializeField] private GameObject _textObj;
        [SerializeField] private Selravex.UI.SelravexUILabel _label;

        /// <summary>
        /// Maps a frame index to the alias shown for the time out or walkover at that frame.
        /// OnReplayStart fills it, and InitEvent adds an entry when a frame has none yet.
        /// </summary>
        private Dictionary<int, string> _messages = new Dictionary<int, string>();
        /// <summary>
        /// Becomes true only when OnReplayStart records an end-game entry, after which later calls
        /// skip the scan.
        /// </summary>
        private bool hasAllMessageInfo = false;
        /// <summary>
        /// Frames already checked for the insets dialog, so passing the same frame again does not
        /// re-open it.
        /// </summary>
        private List< int > _showInsetsDialogInFrame = new List<int>();

        /// <summary>
        /// Set only for time-out and walkover events. ShowLabel reads it for the insets-dialog
        /// check.
        /// </summary>
        private int eventFrame;

        public ViewerGameMessage() : base(false)
        {
        }

        //**************************************************************************
        //             PUBLIC
        //**************************************************************************
        #region PUBLIC

        private void Start()
        {
            // The label starts with the goal alias and stays hidden until an event arrives.
            _label.Alias = goalAlias;
            _textObj.SetActive(false);
            // Registers for the four event types that InitEvent handles.
            GameEventObserver.Instance.AddListener(GameEventType.TIME_OUT, this);
            GameEventObserver.Instance.AddListener(GameEventType.Goal, this);
            GameEventObserver.Instance.AddListener(GameEventType.WALKOVER, this);
            GameEventObserver.Instance.AddListener(GameEventType.ADD_ADDITIONAL_TIME, this);
        }

        private void OnDestroy()
        {
            GameEventObserver.Instance.RemoveListener( GameEventType.TIME_OUT, this );
            GameEventObserver.Instance.RemoveListener( GameEventType.Goal, this );
            GameEventObserver.Instance.RemoveListener( GameEventType.WALKOVER, this );
            GameEventObserver.Instance.RemoveListener(GameEventType.ADD_ADDITIONAL_TIME, this);
        }

        public void OnReplayStart()
        {
            if( hasAllMessageInfo == true)
            {
                return;
            }
            
            // The last period is PENALTY_TIME if present, else EXTRA_TIME, else SECOND_TIME. A
            // time out in that period means the game ended. Example: with EXTRA_TIME but no
            // PENALTY_TIME, a TIME_OUT in SECOND_TIME frames maps to the time-out alias, and one
            // in EXTRA_TIME maps to the end-game alias.
            var lastTimeNumber = TimeNumber.SECOND_TIME;
            if ( Singleton<DataController>.Instance.gameFrames.ContainsKey( TimeNumber.PENALTY_TIME ) )
            {
                lastTimeNumber = TimeNumber.PENALTY_TIME;
            }
            else if (Singleton<DataController>.Instance.gameFrames.ContainsKey(TimeNumber.EXTRA_TIME))
            {
                lastTimeNumber = TimeNumber.EXTRA_TIME;
            }

            // Running index over the frames of all periods, in the order gameFrames enumerates
            // them. If a frame has several events, the first alias recorded for it is kept.
            int frameCount = 0;
            foreach (var timeFrame in Singleton<DataController>.Instance.gameFrames)
            {
                foreach (var frame in timeFrame.Value)
                {
                    foreach (var _event in frame.GameEvents)
                    {
                        if (_event.EventType == GameEventType.TIME_OUT)
                        {
                            if (_messages.ContainsKey(frameCount) == false)
                            {
                                if (lastTimeNumber != timeFrame.Key)
                                {
                                    _messages.Add(frameCount, timeOutAlias);
                                }
                                else
                                {
                                    _messages.Add(frameCount, endGameAlias);
                                    hasAllMessageInfo = true;
                                }
                            }
                            // Moves on to the next event of the same frame. frameCount grows only
                            // once all of a frame's events are checked.
                            continue;
                        }                        
                        
                        if( _event.EventType == GameEventType.WALKOVER )
                        {
                            if( _messages.ContainsKey( frameCount ) )
                            {
                                continue;
                            }

                            _messages.Add( frameCount, walkoverAlias );
                            continue;
                        }
                    }
                    frameCount++;
                }
            }
        }

        /// <summary>
        /// Replay event
        /// </summary>
        public void InitEvent( Library11x11.AbstractGameEvent _event )
        {
            // Event types not listed here are ignored.
            switch( _event.EventType )
            {
                case Library11x11.GameEventType.WALKOVER:
                    UnityEngine.Debug.Log("GameEventType.WALKOVER !~~~~~~~~~~!!!!!!!!!!!!!!!!!!!!!!!!!");
                    // Uses the alias stored for this frame if there is one; otherwise it records a
                    // walkover for the frame before showing it.
                    eventFrame = Singleton<TimeController>.Instance.Frame;
                    if (_messages.ContainsKey(eventFrame))
                    {
                        ShowLabel(_messages[eventFrame]);
                    }
                    else
                    {
                        _messages.Add(eventFrame, walkoverAlias);
                        ShowLabel(_messages[eventFrame]);
                    }
                    break;

                case Library11x11.GameEventType.Goal :
                    ShowLabel( goalAlias );
                    break;

                case Library11x11.GameEventType.TIME_OUT:
                    // A stored alias wins. Otherwise, while additional times still need
                    // generating, this is a time out. Failing that, it is the end of the game only
                    // when the frame's period is the last one in the match. A new choice is stored
                    // for the frame.
                    this.eventFrame = Singleton<TimeController>.Instance.Frame;

                    if (_messages.ContainsKey(eventFrame))
                    {
                        UnityEngine.Debug.LogFormat("This message is exist!!");
                        ShowLabel(_messages[eventFrame]);
                    }
                    else if (Singleton<Mobile11x11.MatchRecordController>.Instance.needGenerateAditionTimes)
                    {
                        ShowLabel(timeOutAlias);
                        _messages.Add(eventFrame, timeOutAlias);
                    }
                    else if (Singleton<DataController>.Instance.GetLastTimeNumberInMatch() !=
                             Singleton<DataController>.Instance.GetTimeNumberByNumberFrame(eventFrame))
                    {
                        ShowLabel(timeOutAlias);
                        _messages.Add(eventFrame, timeOutAlias);
                    }
                    else
                    {
                        ShowLabel(endGameAlias);
                        _messages.Add(eventFrame, endGameAlias);
                    }

                    break;

                case Library11x11.GameEventType.ADD_ADDITIONAL_TIME:
                    ShowLabel( startSecondAddTimeAlias );
                    break;
            }
        }

        private void ShowLabel( string alias )
        {
            _label.Alias = alias;

            // Only time-out and end-game messages can lead to the insets dialog, and only outside
            // match replay and once per eventFrame.
            if( alias == timeOutAlias || alias == endGameAlias )
            {
                // if we need show INSETS DIALOG after GAME MESSAGE 
                // aka {TIMEOUT, ENDGAME MESSAGES }
                if (!MonoBehaviourSingleton<ViewerController>.Instance.matchReplay &&
                    !_showInsetsDialogInFrame.Contains( eventFrame ) )
                {
                    
                    var currentTimeNumber = Singleton<DataController>.Instance.GetCurrentTimeNumber();
                    var lastTimeNumber = Singleton<DataController>.Instance.GetLastTimeNumberInMatch();
                    var mtype = Singleton<DataController>.Instance.MatchType;         

                    // The dialog opens only at the end of the last period and never for PVP league
                    // or tournament matches: the match's last period, none left to generate (an
                    // earlier period's end is the time controller's).
                    if( !Singleton<Mobile11x11.MatchRecordController>.Instance.needGenerateAditionTimes &&
                        lastTimeNumber == currentTimeNumber && mtype != Mobile11x11.eMatchType.PVP_LEAGUE &&
                        mtype != Mobile11x11.eMatchType.PVP_TOURNAMENT )
                    {
                        // The delay is 3 seconds divided by the time speed cast to int. For
                        // example, a speed of 2 gives 1.5 s.
                        MonoBehaviourSingleton< ViewerController >.Instance.ShowInsetsDialog( 3f / ( int ) Singleton< TimeController >.Instance.TimeSpeed );
                    }
                    
                    // The frame is recorded even when the dialog is not shown, so this check runs
                    // once per frame.
                    _showInsetsDialogInFrame.Add( eventFrame );
                }
            }

            if( alias == timeOutAlias )
            {
                _label.fontSize = TIMEOUT_FONT_SIZE;
            }
            else if( alias == endGameAlias )
            {
                _label.fontSize = END_GAME_FONT_SIZE;
            }
            else if( alias == startSecondAddTimeAlias )
            {
                _label.fontSize = SECOND_EXTRA_TIME_SIZE;
            }
            else
            {
                _label.fontSize = GOAL_FONT_SIZE;
            }

            // Falls back to the first child when the serialized reference is missing.
            if( _textObj == null )
            {
                _textObj = transform.GetChild( 0 ).gameObject;
            }
            _textObj.SetActive( true );
            // Stopping the earlier hide coroutine restarts the 4-second timer, so an older
            // message's timer cannot hide a newer message early.
            StopAllCoroutines();
            StartCoroutine( HideLabel( 4.0f ) );
        }

        private System.Collections.IEnumerator HideLabel( float dt )
        {
            // WaitForSeconds uses scaled time.
            yield return new WaitForSeconds( dt );
            _textObj.SetActive( false );
        }
        #endregion
    }
}

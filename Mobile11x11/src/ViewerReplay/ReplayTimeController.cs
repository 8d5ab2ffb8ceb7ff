/*
 * Turns the replay frame counter into a match clock. Init walks every recorded half in order,
 * fixing its clock range in minutes and the global frame where its StartTime event occurs. Update
 * then converts the current frame into minutes within the current half, which MatchTime and
 * MatchAddTime format for display. Instance fills the base TimeController singleton slot with a
 * ReplayTimeController when that slot is empty.
 */
using System.Collections.Generic;
using Library11x11;
using UnityEngine;
using Viewer;

namespace ViewerReplay
{
    public class ReplayTimeController : TimeController
    {
        private bool _isMatchPlay = false;

        /// <summary>
        /// Minutes since kick-off, with a fractional part; for example, 12.5 means 12:30.
        /// </summary>
        private float _gameTime = 0;
        /// <summary>
        /// Added minutes to show. Non-zero only while the clock is held at a half's end.
        /// </summary>
        private float _addGameTime = 0;

        protected override int CountFrameInMatch
        {
            get
            {
                return ReplayDataController.Instance.TottalCountFrame;
            }
        }

        protected override void UpdatePlayerBtn()
        {
            ReplayMediaPlayerModuleController.Instance.UpdatePlayBtnState();
        }
        
        /// <summary>
        /// Таймы матча
        /// </summary>
        private Dictionary<TimeNumber, TimeInfo> _timesInfo = new Dictionary<TimeNumber, TimeInfo>();

        /// <summary>
        /// Время с начала матча в формате 00:00 
        /// </summary>
        public string MatchTime
        {
            get
            {
                // The fraction of a minute times 60 gives seconds: 12.5 yields "12" and "30", so
                // "12:30".
                string minutes = ((int)_gameTime).ToString("00");
                string seconds = ((int)((_gameTime - (int)_gameTime) * 60)).ToString("00");
                return string.Format("{0}:{1}", minutes, seconds);
            }
        }

        /// <summary>
        /// Время добавления в формате + 00
        /// </summary>
        public string MatchAddTime
        {
            get
            {
                // For example, 3 added minutes show as "+ 3".
                return _addGameTime == 0 ? string.Empty :string.Format("+ {0}", _addGameTime);
            }
        }

        public new static TimeController Instance
        {
            get
            {
                if (Singleton<TimeController>._instance == null)
                    Singleton<TimeController>._instance = new ReplayTimeController();
                return Singleton<TimeController>._instance;
            }
        }

        public override void Init(int fps, bool pause = false)
        {
            base.Init(fps, pause);
            
            // Counts frames across all halves, so startMainTime is a global frame index, matching
            // the frame number Update compares it with.
            int frameCount = 0;
            foreach (var time in ReplayDataController.Instance.GetAllTimes())
            {
                Debug.Log(time.Key.ToString());
                TimeInfo timeInfo = new TimeInfo();

                timeInfo.type = time.Key;
                timeInfo.addedMinutes = time.Value.AddedMinutes;
                switch (timeInfo.type)
                {
                    // Fixed clock window per half. The penalty shootout starts and ends at 120, so
                    // its clock stays at 120:00.
                    case TimeNumber.FIRST:
                        timeInfo.startTime = 0f;
                        timeInfo.endMainTime = 45;
                        break;
                    case TimeNumber.SECOND_TIME:
                        timeInfo.startTime = 45f;
                        timeInfo.endMainTime = 90;
                        break;
                    case TimeNumber.EXTRA_TIME:
                        timeInfo.startTime = 90f;
                        timeInfo.endMainTime = 120;
                        break;
                    case TimeNumber.PENALTY_TIME:
                        timeInfo.startTime = 120f;
                        timeInfo.endMainTime = 120;
                        break;
                }

                foreach (var frame in time.Value.Frames)
                {
                    foreach (var gEvent in frame.GameEvents)
                    {
                        if (gEvent.EventType == GameEventType.StartTime)
                        {
                            // If a half holds several StartTime events, the last one wins.
                            timeInfo.startMainTime = frameCount;
                        }
                    }
                    frameCount += 1;
                }

                _timesInfo.Add(timeInfo.type, timeInfo);
            }
        }
        
        public override void Update(float dt)
        {
            base.Update(dt);
            float frame = ReplayTimeController.Instance.Frame;

            TimeNumber number = ReplayDataController.Instance.GetCurrentTimeNumber();

            // For example, at 10 FPS, with the second half's StartTime at frame 900 and the
            // current frame at 1200, the result is 300 / 10 + 45 = 75, clamped to 45..90. The
            // current half must be present in _timesInfo, or the indexer throws.
            _gameTime = Mathf.Clamp((frame - _timesInfo[number].startMainTime) / ReplayTimeController.Instance.FPS + _timesInfo[number].startTime,
                             _timesInfo[number].startTime,
                             _timesInfo[number].endMainTime);

            // Clamp returns the bound itself, so this equality holds exactly once the clock
            // reaches the half's end, and only then is added time shown.
            if (_gameTime == _timesInfo[number].endMainTime)
                _addGameTime = _timesInfo[number].addedMinutes;
            else
                _addGameTime = 0;
        }
    }
}

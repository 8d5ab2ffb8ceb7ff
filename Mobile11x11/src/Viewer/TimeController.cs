using UnityEngine;
using Library11x11;
using Viewer.UI;

namespace Viewer
{
    /// <summary>
    /// Match clock in seconds; the frame is Time × FPS, capped at the total frame count.
    /// </summary>
    public class TimeController : Singleton<TimeController>
    {

        public float Time { get; set; }

        /// <summary>
        /// Gets the tottal count frame in game.
        /// </summary>
        public int TottalCountGameFrame { get; set; }

        /// <summary>
        /// Gets the FPS.
        /// </summary>
        /// <value>The FPS.</value>
        public int FPS { get; set; }

        /// <summary>
        /// Gets the count frame in match.
        /// </summary>
        protected virtual int CountFrameInMatch
        {
            get 
            {
                return Singleton<DataController>.Instance.TottalCountFrame;
            }
        }

        /// <summary>
        /// Gets the time to slider value.
        /// </summary>
        /// <value>The time to slider value.</value>
        public float TimeToSliderValue
        {
            get
            {
                // Slider position 0..1; at frame 450 of 900 gives 0.5.
                return (float)Frame / TottalCountGameFrame;
            }
        }

        /// <summary>
        /// Gets the frame.
        /// </summary>
        /// <value>The frame.</value>
        public int Frame 
        {
            get 
            {
                // At 10 FPS and 12.37 s, frame 123 with FrameBias 0.7.
                var f = (int)(Time * FPS);
                return f > TottalCountGameFrame ? TottalCountGameFrame : f;
            }
        }

        /// <summary>
        /// Gets the next frame.
        /// </summary>
        /// <value>The next frame.</value>
        public int NextFrame
        {
            get 
            {
                // Can be one past the last frame; GetFrameByNumber then has to return null for
                // Update to stop.
                return Frame + 1;
            }
        }

        /// <summary>
        /// Indicates the relative distance between the current and the next frame [0 .. 1).
        /// </summary>
        public float FrameBias
        {
            get
            {
                return (Time * FPS) % 1;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is time end.
        /// </summary>
        /// <value><c>true</c> if this instance is time end; otherwise, <c>false</c>.</value>
        public bool IsTimeEnd
        {
            get 
            {
                return Frame >= TottalCountGameFrame;
            }
        }

        private bool _pause;

        public event System.Action<bool> onPause;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Viewer.TimeController"/> is pause.
        /// </summary>
        /// <value><c>true</c> if pause; otherwise, <c>false</c>.</value>
        public bool Pause
        {
            get 
            {
                return _pause;
            }
            set 
            {
                _pause = value;
                if (onPause != null)
                {
                    onPause(_pause);
                }
            }
        }

        /// <summary>
        /// Gets or sets the time speed.
        /// </summary>
        /// <value>The time speed.</value>
        public eMatchTimeSpeed TimeSpeed { get; set; }

        public event System.Action<int> OnNewFrame;

        public event System.Action OnTimeEnd;

        /// <summary>
        /// Init the specified fps and pause.
        /// </summary>
        /// <param name="fps">Fps.</param>
        /// <param name="pause">If set to <c>true</c> pause.</param>
        public virtual void Init(int fps, bool pause = false)
        {
            // A fresh handler is added on every Init, so repeated Init calls log once per call.
            OnTimeEnd += delegate
            {
                Debug.Log("[TimeController] time end !");
            };

            FPS = fps;
            Pause = pause;
			
            ResetTime();
        }

        /// <summary>
        /// Update the specified dt.
        /// </summary>
        /// <param name="dt">The delta time.</param>
        public virtual void Update(float dt)
        {
            // Pause is set before OnTimeEnd fires so listeners see the paused state; OnTimeEnd
            // throws if nothing is subscribed.
            if (IsTimeEnd && !Pause)
            {
                Pause = true;
                OnTimeEnd();
            }
            if (!Pause)
            {
                // The integer value of the speed enum multiplies dt.
                AddTime(dt * (int)TimeSpeed);
            }
        }

        /// <summary>
        /// Adds the time.
        /// </summary>
        /// <param name="time">Time.</param>
        private void AddTime(float time)
        {
            SetTime(Time + time);
        }

        /// <summary>
        /// Sets the time.
        /// </summary>
        /// <param name="time">Time.</param>
        private void SetTime(float time)
        {
            int oldFrame = Frame;
            // Negative time is clamped to 0, so rewinding back past the start stops at frame 0.
            if (time < 0)
            {
                time = 0;
            }
            Time = time;
            // OnNewFrame fires only when the whole frame number changes, not on every time step.
            if (Frame != oldFrame && OnNewFrame != null)
            {
                OnNewFrame(Frame);
            }
        }

        /// <summary>
        /// Rewinds by the specified count of frames.
        /// </summary>
        /// <param name="cntFrame">Count of frames.</param>
        public void Rewind(int cntFrame)
        {
            Rewind((float)cntFrame / FPS);
        }

        public void Rewind(float dt)
        {
            AddTime(dt);
        }

        /// <summary>
        /// Jumps to the start of the given half by summing the frames of the halves before it, then
        /// adds dt on top.
        /// </summary>
        public void RewindAtTime(float dt, TimeNumber time)
        {
            if (time != TimeNumber.FIRST)
            {
                int sumFrameInTime = 0;
                for (TimeNumber i = TimeNumber.FIRST; i < time; i++)
                {
                    sumFrameInTime += Singleton<DataController>.Instance.TottalCountFrameInTime(i);
                }
                RewindOn(sumFrameInTime);
            }
            AddTime(dt);
        }

        public void RewindOn(int cntFrame)
        {
            RewindOn((float)cntFrame / FPS);
        }

        public void RewindOn(float dt)
        {
            SetTime(dt);
        }

        /// <summary>
        /// Resets the time.
        /// </summary>
        public void ResetTime()
        {
            SetTime(0f);
            TottalCountGameFrame = CountFrameInMatch;
            TimeSpeed = eMatchTimeSpeed.x1;
        }

        /// <summary>
        /// Recalculates the time.
        /// </summary>
        /// <param name="sliderValue">Slider value.</param>
        public void RecalculateTime(float sliderValue)
        {
            // Slider 0.5 with 900 frames at 10 FPS gives 45 s.
            float time = TottalCountGameFrame * sliderValue / FPS;
            SetTime(time);
        }

        /// <summary>
        /// Sets the max time.
        /// </summary>
        public void SetMaxTime()
        {
            // Paused before the jump, so Update does not raise OnTimeEnd a second time.
            Pause = true;
            float time = (float)CountFrameInMatch / FPS;
            SetTime(time);
            OnTimeEnd();
        }

        public void UpdateAndPlay()
        {
            TottalCountGameFrame = CountFrameInMatch;
            Pause = false;
			UpdatePlayerBtn();
        }

		protected virtual void UpdatePlayerBtn()
		{
			MonoBehaviourSingleton<MediaPlayerModuleController>.Instance.UpdatePlayBtnState();
		}

        public override string ToString()
        {
            return string.Format("[ViewerTimeController]  time = {0}  pause = {1}", Time, Pause.ToString());
        }
    }
}

/*
 * Delivers recorded game events during replay playback. A lazily created singleton observer looks
 * up the events stored in the frame the replay clock is on and passes each one to its listeners.
 * GameEventAtFrame pairs a replay event with its frame number counted across all periods.
 */
using System.Collections.Generic;
using ViewerReplay;
using Library11x11;
using Viewer.GameEvents;

namespace ViewerReplay
{
    public class GameEventAtFrame
    {
        public GameEventForReplay gEvent;
        public int frame;

        public GameEventAtFrame(GameEventForReplay _event, int _frame)
        {
            gEvent = _event;
            frame = _frame;
        }
    }

    public class ReplayGameEventObserver : GameEventObserver
    {
        private static ReplayGameEventObserver instance;

        public static ReplayGameEventObserver Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReplayGameEventObserver();
                }
                return instance;
            }
        }

        /// <summary>
        /// Lets the base clean up, then drops the instance so the next Instance access builds a
        /// fresh one.
        /// </summary>
        public static void Delete()
        {
            if (instance != null)
            {
                instance.OnDelete();
            }
            instance = null;
        }

        /// <summary>
        /// Fires only when the frame changes, so a paused replay does not repeat events. Only the
        /// current frame is checked; frames skipped between two updates deliver nothing.
        /// </summary>
        public override void Update()
        {
            int curFrame = ReplayTimeController.Instance.Frame;
            if (curFrame != lastCheckedFrameNumber)
            {
                foreach (AbstractGameEvent gEvent in GetAllEventInFrame(curFrame))
                {
                    NotifyListeners(gEvent);
                }
                this.lastCheckedFrameNumber = curFrame;
            }
        }

        /// <summary>
        /// The frame must exist, because GetFrameByNumber returns null past the last frame.
        /// </summary>
        protected override List<AbstractGameEvent> GetAllEventInFrame(int frame)
        {
            return ReplayDataController.Instance.GetFrameByNumber(frame).GameEvents;
        }
    }
}

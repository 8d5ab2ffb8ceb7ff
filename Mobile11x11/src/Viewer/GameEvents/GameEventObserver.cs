/*
 * Sends game events to registered listeners as playback moves. On each Update it reads
 * TimeController's frame, and when that frame differs from the last one checked, every event
 * stored in it is passed to the listeners of its type through InitEvent. Only the landing frame is
 * scanned, so a jump skips the events in between. A forward jump of more than one frame instead
 * asks MediaPlayerEventController to refresh its event card. OnDelete drops all listeners.
 */
namespace Viewer.GameEvents
{
    using Library11x11;
    using System.Collections.Generic;
    using UnityEngine;
    
    public class GameEventObserver : Singleton<GameEventObserver>
    {
        /// <summary>
        /// Starts at -1 so frame 0 counts as new on the first Update; a first frame of 5 gives a
        /// jump of 6 and triggers the refresh.
        /// </summary>
        protected int lastCheckedFrameNumber = -1;
        private readonly Dictionary<GameEventType, List<IGameEventListener>> _gameListeners = new Dictionary<GameEventType, List<IGameEventListener>>();
        
        public override void OnDelete()
        {
            base.OnDelete();
            this._gameListeners.Clear();
        }
        
        public virtual void Update()
        {
            int frame = Singleton<TimeController>.Instance.Frame;
            if (frame != this.lastCheckedFrameNumber)
            {
                foreach (AbstractGameEvent current in this.GetAllEventInFrame(frame))
                {
                    this.NotifyListeners(current);
                }
                // Backward jumps give a negative difference and do not refresh the card.
                if (frame - this.lastCheckedFrameNumber > 1)
                {
                    MonoBehaviourSingleton<MediaPlayerEventController>.Instance.UpdateEventCard();
                }
                this.lastCheckedFrameNumber = frame;
            }
        }
        
        /// <summary>
        /// Throws once the frame is past the end, since GetFrameByNumber then returns null.
        /// </summary>
        protected virtual List<AbstractGameEvent> GetAllEventInFrame(int frame)
        {
            return Singleton<DataController>.Instance.GetFrameByNumber(frame).GameEvents;
        }
        
        /// <summary>
        /// Does not check for duplicates; a listener added twice is notified twice per event.
        /// </summary>
        public void AddListener(GameEventType eType, IGameEventListener listener)
        {
            if (this._gameListeners.ContainsKey(eType))
            {
                this._gameListeners[eType].Add(listener);
            }
            else
            {
                this._gameListeners.Add(eType, new List<IGameEventListener>());
                this._gameListeners[eType].Add(listener);
            }
        }
        
        public void RemoveListener(GameEventType eType, IGameEventListener listener)
        {
            if (this._gameListeners.ContainsKey(eType))
            {
                this._gameListeners[eType].Remove(listener);
            }
            else
            {
                Debug.Log("Component not listen event " + eType.ToString());
            }
        }
        
        /// <summary>
        /// Events whose type has no registered list are ignored.
        /// </summary>
        protected void NotifyListeners(AbstractGameEvent gEvent)
        {
            if (this._gameListeners.ContainsKey(gEvent.EventType))
            {
                foreach (IGameEventListener current in this._gameListeners[gEvent.EventType])
                {
                    current.InitEvent(gEvent);
                }
            }
        }
    }
}

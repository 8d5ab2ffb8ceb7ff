/*
 * Registers a notifications controller with the replay event observer, so replayed goals,
 * injuries, cards, substitutions and opponent corners reach the inherited notification handling.
 * AddListener and RemoveListener cover the same nine event types and must stay in step, so that
 * every subscription made here is undone by the matching removal.
 */
using Library11x11;
using Mobile11x11;
using UnityEngine;
namespace ViewerReplay
{
    public class ReplayGameNotificationsController : GameNotificationsController
    {
        public ReplayGameNotificationsController()
        {
        }

        /// <summary>
        /// Subscribes this instance to each replay event type that should produce a notification. A
        /// type added here also needs the same type in RemoveListener below.
        /// </summary>
        protected override void AddListener()
        {
            ReplayGameEventObserver.Instance.AddListener(GameEventType.OpponentGoal,
                this);

            ReplayGameEventObserver.Instance.AddListener(GameEventType.Goal,
                this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.LightInjury,
                this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.HeavyInjury,
                this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.RedCard,
                this);
        
            ReplayGameEventObserver.Instance.AddListener(GameEventType.YellowCard,
                this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.OpponentYellowCard,
                this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.Substitution,
                this);
            ReplayGameEventObserver.Instance.AddListener(GameEventType.OpponentCorner,
                this);
        }

        /// <summary>
        /// Mirrors AddListener one-for-one, unsubscribing the same nine event types from the replay
        /// observer.
        /// </summary>
        protected override void RemoveListener()
        {
            ReplayGameEventObserver.Instance.RemoveListener(GameEventType.OpponentGoal,
                this);

            ReplayGameEventObserver.Instance.RemoveListener(GameEventType.Goal,
                this);
            ReplayGameEventObserver.Instance.RemoveListener(GameEventType.LightInjury,
                this);
            ReplayGameEventObserver.Instance.RemoveListener(GameEventType.HeavyInjury,
                this);
            ReplayGameEventObserver.Instance.RemoveListener(GameEventType.RedCard,
                this);
       
            ReplayGameEventObserver.Instance.RemoveListener(GameEventType.YellowCard,
                this);
            ReplayGameEventObserver.Instance.RemoveListener(GameEventType.OpponentYellowCard,
                this);
            ReplayGameEventObserver.Instance.RemoveListener(GameEventType.Substitution,
                this);
            ReplayGameEventObserver.Instance.RemoveListener(GameEventType.OpponentCorner,
                this);
        }
    }
}

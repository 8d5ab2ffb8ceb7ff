/*
 * Shows one popup for both light and heavy injuries. Start creates a shirt at x -165, finds the
 * name label if it was not assigned, and registers for both injury types. InitEvent then fills the
 * shirt and name from the event's first footballer.
 */
namespace Viewer.GameEvents {
    using Library11x11;
    using Mobile11x11;
    using Selravex;
    using UnityEngine;

    [RequireComponent(typeof(EventTweenController))]
    public class InjuryListener : MonoBehaviour, IGameEventListener
    {
        EventTweenController _tweenController;

        [SerializeField]
        private UILabel _nameLabel;
        private ShirtCell _shirt;

        void Start()
        {
            _shirt = gameObject.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
            _shirt.transform.localPosition = new Vector3(-165f, 0f);
            
            // Falls back to a child named Name when the field was not set in the inspector.
            if (_nameLabel == null)
            {
                _nameLabel = transform.FindChild("Name").GetComponent<UILabel>();
            }
            if (_tweenController == null)
            {
                _tweenController = GetComponent<EventTweenController>();
            }
           
        
            GameEventObserver.Instance.AddListener(GameEventType.LightInjury, this);
            GameEventObserver.Instance.AddListener(GameEventType.HeavyInjury, this);
        }

        #region IGameEventListenerMembers

        public void InitEvent (AbstractGameEvent _eventG)
        {
            var eventG = _eventG as GameEvent;
            // Hidden events return before any field changes, so the popup keeps its previous
            // content.
            if(!eventG.ShowEvent)
                return;
            // A missing injured footballer is logged as an error, and the popup also keeps its
            // previous content.
            if (eventG.FirstFootballer == null)
            {
                Debug.LogError("injuredFootballer == null");
                return;
            }
            var injuredFootballer = (Player) eventG.FirstFootballer;
            _shirt.Data = injuredFootballer;
            // The colour flag is whether the initiator is HOME, not whether it is the local team.
            _shirt.SetColors(eventG.InitiatorTeam == TeamType.HOME);
            _nameLabel.text = injuredFootballer.FirstName + " " + injuredFootballer.LastName;
        }

        #endregion
    }
}

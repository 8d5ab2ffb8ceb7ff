/*
 * Shows the card popup for red, yellow and second-yellow events through one listener registered
 * for all three types. Start looks up the card icons and name label, then creates the shirt.
 * InitEvent switches exactly one card icon on according to the event type and fills the player's
 * shirt and name.
 */
namespace Viewer.GameEvents {
    using Library11x11;
    using Mobile11x11;
    using Selravex;
    using UnityEngine;

    [RequireComponent(typeof(EventTweenController))]
    public class RedYellowCardListener : MonoBehaviour, IGameEventListener
    {
        EventTweenController _tweenController;

        [SerializeField]
        private GameObject _yellowCard;
        [SerializeField]
        private GameObject _redCard;
        [SerializeField]
        private GameObject _secondYellowCard;
        [SerializeField]
        private UILabel _nameLabel;

        private ShirtCell _shirt;


        void Start() {
            // RedCard and YellowCard are re-found by child name in Start, replacing any inspector
            // value; the second yellow card keeps its serialized reference.
            _redCard = transform.FindChild("RedCard").gameObject;
            _yellowCard = transform.FindChild("YellowCard").gameObject;
            _shirt = gameObject.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
            _shirt.transform.localPosition = new Vector3(-165f, 0f);
            // Falls back to a child named Name when no label was assigned in the inspector.
            if (_nameLabel == null)
            {
                _nameLabel = transform.FindChild("Name").GetComponent<UILabel>();
            }
            if (_tweenController == null)
            {
                _tweenController = GetComponent<EventTweenController>();
            }
            GameEventObserver.Instance.AddListener(GameEventType.RedCard, this);
            GameEventObserver.Instance.AddListener(GameEventType.YellowCard, this);
            GameEventObserver.Instance.AddListener(GameEventType.SecondYellowCard, this);
        }

        #region IGameEventListenerMembers

        public void InitEvent (AbstractGameEvent _eventG)
        {
            var eventG = _eventG as GameEvent;
            // Hidden events return before the icons change, leaving the last card shown.
            if(!eventG.ShowEvent)
                return;
            // Each icon is set explicitly on or off, so an icon left on by an earlier event is
            // cleared; for example, a RedCard event shows only _redCard.
            _redCard.SetActive(eventG.EventType == GameEventType.RedCard);
            _yellowCard.SetActive(eventG.EventType == GameEventType.YellowCard);
            _secondYellowCard.SetActive(eventG.EventType == GameEventType.SecondYellowCard);
            
            var player = (Player) eventG.FirstFootballer;
            _shirt.Data = player;
            // The colour flag is whether the initiator is HOME.
            _shirt.SetColors(eventG.InitiatorTeam == TeamType.HOME);
            _nameLabel.text = player.FirstName + " " + player.LastName;
        }

        #endregion
    }
}

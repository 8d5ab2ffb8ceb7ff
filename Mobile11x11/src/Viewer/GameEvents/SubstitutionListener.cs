/*
 * Shows the substitution popup. Start places two shirts at fixed x positions, -470 and 55, then
 * registers for Substitution events. InitEvent fills the first shirt and label from the event's
 * first footballer and the second from its second footballer.
 */
namespace Viewer.GameEvents {
    using Library11x11;
    using Mobile11x11;
    using Selravex;
    using Selravex.UI;
    using UnityEngine;

    public class SubstitutionListener : MonoBehaviour, IGameEventListener
    {
        [SerializeField]
        private EventTweenController _tweenController;

        [SerializeField]
        private SelravexUILabel _shirt1Name;
        [SerializeField]
        private SelravexUILabel _shirt2Name;

        private ShirtCell _first, _second;

        void Start()
        {
            _first = gameObject.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
            _first.transform.localPosition = new Vector3(-470f, 0f);
            _second = gameObject.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
            _second.transform.localPosition = new Vector3(55f, 0f);

            if (_tweenController == null)
            {
                _tweenController = GetComponent<EventTweenController>();
            }
            GameEventObserver.Instance.AddListener(GameEventType.Substitution, this);
        }

        #region IGameEventListenerMembers

        public void InitEvent (AbstractGameEvent _eventG)
        {
            var eventG = _eventG as GameEvent;
            // Hidden events return before either shirt changes.
            if(!eventG.ShowEvent)
                return;
            var newPlayer = (Player) eventG.FirstFootballer;
            _first.Data = newPlayer;
            _first.SetColors(eventG.InitiatorTeam == TeamType.HOME);
            _shirt1Name.text = newPlayer.FirstName + " " + newPlayer.LastName;

            // Both shirts use the same initiator flag, so both players get one team's colours.
            var outPlayer = (Player) eventG.SecondFootballer;
            _second.Data = outPlayer;
            _second.SetColors(eventG.InitiatorTeam == TeamType.HOME);
            _shirt2Name.text = outPlayer.FirstName + " " + outPlayer.LastName;
        }

        #endregion
    }
}

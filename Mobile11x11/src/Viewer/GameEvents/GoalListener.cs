/*
 * Shows a goal popup. Start creates the scorer and assist shirts and registers for Goal events
 * with GameEventObserver. Each InitEvent call then fills the popup from a live GameEvent. The
 * layout has two states: the scorer alone, or the scorer shifted left to make room for the visible
 * assist block.
 */
namespace Viewer.GameEvents {
    using Library11x11;
    using Mobile11x11;
    using Selravex;
    using Selravex.UI;
    using UnityEngine;

    [RequireComponent(typeof(EventTweenController))]
    public class GoalListener : MonoBehaviour, IGameEventListener
    {
        /// <summary>
        /// Filled from the required component in Start when not already set.
        /// </summary>
        private EventTweenController _tweenController;

        [SerializeField]
        private SelravexUILabel _playerName;
        [SerializeField]
        private GameObject _infoPanel;
        [SerializeField]
        private GameObject _assistPlayer;
        [SerializeField]
        private SelravexUILabel _assistPlayerName;

        /// <summary>
        /// Created in Start before the listener registers, so both shirts exist by the first Goal
        /// callback.
        /// </summary>
        private ShirtCell _first, _second;
        
        void Start()
        {
            _first = _infoPanel.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
            
            _second = _assistPlayer.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
            _second.transform.localPosition =  new Vector3(10f, 0f);
            if (_tweenController == null)
            {
                _tweenController = GetComponent<EventTweenController>();
            }
            GameEventObserver.Instance.AddListener(GameEventType.Goal, this);
        }

        #region IGameEventListenerMembers

        public void InitEvent (AbstractGameEvent _eventG)
        {
            Debug.Log("[GoalListener] InitEvent : Goal event call !");
            var eventG = _eventG as GameEvent;
            // Events flagged as not shown return early, leaving the popup as the previous goal
            // left it.
            if(!eventG.ShowEvent)
                return;
            var player1 = (Player)eventG.FirstFootballer;
            _first.Data = player1;
            // Unlike GameEventRow, the colour flag here is the raw HOME side, not a local-team
            // check.
            _first.SetColors(eventG.InitiatorTeam == TeamType.HOME);
            _playerName.text = player1.FirstName + " " + player1.LastName;
            // Scorer positions are reset on every call, because a previous goal with an assist
            // moved them left.
            _first.transform.localPosition = new Vector3(-210f, 0f);
            _playerName.transform.localPosition = new Vector3(-90f, 0f);
            if (eventG.SecondFootballer != null)
            {
                _assistPlayer.SetActive(true);
                var player2 = (Player) eventG.SecondFootballer;
                _second.Data = player2;
                _second.SetColors(eventG.InitiatorTeam == TeamType.HOME);
                _assistPlayerName.text = player2.FirstName + " " + player2.LastName;
                // With an assist, the scorer shirt and name each move 255 units left (-210 to
                // -465, -90 to -345).
                _first.transform.localPosition =  new Vector3(-465f, 0f);
                _playerName.transform.localPosition = new Vector3(-345f, 0f);
            } else
                _assistPlayer.SetActive(false);
        }

        #endregion
    }
}

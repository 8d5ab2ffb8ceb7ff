/*
 * Drives the match viewer's top bar, and always places the local team on the home side. Start sets
 * names, flags and kit colours once. Update redraws the score, clock, added time, chat cooldown
 * bar and, during penalties, the shootout rows. Red-card icons are updated separately: OnNewTime
 * rebuilds the per-team card events, and OnNewFrame redraws only when a count changes. In PVP
 * matches, sent and received preset messages appear as bubbles that fade in, wait, then fade out
 * through TweenAlpha callbacks.
 */
using Library11x11;
using System.Linq;
using System.Collections;
using System;
using UnityEngine;
using System.Collections.Generic;
using Mobile11x11;
using Selravex;
using Selravex.UI;

namespace Viewer.UI
{
    public class TopPanelModuleController : MonoBehaviour
    {
        [SerializeField, Header("Home")]
        private SelravexUILabel _homeNameLbl;
        [SerializeField]
        private UISprite _homeFlagSpr;
        [SerializeField]
        private UISprite _homeShirtkSpr;
        [SerializeField]
        private UISprite _homeShirtMaskSpr;
        [SerializeField]
        private UISprite _homeShirtMaskSpr2;
        [SerializeField]
        private GameObject _homeRedCards;
        [SerializeField]
        private SelravexUISprite _playerMessage;
        [SerializeField]
        private TweenAlpha _playerMsgTween;
        [SerializeField]
        private UIGrid _homeTeamPenaltyGrid;

        [SerializeField, Header("Opponent")]
        private SelravexUILabel _opponentNameLbl;
        [SerializeField]
        private UISprite _opponentFlagSpr;
        [SerializeField]
        private UISprite _opponentShirtSpr;
        [SerializeField]
        private UISprite _opponentShirtMaskSpr;
        [SerializeField]
        private UISprite _opponentShirtMaskSpr2;
        [SerializeField]
        private GameObject _opponentRedCards;
        [SerializeField]
        private SelravexUISprite _opponentMessage;
        [SerializeField]
        private TweenAlpha _opponentMsgTween;
        [SerializeField]
        private UIGrid _guestTeamPenaltyGrid;

        [SerializeField, Header("Misc")]
        private SelravexUILabel _scoreLbl;
        [SerializeField]
        private SelravexUILabel _gameTimerLbl;
        [SerializeField]
        private SelravexUILabel _gameAddedTimeLbl;
        [SerializeField]
        private UIButton _speakerBtn;
        [SerializeField]
        private SelravexUISprite _speakerBar;
        [SerializeField]
        private SelravexUISprite _penaltyShootout;
        [SerializeField]
        private SelravexUILabel _penaltyScoreLbl;
        [SerializeField]
        private UITable _pvpMessagesTable;

        /// <summary>
        /// Five dots per side, created lazily on the first penalty-time frame. Null until then,
        /// which is how Update knows to build them.
        /// </summary>
        private List<SelravexUISprite> _homeTeamPenaltyDots;
        private List<SelravexUISprite> _guestTeamPenaltyDots;

        /// <summary>
        /// Seconds after sending a message before the speaker button is clickable again. Update
        /// fills _speakerBar over this span.
        /// </summary>
        private float _cooldown = 3f;
        /// <summary>
        /// RealTime stamp of the last sent message. Starting at zero leaves the bar full once
        /// RealTime.time passes the cooldown.
        /// </summary>
        private float _sendTime;
        /// <summary>
        /// Seconds a fully faded-in bubble stays visible before it fades out.
        /// </summary>
        private float _showMsgTimeout = 3f;

        /// <summary>
        /// Sizes the message table so two columns of cells sit at the screen edges with a gap
        /// between them. Example: ScreenWidth 1280 and cell width 300 give centralSpace
        /// 1280-160-600 = 520, padding.x 260 and positionX -640-260+80 = -820.
        /// </summary>
        private void Awake()
        {
            var sprite = _pvpMessagesTable.GetComponentInChildren<SelravexUISprite>();
            var unitWidth = (float) sprite.width;
            // Used as the table's Y position, not as a padding value.
            var padding = -160f;
            var unitHeight = 215;
            var centralSpace = (SelravexUIRoot.Instance.ScreenWidth - 160f - 2 * unitWidth);
            _pvpMessagesTable.padding.x = centralSpace / 2;
            
            var positionX = -SelravexUIRoot.Instance.ScreenWidth / 2 - _pvpMessagesTable.padding.x + 80f;
            _pvpMessagesTable.transform.localPosition = new Vector3(positionX, padding);

            // Cell sprites and their colliders get the same height, so each click area matches the
            // drawn cell before Reposition lays them out.
            var children = _pvpMessagesTable.GetComponentsInChildren<SelravexUISprite>();
            foreach (var c in children)
            {
                c.height = unitHeight;
            }
            var childColliders = _pvpMessagesTable.GetComponentsInChildren<BoxCollider>();
            foreach (var c in childColliders)
            {
                c.size = new Vector3(c.size.x, unitHeight);
            }
            _pvpMessagesTable.Reposition();
        }

        void Start()
        {
            // Deferred by a frame, so the clamping runs after this and other Start calls have
            // finished.
            StartCoroutine(ShowTeamName());

            _homeFlagSpr.spriteName = string.Format("flag_{0}", Singleton<Globals>.Instance.State.Team.CountryID);
            _opponentFlagSpr.spriteName = string.Format("flag_{0}", Singleton<Globals>.Instance.State.CurrentMatch.Opponent.CountryID);
            

            _homeShirtMaskSpr.spriteName = string.Format("shirt_part_small_{0}", Singleton<Globals>.Instance.State.Team.Kit.Type);
            _homeShirtkSpr.color = Singleton<Globals>.Instance.State.Team.Kit.PrimaryColor;
            _homeShirtMaskSpr.color = Singleton<Globals>.Instance.State.Team.Kit.SecondaryColor;
            // Kit types at or above FirstVipShirtID have a third layer drawn from a "_2" sprite.
            // For other kits that layer is hidden, though its colour is still set.
            if (Singleton<Globals>.Instance.State.Team.Kit.Type >= GlobalVars.FirstVipShirtID)
            {
                _homeShirtMaskSpr2.spriteName = string.Format("shirt_part_small_{0}_2", Singleton<Globals>.Instance.State.Team.Kit.Type);
            }
            _homeShirtMaskSpr2.gameObject.SetActive(Singleton<Globals>.Instance.State.Team.Kit.Type >= GlobalVars.FirstVipShirtID);
            _homeShirtMaskSpr2.color = Singleton<Globals>.Instance.State.Team.Kit.ThirdColor;

            _opponentShirtMaskSpr.spriteName = string.Format("shirt_part_small_{0}", Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Kit.Type);
            _opponentShirtSpr.color = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Kit.PrimaryColor;
            _opponentShirtMaskSpr.color = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Kit.SecondaryColor;
            if (Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Kit.Type >= GlobalVars.FirstVipShirtID)
            {
                _opponentShirtMaskSpr2.spriteName = string.Format("shirt_part_small_{0}_2", Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Kit.Type);
            }
            _opponentShirtMaskSpr2.gameObject.SetActive(Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Kit.Type >= GlobalVars.FirstVipShirtID);
            _opponentShirtMaskSpr2.color = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Kit.ThirdColor;

            var width = _speakerBtn.GetComponent<UIWidget>().width;
            // Places the button 1.5 widths plus 40 units left of the right edge and 10 units
            // lower. Example: ScreenWidth 1280 and width 100 give x = 640-150-40 = 450.
            _speakerBtn.transform.localPosition = new Vector3(SelravexUIRoot.Instance.ScreenWidth / 2 - width * 1.5f - 40, _speakerBtn.transform.localPosition.y - 10);

            // Chat listeners and the speaker button are only enabled for PVP league or tournament
            // matches.
            if (Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Type == eMatchType.PVP_LEAGUE ||
                Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Type == eMatchType.PVP_TOURNAMENT)
            {
                EventManager.Instance.addEventListener(InGameEvent.PVP_MESSAGE_RECIEVED, RecievePvpMessage);
                EventManager.Instance.addEventListener(InGameEvent.MATCH_IS_OVER, MatchIsOver);
                _speakerBtn.gameObject.SetActive(true);
            }

            DataController.Instance.onNewTimeAdd += OnNewTime;
            TimeController.Instance.OnNewFrame += OnNewFrame;
            // Fills the red-card arrays right away, rather than waiting for the first data update.
            OnNewTime();
        }

        IEnumerator ShowTeamName()
        {
            yield return null;
            Utils.ClampTextWithEllipsis(_homeNameLbl, Singleton<Globals>.Instance.State.Team.UIName);
            Utils.ClampTextWithEllipsis(_opponentNameLbl, Singleton<Globals>.Instance.State.CurrentMatch.Opponent.UIName);
        }

        /// <summary>
        /// Unsubscribes from every source Start subscribed to. The PVP listeners are removed even
        /// if they were never added.
        /// </summary>
        void OnDestroy()
        {
            EventManager.Instance.removeEventListener(InGameEvent.PVP_MESSAGE_RECIEVED, RecievePvpMessage);
            EventManager.Instance.removeEventListener(InGameEvent.MATCH_IS_OVER, MatchIsOver);

            DataController.Instance.onNewTimeAdd -= OnNewTime;
            TimeController.Instance.OnNewFrame -= OnNewFrame;
        }

        /// <summary>
        /// Each time the panel is enabled, both bubbles and the message table start hidden.
        /// </summary>
        void OnEnable()
        {
            _playerMessage.gameObject.SetActive(false);
            _opponentMessage.gameObject.SetActive(false);
            _pvpMessagesTable.gameObject.SetActive(false);
        }

        void Update()
        {
            // Data-based widgets are left unchanged until DataController has loaded.
            if (!DataController.Instance.IsInitialiazed)
                return;

            var frame = TimeController.Instance.Frame;

            // The local team's score is always written first, whichever side it plays on.
            if (DataController.Instance.LocalTeamIsHome)
                _scoreLbl.text = string.Format("{0} : {1}", DataController.Instance.GetHomeScoreAtFrame(frame), DataController.Instance.GetOpponentScoreAtFrame(frame));
            else
                _scoreLbl.text = string.Format("{0} : {1}", DataController.Instance.GetOpponentScoreAtFrame(frame), DataController.Instance.GetHomeScoreAtFrame(frame));

            int addedSeconds;
            var seconds = DataController.Instance.GetGameSeconds(TimeController.Instance.Frame, out addedSeconds);
            // Example: 125 seconds gives "02" and "05", shown as "02:05".
            string minutesText = (seconds / 60).ToString("00");
            string secondsText = (seconds % 60).ToString("00");
            _gameTimerLbl.text = string.Format("{0}:{1}", minutesText, secondsText);

            if(addedSeconds > 0)
            {
                _gameAddedTimeLbl.text = "+" + addedSeconds;
                _gameAddedTimeLbl.enabled = true;
            }
            else
                _gameAddedTimeLbl.enabled = false;

            // Lerp clamps its factor to 0..1, so 1.5 s after sending the bar is 0.5 and it stays
            // at exactly 1 after the cooldown. That exact value is what re-enables the collider.
            _speakerBar.fillAmount = Mathf.Lerp(0, 1, (RealTime.time - _sendTime) / _cooldown);
            if(_speakerBar.fillAmount == 1f && !_speakerBtn.GetComponent<Collider>().enabled)
                _speakerBtn.GetComponent<Collider>().enabled = true;

            var time = DataController.Instance.GetTimeInfo(frame);
            if (time.type == TimeNumber.PENALTY_TIME)
            {
                int homeScore = 0;
                // Each entry is one kick: true marks a scored kick, and only those count toward
                // the score.
                var homeShootoutCount = DataController.Instance.LocalTeamIsHome ? DataController.Instance.GetHomePenaltyShootoutAtFrame(frame) : DataController.Instance.GetOpponentPenaltyShootoutAtFrame(frame);
                foreach (var shootout in homeShootoutCount)
                {
                    if (shootout)
                        homeScore++;
                }

                int opponentScore = 0;
                var opponentShootoutCount = DataController.Instance.LocalTeamIsHome ? DataController.Instance.GetOpponentPenaltyShootoutAtFrame(frame) : DataController.Instance.GetHomePenaltyShootoutAtFrame(frame);
                foreach (var shootout in opponentShootoutCount)
                {
                    if (shootout)
                        opponentScore++;
                }

                _penaltyScoreLbl.text = homeScore.ToString() + " : " + opponentScore.ToString();

                if (_homeTeamPenaltyDots == null)
                {
                    _homeTeamPenaltyDots = new List<SelravexUISprite>(5);
                    _guestTeamPenaltyDots = new List<SelravexUISprite>(5);
                    for(int i = 0; i < 5; i++)
                    {
                        var dot = SelravexUtils.AddChild<SelravexUISprite>(_homeTeamPenaltyGrid.gameObject, GlobalVars.ViewerPenaltyDotPath);
                        _homeTeamPenaltyDots.Add(dot);
                        dot = SelravexUtils.AddChild<SelravexUISprite>(_guestTeamPenaltyGrid.gameObject, GlobalVars.ViewerPenaltyDotPath);
                        _guestTeamPenaltyDots.Add(dot);
                    }
                    _homeTeamPenaltyGrid.Reposition();
                    _guestTeamPenaltyGrid.Reposition();
                }

                // Shows the current block of five kicks. Example: counts 7 and 6 give (6/5)*5 = 5
                // and (5/5)*5 = 5, so kicks 5 to 9 are shown. With no kicks, (-1)/5 truncates to
                // 0.
                int roundStartIndex = Mathf.Max(
                    (homeShootoutCount.Count - 1) / 5 * 5, 
                    (opponentShootoutCount.Count - 1) / 5 * 5,
                    0);
                int j = 0;
                for(int i = roundStartIndex; i < (roundStartIndex + 5) ; i++)
                {
                    // The home row is filled from right to left, mirroring the guest row. White
                    // marks a kick not yet taken, green a scored kick and red a miss.
                    _homeTeamPenaltyDots[4 - j].color = homeShootoutCount.Count <= i ? Color.white : homeShootoutCount[i] ? Color.green : Color.red;
                    _guestTeamPenaltyDots[j].color = opponentShootoutCount.Count <= i ? Color.white : opponentShootoutCount[i] ? Color.green : Color.red;
                    j++;
                }
                _penaltyShootout.gameObject.SetActive(true);
            }
            else
            {
                _penaltyShootout.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Toggles the preset-message table and plays the click sound.
        /// </summary>
        public void ShowHideMessages()
        {
            MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
            _pvpMessagesTable.gameObject.SetActive(!_pvpMessagesTable.gameObject.activeSelf);
        }

        public void HideMessages()
        {
            _pvpMessagesTable.gameObject.SetActive(false);
        }

        /// <summary>
        /// If the player's bubble is hidden, it is shown and faded in. If it is fading out, the
        /// fade is turned forward again.
        /// </summary>
        public void SendPvpMessage()
        {
            MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
            if(!_playerMessage.gameObject.activeSelf)
            {
                _playerMessage.gameObject.SetActive(true);
                _playerMsgTween.PlayForward();
            }
            else if(_playerMsgTween.enabled)
            {
                if (_playerMsgTween.direction == AnimationOrTween.Direction.Reverse)
                    _playerMsgTween.PlayForward();
            }
            else
                StopCoroutine(PlayerShowTimeout());
            

            // The message sent is the alias on the clicked button's label, not its displayed text.
            var message = UIButton.current.GetComponentInChildren<SelravexUILabel>().Alias;

            _playerMessage.GetComponentInChildren<SelravexUILabel>().Alias = message;
            // The server message is "PrivateUserID|alias".
            message = string.Format("{0}|{1}", SFSllxll.Instance.PrivateUserID, message);
            SFSllxll.Instance.SendServerMessage(message, selrizo.ChatMessageType.PVP);

            _pvpMessagesTable.gameObject.SetActive(false);
            // Locks the speaker button and restarts the cooldown. Update re-enables it once the
            // bar refills.
            _speakerBtn.GetComponent<Collider>().enabled = false;
            _speakerBar.fillAmount = 0f;
            _sendTime = RealTime.time;
        }

        /// <summary>
        /// Keeps red cards and second yellows among the visible events, then splits them by team.
        /// </summary>
        void OnNewTime()
        {
            var events = DataController.Instance.GetAllVisibleGameEvents().FindAll(evt => evt.gEvent.EventType == GameEventType.RedCard || evt.gEvent.EventType == GameEventType.SecondYellowCard);
            homeRedCardEvents = events.FindAll(evt => evt.gEvent.InitiatorTeam == TeamType.HOME).ToArray();
            guestRedCardEvents = events.FindAll(evt => evt.gEvent.InitiatorTeam == TeamType.GUEST).ToArray();
            // After the swap, the "home" array always holds the local team's cards, matching the
            // _homeRedCards widget.
            if (!DataController.Instance.LocalTeamIsHome)
            {
                var swap = homeRedCardEvents;
                homeRedCardEvents = guestRedCardEvents;
                guestRedCardEvents = swap;
            }
        }

        int prevHomeRedCardCount;
        int prevGuestRedCardCount;
        /// <summary>
        /// The previous counts start at zero, so nothing is redrawn until at least one card event
        /// has occurred by the current frame.
        /// </summary>
        void OnNewFrame(int frame)
        {
            // Counts cards whose frame is at or before the shown frame, so seeking backwards also
            // lowers the count.
            var count = Array.FindAll(homeRedCardEvents, evt => evt.frame <= frame).Length;
            if (count != prevHomeRedCardCount)
            {
                InitRedCards(_homeRedCards, count);
                prevHomeRedCardCount = count;
            }

            count = Array.FindAll(guestRedCardEvents, evt => evt.frame <= frame).Length;
            if (count != prevGuestRedCardCount)
            {
                InitRedCards(_opponentRedCards, count);
                prevGuestRedCardCount = count;
            }
        }

        /// <summary>
        /// Includes inactive children and shows only the first count icons. Example: count 2 with
        /// three icons shows the first two and hides the third.
        /// </summary>
        static void InitRedCards(GameObject cards, int count)
        {
            var sprites = cards.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].gameObject.SetActive(count > i);
            }
        }

        GameEventAtFrame[] homeRedCardEvents;
        GameEventAtFrame[] guestRedCardEvents;

        void MatchIsOver(ExtentionBehaviour.CallEventArgs arg)
        {
            _speakerBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// The content is read as a ChatMessage. Messages whose sender_id matches the local user
        /// are ignored, so the player's own message never appears in the opponent bubble.
        /// </summary>
        void RecievePvpMessage(ExtentionBehaviour.CallEventArgs arg)
        {
            Debug.Log("RecievePvpMessage");
            var message = arg.Content as selrizo.ChatMessage;

            if (SFSllxll.Instance.UserData.UserID == message.common_message.sender_id)
            {
                Debug.Log("SenderID is the same");
                return;
            }

            // Uses the same show logic as SendPvpMessage, applied to the opponent's bubble.
            if (!_opponentMessage.gameObject.activeSelf)
            {
                _opponentMessage.gameObject.SetActive(true);
                _opponentMsgTween.PlayForward();
            }
            else if (_opponentMsgTween.enabled)
            {
                if (_opponentMsgTween.direction == AnimationOrTween.Direction.Reverse)
                    _opponentMsgTween.PlayForward();
            }
            else
                StopCoroutine(OpponentShowTimeout());
            

            _opponentMessage.GetComponentInChildren<SelravexUILabel>().Alias = message.common_message.text;
        }

        /// <summary>
        /// When a reverse (fade-out) play ends, the bubble is hidden. When a forward play ends, the
        /// timeout starts, which later fades the bubble out.
        /// </summary>
        public void OnPlayerTweenMsgEnd()
        {
            if (_playerMsgTween.direction == AnimationOrTween.Direction.Reverse)
                _playerMessage.gameObject.SetActive(false);
            else
                StartCoroutine(PlayerShowTimeout());
        }

        /// <summary>
        /// Waits _showMsgTimeout seconds, then fades the player's bubble out. OnPlayerTweenMsgEnd
        /// hides it when that fade ends.
        /// </summary>
        IEnumerator PlayerShowTimeout()
        {
            yield return new WaitForSeconds(_showMsgTimeout);
            _playerMsgTween.PlayReverse();
        }

        /// <summary>
        /// Mirrors OnPlayerTweenMsgEnd for the opponent's bubble.
        /// </summary>
        public void OnOpponentTweenMsgEnd()
        {
            if (_opponentMsgTween.direction == AnimationOrTween.Direction.Reverse)
                _opponentMessage.gameObject.SetActive(false);
            else
                StartCoroutine(OpponentShowTimeout());
        }

        /// <summary>
        /// Waits _showMsgTimeout seconds, then fades the opponent's bubble out.
        /// </summary>
        IEnumerator OpponentShowTimeout()
        {
            yield return new WaitForSeconds(_showMsgTimeout);
            _opponentMsgTween.PlayReverse();
        }
    }
}

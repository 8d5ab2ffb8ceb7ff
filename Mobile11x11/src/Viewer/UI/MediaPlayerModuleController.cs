/*
 * Runs the replay control panel. It forwards the speed and play/pause buttons to TimeController,
 * keeps the progress slider in sync with match time, and turns a slider release into a rewind and
 * the skip button into a jump to the end. Each of those raises an event for other listeners. The
 * panel hides itself after 5 seconds without a click or mouse move while playing, sliding away
 * with a TweenPosition played forward and returning when it is reversed. In PvP league or
 * tournament matches (unless the debug flag is set) and in the world-tour tutorial, it starts
 * hidden and does not listen for screen input.
 */
using System;
using System.Collections;
using Mobile11x11;
using UnityEngine;

namespace Viewer.UI
{    
    public class MediaPlayerModuleController : MonoBehaviourSingleton<MediaPlayerModuleController>
    {
        /// <summary>
        /// Both events are invoked without a null check; the logging handlers added in Start keep
        /// them non-null after Start.
        /// </summary>
        public event Action atRewindSlider;
		public event Action onSkipMatchBtnClick;
		[SerializeField] private SpeedBtn _speedBtn;
		[SerializeField] private PlayPauseBtn _playPauseBtn;
		[SerializeField] private UISlider _matchProgress;
		[SerializeField] private UIButton _skipBtn;

		/// <summary>
		/// True while the slider thumb is held; Update then stops overwriting the slider value and
		/// counts the hold as activity.
		/// </summary>
		private bool _isThumbPress;
		/// <summary>
		/// Seconds left before auto-hide; reset to 5 by any click, mouse move or thumb hold.
		/// </summary>
		private float dtLastClick = 5.0f;
		/// <summary>
		/// Becomes false only when the hide coroutine runs, not when HidePlayer is called.
		/// </summary>
		private bool visiblrPlayer = true;
        private TweenPosition _tw;

        public MediaPlayerModuleController() : base(false)
        {
        }

		protected virtual bool Pause{
			get{
				return Singleton<TimeController>.Instance.Pause;
			}
		}

		private void Start()
		{
            atRewindSlider += () => { Debug.Log("[MediaPlayerModuleController] atRewindSlider()"); };
            onSkipMatchBtnClick += () => { Debug.Log("[MediaPlayerModuleController] onSkipMatchBtnClick()"); };

			_speedBtn.OnSpeedChange += OnTimeSpeedChange;
			_playPauseBtn.OnPlayPauseClick += OnPlayPauseBtnClick;
			UIEventListener.Get(_matchProgress.thumb.gameObject).onPress += OnThumbSliderPress;
            _skipBtn.onClick.Add(new EventDelegate(OnSkipBtnClick));

			AddTimeEndEvent();
            CheckHidePlayer();
		}

        protected virtual void AddTimeEndEvent()
        {
            Singleton<TimeController>.Instance.OnTimeEnd += OnTimeEnd;
        }

		protected virtual void CheckHidePlayer()
		{
			// Because && binds tighter than ||, the panel is hidden for a PvP league or tournament
			// without the debug flag, or for the world-tour tutorial in any match type.
			bool isTutorial = TutorialController.Instance.GetCurrentChain() != null && TutorialController.Instance.GetCurrentChain().Type == eTutorChain.WORLD_TOUR;
			
			if ((Globals.Instance.State.CurrentMatch.Type == eMatchType.PVP_LEAGUE ||
			    Globals.Instance.State.CurrentMatch.Type == eMatchType.PVP_TOURNAMENT) &&
			    !DebugUI.ShowPlayerInPvp ||
			    isTutorial)
			{
				HidePlayer();
			}
			else
			{
                UICamera.onClick += OnScreenClick;
                UICamera.onMouseMove += OnMouseMove;
			}
		}

		void OnDestroy()
		{
			_speedBtn.OnSpeedChange -= OnTimeSpeedChange;
			_playPauseBtn.OnPlayPauseClick -= OnPlayPauseBtnClick;
			UIEventListener.Get(_matchProgress.thumb.gameObject).onPress -= OnThumbSliderPress;
			Singleton<TimeController>.Instance.OnTimeEnd -= OnTimeEnd;
			
            UICamera.onClick -= OnScreenClick;
            UICamera.onMouseMove -= OnMouseMove;
		}
		
		protected void OnScreenClick(GameObject go)
		{
			if (Pause == true) return;
			dtLastClick = 5.0f;
			ShowPlayer();		
		}

		protected void OnMouseMove(Vector2 delta)
		{
			OnScreenClick(null);
		}

		/// <summary>
		/// The countdown stops while paused, so a paused replay never hides the panel.
		/// </summary>
		void Update()
		{
			if (_isThumbPress == false) 
			{
				_matchProgress.value = Singleton<TimeController>.Instance.TimeToSliderValue;
				
				if (Pause == true)
					return;
				
				dtLastClick -= Time.deltaTime;
				
				if (dtLastClick <= 0) 
					HidePlayer();
			}
			else
			{
				OnScreenClick(null);
			}
		}

		/// <summary>
		/// Дабы не костылить - просто обновить состояние кнопки play/pause
		/// </summary>
		public void UpdatePlayBtnState()
		{
			if (Singleton<TimeController>.Instance.Pause == false)
				_playPauseBtn.SetState(ePlayPauseState.Play);
			else
				_playPauseBtn.SetState(ePlayPauseState.Pause);
		}

		/// <summary>
		/// Time is recalculated only on release, from the final slider value, and only then is
		/// atRewindSlider raised, so listeners see the new frame.
		/// </summary>
		void OnThumbSliderPress(GameObject go, bool isPress)
		{
			_isThumbPress = isPress;
			if (isPress == false) 
			{
				Singleton<TimeController>.Instance.RecalculateTime(_matchProgress.value);
				atRewindSlider();
			}
		}

		protected void OnTimeSpeedChange(eMatchTimeSpeed speed)
		{
			Singleton<TimeController>.Instance.TimeSpeed = speed;
		}

		protected void OnPlayPauseBtnClick(ePlayPauseState state)
		{
			if (state == ePlayPauseState.Play)
				Singleton<TimeController>.Instance.Pause = false;
			else
				Singleton<TimeController>.Instance.Pause = true;
		}

		/// <summary>
		/// SetMaxTime runs before onSkipMatchBtnClick so listeners rebuild against the final frame.
		/// </summary>
		protected void OnSkipBtnClick()
		{
			Singleton<TimeController>.Instance.SetMaxTime();
            onSkipMatchBtnClick();
		}

		protected void OnTimeEnd()
		{
			_playPauseBtn.SetState(ePlayPauseState.Pause);
		}

        /// <summary>
        /// Looked up lazily on the singleton instance and cached on first use.
        /// </summary>
        public TweenPosition getTweenPos
        {
            get
            {
                if( _tw == null){
                    _tw = MonoBehaviourSingleton<MediaPlayerModuleController>.Instance.GetComponent<TweenPosition>();
                }
                return _tw;
            }
        }
		
		public void HidePlayer()
		{
			if (visiblrPlayer == true) 
			{
				// The coroutine is started by name with a zero delay, so the tween starts after
				// one yield.
				StartCoroutine("HidePlayerWhisDelay",0.0f);
			}
		}

		IEnumerator HidePlayerWhisDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			getTweenPos.PlayForward();
			visiblrPlayer = false;
		}
		
		public void ShowPlayer()
		{
			if (visiblrPlayer == false) 
			{
				visiblrPlayer = true;
				getTweenPos.PlayReverse();
			}		
		}

		/// <summary>
		/// Subscribes to clicks only (not mouse moves) and shows the panel at once.
		/// </summary>
		public void ShowPlayerInPvP()
		{
			UICamera.onClick += OnScreenClick;
			OnScreenClick(null);
		}

		/// <summary>
		/// Controls stay disabled until the show tween finishes, when OnTutorialTweenEnd turns them
		/// back on.
		/// </summary>
		public void ShowPlayerInTutorial()
		{
			_speedBtn.enabled = false;
			_playPauseBtn.enabled = false;
			_skipBtn.enabled = false;
			_matchProgress.enabled = false;

			getTweenPos.AddOnFinished(OnTutorialTweenEnd);	

            UICamera.onClick += OnScreenClick;
            UICamera.onMouseMove += OnMouseMove;
            dtLastClick = 5.0f;
			ShowPlayer();		
		}
		
		void OnTutorialTweenEnd()
		{
			_speedBtn.enabled = true;
			_playPauseBtn.enabled = true;
			_skipBtn.enabled = true;
			_matchProgress.enabled = true;

			getTweenPos.RemoveOnFinished(new EventDelegate(OnTutorialTweenEnd));
		}    
    }
}

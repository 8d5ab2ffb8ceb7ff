/*
 * A two-state play/pause toggle. Each click flips the state, plays a click sound, swaps the
 * visible sprite and raises OnPlayPauseClick with the new state. SetState lets outside code change
 * the look without raising the event.
 */
using System;
using UnityEngine;

namespace Viewer.UI
{
    public class PlayPauseBtn : MonoBehaviour
    {
        public event Action<ePlayPauseState> OnPlayPauseClick;
		
		[SerializeField] private GameObject playSpr;
		[SerializeField] private GameObject pauseSpr;

        private ePlayPauseState _state;

        void Start()
        {
            // Starts in Play; the default logging handler keeps OnPlayPauseClick non-null when a
            // click invokes it.
            _state = ePlayPauseState.Play;

            OnPlayPauseClick += (ePlayPauseState obj) => 
			{ 
				Debug.Log("[PlayPauseBtn] play/pause button click, state = " + _state); 
			};

            // If the sprite references were not assigned in the inspector, they are found by child
            // name.
            if (!playSpr)
            {
                playSpr = transform.FindChild("PlaySpr").gameObject;
            }

            if (!pauseSpr)
            {
                pauseSpr = transform.FindChild("PauseSpr").gameObject;
            }

            UIEventListener.Get(gameObject).onClick += OnPlayBtnClick;

            UpdateBtnSprite(_state);
        }

        void OnPlayBtnClick(GameObject go)
		{
			if (_state == ePlayPauseState.Play)
				_state = ePlayPauseState.Pause;
			else
				_state = ePlayPauseState.Play;
			
			MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1);
			UpdateBtnSprite(_state);
			OnPlayPauseClick(_state);
		}
		
		/// <summary>
		/// Обновление состояния кнопки в зависимости от ее состояния
		/// </summary>
		/// <param name="btnState">состояние кнопки</param>
		void UpdateBtnSprite(ePlayPauseState btnState)
		{
			// While playing, the pause sprite is shown, so the button shows the action a click
			// will take.
			if (btnState == ePlayPauseState.Play)
			{
				pauseSpr.SetActive(true);
				playSpr.SetActive(false);
			}
			else
			{
				pauseSpr.SetActive(false);
				playSpr.SetActive(true);
			}
		}

		/// <summary>
		/// Raises no event, so MediaPlayerModuleController can sync the button to TimeController
		/// without feeding back into it.
		/// </summary>
		public void SetState(ePlayPauseState state)
		{
			_state = state;
			UpdateBtnSprite(_state);
		}        
    }
}

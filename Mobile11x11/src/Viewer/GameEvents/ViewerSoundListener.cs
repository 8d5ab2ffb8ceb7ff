/*
 * Plays the sounds of the match viewer. A looping crowd ambience starts in Init, and one-shot
 * effects play for PLAY_SOUND events. File paths are built as the viewer sound folder plus the
 * sound name plus ".wav". TimeController's pause and time-end notifications fade the ambience in
 * steps of 0.1 every quarter second. Init must run before those notifications arrive, because the
 * fades use the ambience source it stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Library11x11;

namespace Viewer.GameEvents
{
	public class ViewerSoundListener : MonoBehaviourSingleton<ViewerSoundListener>, IGameEventListener
    {

        private AudioSource fansAmbience;

        /// <summary>
        /// Target volume for the crowd loop; fading in stops here rather than at 1.
        /// </summary>
        public float fansAmbienceVolume = 0.7f;

        public ViewerSoundListener() : base(false)
        {
        }

        public void Init ()
        {     
			MonoBehaviourSingleton<SoundManager>.Instance.AllowBGE = false;
            MonoBehaviourSingleton<SoundManager>.Instance.ReInit();
			Singleton<GameEventObserver>.Instance.AddListener(GameEventType.PLAY_SOUND, this);
            fansAmbience = MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(string.Format("{0}{1}.wav",GlobalVars.ViewerSoundFolder,"fans_ambience"), true, fansAmbienceVolume);
            Singleton<TimeController>.Instance.OnTimeEnd += HandleOnTimeEnd;
            Singleton<TimeController>.Instance.onPause += HandleonPause;
		}

        private void HandleonPause(bool pause)
        {
            // Stopping any running fade first keeps a fade-in and a fade-out from changing the
            // volume against each other.
            StopAllCoroutines();
            if(pause)
            {
                StartCoroutine(AmbienceOff());
            }
            else
            {
                StartCoroutine(AmbienceOn());
            }
        }

        private void HandleOnTimeEnd()
        {
            StopAllCoroutines();
            StartCoroutine(AmbienceOff());
        }

        /// <summary>
        /// Unsubscribing keeps the singleton time controller from calling this listener after it is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            Singleton<TimeController>.Instance.OnTimeEnd -= HandleOnTimeEnd;
            Singleton<TimeController>.Instance.onPause -= HandleonPause;
        }

        public void InitEvent(AbstractGameEvent _gEvent)
        {
            PlaySound playSoundEvent = _gEvent as PlaySound;
			
            // Events that are not PlaySound, or that carry no sound type, are logged and skipped.
            if(playSoundEvent == null || string.IsNullOrEmpty(playSoundEvent.SoundType))
            {
                if(playSoundEvent == null) {
                    Debug.LogWarning(_gEvent.EventType + "  nullll");
                }
                else {
                    Debug.LogWarning(_gEvent.EventType + "  empty");
                }
                
                return;
            }
            MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(string.Format("{0}{1}.wav",GlobalVars.ViewerSoundFolder,playSoundEvent.SoundType), false, playSoundEvent.Volume);
        }

        /// <summary>
        /// Lowers the volume by 0.1 every 0.25 s until it reaches zero; from 0.7 this takes seven
        /// steps, about 1.75 s.
        /// </summary>
        private IEnumerator AmbienceOff()
        {
            while(fansAmbience.volume > 0)
            {
                yield return new WaitForSeconds(0.25f);
                fansAmbience.volume = Mathf.Clamp01(fansAmbience.volume-0.1f);
            }
        }
        /// <summary>
        /// Raises the volume by 0.1 per quarter second, clamped to fansAmbienceVolume so the last
        /// step cannot overshoot.
        /// </summary>
        private IEnumerator AmbienceOn()
        {
            while(fansAmbience.volume < fansAmbienceVolume)
            {
                yield return new WaitForSeconds(0.25f);
                fansAmbience.volume = Mathf.Clamp(fansAmbience.volume+0.1f, 0, fansAmbienceVolume);
            }
        }
    }
}

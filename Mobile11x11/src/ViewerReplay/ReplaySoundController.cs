/*
 * Plays replay sounds. Init turns off BGE in SoundManager, starts a looping fans ambience, and
 * then plays a one-shot WAV for each PLAY_SOUND event. Pausing, resuming and the end of time fade
 * the ambience down or back up in coroutines.
 */
using System.Collections;
using Library11x11;
using UnityEngine;

namespace ViewerReplay
{
    public class ReplaySoundController : MonoBehaviourSingleton<ReplaySoundController>, IGameEventListener
    {
        /// <summary>
        /// The looping ambience source returned by PlayFX in Init. Both fade coroutines act on it.
        /// </summary>
        AudioSource fansAmbience;
        public float fansAmbienceVolume = 0.7f;

        public ReplaySoundController() : base(false)
        {
        }

        /// <summary>
        /// Must run before any pause or time-end callback, because the fade coroutines use the
        /// fansAmbience source created here.
        /// </summary>
        public void Init()
        {
            SoundManager.Instance.AllowBGE = false;
            SoundManager.Instance.ReInit();
            ReplayGameEventObserver.Instance.AddListener(GameEventType.PLAY_SOUND, this);
            fansAmbience = SoundManager.Instance.PlayFX(
                                string.Format("{0}{1}.wav", GlobalVars.ViewerSoundFolder, "fans_ambience"),
                                 true, fansAmbienceVolume
                                );
            ReplayTimeController.Instance.OnTimeEnd += HandleOnTimeEnd;

            ReplayTimeController.Instance.onPause += HandleonPause;
        }

        void HandleonPause(bool pause)
        {
            // Stopping any running fade first keeps a fade-out and a fade-in from fighting over
            // the volume.
            StopAllCoroutines();
            if (pause)
                StartCoroutine(AmbienceOff());
            else
                StartCoroutine(AmbienceOn());
        }

        void HandleOnTimeEnd()
        {
            StopAllCoroutines();
            StartCoroutine(AmbienceOff());  
        }

        void OnDestroy()
        {
            // Unsubscribes the two time events added in Init.
            ReplayTimeController.Instance.OnTimeEnd -= HandleOnTimeEnd;

            ReplayTimeController.Instance.onPause -= HandleonPause;
        }

        public void InitEvent(AbstractGameEvent _gEvent)
        {
            SoundEventForReplay currEvent = _gEvent as SoundEventForReplay;

            // Events that are not SoundEventForReplay, or that have no sound type, are logged and
            // skipped.
            if (currEvent == null || string.IsNullOrEmpty(currEvent.SoundType))
            {
                if (currEvent == null)
                {
                    Debug.LogWarning(_gEvent.EventType + "  nullll");
                }
                else
                {
                    Debug.LogWarning(_gEvent.EventType + "  empty");
                }
                return;
            }

            // The file is the sound type plus ".wav" under the viewer sound folder, played once at
            // the event's volume.
            SoundManager.Instance.PlayFX(
                string.Format("{0}{1}.wav", GlobalVars.ViewerSoundFolder, currEvent.SoundType),
                false, currEvent.Volume);
        }

        /// <summary>
        /// Lowers the volume by 0.1 every 0.25 s. Starting from 0.7, this takes about seven steps,
        /// roughly 1.75 s.
        /// </summary>
        IEnumerator AmbienceOff()
        {
            while (fansAmbience.volume > 0f)
            {
                yield return new WaitForSeconds(0.25f);
                fansAmbience.volume = Mathf.Clamp01(fansAmbience.volume - 0.1f);
            }
        }

        /// <summary>
        /// Raises the volume by 0.1 every 0.25 s up to fansAmbienceVolume, never beyond it.
        /// </summary>
        IEnumerator AmbienceOn()
        {
            while (fansAmbience.volume < fansAmbienceVolume)
            {
                yield return new WaitForSeconds(0.25f);
                fansAmbience.volume = Mathf.Clamp(fansAmbience.volume + 0.1f, 0f, fansAmbienceVolume);
            }
        }
    }
}

/*
 * Persistent audio hub that plays clips on three channels, namely effects, music and background
 * effects, each with its own mute flag. Clips are loaded once by asset name and cached. Looping
 * sources are kept in per-channel lists, so later plays reuse them and mute changes reach them;
 * one-shot sources are remembered only as the channel's last source and are destroyed when the
 * clip ends. The background-effect mute is derived from the other flags and is worked out again
 * whenever effects, music or the allow flag change. Init reads both mute flags from Settings and
 * needs the collections that Awake creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviourSingleton<SoundManager>
{
    /// <summary>
    /// Cache from asset name to loaded clip, shared by every overload that takes a name.
    /// </summary>
    protected Dictionary<string, AudioClip> _clips;
    protected List<AudioSource> _sfx;
    protected List<AudioSource> _music;
    protected List<AudioSource> _bge;
	protected bool _muteSFX;
    protected bool _muteMusic;
    protected bool _muteBGE;
    protected bool _allowBGE;
    /// <summary>
    /// Most recent one-shot source per channel; mute changes reach it, and CheckSound looks only at
    /// the effects one.
    /// </summary>
    protected AudioSource _lastSound;
    protected AudioSource _lastMusic;
    protected AudioSource _lastBGE;

    public SoundManager() : base(false)
    {
    }

    void Awake()
    {
        // Kept across scene loads, so the tracked sources, the cache and any permanent sources on
        // this object survive.
        DontDestroyOnLoad(gameObject);
        _music = new List<AudioSource>();
        _sfx = new List<AudioSource>();
        _bge = new List<AudioSource>();
        _clips = new Dictionary<string, AudioClip>();
    }

    /// <summary>
    /// Replaces all tracking and the cache. Sources created earlier keep playing, but mute setters
    /// and Stop, Pause and Resume no longer reach them.
    /// </summary>
    public void ReInit()
    {
        _music = new List<AudioSource>();
        _sfx = new List<AudioSource>();
        _bge = new List<AudioSource>();
        _clips = new Dictionary<string, AudioClip>();
        Init();
    }
    public void Init()
    {
        MuteSFX = Singleton<Settings>.Instance.MuteSound;
        MuteMusic = Singleton<Settings>.Instance.MuteMusic;
        UpdateMuteBGE();
    }

    public bool MuteSFX
    {
        set
        {
            _muteSFX = value;
            if (_lastSound != null)
                _lastSound.mute = value;
            // Walks backwards so RemoveAt does not shift entries not yet visited; destroyed
            // sources compare equal to null in Unity and are dropped here.
            for (int i = _sfx.Count - 1; i >= 0; i--)
            {
                if (_sfx[i] == null)
                {
                    _sfx.RemoveAt(i);
                    continue;
                }
                _sfx[i].mute = value;
            }

            // The effects mute feeds into the background-effect mute.
            UpdateMuteBGE();
        }
        get
        {
            return _muteSFX;
        }
    }

    public bool MuteMusic
    {
        set
        {
            _muteMusic = value;
            if (_lastMusic != null)
                _lastMusic.mute = value;
            for (int i = _music.Count - 1; i >= 0; i--)
            {
                if (_music[i] == null)
                {
                    _music.RemoveAt(i);
                    continue;
                }
                _music[i].mute = value;
            }

            UpdateMuteBGE();
        }
        get
        {
            return _muteMusic;
        }
    }

    public bool MuteBGE
    {
        set
        {
            _muteBGE = value;  
            if (_lastBGE != null)
                _lastBGE.mute = value;
            for (int i = _bge.Count - 1; i >= 0; i--)
            {
                if (_bge[i] == null)
                {
                    _bge.RemoveAt(i);
                    continue;
                }
                _bge[i].mute = value;
            }
        }
        get
        {
            return _muteBGE;
        }
    }

    public bool AllowBGE
    {
        set
        {
            _allowBGE = value;
            UpdateMuteBGE();
        }
    }

    private void UpdateMuteBGE()
    {
        // Background effects play only when allowed, with music muted and effects unmuted. For
        // example, allowed, music muted and effects on gives false || false || false = false, so
        // they are not muted.
        MuteBGE = !_allowBGE || !_muteMusic || _muteSFX;
    }

    public AudioClip GetClip(string audioAsset)
    {
		AudioClip clip = null;
		// The TryGetValue guard keeps Add from throwing on a repeated name.
		if(!_clips.TryGetValue(audioAsset, out clip))
        {
            clip = GlobalLoad.Get<AudioClip>(audioAsset);
			_clips.Add( audioAsset, clip );
        }

        return clip;
    }

    public void RemoveSource(string audioAsset)
    {
        AudioClip clip = GetClip( audioAsset );
        RemoveSource(clip);
    }


    public void RemoveSource(AudioClip clip)
    {
        // A null or destroyed clip does nothing. Only music sources are searched, and Destroy
        // removes the AudioSource component alone.
        if (clip)
        {
            List<AudioSource> needRemove = _music.FindAll(s => s.clip == clip);
            foreach (AudioSource remove in needRemove)
            {
                _music.Remove(remove);
                Destroy(remove);
            }
        }
    }
    
    public AudioSource PlayFX( string audioAsset, bool doLoop = false, float volume = 1f)
    {
        AudioClip clip = null;
        if(!_clips.TryGetValue(audioAsset, out clip))
        {
            clip = GlobalLoad.Get<AudioClip>(audioAsset);
            _clips.Add( audioAsset, clip );
        }

        AudioSource source = PlayFX( clip, doLoop );
        // Volume is applied after Play has started the source, and it also applies to a reused
        // looping source.
        source.volume = volume;

        return source;
    }
    
    public bool CheckSound( string audioAsset )
    {
        AudioClip clip = null; 
        // Only the last one-shot effect is checked, so a looping effect with the same clip is not
        // seen, and a name that was never loaded returns false.
        if ((_lastSound != null) && _clips.TryGetValue(audioAsset, out clip))
        {
            if(_lastSound.isPlaying && _lastSound.clip == clip)
                return true;
        }

        return false;
    }

    public AudioSource PlayMusic( string audioAsset, bool doLoop = false, bool permanent = false)
    {
        AudioClip clip = null;
        if(!_clips.TryGetValue(audioAsset, out clip))
        {
            clip = GlobalLoad.Get<AudioClip>(audioAsset);
            Debug.Log(string.Format("Audio {0}. Found :{1}", audioAsset, clip));
            _clips.Add( audioAsset, clip );
        }
        
        return PlayMusic( clip, doLoop, permanent );
    }

    public AudioSource PlayBGE(string audioAsset, bool doLoop = false, bool permanent = false)
    {
        AudioClip clip = null;
        if (!_clips.TryGetValue(audioAsset, out clip))
        {
            clip = GlobalLoad.Get<AudioClip>(audioAsset);
            Debug.Log(string.Format("Audio {0}. Found :{1}", audioAsset, clip));
            _clips.Add(audioAsset, clip);
        }

        return PlayBGE(clip, doLoop, permanent);
    }

    public void Stop( string audioAsset )
    {
        AudioClip clip = null;
        if(_clips.TryGetValue(audioAsset, out clip))
        {
            Stop( clip );
        }
    }

    public void StopAll()
    {
        // AudioListener.pause pauses every source in the scene, not only those tracked here;
        // ResumeAll undoes it.
        AudioListener.pause = true;
    }

    public void ResumeAll()
    {
        AudioListener.pause = false;
    }

    public void Resume( string audioAsset )
    {
        AudioClip clip = null;
        if(_clips.TryGetValue(audioAsset, out clip))
        {
            Resume( clip );
        }
    }

    public void Pause( string audioAsset )
    {
        AudioClip clip = null;
        if(_clips.TryGetValue(audioAsset, out clip))
        {
            Pause( clip );
        }
    }

    public void Stop( AudioClip clip )
    {
        // Find returns null when the clip has no tracked looping music source, so Stop, Resume and
        // Pause do nothing without one.
        AudioSource asrc = _music.Find(asrc => asrc.clip == clip);
        if (asrc != null)
            asrc.Stop();
    }

    public void Resume( AudioClip clip )
    {
        AudioSource asrc = _music.Find(asrc => asrc.clip == clip);
        if (asrc != null && !asrc.isPlaying)
        {
            asrc.Play();
        }
    }

    public void Pause( AudioClip clip )
    {
        AudioSource asrc = _music.Find(asrc => asrc.clip == clip);
        if (asrc != null)
            asrc.Pause();
    }

    public AudioSource PlayFX( AudioClip clip, bool doLoop = false )
    {
        // Only looping effects are in _sfx, so a one-shot always gets a fresh source, while a
        // looping clip restarts its existing one.
        AudioSource audio = _sfx.Find( asrc => asrc.clip == clip );
        if(audio != null)
        {
            audio.Play();
        }
        else
        {
            audio = Play( clip, Vector3.zero, _muteSFX, doLoop );
            if(doLoop)
                _sfx.Add(audio);
            else
                _lastSound = audio;
        }

        return audio;
    }

    public AudioSource LastSound
    {
        get { return _lastSound; }
    }

    public AudioSource PlayMusic( AudioClip clip, bool doLoop = false, bool permanent = false )
    {
        // Destroyed sources are pruned first, so the clip lookup runs only over live ones.
        _music.RemoveAll( asrc => asrc == null );
        AudioSource audio = _music.Find( asrc => asrc.clip == clip );
        if(audio != null)
        {
            audio.Play();
        }
        else
        {
            audio = Play( clip, Vector3.zero, _muteMusic, doLoop, permanent );
            // Non-looping music replaces _lastMusic without stopping the previous source.
            if(doLoop)
                _music.Add(audio);
            else
                _lastMusic = audio;
        }

        return audio;
    }

    public AudioSource PlayBGE(AudioClip clip, bool doLoop = false, bool permanent = false)
    {
        AudioSource audio = _bge.Find(asrc => asrc.clip == clip);
        if (audio != null)
        {
            audio.Play();
        }
        else
        {
            audio = Play(clip, Vector3.zero, _muteBGE, doLoop, permanent);
            if (doLoop)
                _bge.Add(audio);
            else
                _lastBGE = audio;
        }

        return audio;
    }

    protected AudioSource Play( AudioClip clip, Vector3 point, bool mute, bool doLoop = false, bool permanent = false )
    {
        return Play(clip, point, mute, 1f, 1f, doLoop, permanent);
    }

    protected AudioSource Play( AudioClip clip, Vector3 point, bool mute, float volume, bool doLoop = false, bool permanent = false )
    {
        return Play(clip, point, mute, volume, 1f, doLoop, permanent);
    }

    protected AudioSource Play( AudioClip clip, Vector3 point, bool mute, float volume, float pitch, bool doLoop = false, bool permanent = false )
    {
        GameObject go = null;
        AudioSource s = null;
        if(permanent)
        {
            // Permanent sources go on the manager's own object, which survives scene loads; the
            // others get a new object named after the clip, placed at point.
            s = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        }
        else
        {
            go = new GameObject("Audio: " + clip.name);
            go.transform.position = point;
            s = go.AddComponent(typeof(AudioSource)) as AudioSource;
        }

        s.clip = clip;
        s.volume = volume;
        s.mute = mute;
        s.pitch = pitch;
        s.loop = doLoop;
        s.playOnAwake = false;

        s.Play(); 

        // One-shots are destroyed after clip.length seconds: for a permanent source only the
        // component, otherwise the whole temporary object. Looping sources are never destroyed
        // here.
        if(!doLoop)
        {
            if(permanent)
                Destroy( s, clip.length);
            else
                Destroy( go, clip.length);
        }

        return s;
    }
}    

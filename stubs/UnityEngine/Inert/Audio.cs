// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener (Unity 5). Unity is a host that is not rebuilt:
// a plain stand-in. Nothing is heard: a source keeps its settings and counts its clip's length in game time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip()
		{
		}

		// Seconds; a blank clip lasts 0.
		public float length { get; internal set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public class AudioSource : Behaviour
	{
		bool _playing;
		float _startTime;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public float pitch { get; set; } = 1f;

		public bool mute { get; set; }

		public bool loop { get; set; }

		public bool playOnAwake { get; set; } = true;

		// Playing from Play until Stop or Pause, or until a non-looping clip has run out.
		public bool isPlaying
		{
			get
			{
				if (!_playing)
					return false;
				if (loop)
					return clip != null;
				return clip != null && (Time.time - _startTime) * Mathf.Abs(pitch) < clip.length;
			}
		}

		public void Play()
		{
			_playing = true;
			_startTime = Time.time;
		}

		public void Pause() { _playing = false; }

		public void Stop() { _playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }

		public static float volume { get; set; } = 1f;
	}
}

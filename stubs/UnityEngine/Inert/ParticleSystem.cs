// Stand-in for UnityEngine.ParticleSystem (Unity 5). Unity is a host that is not rebuilt: a plain stand-in.
// No particle is drawn: the system keeps its settings and is alive, in game time, while it would emit or show
// particles (Unity's defaults: plays on awake, loops, 5 s duration and lifetime).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool _started;
		bool _playing;
		float _startTime;

		public float startSize { get; set; } = 1f;

		public float startLifetime { get; set; } = 5f;

		public float duration { get; set; } = 5f;

		public bool loop { get; set; } = true;

		public bool playOnAwake { get; set; } = true;

		void StartOnAwake()
		{
			if (!_started && playOnAwake)
				Play();
		}

		public bool isPlaying
		{
			get
			{
				StartOnAwake();
				return _playing && (loop || Time.time - _startTime < duration);
			}
		}

		public void Play()
		{
			_started = true;
			_playing = true;
			_startTime = Time.time;
		}

		public void Stop()
		{
			_started = true;
			_playing = false;
		}

		public bool IsAlive()
		{
			StartOnAwake();
			return _playing && (loop || Time.time - _startTime < duration + startLifetime);
		}
	}
}

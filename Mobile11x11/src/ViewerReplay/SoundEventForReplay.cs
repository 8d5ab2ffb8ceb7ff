/*
 * Records a sound to play during a replay as a sound type string and a volume. The event type is
 * fixed to PLAY_SOUND and is not written; Serialize writes the string and then a Single, the order
 * the stream constructor reads.
 */
using System.IO;
using Library11x11;

namespace ViewerReplay
{
	public class SoundEventForReplay : AbstractGameEvent
	{
		private string _soundType;
		private float _volume;

		public SoundEventForReplay(PlaySound soundEvent)
		{
			_eventType = GameEventType.PLAY_SOUND;
			_soundType = soundEvent.SoundType;
			_volume = soundEvent.Volume;
		}

		public SoundEventForReplay(BinaryReader br)
		{
			_eventType = GameEventType.PLAY_SOUND;
			_soundType = br.ReadString();
			_volume = br.ReadSingle();
		}

		public string SoundType
		{
			get { return _soundType; }
		}

		public float Volume
		{
			get { return _volume; }
		}

		public void Serialize(BinaryWriter bw)
		{
			bw.Write(_soundType);
			bw.Write(_volume);
		}
	}
}

/*
 * Records, for replays, that a footballer's perk fired: the footballer is kept as its packed
 * FootballerForReplay id and the perk as a Perk and value pair. The event type is always PERK and
 * is not written, so the stream carries only the id, the perk name and the value.
 */
using System.IO;
using Library11x11;

namespace ViewerReplay
{
	public class PerkEventForReplay : AbstractGameEvent
	{
		private byte _footballerId;
		private Pair<Perk, int> _perk;

		public PerkEventForReplay(PerkEvent perkEvent)
		{
			_eventType = GameEventType.PERK;
			_footballerId = FootballerForReplay.GetId(perkEvent.Footballer);
			_perk = perkEvent.Perk;
		}

		public PerkEventForReplay(BinaryReader br)
		{
			_eventType = GameEventType.PERK;
			_footballerId = br.ReadByte();
			_perk = new Pair<Perk, int>();
			_perk.First = Utils.GetGeneratorPerkType(br.ReadString());
			_perk.Second = br.ReadInt32();
		}

		public byte FootballerId
		{
			get { return _footballerId; }
		}

		public Pair<Perk, int> Perk
		{
			get { return _perk; }
		}

		public void Serialize(BinaryWriter bw)
		{
			bw.Write(_footballerId);
			bw.Write(_perk.First.ToString());
			bw.Write(_perk.Second);
		}
	}
}

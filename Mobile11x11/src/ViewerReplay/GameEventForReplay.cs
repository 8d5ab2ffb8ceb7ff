/*
 * Stores one match event for replays, referring to footballers by their packed FootballerForReplay
 * id instead of by object. It is built from a live GameEvent or read from a stream, and Serialize
 * must write the fields in the order the stream constructor reads them.
 */
using System.IO;
using Library11x11;
using UnityEngine;

namespace ViewerReplay
{
	public class GameEventForReplay : AbstractGameEvent
	{
		private byte _minute;
		private bool _additionalTime;
		private TeamType _initiatorTeam;
		private byte _firstFootballerId;
		private byte _secondFootballerId;
		/// <summary>
		/// _firstByte and _secondByte are carried through unchanged in both directions; nothing
		/// here interprets them.
		/// </summary>
		private byte _firstByte;
		private byte _secondByte;
		private bool _showEvent;

		public GameEventForReplay(GameEvent gameEvent)
		{
			_eventType = gameEvent.EventType;
			_minute = gameEvent.Minute;
			_initiatorTeam = gameEvent.InitiatorTeam;
			_additionalTime = gameEvent.AdditionalTime;
			// A missing footballer leaves its id at the default 0.
			if (gameEvent.FirstFootballer != null)
				_firstFootballerId = FootballerForReplay.GetId(gameEvent.FirstFootballer);
			if (gameEvent.SecondFootballer != null)
				_secondFootballerId = FootballerForReplay.GetId(gameEvent.SecondFootballer);
			_firstByte = gameEvent.FirstByte;
			_secondByte = gameEvent.SecondByte;
			_showEvent = gameEvent.ShowEvent;
		}

		public GameEventForReplay(BinaryReader br)
		{
			// Stream layout: event type as Int32, minute byte, additional-time flag, initiator
			// team as Int32, two footballer ids, two raw bytes, then the show flag.
			_eventType = (GameEventType)br.ReadInt32();
			_minute = br.ReadByte();
			_additionalTime = br.ReadBoolean();
			_initiatorTeam = (TeamType)br.ReadInt32();
			_firstFootballerId = br.ReadByte();
			_secondFootballerId = br.ReadByte();
			_firstByte = br.ReadByte();
			_secondByte = br.ReadByte();
			_showEvent = br.ReadBoolean();
		}

		public byte Minute
		{
			get { return _minute; }
		}

		public bool AdditionalTime
		{
			get { return _additionalTime; }
		}

		public TeamType InitiatorTeam
		{
			get { return _initiatorTeam; }
		}

		public byte FirstFootballerId
		{
			get { return _firstFootballerId; }
		}

		public byte SecondFootballerId
		{
			get { return _secondFootballerId; }
		}

		public byte FirstByte
		{
			get { return _firstByte; }
		}

		public byte SecondByte
		{
			get { return _secondByte; }
		}

		public bool ShowEvent
		{
			get { return _showEvent; }
		}

		public void Serialize(BinaryWriter bw)
		{
			bw.Write((int)_eventType);
			bw.Write(_minute);
			bw.Write(_additionalTime);
			bw.Write((int)_initiatorTeam);
			bw.Write(_firstFootballerId);
			bw.Write(_secondFootballerId);
			bw.Write(_firstByte);
			bw.Write(_secondByte);
			bw.Write(_showEvent);
		}
	}
}

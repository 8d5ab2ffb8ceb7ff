/*
 * Describes one tournament. It has a finished flag, a zone string, a country number and a stage
 * number, all required, plus a list of TournamentHistory entries. WorldTour holds at most one of
 * these in its optional tournament member.
 */
namespace selrizo {
	using System;
	using System.Collections.Generic;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Tournament")]
	public class Tournament : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This required bool is written as a varint 0 or 1, even when false.
		/// </summary>
		private bool _finished;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"finished", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool finished
		{
			get { return _finished; }
			set { _finished = value; }
		}

		/// <summary>
		/// zone is a free string. Nothing here ties it to a Zone entry in WorldTour.zones, so
		/// matching the two is up to callers.
		/// </summary>
		private string _zone;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"zone", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string zone
		{
			get { return _zone; }
			set { _zone = value; }
		}

		private int _country;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"country", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int country
		{
			get { return _country; }
			set { _country = value; }
		}

		private int _stage;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int stage
		{
			get { return _stage; }
			set { _stage = value; }
		}

		/// <summary>
		/// Each TournamentHistory entry groups matches under a stage number. The list keeps wire
		/// order and is empty, not null, when tag 5 is absent.
		/// </summary>
		private readonly global::System.Collections.Generic.List<TournamentHistory> _history = new global::System.Collections.Generic.List<TournamentHistory>();
		[global::ProtoBuf.ProtoMember(5, Name=@"history", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<TournamentHistory> history
		{
			get { return _history; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

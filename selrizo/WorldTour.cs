/*
 * Tracks world tour state, which DetailedProfile holds under tag 14. It has a required
 * win_tournaments count and a list of Zone entries, each holding CountryProgress records. It also
 * has an optional Tournament and two optional long times that default to zero. Data flows down
 * from here: WorldTour to Zone to CountryProgress, and WorldTour to Tournament to
 * TournamentHistory to WTMatch.
 */
namespace selrizo {

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WorldTour")]
	public class WorldTour : global::ProtoBuf.IExtensible
	{
		private int _win_tournaments;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"win_tournaments", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int win_tournaments
		{
			get { return _win_tournaments; }
			set { _win_tournaments = value; }
		}

		/// <summary>
		/// This member has a getter only, so it is always a list. Each Zone carries its own zone
		/// string and country progress.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Zone> _zones = new global::System.Collections.Generic.List<Zone>();
		[global::ProtoBuf.ProtoMember(2, Name=@"zones", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Zone> zones
		{
			get { return _zones; }
		}

		/// <summary>
		/// This is null by default and skipped on write while null. Readers must check it before
		/// touching its history.
		/// </summary>
		private selrizo.Tournament _tournament = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"tournament", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public selrizo.Tournament tournament
		{
			get { return _tournament; }
			set { _tournament = value; }
		}

		/// <summary>
		/// Zero is both the initializer and the DefaultValue, so a zero time is not written and a
		/// missing tag 4 reads as zero. Callers cannot tell an unset time from a stored zero.
		/// </summary>
		private long _last_match_time = default(long);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"last_match_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long last_match_time
		{
			get { return _last_match_time; }
			set { _last_match_time = value; }
		}

		/// <summary>
		/// This follows the same default rule as last_match_time, under tag 5.
		/// </summary>
		private long _last_builder_time = default(long);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"last_builder_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long last_builder_time
		{
			get { return _last_builder_time; }
			set { _last_builder_time = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

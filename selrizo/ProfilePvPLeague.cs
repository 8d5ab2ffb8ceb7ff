/*
 * Holds league standing for one season: season and league ids, league and division levels, and
 * points, all required. It also holds an optional mulct_end that defaults to -1. DetailedProfile
 * carries one instance under its pvp_league field.
 */
namespace selrizo {
	using System;
	using System.ComponentModel;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProfilePvPLeague")]
	public class ProfilePvPLeague : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The five required members are written on every save, even when they are zero.
		/// </summary>
		private long _season_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"season_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long season_id
		{
			get { return _season_id; }
			set { _season_id = value; }
		}

		private long _league_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"league_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long league_id
		{
			get { return _league_id; }
			set { _league_id = value; }
		}

		/// <summary>
		/// The level fields are plain ints with no range check here, so any value set by a caller
		/// round-trips unchanged.
		/// </summary>
		private int _league_level;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"league_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int league_level
		{
			get { return _league_level; }
			set { _league_level = value; }
		}

		private int _division_level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"division_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int division_level
		{
			get { return _division_level; }
			set { _division_level = value; }
		}

		private int _points;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int points
		{
			get { return _points; }
			set { _points = value; }
		}

		/// <summary>
		/// The initializer and DefaultValue(-1L) must agree. protobuf-net omits the field when it
		/// equals -1, and the initializer restores -1 when tag 6 is absent. If they diverge, for
		/// example with an initializer of 0, a stored -1 reads back as 0.
		/// </summary>
		private long _mulct_end = -1L;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"mulct_end", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1L)]
		public long mulct_end
		{
			get { return _mulct_end; }
			set { _mulct_end = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

/*
 * Holds nine integer ratings. Members one to eight are optional with a default of zero, so
 * protobuf-net leaves out every rating that is zero. Readers see zero for any of those tags that
 * is missing. athleticism is the only required member and is written on every save. A message with
 * all eight optional ratings at zero therefore carries only tag 9.
 */
namespace selrizo {
	using System;
	using System.ComponentModel;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Skill")]
	public class Skill : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The initializer and DefaultValue both use default(int), which keeps skipping and
		/// restoring in step. A zero is not written and an absent tag reads back as zero, so a
		/// stored zero and "not sent" cannot be told apart.
		/// </summary>
		private int _one_on_one = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"one_on_one", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int one_on_one
		{
			get { return _one_on_one; }
			set { _one_on_one = value; }
		}

		private int _reaction = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reaction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int reaction
		{
			get { return _reaction; }
			set { _reaction = value; }
		}

		private int _gk_technical = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gk_technical", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int gk_technical
		{
			get { return _gk_technical; }
			set { _gk_technical = value; }
		}

		private int _positioning = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"positioning", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int positioning
		{
			get { return _positioning; }
			set { _positioning = value; }
		}

		/// <summary>
		/// Tags 1 to 8 follow declaration order. Readers match by tag number, so renumbering a
		/// member would misread data written under the previous number.
		/// </summary>
		private int _shooting = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"shooting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shooting
		{
			get { return _shooting; }
			set { _shooting = value; }
		}

		private int _passing = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"passing", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int passing
		{
			get { return _passing; }
			set { _passing = value; }
		}

		private int _dribbling = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"dribbling", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dribbling
		{
			get { return _dribbling; }
			set { _dribbling = value; }
		}

		private int _tackling = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"tackling", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int tackling
		{
			get { return _tackling; }
			set { _tackling = value; }
		}

		/// <summary>
		/// Unlike the eight members above, this one is required and has no DefaultValue. A zero
		/// athleticism therefore still costs two bytes on the wire: the tag 9 key and a zero
		/// varint.
		/// </summary>
		private int _athleticism;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"athleticism", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int athleticism
		{
			get { return _athleticism; }
			set { _athleticism = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

/*
 * Records one match between two sides named by strings, with a required score for each. It also
 * has optional penalty counts that read as -1 when absent. The 0 and 1 suffixes pair fields by
 * side: team0 with score0 and penalty0, and team1 with score1 and penalty1.
 */
namespace selrizo {
	using System;
	using System.ComponentModel;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WTMatch")]
	public class WTMatch : global::ProtoBuf.IExtensible
	{
		private string _team0;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"team0", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string team0
		{
			get { return _team0; }
			set { _team0 = value; }
		}

		private string _team1;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"team1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string team1
		{
			get { return _team1; }
			set { _team1 = value; }
		}

		/// <summary>
		/// The scores are required, so a 0 to 0 result still writes both fields.
		/// </summary>
		private int _score0;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"score0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int score0
		{
			get { return _score0; }
			set { _score0 = value; }
		}

		private int _score1;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"score1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int score1
		{
			get { return _score1; }
			set { _score1 = value; }
		}

		/// <summary>
		/// The initializer and DefaultValue are both -1, so a -1 is never written and a missing tag
		/// 5 reads back as -1. A real 0 is written, so penalty0 = 0 costs two bytes while -1 costs
		/// none.
		/// </summary>
		private int _penalty0 = -1;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"penalty0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int penalty0
		{
			get { return _penalty0; }
			set { _penalty0 = value; }
		}

		/// <summary>
		/// This follows the same rule as penalty0, under tag 6. The two are read independently, so
		/// one side can be -1 while the other holds a value.
		/// </summary>
		private int _penalty1 = -1;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"penalty1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int penalty1
		{
			get { return _penalty1; }
			set { _penalty1 = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

/*
 * Pairs an integer id with a long end_date. DetailedProfile holds a list of these under tag 12.
 */
namespace selrizo {
	using System;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Subscription")]
	public class Subscription : global::ProtoBuf.IExtensible
	{
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// This is a raw long with no unit fixed here. Both fields are required and are written
		/// even when zero.
		/// </summary>
		private long _end_date;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"end_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long end_date
		{
			get { return _end_date; }
			set { _end_date = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

/*
 * Holds one protobuf-net message with two required integers, a country code and a stage. Zone
 * keeps a list of these under its country_progress field.
 */
namespace selrizo {
	using System;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CountryProgress")]
	public class CountryProgress : global::ProtoBuf.IExtensible
	{
		private int _coutryCode;
		/// <summary>
		/// Because it is required, this value is written even when it is zero. TwosComplement
		/// encodes it as a plain varint, so a negative value costs ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"coutryCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int coutryCode
		{
			get { return _coutryCode; }
			set { _coutryCode = value; }
		}

		private int _stage;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int stage
		{
			get { return _stage; }
			set { _stage = value; }
		}

		/// <summary>
		/// Stores any fields read under tags this class does not declare, so they can be written
		/// back out. GetExtensionObject creates it only when createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

/*
 * A request message that carries a single required country id as protobuf field 1.
 */
namespace selrizo {
	using System;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GenerateTeamRequest")]
	public class GenerateTeamRequest : global::ProtoBuf.IExtensible
	{
		private int _country_id;
		/// <summary>
		/// Because it is required, this is written even when zero. TwosComplement makes it a
		/// standard int32 varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"country_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int country_id
		{
			get { return _country_id; }
			set { _country_id = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

/*
 * Records an alliance membership as three required fields: the alliance id, an AllianceRole and a
 * wait_for_approval flag. Each of the three is written on every save.
 */
namespace selrizo {
	using System;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProfileAlliance")]
	public class ProfileAlliance : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The 64-bit id is written as a varint. With TwosComplement, a negative value would take
		/// ten bytes.
		/// </summary>
		private long _alliance_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long alliance_id
		{
			get { return _alliance_id; }
			set { _alliance_id = value; }
		}

		private selrizo.AllianceRole _role;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public selrizo.AllianceRole role
		{
			get { return _role; }
			set { _role = value; }
		}

		private bool _wait_for_approval;
		/// <summary>
		/// A bool with DataFormat.Default is encoded as a varint 0 or 1. Because it is required, it
		/// is written even when false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"wait_for_approval", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool wait_for_approval
		{
			get { return _wait_for_approval; }
			set { _wait_for_approval = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

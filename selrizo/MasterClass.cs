/*
 * Pairs a long end date value with a MasterClassType enum value. Both are required, so both appear
 * in every serialized message.
 */
namespace selrizo {
	using System;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MasterClass")]
	public class MasterClass : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This is a raw 64-bit integer. This class fixes no unit or epoch and does no range check.
		/// </summary>
		private long _masterClassEndDate;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"masterClassEndDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long masterClassEndDate
		{
			get { return _masterClassEndDate; }
			set { _masterClassEndDate = value; }
		}

		private selrizo.MasterClassType _masterClassType;
		/// <summary>
		/// This enum member is required, so it is written even when it holds the enum's zero value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"masterClassType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public selrizo.MasterClassType masterClassType
		{
			get { return _masterClassType; }
			set { _masterClassType = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

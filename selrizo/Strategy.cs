/*
 * Holds three required integer settings: general tactic, attack style and tackling style.
 * DetailedProfile carries this message under tag 7.
 */
namespace selrizo {
	using System;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Strategy")]
	public class Strategy : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// These are plain ints rather than enums, so no range is checked here. Any int, negative
		/// ones included, round-trips unchanged and is written even when zero.
		/// </summary>
		private int _general_tactic;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"general_tactic", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int general_tactic
		{
			get { return _general_tactic; }
			set { _general_tactic = value; }
		}

		private int _attack_style;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"attack_style", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int attack_style
		{
			get { return _attack_style; }
			set { _attack_style = value; }
		}

		private int _tackling_style;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"tackling_style", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int tackling_style
		{
			get { return _tackling_style; }
			set { _tackling_style = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

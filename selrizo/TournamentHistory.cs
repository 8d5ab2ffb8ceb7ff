/*
 * Groups the WTMatch results of one stage: a required stage number and a repeated list of matches.
 * Tournament keeps these in its history list.
 */
namespace selrizo {
	using System;
	using System.Collections.Generic;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TournamentHistory")]
	public class TournamentHistory : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This member is declared before stage but tagged 2. protobuf-net matches members by tag
		/// number, so declaration order does not change the wire format.
		/// </summary>
		private readonly global::System.Collections.Generic.List<WTMatch> _match = new global::System.Collections.Generic.List<WTMatch>();
		[global::ProtoBuf.ProtoMember(2, Name=@"match", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<WTMatch> match
		{
			get { return _match; }
		}

		private int _stage;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int stage
		{
			get { return _stage; }
			set { _stage = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

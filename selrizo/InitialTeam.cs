/*
 * A message wrapping one repeated list of Kicker entries under tag 1. DetailedProfile.kickers uses
 * the same element type and tag.
 */
namespace selrizo {
	using System;
	using System.Collections.Generic;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InitialTeam")]
	public class InitialTeam : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This getter-only list is created with the object, so it is empty rather than null when
		/// no kicker entries arrive.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Kicker> _kickers = new global::System.Collections.Generic.List<Kicker>();
		[global::ProtoBuf.ProtoMember(1, Name=@"kickers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Kicker> kickers
		{
			get { return _kickers; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

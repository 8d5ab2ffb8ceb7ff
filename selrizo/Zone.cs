/*
 * Names a zone by string and lists its CountryProgress entries. WorldTour.zones holds one of these
 * messages per zone.
 */
namespace selrizo {
	using System;
	using System.Collections.Generic;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Zone")]
	public class Zone : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This member is tag 2 though declared first, while the required zone string is tag 1.
		/// protobuf-net keys members by tag, not by position in the class.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CountryProgress> _country_progress = new global::System.Collections.Generic.List<CountryProgress>();
		[global::ProtoBuf.ProtoMember(2, Name=@"country_progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<CountryProgress> country_progress
		{
			get { return _country_progress; }
		}

		/// <summary>
		/// This required string is written under tag 1 as length-delimited UTF-8.
		/// </summary>
		private string _zone;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"zone", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string zone
		{
			get { return _zone; }
			set { _zone = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

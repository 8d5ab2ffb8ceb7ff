/*
 * Groups a list of Quest entries with an update_time and two integer counters, paid and dailyPaid.
 * DetailedProfile nests this message under tag 8.
 */
namespace selrizo {
	using System;
	using System.Collections.Generic;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Quests")]
	public class Quests : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This is a raw long. Nothing here compares it with a clock, so keeping it current falls
		/// to the code that edits the quests.
		/// </summary>
		private long _update_time;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"update_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long update_time
		{
			get { return _update_time; }
			set { _update_time = value; }
		}

		/// <summary>
		/// paid and dailyPaid are independent ints. This class applies no reset or limit between
		/// them.
		/// </summary>
		private int _paid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"paid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int paid
		{
			get { return _paid; }
			set { _paid = value; }
		}

		private int _dailyPaid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dailyPaid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int dailyPaid
		{
			get { return _dailyPaid; }
			set { _dailyPaid = value; }
		}

		/// <summary>
		/// This list has a getter only, so deserialization appends one Quest per tag 4 entry into
		/// this instance.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Quest> _quests = new global::System.Collections.Generic.List<Quest>();
		[global::ProtoBuf.ProtoMember(4, Name=@"quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Quest> quests
		{
			get { return _quests; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

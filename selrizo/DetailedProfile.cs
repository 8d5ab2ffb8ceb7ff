/*
 * Gathers a full profile into one protobuf-net message. It holds lists of Kicker, Building,
 * Specialist and Subscription entries, tutorial strings and receipt ids. It also holds required
 * sub-messages, among them Strategy, Quests, ProfilePvPLeague and WorldTour, plus two optional
 * ones that may stay null. The Strategy, Quests, ProfilePvPLeague and WorldTour types in the other
 * files sit below this root. Deserializing it therefore builds that whole tree in one pass, down
 * through WorldTour's zones and tournament history.
 */
namespace selrizo {

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DetailedProfile")]
	public class DetailedProfile : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Each list is created here and exposed without a setter, so protobuf-net adds one element
		/// per repeated tag 1 entry into this instance. The list is never null, and merging into an
		/// object that already has items appends to them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Kicker> _kickers = new global::System.Collections.Generic.List<Kicker>();
		[global::ProtoBuf.ProtoMember(1, Name=@"kickers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Kicker> kickers
		{
			get { return _kickers; }
		}

		private readonly global::System.Collections.Generic.List<Building> _buildings = new global::System.Collections.Generic.List<Building>();
		[global::ProtoBuf.ProtoMember(2, Name=@"buildings", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Building> buildings
		{
			get { return _buildings; }
		}

		private readonly global::System.Collections.Generic.List<Specialist> _specialists = new global::System.Collections.Generic.List<Specialist>();
		[global::ProtoBuf.ProtoMember(3, Name=@"specialists", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Specialist> specialists
		{
			get { return _specialists; }
		}

		/// <summary>
		/// This required sub-message is written as a length-prefixed embedded message under tag 4.
		/// A new instance starts with this reference null until deserialization or a caller sets
		/// it.
		/// </summary>
		private selrizo.ActivityInfo _activity_info;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"activity_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public selrizo.ActivityInfo activity_info
		{
			get { return _activity_info; }
			set { _activity_info = value; }
		}

		private selrizo.ClubInfo _club_info;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"club_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public selrizo.ClubInfo club_info
		{
			get { return _club_info; }
			set { _club_info = value; }
		}

		/// <summary>
		/// The transfer, strategy and quests members follow the same pattern, as required embedded
		/// messages under tags 6, 7 and 8, each null on a freshly constructed object.
		/// </summary>
		private selrizo.Transfer _transfer;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"transfer", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public selrizo.Transfer transfer
		{
			get { return _transfer; }
			set { _transfer = value; }
		}

		private selrizo.Strategy _strategy;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"strategy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public selrizo.Strategy strategy
		{
			get { return _strategy; }
			set { _strategy = value; }
		}

		private selrizo.Quests _quests;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public selrizo.Quests quests
		{
			get { return _quests; }
			set { _quests = value; }
		}

		/// <summary>
		/// This is a repeated string under tag 9. List order is kept on the wire, and an absent tag
		/// leaves the list empty.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _tutorials = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(9, Name=@"tutorials", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<string> tutorials
		{
			get { return _tutorials; }
		}

		private selrizo.Tshirt _tshirt;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"tshirt", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public selrizo.Tshirt tshirt
		{
			get { return _tshirt; }
			set { _tshirt = value; }
		}

		private selrizo.ProfilePvPLeague _pvp_league;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"pvp_league", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public selrizo.ProfilePvPLeague pvp_league
		{
			get { return _pvp_league; }
			set { _pvp_league = value; }
		}

		/// <summary>
		/// This repeated field holds zero or more Subscription messages under tag 12, each carrying
		/// an id and an end_date.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Subscription> _subscription = new global::System.Collections.Generic.List<Subscription>();
		[global::ProtoBuf.ProtoMember(12, Name=@"subscription", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Subscription> subscription
		{
			get { return _subscription; }
		}

		/// <summary>
		/// This required string is written under tag 13 as length-delimited UTF-8 bytes.
		/// </summary>
		private string _display_name;
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"display_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string display_name
		{
			get { return _display_name; }
			set { _display_name = value; }
		}

		private selrizo.WorldTour _world_tour;
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"world_tour", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public selrizo.WorldTour world_tour
		{
			get { return _world_tour; }
			set { _world_tour = value; }
		}

		/// <summary>
		/// This is kept as a raw int under tag 15. Because it is required, it is written even when
		/// zero.
		/// </summary>
		private int _permissions;
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"permissions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int permissions
		{
			get { return _permissions; }
			set { _permissions = value; }
		}

		/// <summary>
		/// This repeated string list uses tag 16. A List does no de-duplication, so the same id
		/// added twice is stored and sent twice.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _receipt_id = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(16, Name=@"receipt_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<string> receipt_id
		{
			get { return _receipt_id; }
		}

		private selrizo.PvPTournaments _pvp_tournaments;
		[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"pvp_tournaments", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public selrizo.PvPTournaments pvp_tournaments
		{
			get { return _pvp_tournaments; }
			set { _pvp_tournaments = value; }
		}

		/// <summary>
		/// IsRequired=false with DefaultValue(null) means a null reference is skipped on write. The
		/// field stays null when tag 18 is absent, so readers must null-check it.
		/// </summary>
		private selrizo.Championship _championship = null;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"championship", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public selrizo.Championship championship
		{
			get { return _championship; }
			set { _championship = value; }
		}

		/// <summary>
		/// This follows the same optional rule as championship under tag 19: it is omitted while
		/// null and left null when not received.
		/// </summary>
		private selrizo.LoginNotifications _login_notifications = null;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"login_notifications", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public selrizo.LoginNotifications login_notifications
		{
			get { return _login_notifications; }
			set { _login_notifications = value; }
		}

		/// <summary>
		/// Keeps unknown tags so that a newer sender's extra fields survive a read and rewrite of
		/// this profile.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

}

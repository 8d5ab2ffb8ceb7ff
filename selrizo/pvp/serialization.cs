using ProtoBuf;

namespace selrizo.pvp
{
	/// <summary>
	/// States run from line-up through the halves, overtime and penalties, with CANCELLED = 6 as a
	/// separate end state outside that sequence.
	/// </summary>
	[ProtoContract(Name = "PvPState")]
	public enum  PvPState {
		/// <summary>
		/// No state yet: the client's start value, never sent (SFSSerializer refuses 0).
		/// </summary>
		[ProtoEnum(Name = "NONE", Value = 0)] NONE = 0,
		[ProtoEnum(Name = "LINE_UP", Value = 1)] LINE_UP = 1,
		[ProtoEnum(Name = "FIRST_TIME", Value = 2)] FIRST_TIME = 2,
		[ProtoEnum(Name = "SECOND_TIME", Value = 3)] SECOND_TIME = 3,
		[ProtoEnum(Name = "OVERTIME", Value = 4)] OVERTIME = 4,
		[ProtoEnum(Name = "PENALTY", Value = 5)] PENALTY = 5,
		[ProtoEnum(Name = "CANCELLED", Value = 6)] CANCELLED = 6,
		/// <summary>
		/// The client's mark that every period of the match has been generated; never sent
		/// (SFSSerializer refuses 7).
		/// </summary>
		[ProtoEnum(Name = "FULLTIME", Value = 7)] FULLTIME = 7,
	}

	/// <summary>
	/// Zero is NOT_STARTED, so a match that has no state set reads as not yet started.
	/// </summary>
	[ProtoContract(Name = "MatchState")]
	public enum  MatchState {
		[ProtoEnum(Name = "NOT_STARTED", Value = 0)] NOT_STARTED = 0,
		[ProtoEnum(Name = "STARTED", Value = 1)] STARTED = 1,
		[ProtoEnum(Name = "FINISHED", Value = 2)] FINISHED = 2,
	}
}

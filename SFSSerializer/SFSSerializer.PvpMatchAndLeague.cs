/*
 * Converts the match-restore, match-state, PvP league, league member, season, PvP state and
 * time-info types to and from protobuf wire format by hand through protobuf-net's ProtoWriter and
 * ProtoReader. Each Write emits its fields in ascending field-number order, writing nested
 * messages and list items as length-delimited sub-items between StartSubItem and EndSubItem, and
 * finishes with any unknown fields kept from an earlier read. Each Read loops over field headers
 * until the current message or sub-item ends. It creates the target object the first time it needs
 * one, and sends unknown field numbers to extension data so a later Write can emit them again. The
 * enum tables in matching Write and Read methods must agree, or data written by one side fails to
 * decode on the other.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;

public sealed partial class SFSSerializer : TypeModel
{
	/// <summary>
	/// Serializes a MatchRestore; the caller must already have opened the enclosing sub-item or
	/// stream, because only field headers and values are written here.
	/// </summary>
	private static void Write(selrizo.pvp.MatchRestore value, ProtoWriter writer)
	{
		// Only the exact type is accepted, since a subclass could carry fields this hand-written
		// layout would drop; ThrowUnexpectedSubtype throws instead of writing a partial message.
		if (value.GetType() != typeof(selrizo.pvp.MatchRestore))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.pvp.MatchRestore), value.GetType());
		}
		List<selrizo.pvp.StateTimeOrderPair> timeOrders = value.time_orders;
		// A null list writes nothing, and so does an empty one, so the reader cannot tell the two
		// apart.
		if (timeOrders != null)
		{
			foreach (selrizo.pvp.StateTimeOrderPair pair in timeOrders)
			{
				// Each list item gets its own field-1 header and length-delimited body, which is
				// the unpacked repeated-message layout Read expects when it gathers consecutive
				// field-1 entries.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(pair, writer);
				SFSSerializer.Write(pair, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		selrizo.MatchType matchType = value.type;
		// Field 2 is always written, even for the first enum member. For example, PVP_LEAGUE
		// produces tag byte 16 (field 2 shifted left by 3, wire type 0) followed by the varint 3.
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		switch (matchType)
		{
		case selrizo.MatchType.WORLD_TOUR:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case selrizo.MatchType.CHAMPIONSHIP:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case selrizo.MatchType.PVP_LEAGUE:
			ProtoWriter.WriteInt32(3, writer);
			break;
		case selrizo.MatchType.PVP_TOURNAMENT:
			ProtoWriter.WriteInt32(4, writer);
			break;
		default:
			// Any enum value outside the four mapped members throws here, after the header has
			// been written, so the output is unusable once this fires.
			ProtoWriter.ThrowEnumException(writer, matchType);
			break;
		}
		long startViewTime = value.start_view_time;
		// Minus one acts as the "not set" marker and is left off the wire. A value such as 1000 is
		// written as tag byte 24 and then the varint 1000.
		if (startViewTime != -1L)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt64(startViewTime, writer);
		}
		bool needSendRequest = value.need_send_request;
		// Only true is written, so a decoded message that lacks field 4 leaves need_send_request
		// at whatever the constructor gave it.
		if (needSendRequest)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(needSendRequest, writer);
		}
		// Appends unknown fields that an earlier Read stored on this object, so data from a newer
		// schema survives a round trip.
		ProtoWriter.AppendExtensionData(value, writer);
	}

	/// <summary>
	/// Fills value, or a new MatchRestore when value is null, from the fields up to the end of the
	/// current message. A stream with no fields still returns a fresh object, created by the block
	/// after the loop.
	/// </summary>
	private static selrizo.pvp.MatchRestore Read(selrizo.pvp.MatchRestore value, ProtoReader reader)
	{
		int fieldNumber;
		// ReadFieldHeader returns zero at the end of the stream or of the enclosing sub-item,
		// which is what stops this loop.
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (fieldNumber != 3)
					{
						if (fieldNumber != 4)
						{
							// Unknown field numbers still need a target object, because
							// AppendExtensionData stores the raw bytes on it.
							if (value == null)
							{
								// Each branch repeats this lazy creation, so the object exists
								// before its first field is set. NoteObject registers it with the
								// reader.
								selrizo.pvp.MatchRestore created = new selrizo.pvp.MatchRestore();
								ProtoReader.NoteObject(created, reader);
								value = created;
							}
							reader.AppendExtensionData(value);
						}
						else
						{
							if (value == null)
							{
								selrizo.pvp.MatchRestore created = new selrizo.pvp.MatchRestore();
								ProtoReader.NoteObject(created, reader);
								value = created;
							}
							bool needSendRequest = reader.ReadBoolean();
							value.need_send_request = needSendRequest;
						}
					}
					else
					{
						if (value == null)
						{
							selrizo.pvp.MatchRestore created = new selrizo.pvp.MatchRestore();
							ProtoReader.NoteObject(created, reader);
							value = created;
						}
						long longValue = reader.ReadInt64();
						value.start_view_time = longValue;
					}
				}
				else
				{
					if (value == null)
					{
						selrizo.pvp.MatchRestore created = new selrizo.pvp.MatchRestore();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					int rawValue = reader.ReadInt32();
					selrizo.MatchType matchType;
					// This decode table is the inverse of the one in Write: wire value 3 becomes
					// PVP_LEAGUE, and anything outside 1 to 4 throws.
					switch (rawValue)
					{
					case 1:
						matchType = selrizo.MatchType.WORLD_TOUR;
						break;
					case 2:
						matchType = selrizo.MatchType.CHAMPIONSHIP;
						break;
					case 3:
						matchType = selrizo.MatchType.PVP_LEAGUE;
						break;
					case 4:
						matchType = selrizo.MatchType.PVP_TOURNAMENT;
						break;
					default:
						reader.ThrowEnumException(typeof(selrizo.MatchType), rawValue);
						// This assignment only gives the local a value on every path;
						// ThrowEnumException does not return normally.
						matchType = selrizo.MatchType.WORLD_TOUR;
						break;
					}
					value.type = matchType;
				}
			}
			else
			{
				if (value == null)
				{
					selrizo.pvp.MatchRestore created = new selrizo.pvp.MatchRestore();
					ProtoReader.NoteObject(created, reader);
					value = created;
				}
				// Starts from the existing list when there is one, so items read here follow any
				// items the object already held.
				List<selrizo.pvp.StateTimeOrderPair> list = value.time_orders;
				if (list == null)
				{
					list = new List<selrizo.pvp.StateTimeOrderPair>();
				}
				int field = reader.FieldNumber;
				// The first header has already been consumed by the outer loop. TryReadFieldHeader
				// then consumes each further header only when it repeats this field number, so a
				// run of consecutive items is read here in one pass.
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// Passing null makes the element reader build a new StateTimeOrderPair for
					// every item rather than merging into an earlier one.
					selrizo.pvp.StateTimeOrderPair item = SFSSerializer.Read((selrizo.pvp.StateTimeOrderPair)null, reader);
					ProtoReader.EndSubItem(token, reader);
					list.Add(item);
				}
				while (reader.TryReadFieldHeader(field));
			}
		}
		if (value == null)
		{
			selrizo.pvp.MatchRestore created = new selrizo.pvp.MatchRestore();
			ProtoReader.NoteObject(created, reader);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Writes a MatchState as its own field-1 varint, mapping NOT_STARTED, STARTED and FINISHED to
	/// 0, 1 and 2.
	/// </summary>
	private static void Write(selrizo.pvp.MatchState value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		case selrizo.pvp.MatchState.NOT_STARTED:
			ProtoWriter.WriteInt32(0, writer);
			return;
		case selrizo.pvp.MatchState.STARTED:
			ProtoWriter.WriteInt32(1, writer);
			return;
		case selrizo.pvp.MatchState.FINISHED:
			ProtoWriter.WriteInt32(2, writer);
			return;
		default:
			// Unmapped values throw after the header is already out, as in the other enum writers.
			ProtoWriter.ThrowEnumException(writer, value);
			return;
		}
	}

	/// <summary>
	/// Reads only the varint; the caller must already have consumed the field header. The incoming
	/// value is ignored, and wire value 1 becomes STARTED.
	/// </summary>
	private static selrizo.pvp.MatchState Read(selrizo.pvp.MatchState value, ProtoReader reader)
	{
		int rawValue = reader.ReadInt32();
		selrizo.pvp.MatchState result;
		switch (rawValue)
		{
		case 0:
			result = selrizo.pvp.MatchState.NOT_STARTED;
			break;
		case 1:
			result = selrizo.pvp.MatchState.STARTED;
			break;
		case 2:
			result = selrizo.pvp.MatchState.FINISHED;
			break;
		default:
			reader.ThrowEnumException(typeof(selrizo.pvp.MatchState), rawValue);
			result = selrizo.pvp.MatchState.NOT_STARTED;
			break;
		}
		return result;
	}

	/// <summary>
	/// Serializes a PvPLeague. Unlike MatchRestore, its scalar fields are written unconditionally,
	/// so zero values still appear on the wire.
	/// </summary>
	private static void Write(selrizo.pvp.PvPLeague value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(selrizo.pvp.PvPLeague))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.pvp.PvPLeague), value.GetType());
		}
		long leagueId = value.league_id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt64(leagueId, writer);
		// Members go out as repeated field 2 in list order. A null list emits no entries, and each
		// member is written through the PvPLeagueMember writer below.
		List<selrizo.pvp.PvPLeagueMember> members = value.members;
		if (members != null)
		{
			foreach (selrizo.pvp.PvPLeagueMember member in members)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(member, writer);
				SFSSerializer.Write(member, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		// Fields 3 and 4 follow the members, so a reader that handles fields in any order (as Read
		// here does) is required to rebuild the object.
		int leagueLevel = value.league_level;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(leagueLevel, writer);
		int divisionLevel = value.division_level;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(divisionLevel, writer);
		ProtoWriter.AppendExtensionData(value, writer);
	}

	/// <summary>
	/// Same loop-and-create pattern as the MatchRestore reader, with fields 1 to 4 and extension
	/// data for anything else.
	/// </summary>
	private static selrizo.pvp.PvPLeague Read(selrizo.pvp.PvPLeague value, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (fieldNumber != 3)
					{
						if (fieldNumber != 4)
						{
							if (value == null)
							{
								selrizo.pvp.PvPLeague created = new selrizo.pvp.PvPLeague();
								ProtoReader.NoteObject(created, reader);
								value = created;
							}
							reader.AppendExtensionData(value);
						}
						else
						{
							if (value == null)
							{
								selrizo.pvp.PvPLeague created = new selrizo.pvp.PvPLeague();
								ProtoReader.NoteObject(created, reader);
								value = created;
							}
							int intValue = reader.ReadInt32();
							value.division_level = intValue;
						}
					}
					else
					{
						if (value == null)
						{
							selrizo.pvp.PvPLeague created = new selrizo.pvp.PvPLeague();
							ProtoReader.NoteObject(created, reader);
							value = created;
						}
						int intValue = reader.ReadInt32();
						value.league_level = intValue;
					}
				}
				else
				{
					if (value == null)
					{
						selrizo.pvp.PvPLeague created = new selrizo.pvp.PvPLeague();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					List<selrizo.pvp.PvPLeagueMember> list = value.members;
					if (list == null)
					{
						list = new List<selrizo.pvp.PvPLeagueMember>();
					}
					// The current field number is captured so the do/while keeps reading only
					// while the next header repeats it; a different field ends the run and falls
					// back to the outer loop.
					int field = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// A null seed means every member is a new object read to the end of its
						// own sub-item.
						selrizo.pvp.PvPLeagueMember item = SFSSerializer.Read((selrizo.pvp.PvPLeagueMember)null, reader);
						ProtoReader.EndSubItem(token, reader);
						list.Add(item);
					}
					while (reader.TryReadFieldHeader(field));
				}
			}
			else
			{
				if (value == null)
				{
					selrizo.pvp.PvPLeague created = new selrizo.pvp.PvPLeague();
					ProtoReader.NoteObject(created, reader);
					value = created;
				}
				long longValue = reader.ReadInt64();
				value.league_id = longValue;
			}
		}
		if (value == null)
		{
			selrizo.pvp.PvPLeague created = new selrizo.pvp.PvPLeague();
			ProtoReader.NoteObject(created, reader);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Serializes a league member. Integer fields are always written, while the string and nested
	/// fields are skipped when they are not set.
	/// </summary>
	private static void Write(selrizo.pvp.PvPLeagueMember value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(selrizo.pvp.PvPLeagueMember))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.pvp.PvPLeagueMember), value.GetType());
		}
		int manager_level = value.manager_level;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(manager_level, writer);
		string teamName = value.team_name;
		// A null team name is left off the wire; an empty string is still written as field 2 with
		// length zero.
		if (teamName != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(teamName, writer);
		}
		selrizo.Tshirt tshirt = value.tshirt;
		// The Tshirt is nested as a length-delimited sub-message and is omitted entirely when
		// null.
		if (tshirt != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(tshirt, writer);
			SFSSerializer.Write(tshirt, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		int top = value.top11;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(top, writer);
		int league_points = value.league_points;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter.WriteInt32(league_points, writer);
		long profile_id = value.profile_id;
		ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
		ProtoWriter.WriteInt64(profile_id, writer);
		int vip_level = value.vip_level;
		ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
		ProtoWriter.WriteInt32(vip_level, writer);
		string allianceTitle = value.alliance_title;
		// Unlike team_name, the alliance title is also skipped when empty, so a decoded member
		// keeps the constructor's alliance_title in that case.
		if (allianceTitle != null && allianceTitle != "")
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
			ProtoWriter.WriteString(allianceTitle, writer);
		}
		ProtoWriter.AppendExtensionData(value, writer);
	}

	/// <summary>
	/// Reads a league member field by field. An eight-level test chain picks the branch, and field
	/// numbers above 8 go to extension data.
	/// </summary>
	private static selrizo.pvp.PvPLeagueMember Read(selrizo.pvp.PvPLeagueMember value, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (fieldNumber != 3)
					{
						if (fieldNumber != 4)
						{
							if (fieldNumber != 5)
							{
								if (fieldNumber != 6)
								{
									if (fieldNumber != 7)
									{
										if (fieldNumber != 8)
										{
											if (value == null)
											{
												selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
												ProtoReader.NoteObject(created, reader);
												value = created;
											}
											reader.AppendExtensionData(value);
										}
										else
										{
											if (value == null)
											{
												selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
												ProtoReader.NoteObject(created, reader);
												value = created;
											}
											string allianceTitle = reader.ReadString();
											// Assigns only non-null strings, so a string read here
											// cannot overwrite an existing value with null.
											if (allianceTitle != null)
											{
												value.alliance_title = allianceTitle;
											}
										}
									}
									else
									{
										if (value == null)
										{
											selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
											ProtoReader.NoteObject(created, reader);
											value = created;
										}
										int intValue = reader.ReadInt32();
										value.vip_level = intValue;
									}
								}
								else
								{
									if (value == null)
									{
										selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
										ProtoReader.NoteObject(created, reader);
										value = created;
									}
									long longValue = reader.ReadInt64();
									value.profile_id = longValue;
								}
							}
							else
							{
								if (value == null)
								{
									selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
									ProtoReader.NoteObject(created, reader);
									value = created;
								}
								int intValue = reader.ReadInt32();
								value.league_points = intValue;
							}
						}
						else
						{
							if (value == null)
							{
								selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
								ProtoReader.NoteObject(created, reader);
								value = created;
							}
							int intValue = reader.ReadInt32();
							value.top11 = intValue;
						}
					}
					else
					{
						if (value == null)
						{
							selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
							ProtoReader.NoteObject(created, reader);
							value = created;
						}
						// Passes the current Tshirt to its reader so the nested fields are merged
						// into it; a second field 3 updates the same object rather than replacing
						// it.
						selrizo.Tshirt tshirt = value.tshirt;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						selrizo.Tshirt readTshirt = SFSSerializer.Read(tshirt, reader);
						ProtoReader.EndSubItem(token, reader);
						// The nested reader's result is stored only when non-null, which keeps the
						// earlier tshirt in that case.
						if (readTshirt != null)
						{
							value.tshirt = readTshirt;
						}
					}
				}
				else
				{
					if (value == null)
					{
						selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					string teamName = reader.ReadString();
					if (teamName != null)
					{
						value.team_name = teamName;
					}
				}
			}
			else
			{
				if (value == null)
				{
					selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
					ProtoReader.NoteObject(created, reader);
					value = created;
				}
				int intValue = reader.ReadInt32();
				value.manager_level = intValue;
			}
		}
		if (value == null)
		{
			selrizo.pvp.PvPLeagueMember created = new selrizo.pvp.PvPLeagueMember();
			ProtoReader.NoteObject(created, reader);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// Writes a season's start and finish as two always-present int64 varints, fields 1 and 2.
	/// </summary>
	private static void Write(selrizo.pvp.PvpSeason value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(selrizo.pvp.PvpSeason))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.pvp.PvpSeason), value.GetType());
		}
		long start_date = value.start_date;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt64(start_date, writer);
		long finish_date = value.finish_date;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt64(finish_date, writer);
		ProtoWriter.AppendExtensionData(value, writer);
	}

	/// <summary>
	/// Reads fields 1 and 2 into start_date and finish_date; any other field is kept as extension
	/// data. A later duplicate of either field overwrites the earlier value.
	/// </summary>
	private static selrizo.pvp.PvpSeason Read(selrizo.pvp.PvpSeason value, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (value == null)
					{
						selrizo.pvp.PvpSeason created = new selrizo.pvp.PvpSeason();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					reader.AppendExtensionData(value);
				}
				else
				{
					if (value == null)
					{
						selrizo.pvp.PvpSeason created = new selrizo.pvp.PvpSeason();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					long longValue = reader.ReadInt64();
					value.finish_date = longValue;
				}
			}
			else
			{
				if (value == null)
				{
					selrizo.pvp.PvpSeason created = new selrizo.pvp.PvpSeason();
					ProtoReader.NoteObject(created, reader);
					value = created;
				}
				long longValue = reader.ReadInt64();
				value.start_date = longValue;
			}
		}
		if (value == null)
		{
			selrizo.pvp.PvpSeason created = new selrizo.pvp.PvpSeason();
			ProtoReader.NoteObject(created, reader);
			value = created;
		}
		return value;
	}

	/// <summary>
	/// PvPState wire numbers: LINE_UP=1, FIRST_TIME=2, SECOND_TIME=3, OVERTIME=4, PENALTY=5,
	/// CANCELLED=6. The same table is repeated inline in the PvPTimeInfo methods, and all
	/// four copies must stay in step.
	/// </summary>
	private static void Write(selrizo.pvp.PvPState value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		case selrizo.pvp.PvPState.LINE_UP:
			ProtoWriter.WriteInt32(1, writer);
			return;
		case selrizo.pvp.PvPState.FIRST_TIME:
			ProtoWriter.WriteInt32(2, writer);
			return;
		case selrizo.pvp.PvPState.SECOND_TIME:
			ProtoWriter.WriteInt32(3, writer);
			return;
		case selrizo.pvp.PvPState.OVERTIME:
			ProtoWriter.WriteInt32(4, writer);
			return;
		case selrizo.pvp.PvPState.PENALTY:
			ProtoWriter.WriteInt32(5, writer);
			return;
		case selrizo.pvp.PvPState.CANCELLED:
			ProtoWriter.WriteInt32(6, writer);
			return;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			return;
		}
	}

	/// <summary>
	/// Decodes a bare PvPState varint using the table above; the header must already be consumed,
	/// and values outside 1 to 6 throw.
	/// </summary>
	private static selrizo.pvp.PvPState Read(selrizo.pvp.PvPState value, ProtoReader reader)
	{
		int rawValue = reader.ReadInt32();
		selrizo.pvp.PvPState result;
		switch (rawValue)
		{
		case 1:
			result = selrizo.pvp.PvPState.LINE_UP;
			break;
		case 2:
			result = selrizo.pvp.PvPState.FIRST_TIME;
			break;
		case 3:
			result = selrizo.pvp.PvPState.SECOND_TIME;
			break;
		case 4:
			result = selrizo.pvp.PvPState.OVERTIME;
			break;
		case 5:
			result = selrizo.pvp.PvPState.PENALTY;
			break;
		case 6:
			result = selrizo.pvp.PvPState.CANCELLED;
			break;
		default:
			reader.ThrowEnumException(typeof(selrizo.pvp.PvPState), rawValue);
			result = selrizo.pvp.PvPState.LINE_UP;
			break;
		}
		return result;
	}

	/// <summary>
	/// Serializes a PvPTimeInfo. Its state field repeats the PvPState table inline instead of
	/// calling the enum writer, because that writer emits its own field-1 header.
	/// </summary>
	private static void Write(selrizo.pvp.PvPTimeInfo value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(selrizo.pvp.PvPTimeInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.pvp.PvPTimeInfo), value.GetType());
		}
		long match_id = value.match_id;
		// match_id uses the zigzag SignedVariant encoding, so small negatives stay short: -1 is
		// written as 1 and 1 as 2. Read must decode it the same way.
		ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, writer);
		ProtoWriter.WriteInt64(match_id, writer);
		selrizo.pvp.PvPState state = value.state;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		switch (state)
		{
		case selrizo.pvp.PvPState.LINE_UP:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case selrizo.pvp.PvPState.FIRST_TIME:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case selrizo.pvp.PvPState.SECOND_TIME:
			ProtoWriter.WriteInt32(3, writer);
			break;
		case selrizo.pvp.PvPState.OVERTIME:
			ProtoWriter.WriteInt32(4, writer);
			break;
		case selrizo.pvp.PvPState.PENALTY:
			ProtoWriter.WriteInt32(5, writer);
			break;
		case selrizo.pvp.PvPState.CANCELLED:
			ProtoWriter.WriteInt32(6, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, state);
			break;
		}
		selrizo.pvp.Team team = value.team;
		// Team and time result are each written as a nested sub-message only when present; null
		// skips the field.
		if (team != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			SubItemToken teamToken = ProtoWriter.StartSubItem(team, writer);
			SFSSerializer.Write(team, writer);
			ProtoWriter.EndSubItem(teamToken, writer);
		}
		selrizo.pvp.PvPTimeResult timeResult = value.time_result;
		if (timeResult != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			SubItemToken resultToken = ProtoWriter.StartSubItem(timeResult, writer);
			SFSSerializer.Write(timeResult, writer);
			ProtoWriter.EndSubItem(resultToken, writer);
		}
		ProtoWriter.AppendExtensionData(value, writer);
	}

	/// <summary>
	/// Reads a PvPTimeInfo. Nested team and time-result messages are merged into any instances the
	/// object already holds.
	/// </summary>
	private static selrizo.pvp.PvPTimeInfo Read(selrizo.pvp.PvPTimeInfo value, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber != 1)
			{
				if (fieldNumber != 2)
				{
					if (fieldNumber != 3)
					{
						if (fieldNumber != 4)
						{
							if (value == null)
							{
								selrizo.pvp.PvPTimeInfo created = new selrizo.pvp.PvPTimeInfo();
								ProtoReader.NoteObject(created, reader);
								value = created;
							}
							reader.AppendExtensionData(value);
						}
						else
						{
							if (value == null)
							{
								selrizo.pvp.PvPTimeInfo created = new selrizo.pvp.PvPTimeInfo();
								ProtoReader.NoteObject(created, reader);
								value = created;
							}
							selrizo.pvp.PvPTimeResult timeResult = value.time_result;
							SubItemToken token = ProtoReader.StartSubItem(reader);
							// As with team, the existing PvPTimeResult is handed in so its fields
							// are updated in place, and it is replaced only when the read result
							// is non-null.
							selrizo.pvp.PvPTimeResult readResult = SFSSerializer.Read(timeResult, reader);
							ProtoReader.EndSubItem(token, reader);
							if (readResult != null)
							{
								value.time_result = readResult;
							}
						}
					}
					else
					{
						if (value == null)
						{
							selrizo.pvp.PvPTimeInfo created = new selrizo.pvp.PvPTimeInfo();
							ProtoReader.NoteObject(created, reader);
							value = created;
						}
						selrizo.pvp.Team team = value.team;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						selrizo.pvp.Team readTeam = SFSSerializer.Read(team, reader);
						ProtoReader.EndSubItem(token, reader);
						if (readTeam != null)
						{
							value.team = readTeam;
						}
					}
				}
				else
				{
					if (value == null)
					{
						selrizo.pvp.PvPTimeInfo created = new selrizo.pvp.PvPTimeInfo();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					int rawValue = reader.ReadInt32();
					selrizo.pvp.PvPState state;
					switch (rawValue)
					{
					case 1:
						state = selrizo.pvp.PvPState.LINE_UP;
						break;
					case 2:
						state = selrizo.pvp.PvPState.FIRST_TIME;
						break;
					case 3:
						state = selrizo.pvp.PvPState.SECOND_TIME;
						break;
					case 4:
						state = selrizo.pvp.PvPState.OVERTIME;
						break;
					case 5:
						state = selrizo.pvp.PvPState.PENALTY;
						break;
					case 6:
						state = selrizo.pvp.PvPState.CANCELLED;
						break;
					default:
						reader.ThrowEnumException(typeof(selrizo.pvp.PvPState), rawValue);
						state = selrizo.pvp.PvPState.LINE_UP;
						break;
					}
					value.state = state;
				}
			}
			else
			{
				if (value == null)
				{
					selrizo.pvp.PvPTimeInfo created = new selrizo.pvp.PvPTimeInfo();
					ProtoReader.NoteObject(created, reader);
					value = created;
				}
				// Without this hint ReadInt64 would treat the zigzag varint as a plain one, so a
				// written -1 would come back as 1.
				reader.Hint(WireType.SignedVariant);
				long longValue = reader.ReadInt64();
				value.match_id = longValue;
			}
		}
		// An empty message still returns a new PvPTimeInfo, so callers get a non-null result
		// whenever this method returns.
		if (value == null)
		{
			selrizo.pvp.PvPTimeInfo created = new selrizo.pvp.PvPTimeInfo();
			ProtoReader.NoteObject(created, reader);
			value = created;
		}
		return value;
	}
}

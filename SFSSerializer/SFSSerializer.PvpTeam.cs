/*
 * Encodes and decodes six PvP data types in the protobuf wire format: tournament schedules, season
 * rewards, state/time-order pairs, substitutions, teams and team scores. They are written as
 * static Write/Read overload pairs on the SFSSerializer type model. Each Write first checks that
 * the object is exactly its declared type. It then emits fields in ascending field number, wraps
 * each nested message in a length-prefixed sub-item handled by the overload for that type, and
 * ends by re-emitting unknown fields kept from an earlier read. Each Read loops over field headers
 * until the message ends and creates the target instance only when first needed. It merges nested
 * messages into existing instances and stores unrecognized fields as extension data, so they
 * survive a read-then-write round trip.
 */
using selrizo;
using selrizo.pvp;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class SFSSerializer : TypeModel
{
	/// <summary>
	/// Writes participants as repeated field 1, one length-prefixed entry per element rather than a
	/// packed block, then the playoff as field 2 when present. Example: two participants and a
	/// playoff produce the headers 1, 1, 2 in that order.
	/// </summary>
	private static void Write(PvPTournamentSchedule obj, ProtoWriter writer)
	{
		// Only an instance of exactly PvPTournamentSchedule is expected here, because this writer
		// emits only the fields of that type. A derived type is handed to ThrowUnexpectedSubtype
		// instead.
		if (obj.GetType() != typeof(PvPTournamentSchedule))
		{
			ThrowUnexpectedSubtype(typeof(PvPTournamentSchedule), obj.GetType());
		}
		List<PvPTournamentParticipant> participants = obj.participants;
		// Both a null list and an empty list write no field-1 entries at all.
		if (participants != null)
		{
			List<PvPTournamentParticipant>.Enumerator enumerator = participants.GetEnumerator();
			while (enumerator.MoveNext())
			{
				PvPTournamentParticipant current = enumerator.Current;
				// WireType.String is the length-delimited wire type, used here for a nested
				// message. StartSubItem and EndSubItem bracket the nested Write so its byte length
				// can serve as the prefix. Each token must go to its own matching EndSubItem.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(current, writer);
				Write(current, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		PvPTournamentMatch playoff = obj.playoff;
		// A null playoff is omitted entirely rather than written as an empty message.
		if (playoff != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(playoff, writer);
			Write(playoff, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		// Extension data holds fields an earlier Read did not recognize. Appending it last lets
		// those fields pass through unchanged.
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Merges a schedule into obj, or into a new instance when obj is null. The result is never
	/// null, because the end-of-message branch also creates the instance, so even an empty payload
	/// yields an object.
	/// </summary>
	private static PvPTournamentSchedule Read(PvPTournamentSchedule obj, ProtoReader reader)
	{
		while (true)
		{
			// A header that is not positive means the current message or sub-item has ended, which
			// is the only way out of the loop.
			int field = reader.ReadFieldHeader();
			if (field > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						// For an unknown field number, the instance must exist before
						// AppendExtensionData can store the raw field on it. The continue then
						// moves on to the next header.
						if (obj == null)
						{
							PvPTournamentSchedule created = new PvPTournamentSchedule();
							// NoteObject registers the freshly created instance with the reader
							// before any of its fields are read. The same three steps appear
							// before every branch that needs obj.
							ProtoReader.NoteObject(created, reader);
							obj = created;
						}
						reader.AppendExtensionData(obj);
						continue;
					}
					if (obj == null)
					{
						PvPTournamentSchedule created = new PvPTournamentSchedule();
						ProtoReader.NoteObject(created, reader);
						obj = created;
					}
					// The current playoff is passed in so the nested Read merges into it. The
					// field is assigned only from a non-null result, so an existing playoff is
					// never cleared here.
					PvPTournamentMatch playoff = obj.playoff;
					// StartSubItem limits reading to the nested message's length prefix. The
					// nested Read therefore sees its own end instead of running into the
					// schedule's next header, and EndSubItem returns to the parent message.
					SubItemToken token = ProtoReader.StartSubItem(reader);
					PvPTournamentMatch readPlayoff = Read(playoff, reader);
					ProtoReader.EndSubItem(token, reader);
					if (readPlayoff != null)
					{
						obj.playoff = readPlayoff;
					}
				}
				else
				{
					if (obj == null)
					{
						PvPTournamentSchedule created = new PvPTournamentSchedule();
						ProtoReader.NoteObject(created, reader);
						obj = created;
					}
					List<PvPTournamentParticipant> list = obj.participants;
					if (list == null)
					{
						list = new List<PvPTournamentParticipant>();
					}
					// FieldNumber is captured so TryReadFieldHeader can keep consuming consecutive
					// headers with that number. Example: headers 1, 1, 2 read two participants
					// here; TryReadFieldHeader then declines the 2, and the outer loop handles the
					// playoff.
					int fieldNumber = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// Null is passed so each element is decoded into a fresh instance rather
						// than merged into an earlier one.
						PvPTournamentParticipant item = Read((PvPTournamentParticipant)null, reader);
						ProtoReader.EndSubItem(token, reader);
						// Elements are appended to list in wire order. A later, non-consecutive
						// field-1 entry, as in 1, 2, 1, re-enters this branch.
						list.Add(item);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
			}
			else
			{
				if (obj == null)
				{
					PvPTournamentSchedule created = new PvPTournamentSchedule();
					ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				return obj;
			}
		}
	}

	/// <summary>
	/// The reward is written as nested field 1 only when non-null. Points, league level and
	/// division level are always written as fields 2 to 4, even when zero.
	/// </summary>
	private static void Write(SeasonReward obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(SeasonReward))
		{
			ThrowUnexpectedSubtype(typeof(SeasonReward), obj.GetType());
		}
		Reward reward = obj.reward;
		if (reward != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(reward, writer);
			Write(reward, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		int points = obj.points;
		// WireType.Variant is a plain varint, not ZigZag: small non-negative values stay short,
		// while a negative int32 takes ten bytes. Example: points 300 is the two bytes 0xAC 0x02.
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(points, writer);
		int leagueLevel = obj.league_level;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(leagueLevel, writer);
		int divisionLevel = obj.division_level;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(divisionLevel, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Fields may arrive in any order. A repeated scalar field overwrites the earlier value, and
	/// fields that are absent leave obj's current values as they were.
	/// </summary>
	private static SeasonReward Read(SeasonReward obj, ProtoReader reader)
	{
		while (true)
		{
			int field = reader.ReadFieldHeader();
			if (field > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (field != 3)
						{
							if (field != 4)
							{
								if (obj == null)
								{
									SeasonReward created = new SeasonReward();
									ProtoReader.NoteObject(created, reader);
									obj = created;
								}
								reader.AppendExtensionData(obj);
								continue;
							}
							if (obj == null)
							{
								SeasonReward created = new SeasonReward();
								ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// The header's own Variant wire type already selects plain varint
							// decoding, so unlike the SignedVariant fields no Hint is given before
							// these reads.
							obj.division_level = reader.ReadInt32();
						}
						else
						{
							if (obj == null)
							{
								SeasonReward created = new SeasonReward();
								ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							obj.league_level = reader.ReadInt32();
						}
					}
					else
					{
						if (obj == null)
						{
							SeasonReward created = new SeasonReward();
							ProtoReader.NoteObject(created, reader);
							obj = created;
						}
						obj.points = reader.ReadInt32();
					}
				}
				else
				{
					if (obj == null)
					{
						SeasonReward created = new SeasonReward();
						ProtoReader.NoteObject(created, reader);
						obj = created;
					}
					Reward reward = obj.reward;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// Merges into the existing reward when there is one; the assignment below
					// matters only when a non-null result comes back.
					Reward readReward = Read(reward, reader);
					ProtoReader.EndSubItem(token, reader);
					if (readReward != null)
					{
						obj.reward = readReward;
					}
				}
			}
			else
			{
				if (obj == null)
				{
					SeasonReward created = new SeasonReward();
					ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				return obj;
			}
		}
	}

	/// <summary>
	/// The state is written as field 1 on every call, using a fixed wire number from 1 to 6 for
	/// each PvPState member rather than the member's underlying numeric value. The time order
	/// follows as nested field 2 when present.
	/// </summary>
	private static void Write(StateTimeOrderPair obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(StateTimeOrderPair))
		{
			ThrowUnexpectedSubtype(typeof(StateTimeOrderPair), obj.GetType());
		}
		PvPState state = obj.state;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (state)
		{
		// Example: OVERTIME goes on the wire as varint 4 whatever its enum value is. Read maps
		// these same numbers back, so both switches must change together.
		case PvPState.LINE_UP:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case PvPState.FIRST_TIME:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case PvPState.SECOND_TIME:
			ProtoWriter.WriteInt32(3, writer);
			break;
		case PvPState.OVERTIME:
			ProtoWriter.WriteInt32(4, writer);
			break;
		case PvPState.PENALTY:
			ProtoWriter.WriteInt32(5, writer);
			break;
		case PvPState.CANCELLED:
			ProtoWriter.WriteInt32(6, writer);
			break;
		default:
			// Any state outside the six listed members is handed to ThrowEnumException.
			ProtoWriter.ThrowEnumException(writer, state);
			break;
		}
		PvPTimeOrder timeOrder = obj.time_order;
		if (timeOrder != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(timeOrder, writer);
			Write(timeOrder, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	private static StateTimeOrderPair Read(StateTimeOrderPair obj, ProtoReader reader)
	{
		while (true)
		{
			int field = reader.ReadFieldHeader();
			if (field > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (obj == null)
						{
							StateTimeOrderPair created = new StateTimeOrderPair();
							ProtoReader.NoteObject(created, reader);
							obj = created;
						}
						reader.AppendExtensionData(obj);
						continue;
					}
					if (obj == null)
					{
						StateTimeOrderPair created = new StateTimeOrderPair();
						ProtoReader.NoteObject(created, reader);
						obj = created;
					}
					PvPTimeOrder time_order = obj.time_order;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					PvPTimeOrder readTimeOrder = Read(time_order, reader);
					ProtoReader.EndSubItem(token, reader);
					if (readTimeOrder != null)
					{
						obj.time_order = readTimeOrder;
					}
				}
				else
				{
					if (obj == null)
					{
						StateTimeOrderPair created = new StateTimeOrderPair();
						ProtoReader.NoteObject(created, reader);
						obj = created;
					}
					// The number is read as a plain varint because Write used WireType.Variant for
					// this field.
					int stateValue = reader.ReadInt32();
					PvPState state;
					// This switch must stay the exact inverse of the one in Write: 1 is
					// LINE_UP through 6 is CANCELLED.
					switch (stateValue)
					{
					default:
						// C# requires state to be assigned on every path, so the default branch
						// also sets LINE_UP after the enum-exception call.
						reader.ThrowEnumException(typeof(PvPState), stateValue);
						state = PvPState.LINE_UP;
						break;
					case 1:
						state = PvPState.LINE_UP;
						break;
					case 2:
						state = PvPState.FIRST_TIME;
						break;
					case 3:
						state = PvPState.SECOND_TIME;
						break;
					case 4:
						state = PvPState.OVERTIME;
						break;
					case 5:
						state = PvPState.PENALTY;
						break;
					case 6:
						state = PvPState.CANCELLED;
						break;
					}
					obj.state = state;
				}
			}
			else
			{
				if (obj == null)
				{
					StateTimeOrderPair created = new StateTimeOrderPair();
					ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				return obj;
			}
		}
	}

	/// <summary>
	/// Both ids are always written, as fields 1 and 2, with ZigZag (SignedVariant) encoding, so
	/// small negative ids stay short. Example: -1 goes out as 1 and 1 as 2, one byte each.
	/// </summary>
	private static void Write(Substitution obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(Substitution))
		{
			ThrowUnexpectedSubtype(typeof(Substitution), obj.GetType());
		}
		int whoId = obj.who_id;
		ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, writer);
		ProtoWriter.WriteInt32(whoId, writer);
		int byWhomId = obj.by_whom_id;
		ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, writer);
		ProtoWriter.WriteInt32(byWhomId, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	private static Substitution Read(Substitution obj, ProtoReader reader)
	{
		while (true)
		{
			int field = reader.ReadFieldHeader();
			if (field > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (obj == null)
						{
							Substitution created = new Substitution();
							ProtoReader.NoteObject(created, reader);
							obj = created;
						}
						reader.AppendExtensionData(obj);
						continue;
					}
					if (obj == null)
					{
						Substitution created = new Substitution();
						ProtoReader.NoteObject(created, reader);
						obj = created;
					}
					// Hint switches this field to ZigZag decoding. Without it, an id written as -1
					// (wire value 1) would be read back as 1.
					reader.Hint(WireType.SignedVariant);
					obj.by_whom_id = reader.ReadInt32();
				}
				else
				{
					if (obj == null)
					{
						Substitution created = new Substitution();
						ProtoReader.NoteObject(created, reader);
						obj = created;
					}
					reader.Hint(WireType.SignedVariant);
					obj.who_id = reader.ReadInt32();
				}
			}
			else
			{
				if (obj == null)
				{
					Substitution created = new Substitution();
					ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				return obj;
			}
		}
	}

	/// <summary>
	/// Writes the profile and country ids as ZigZag fields 1 and 2, and the name as field 3 when
	/// non-null. Tshirt, strategy and roles follow as nested fields 4 to 6 when present. Then come
	/// main kickers, reserve kickers and substitutions as repeated fields 7 to 9, and the manager
	/// and VIP levels as ZigZag fields 10 and 11. Every number here must match a branch in Read.
	/// </summary>
	private static void Write(Team obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(Team))
		{
			ThrowUnexpectedSubtype(typeof(Team), obj.GetType());
		}
		long profileId = obj.profile_id;
		ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, writer);
		// The profile id is 64-bit on both sides. WriteInt64 here pairs with ReadInt64 in Read, so
		// ids beyond the int range survive the round trip.
		ProtoWriter.WriteInt64(profileId, writer);
		int countryId = obj.country_id;
		ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, writer);
		ProtoWriter.WriteInt32(countryId, writer);
		string name = obj.name;
		// A null name is omitted; an empty string is still written, as a zero-length field 3.
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		Tshirt tshirt = obj.tshirt;
		if (tshirt != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(tshirt, writer);
			Write(tshirt, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		Strategy strategy = obj.strategy;
		if (strategy != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(strategy, writer);
			Write(strategy, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		TeamRoles roles = obj.roles;
		if (roles != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(roles, writer);
			Write(roles, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		// Main and reserve kickers share the Kicker type but use field numbers 7 and 8, which is
		// the only way Read tells the two lists apart.
		List<Kicker> mainKickers = obj.main_kickers;
		if (mainKickers != null)
		{
			List<Kicker>.Enumerator enumerator = mainKickers.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Kicker current = enumerator.Current;
				ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(current, writer);
				Write(current, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		List<Kicker> reserveKickers = obj.reserve_kickers;
		if (reserveKickers != null)
		{
			List<Kicker>.Enumerator enumerator = reserveKickers.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Kicker current = enumerator.Current;
				ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(current, writer);
				Write(current, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		List<Substitution> substitutions = obj.substitutions;
		if (substitutions != null)
		{
			List<Substitution>.Enumerator enumerator = substitutions.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Substitution current = enumerator.Current;
				ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(current, writer);
				Write(current, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		int managerLevel = obj.manager_level;
		// The manager and VIP levels are always written, even when zero, and use ZigZag like the
		// ids.
		ProtoWriter.WriteFieldHeader(10, WireType.SignedVariant, writer);
		ProtoWriter.WriteInt32(managerLevel, writer);
		int vipLevel = obj.vip_level;
		ProtoWriter.WriteFieldHeader(11, WireType.SignedVariant, writer);
		ProtoWriter.WriteInt32(vipLevel, writer);
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Merges the team fields into obj. Nested objects (tshirt, strategy, roles) merge into their
	/// existing instances, while list fields are filled with new entries.
	/// </summary>
	private static Team Read(Team obj, ProtoReader reader)
	{
		while (true)
		{
			// The nested ifs test field numbers 1 through 11 in turn. Any other number, including
			// 0 handled in the outer else, falls through to extension data or ends the message.
			int field = reader.ReadFieldHeader();
			if (field > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (field != 3)
						{
							if (field != 4)
							{
								if (field != 5)
								{
									if (field != 6)
									{
										if (field != 7)
										{
											if (field != 8)
											{
												if (field != 9)
												{
													if (field != 10)
													{
														if (field != 11)
														{
															if (obj == null)
															{
																Team created = new Team();
																ProtoReader.NoteObject(created, reader);
																obj = created;
															}
															reader.AppendExtensionData(obj);
															continue;
														}
														if (obj == null)
														{
															Team created = new Team();
															ProtoReader.NoteObject(created, reader);
															obj = created;
														}
														// Every ZigZag field in Read needs this Hint before
														// its read; the same holds for fields 10, 2 and 1
														// below.
														reader.Hint(WireType.SignedVariant);
														obj.vip_level = reader.ReadInt32();
													}
													else
													{
														if (obj == null)
														{
															Team created = new Team();
															ProtoReader.NoteObject(created, reader);
															obj = created;
														}
														reader.Hint(WireType.SignedVariant);
														obj.manager_level = reader.ReadInt32();
													}
												}
												else
												{
													if (obj == null)
													{
														Team created = new Team();
														ProtoReader.NoteObject(created, reader);
														obj = created;
													}
													List<Substitution> list = obj.substitutions;
													if (list == null)
													{
														list = new List<Substitution>();
													}
													// A run of consecutive field-9 headers is read in
													// this single pass; each Substitution is decoded
													// fresh from null.
													int fieldNumber = reader.FieldNumber;
													do
													{
														SubItemToken token = ProtoReader.StartSubItem(reader);
														Substitution item = Read((Substitution)null, reader);
														ProtoReader.EndSubItem(token, reader);
														list.Add(item);
													}
													while (reader.TryReadFieldHeader(fieldNumber));
												}
											}
											else
											{
												if (obj == null)
												{
													Team created = new Team();
													ProtoReader.NoteObject(created, reader);
													obj = created;
												}
												List<Kicker> list = obj.reserve_kickers;
												if (list == null)
												{
													list = new List<Kicker>();
												}
												// Field 8 entries take this reserve-kicker branch,
												// and field 7 entries the main-kicker branch below;
												// swapping the numbers on one side would swap the
												// lists.
												int fieldNumber = reader.FieldNumber;
												do
												{
													SubItemToken token = ProtoReader.StartSubItem(reader);
													Kicker item = Read((Kicker)null, reader);
													ProtoReader.EndSubItem(token, reader);
													list.Add(item);
												}
												while (reader.TryReadFieldHeader(fieldNumber));
											}
										}
										else
										{
											if (obj == null)
											{
												Team created = new Team();
												ProtoReader.NoteObject(created, reader);
												obj = created;
											}
											List<Kicker> list = obj.main_kickers;
											if (list == null)
											{
												list = new List<Kicker>();
											}
											int fieldNumber = reader.FieldNumber;
											do
											{
												SubItemToken token = ProtoReader.StartSubItem(reader);
												Kicker item = Read((Kicker)null, reader);
												ProtoReader.EndSubItem(token, reader);
												list.Add(item);
											}
											while (reader.TryReadFieldHeader(fieldNumber));
										}
									}
									else
									{
										if (obj == null)
										{
											Team created = new Team();
											ProtoReader.NoteObject(created, reader);
											obj = created;
										}
										TeamRoles roles = obj.roles;
										SubItemToken token = ProtoReader.StartSubItem(reader);
										TeamRoles readRoles = Read(roles, reader);
										ProtoReader.EndSubItem(token, reader);
										if (readRoles != null)
										{
											obj.roles = readRoles;
										}
									}
								}
								else
								{
									if (obj == null)
									{
										Team created = new Team();
										ProtoReader.NoteObject(created, reader);
										obj = created;
									}
									Strategy strategy = obj.strategy;
									SubItemToken token = ProtoReader.StartSubItem(reader);
									Strategy readStrategy = Read(strategy, reader);
									ProtoReader.EndSubItem(token, reader);
									if (readStrategy != null)
									{
										obj.strategy = readStrategy;
									}
								}
							}
							else
							{
								if (obj == null)
								{
									Team created = new Team();
									ProtoReader.NoteObject(created, reader);
									obj = created;
								}
								Tshirt tshirt = obj.tshirt;
								SubItemToken token = ProtoReader.StartSubItem(reader);
								Tshirt readTshirt = Read(tshirt, reader);
								ProtoReader.EndSubItem(token, reader);
								if (readTshirt != null)
								{
									obj.tshirt = readTshirt;
								}
							}
						}
						else
						{
							if (obj == null)
							{
								Team created = new Team();
								ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// The name is assigned only when ReadString returns non-null, so a
							// null result leaves the previous name in place.
							string name = reader.ReadString();
							if (name != null)
							{
								obj.name = name;
							}
						}
					}
					else
					{
						if (obj == null)
						{
							Team created = new Team();
							ProtoReader.NoteObject(created, reader);
							obj = created;
						}
						reader.Hint(WireType.SignedVariant);
						obj.country_id = reader.ReadInt32();
					}
				}
				else
				{
					if (obj == null)
					{
						Team created = new Team();
						ProtoReader.NoteObject(created, reader);
						obj = created;
					}
					reader.Hint(WireType.SignedVariant);
					// Example: a profile id of 5 travels as 10 under ZigZag, and this Hint turns
					// it back into 5.
					obj.profile_id = reader.ReadInt64();
				}
			}
			else
			{
				if (obj == null)
				{
					Team created = new Team();
					ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				return obj;
			}
		}
	}

	/// <summary>
	/// -1 is treated as "not set": profile_id, score and penalty are written only when they differ
	/// from -1. Cards (field 4) and injuries (field 5) follow as repeated nested messages. Example:
	/// profile 42, score 2 and penalty -1 emit only fields 1 and 2, with ZigZag wire values 84 and
	/// 4.
	/// </summary>
	private static void Write(TeamScore obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(TeamScore))
		{
			ThrowUnexpectedSubtype(typeof(TeamScore), obj.GetType());
		}
		long profileId = obj.profile_id;
		if (profileId != -1)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, writer);
			ProtoWriter.WriteInt64(profileId, writer);
		}
		int score = obj.score;
		// Any other negative score is still written, as a ZigZag varint.
		if (score != -1)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, writer);
			ProtoWriter.WriteInt32(score, writer);
		}
		int penalty = obj.penalty;
		if (penalty != -1)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.SignedVariant, writer);
			ProtoWriter.WriteInt32(penalty, writer);
		}
		// Each card becomes its own field-4 entry; a null or empty list adds nothing.
		List<Cards> cards = obj.cards;
		if (cards != null)
		{
			List<Cards>.Enumerator enumerator = cards.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Cards current = enumerator.Current;
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(current, writer);
				Write(current, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		List<Injuries> injuries = obj.injuries;
		if (injuries != null)
		{
			List<Injuries>.Enumerator enumerator = injuries.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Injuries current = enumerator.Current;
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(current, writer);
				Write(current, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}

	/// <summary>
	/// Fields missing from the message, including any that Write skipped as -1, leave obj's values
	/// untouched. On a newly created TeamScore, such a field therefore reads back as -1 only if
	/// that is what the constructor sets.
	/// </summary>
	private static TeamScore Read(TeamScore obj, ProtoReader reader)
	{
		while (true)
		{
			int field = reader.ReadFieldHeader();
			if (field > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (field != 3)
						{
							if (field != 4)
							{
								if (field != 5)
								{
									if (obj == null)
									{
										TeamScore created = new TeamScore();
										ProtoReader.NoteObject(created, reader);
										obj = created;
									}
									reader.AppendExtensionData(obj);
									continue;
								}
								if (obj == null)
								{
									TeamScore created = new TeamScore();
									ProtoReader.NoteObject(created, reader);
									obj = created;
								}
								// Injuries (5) and cards (4) are separate repeated fields.
								// Interleaved entries such as 4, 5, 4 enter each branch once per
								// run of equal numbers.
								List<Injuries> list = obj.injuries;
								if (list == null)
								{
									list = new List<Injuries>();
								}
								int fieldNumber = reader.FieldNumber;
								do
								{
									SubItemToken token = ProtoReader.StartSubItem(reader);
									Injuries item = Read((Injuries)null, reader);
									ProtoReader.EndSubItem(token, reader);
									list.Add(item);
								}
								while (reader.TryReadFieldHeader(fieldNumber));
							}
							else
							{
								if (obj == null)
								{
									TeamScore created = new TeamScore();
									ProtoReader.NoteObject(created, reader);
									obj = created;
								}
								List<Cards> list = obj.cards;
								if (list == null)
								{
									list = new List<Cards>();
								}
								int fieldNumber = reader.FieldNumber;
								do
								{
									SubItemToken token = ProtoReader.StartSubItem(reader);
									Cards item = Read((Cards)null, reader);
									ProtoReader.EndSubItem(token, reader);
									list.Add(item);
								}
								while (reader.TryReadFieldHeader(fieldNumber));
							}
						}
						else
						{
							if (obj == null)
							{
								TeamScore created = new TeamScore();
								ProtoReader.NoteObject(created, reader);
								obj = created;
							}
							// The penalty was written with ZigZag like the score, so it needs the
							// same Hint before reading.
							reader.Hint(WireType.SignedVariant);
							obj.penalty = reader.ReadInt32();
						}
					}
					else
					{
						if (obj == null)
						{
							TeamScore created = new TeamScore();
							ProtoReader.NoteObject(created, reader);
							obj = created;
						}
						reader.Hint(WireType.SignedVariant);
						obj.score = reader.ReadInt32();
					}
				}
				else
				{
					if (obj == null)
					{
						TeamScore created = new TeamScore();
						ProtoReader.NoteObject(created, reader);
						obj = created;
					}
					reader.Hint(WireType.SignedVariant);
					obj.profile_id = reader.ReadInt64();
				}
			}
			else
			{
				if (obj == null)
				{
					TeamScore created = new TeamScore();
					ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				// An empty TeamScore message still returns a new registered instance, never null.
				return obj;
			}
		}
	}
}

using selrizo;
using selrizo.pvp;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class SFSSerializer : TypeModel
{
	/// <summary>
	/// Writes a schedule as field 1 (each participant, repeated) and field 2 (the playoff match);
	/// any field that is null is left out.
	/// </summary>
	private static void Write(PvPTournamentSchedule PvPTournamentSchedule_, ProtoWriter ProtoWriter_)
	{
		// Only the exact type is accepted, because a subclass's extra members would be dropped
		// without notice by this field list.
		if (PvPTournamentSchedule_.GetType() != typeof(PvPTournamentSchedule))
		{
			ThrowUnexpectedSubtype(typeof(PvPTournamentSchedule), PvPTournamentSchedule_.GetType());
		}
		List<PvPTournamentParticipant> value = PvPTournamentSchedule_.participants;
		// A null list and an empty list both write nothing, so a reader cannot tell them apart.
		if (value != null)
		{
			List<PvPTournamentParticipant>.Enumerator enumerator = value.GetEnumerator();
			while (enumerator.MoveNext())
			{
				PvPTournamentParticipant current = enumerator.Current;
				// Each participant becomes its own length-prefixed field 1 entry, in list order;
				// the list is not packed.
				ProtoWriter.WriteFieldHeader(1, WireType.String, ProtoWriter_);
				// The token from StartSubItem must be passed back to EndSubItem so the length
				// prefix of this nested message is filled in.
				SubItemToken token = ProtoWriter.StartSubItem(current, ProtoWriter_);
				Write(current, ProtoWriter_);
				ProtoWriter.EndSubItem(token, ProtoWriter_);
			}
		}
		PvPTournamentMatch value2 = PvPTournamentSchedule_.playoff;
		if (value2 != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, ProtoWriter_);
			SubItemToken token2 = ProtoWriter.StartSubItem(value2, ProtoWriter_);
			Write(value2, ProtoWriter_);
			ProtoWriter.EndSubItem(token2, ProtoWriter_);
		}
		// Fields this model does not know about, kept from an earlier read, are written back after
		// the known ones so they survive a round trip.
		ProtoWriter.AppendExtensionData(PvPTournamentSchedule_, ProtoWriter_);
	}

	/// <summary>
	/// Reads fields until the end of the current message and merges them into the given instance.
	/// When the instance is null, a new one is created on first use.
	/// </summary>
	private static PvPTournamentSchedule Read(PvPTournamentSchedule PvPTournamentSchedule_, ProtoReader ProtoReader_)
	{
		while (true)
		{
			// Zero or less means the end of this message or sub-item has been reached.
			int num = ProtoReader_.ReadFieldHeader();
			if (num > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						// Unknown field numbers are kept as extension data instead of being
						// skipped, so later writes can send them on.
						if (PvPTournamentSchedule_ == null)
						{
							PvPTournamentSchedule pvPTournamentSchedule4 = new PvPTournamentSchedule();
							// The new object is registered with the reader before its fields are
							// filled in, so that reference tracking sees the same instance.
							ProtoReader.NoteObject(pvPTournamentSchedule4, ProtoReader_);
							PvPTournamentSchedule_ = pvPTournamentSchedule4;
						}
						ProtoReader_.AppendExtensionData(PvPTournamentSchedule_);
						continue;
					}
					if (PvPTournamentSchedule_ == null)
					{
						PvPTournamentSchedule pvPTournamentSchedule = new PvPTournamentSchedule();
						ProtoReader.NoteObject(pvPTournamentSchedule, ProtoReader_);
						PvPTournamentSchedule_ = pvPTournamentSchedule;
					}
					PvPTournamentMatch playoff = PvPTournamentSchedule_.playoff;
					// The existing playoff is passed in so the nested fields merge into it rather
					// than replacing it.
					SubItemToken token = ProtoReader.StartSubItem(ProtoReader_);
					PvPTournamentMatch pvPTournamentMatch = Read(playoff, ProtoReader_);
					ProtoReader.EndSubItem(token, ProtoReader_);
					// A null result leaves the current playoff as it is; a missing sub-message
					// never clears it.
					if (pvPTournamentMatch != null)
					{
						PvPTournamentSchedule_.playoff = pvPTournamentMatch;
					}
				}
				else
				{
					if (PvPTournamentSchedule_ == null)
					{
						PvPTournamentSchedule pvPTournamentSchedule2 = new PvPTournamentSchedule();
						ProtoReader.NoteObject(pvPTournamentSchedule2, ProtoReader_);
						PvPTournamentSchedule_ = pvPTournamentSchedule2;
					}
					List<PvPTournamentParticipant> list = PvPTournamentSchedule_.participants;
					if (list == null)
					{
						list = new List<PvPTournamentParticipant>();
					}
					// Adjacent entries with the same field number are read in one loop. An entry
					// that comes back later, after other fields, re-enters this branch and is
					// appended.
					int fieldNumber = ProtoReader_.FieldNumber;
					do
					{
						SubItemToken token2 = ProtoReader.StartSubItem(ProtoReader_);
						// Each participant is read into a fresh instance (null target), so entries
						// never merge with each other.
						PvPTournamentParticipant item = Read((PvPTournamentParticipant)null, ProtoReader_);
						ProtoReader.EndSubItem(token2, ProtoReader_);
						list.Add(item);
					}
					while (ProtoReader_.TryReadFieldHeader(fieldNumber));
				}
			}
			else
			{
				// Even an empty message yields a non-null object, so callers never get null back.
				if (PvPTournamentSchedule_ == null)
				{
					PvPTournamentSchedule pvPTournamentSchedule3 = new PvPTournamentSchedule();
					ProtoReader.NoteObject(pvPTournamentSchedule3, ProtoReader_);
					PvPTournamentSchedule_ = pvPTournamentSchedule3;
				}
				return PvPTournamentSchedule_;
			}
		}
	}

	/// <summary>
	/// Writes a season reward. The reward sub-message is optional, while points, league_level and
	/// division_level are always written, even when they are zero.
	/// </summary>
	private static void Write(SeasonReward SeasonReward_, ProtoWriter ProtoWriter_)
	{
		if (SeasonReward_.GetType() != typeof(SeasonReward))
		{
			ThrowUnexpectedSubtype(typeof(SeasonReward), SeasonReward_.GetType());
		}
		Reward value = SeasonReward_.reward;
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, ProtoWriter_);
			SubItemToken token = ProtoWriter.StartSubItem(value, ProtoWriter_);
			Write(value, ProtoWriter_);
			ProtoWriter.EndSubItem(token, ProtoWriter_);
		}
		int value2 = SeasonReward_.points;
		// Negative Int32 values written as a plain varint take ten bytes on the wire, because no
		// zigzag encoding is used.
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, ProtoWriter_);
		ProtoWriter.WriteInt32(value2, ProtoWriter_);
		int value3 = SeasonReward_.league_level;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, ProtoWriter_);
		ProtoWriter.WriteInt32(value3, ProtoWriter_);
		int value4 = SeasonReward_.division_level;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, ProtoWriter_);
		ProtoWriter.WriteInt32(value4, ProtoWriter_);
		ProtoWriter.AppendExtensionData(SeasonReward_, ProtoWriter_);
	}

	private static SeasonReward Read(SeasonReward SeasonReward_, ProtoReader ProtoReader_)
	{
		while (true)
		{
			int num = ProtoReader_.ReadFieldHeader();
			if (num > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (SeasonReward_ == null)
								{
									SeasonReward seasonReward6 = new SeasonReward();
									ProtoReader.NoteObject(seasonReward6, ProtoReader_);
									SeasonReward_ = seasonReward6;
								}
								ProtoReader_.AppendExtensionData(SeasonReward_);
								continue;
							}
							if (SeasonReward_ == null)
							{
								SeasonReward seasonReward = new SeasonReward();
								ProtoReader.NoteObject(seasonReward, ProtoReader_);
								SeasonReward_ = seasonReward;
							}
							// A repeated scalar field takes the last value read.
							SeasonReward_.division_level = ProtoReader_.ReadInt32();
						}
						else
						{
							if (SeasonReward_ == null)
							{
								SeasonReward seasonReward2 = new SeasonReward();
								ProtoReader.NoteObject(seasonReward2, ProtoReader_);
								SeasonReward_ = seasonReward2;
							}
							SeasonReward_.league_level = ProtoReader_.ReadInt32();
						}
					}
					else
					{
						if (SeasonReward_ == null)
						{
							SeasonReward seasonReward3 = new SeasonReward();
							ProtoReader.NoteObject(seasonReward3, ProtoReader_);
							SeasonReward_ = seasonReward3;
						}
						SeasonReward_.points = ProtoReader_.ReadInt32();
					}
				}
				else
				{
					if (SeasonReward_ == null)
					{
						SeasonReward seasonReward4 = new SeasonReward();
						ProtoReader.NoteObject(seasonReward4, ProtoReader_);
						SeasonReward_ = seasonReward4;
					}
					// The existing reward is passed in so its fields are merged instead of
					// replaced.
					Reward reward = SeasonReward_.reward;
					SubItemToken token = ProtoReader.StartSubItem(ProtoReader_);
					Reward reward2 = Read(reward, ProtoReader_);
					ProtoReader.EndSubItem(token, ProtoReader_);
					if (reward2 != null)
					{
						SeasonReward_.reward = reward2;
					}
				}
			}
			else
			{
				if (SeasonReward_ == null)
				{
					SeasonReward seasonReward5 = new SeasonReward();
					ProtoReader.NoteObject(seasonReward5, ProtoReader_);
					SeasonReward_ = seasonReward5;
				}
				return SeasonReward_;
			}
		}
	}

	/// <summary>
	/// Writes the state as a fixed wire number from 1 to 6, then the optional time order as field
	/// 2.
	/// </summary>
	private static void Write(StateTimeOrderPair StateTimeOrderPair_, ProtoWriter ProtoWriter_)
	{
		if (StateTimeOrderPair_.GetType() != typeof(StateTimeOrderPair))
		{
			ThrowUnexpectedSubtype(typeof(StateTimeOrderPair), StateTimeOrderPair_.GetType());
		}
		PvPState state = StateTimeOrderPair_.state;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, ProtoWriter_);
		// The wire numbers are fixed here, separate from the enum's own values. Reordering the
		// enum does not change the format, but a new state must be added to this switch and to the
		// one in Read.
		switch (state)
		{
		case PvPState.LINE_UP:
			ProtoWriter.WriteInt32(1, ProtoWriter_);
			break;
		case PvPState.FIRST_TIME:
			ProtoWriter.WriteInt32(2, ProtoWriter_);
			break;
		case PvPState.SECOND_TIME:
			ProtoWriter.WriteInt32(3, ProtoWriter_);
			break;
		case PvPState.OVERTIME:
			ProtoWriter.WriteInt32(4, ProtoWriter_);
			break;
		case PvPState.PENALTY:
			ProtoWriter.WriteInt32(5, ProtoWriter_);
			break;
		case PvPState.CANCELLED:
			ProtoWriter.WriteInt32(6, ProtoWriter_);
			break;
		default:
			// Any state outside the six listed ones throws, so a new enum member fails at write
			// time until it is mapped.
			ProtoWriter.ThrowEnumException(ProtoWriter_, state);
			break;
		}
		PvPTimeOrder value = StateTimeOrderPair_.time_order;
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, ProtoWriter_);
			SubItemToken token = ProtoWriter.StartSubItem(value, ProtoWriter_);
			Write(value, ProtoWriter_);
			ProtoWriter.EndSubItem(token, ProtoWriter_);
		}
		ProtoWriter.AppendExtensionData(StateTimeOrderPair_, ProtoWriter_);
	}

	private static StateTimeOrderPair Read(StateTimeOrderPair StateTimeOrderPair_, ProtoReader ProtoReader_)
	{
		while (true)
		{
			int num = ProtoReader_.ReadFieldHeader();
			if (num > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (StateTimeOrderPair_ == null)
						{
							StateTimeOrderPair stateTimeOrderPair4 = new StateTimeOrderPair();
							ProtoReader.NoteObject(stateTimeOrderPair4, ProtoReader_);
							StateTimeOrderPair_ = stateTimeOrderPair4;
						}
						ProtoReader_.AppendExtensionData(StateTimeOrderPair_);
						continue;
					}
					if (StateTimeOrderPair_ == null)
					{
						StateTimeOrderPair stateTimeOrderPair = new StateTimeOrderPair();
						ProtoReader.NoteObject(stateTimeOrderPair, ProtoReader_);
						StateTimeOrderPair_ = stateTimeOrderPair;
					}
					// The existing time_order is merged into rather than replaced; a null result
					// keeps it.
					PvPTimeOrder time_order = StateTimeOrderPair_.time_order;
					SubItemToken token = ProtoReader.StartSubItem(ProtoReader_);
					PvPTimeOrder pvPTimeOrder = Read(time_order, ProtoReader_);
					ProtoReader.EndSubItem(token, ProtoReader_);
					if (pvPTimeOrder != null)
					{
						StateTimeOrderPair_.time_order = pvPTimeOrder;
					}
				}
				else
				{
					if (StateTimeOrderPair_ == null)
					{
						StateTimeOrderPair stateTimeOrderPair2 = new StateTimeOrderPair();
						ProtoReader.NoteObject(stateTimeOrderPair2, ProtoReader_);
						StateTimeOrderPair_ = stateTimeOrderPair2;
					}
					int num2 = ProtoReader_.ReadInt32();
					PvPState state;
					// This switch must stay the exact inverse of the one in Write: 1 is
					// LINE_UP through 6 is CANCELLED.
					switch (num2)
					{
					default:
						// ThrowEnumException is expected to throw. The assignment after it only
						// gives the variable a definite value for the compiler.
						ProtoReader_.ThrowEnumException(typeof(PvPState), num2);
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
					StateTimeOrderPair_.state = state;
				}
			}
			else
			{
				if (StateTimeOrderPair_ == null)
				{
					StateTimeOrderPair stateTimeOrderPair3 = new StateTimeOrderPair();
					ProtoReader.NoteObject(stateTimeOrderPair3, ProtoReader_);
					StateTimeOrderPair_ = stateTimeOrderPair3;
				}
				return StateTimeOrderPair_;
			}
		}
	}

	/// <summary>
	/// Writes a substitution as two always-present ids: who_id as field 1 and by_whom_id as field
	/// 2.
	/// </summary>
	private static void Write(Substitution Substitution_, ProtoWriter ProtoWriter_)
	{
		if (Substitution_.GetType() != typeof(Substitution))
		{
			ThrowUnexpectedSubtype(typeof(Substitution), Substitution_.GetType());
		}
		int value = Substitution_.who_id;
		ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, ProtoWriter_);
		ProtoWriter.WriteInt32(value, ProtoWriter_);
		int value2 = Substitution_.by_whom_id;
		ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, ProtoWriter_);
		ProtoWriter.WriteInt32(value2, ProtoWriter_);
		ProtoWriter.AppendExtensionData(Substitution_, ProtoWriter_);
	}

	private static Substitution Read(Substitution Substitution_, ProtoReader ProtoReader_)
	{
		while (true)
		{
			int num = ProtoReader_.ReadFieldHeader();
			if (num > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (Substitution_ == null)
						{
							Substitution substitution4 = new Substitution();
							ProtoReader.NoteObject(substitution4, ProtoReader_);
							Substitution_ = substitution4;
						}
						ProtoReader_.AppendExtensionData(Substitution_);
						continue;
					}
					if (Substitution_ == null)
					{
						Substitution substitution = new Substitution();
						ProtoReader.NoteObject(substitution, ProtoReader_);
						Substitution_ = substitution;
					}
					// Fields may come in any order; each case sets only its own member.
					ProtoReader_.Hint(WireType.SignedVariant);
					Substitution_.by_whom_id = ProtoReader_.ReadInt32();
				}
				else
				{
					if (Substitution_ == null)
					{
						Substitution substitution2 = new Substitution();
						ProtoReader.NoteObject(substitution2, ProtoReader_);
						Substitution_ = substitution2;
					}
					ProtoReader_.Hint(WireType.SignedVariant);
					Substitution_.who_id = ProtoReader_.ReadInt32();
				}
			}
			else
			{
				if (Substitution_ == null)
				{
					Substitution substitution3 = new Substitution();
					ProtoReader.NoteObject(substitution3, ProtoReader_);
					Substitution_ = substitution3;
				}
				return Substitution_;
			}
		}
	}

	/// <summary>
	/// Writes a team using fields 1 to 11. profile_id is 64-bit and always written, as are
	/// country_id, manager_level and vip_level; name, tshirt, strategy and roles are written only
	/// when not null.
	/// </summary>
	private static void Write(Team Team_, ProtoWriter ProtoWriter_)
	{
		if (Team_.GetType() != typeof(Team))
		{
			ThrowUnexpectedSubtype(typeof(Team), Team_.GetType());
		}
		long value = Team_.profile_id;
		ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, ProtoWriter_);
		ProtoWriter.WriteInt64(value, ProtoWriter_);
		int value2 = Team_.country_id;
		ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, ProtoWriter_);
		ProtoWriter.WriteInt32(value2, ProtoWriter_);
		string value3 = Team_.name;
		// A null name is left out. An empty string is still written, as a zero-length field.
		if (value3 != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, ProtoWriter_);
			ProtoWriter.WriteString(value3, ProtoWriter_);
		}
		Tshirt value4 = Team_.tshirt;
		if (value4 != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, ProtoWriter_);
			SubItemToken token = ProtoWriter.StartSubItem(value4, ProtoWriter_);
			Write(value4, ProtoWriter_);
			ProtoWriter.EndSubItem(token, ProtoWriter_);
		}
		Strategy value5 = Team_.strategy;
		if (value5 != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, ProtoWriter_);
			SubItemToken token2 = ProtoWriter.StartSubItem(value5, ProtoWriter_);
			Write(value5, ProtoWriter_);
			ProtoWriter.EndSubItem(token2, ProtoWriter_);
		}
		TeamRoles value6 = Team_.roles;
		if (value6 != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, ProtoWriter_);
			SubItemToken token3 = ProtoWriter.StartSubItem(value6, ProtoWriter_);
			Write(value6, ProtoWriter_);
			ProtoWriter.EndSubItem(token3, ProtoWriter_);
		}
		// main_kickers (field 7) and reserve_kickers (field 8) use the same Kicker layout and
		// differ only by field number, so swapping the numbers would swap the lists.
		List<Kicker> value7 = Team_.main_kickers;
		if (value7 != null)
		{
			List<Kicker>.Enumerator enumerator = value7.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Kicker current = enumerator.Current;
				ProtoWriter.WriteFieldHeader(7, WireType.String, ProtoWriter_);
				SubItemToken token4 = ProtoWriter.StartSubItem(current, ProtoWriter_);
				Write(current, ProtoWriter_);
				ProtoWriter.EndSubItem(token4, ProtoWriter_);
			}
		}
		List<Kicker> value8 = Team_.reserve_kickers;
		if (value8 != null)
		{
			List<Kicker>.Enumerator enumerator = value8.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Kicker current2 = enumerator.Current;
				ProtoWriter.WriteFieldHeader(8, WireType.String, ProtoWriter_);
				SubItemToken token5 = ProtoWriter.StartSubItem(current2, ProtoWriter_);
				Write(current2, ProtoWriter_);
				ProtoWriter.EndSubItem(token5, ProtoWriter_);
			}
		}
		// Substitutions keep their list order on the wire, one field 9 entry each.
		List<Substitution> value9 = Team_.substitutions;
		if (value9 != null)
		{
			List<Substitution>.Enumerator enumerator2 = value9.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				Substitution current3 = enumerator2.Current;
				ProtoWriter.WriteFieldHeader(9, WireType.String, ProtoWriter_);
				SubItemToken token6 = ProtoWriter.StartSubItem(current3, ProtoWriter_);
				Write(current3, ProtoWriter_);
				ProtoWriter.EndSubItem(token6, ProtoWriter_);
			}
		}
		int value10 = Team_.manager_level;
		ProtoWriter.WriteFieldHeader(10, WireType.SignedVariant, ProtoWriter_);
		ProtoWriter.WriteInt32(value10, ProtoWriter_);
		int value11 = Team_.vip_level;
		ProtoWriter.WriteFieldHeader(11, WireType.SignedVariant, ProtoWriter_);
		ProtoWriter.WriteInt32(value11, ProtoWriter_);
		ProtoWriter.AppendExtensionData(Team_, ProtoWriter_);
	}

	/// <summary>
	/// Merges the team fields into Team_. Nested objects (tshirt, strategy, roles) merge into their
	/// existing instances, while list fields are filled with new entries.
	/// </summary>
	private static Team Read(Team Team_, ProtoReader ProtoReader_)
	{
		while (true)
		{
			int num = ProtoReader_.ReadFieldHeader();
			if (num > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (num != 5)
								{
									if (num != 6)
									{
										if (num != 7)
										{
											if (num != 8)
											{
												if (num != 9)
												{
													if (num != 10)
													{
														if (num != 11)
														{
															if (Team_ == null)
															{
																Team team13 = new Team();
																ProtoReader.NoteObject(team13, ProtoReader_);
																Team_ = team13;
															}
															ProtoReader_.AppendExtensionData(Team_);
															continue;
														}
														if (Team_ == null)
														{
															Team team = new Team();
															ProtoReader.NoteObject(team, ProtoReader_);
															Team_ = team;
														}
														ProtoReader_.Hint(WireType.SignedVariant);
														Team_.vip_level = ProtoReader_.ReadInt32();
													}
													else
													{
														if (Team_ == null)
														{
															Team team2 = new Team();
															ProtoReader.NoteObject(team2, ProtoReader_);
															Team_ = team2;
														}
														ProtoReader_.Hint(WireType.SignedVariant);
														Team_.manager_level = ProtoReader_.ReadInt32();
													}
												}
												else
												{
													if (Team_ == null)
													{
														Team team3 = new Team();
														ProtoReader.NoteObject(team3, ProtoReader_);
														Team_ = team3;
													}
													List<Substitution> list = Team_.substitutions;
													if (list == null)
													{
														list = new List<Substitution>();
													}
													// The field number is taken from the header already
													// read, so the loop only consumes further entries
													// with that same number.
													int fieldNumber = ProtoReader_.FieldNumber;
													do
													{
														SubItemToken token = ProtoReader.StartSubItem(ProtoReader_);
														Substitution item = Read((Substitution)null, ProtoReader_);
														ProtoReader.EndSubItem(token, ProtoReader_);
														list.Add(item);
													}
													while (ProtoReader_.TryReadFieldHeader(fieldNumber));
												}
											}
											else
											{
												if (Team_ == null)
												{
													Team team4 = new Team();
													ProtoReader.NoteObject(team4, ProtoReader_);
													Team_ = team4;
												}
												List<Kicker> list3 = Team_.reserve_kickers;
												if (list3 == null)
												{
													list3 = new List<Kicker>();
												}
												int fieldNumber2 = ProtoReader_.FieldNumber;
												do
												{
													SubItemToken token2 = ProtoReader.StartSubItem(ProtoReader_);
													Kicker item2 = Read((Kicker)null, ProtoReader_);
													ProtoReader.EndSubItem(token2, ProtoReader_);
													list3.Add(item2);
												}
												while (ProtoReader_.TryReadFieldHeader(fieldNumber2));
											}
										}
										else
										{
											if (Team_ == null)
											{
												Team team5 = new Team();
												ProtoReader.NoteObject(team5, ProtoReader_);
												Team_ = team5;
											}
											List<Kicker> list5 = Team_.main_kickers;
											if (list5 == null)
											{
												list5 = new List<Kicker>();
											}
											int fieldNumber3 = ProtoReader_.FieldNumber;
											do
											{
												SubItemToken token3 = ProtoReader.StartSubItem(ProtoReader_);
												Kicker item3 = Read((Kicker)null, ProtoReader_);
												ProtoReader.EndSubItem(token3, ProtoReader_);
												list5.Add(item3);
											}
											while (ProtoReader_.TryReadFieldHeader(fieldNumber3));
										}
									}
									else
									{
										if (Team_ == null)
										{
											Team team6 = new Team();
											ProtoReader.NoteObject(team6, ProtoReader_);
											Team_ = team6;
										}
										TeamRoles roles = Team_.roles;
										SubItemToken token4 = ProtoReader.StartSubItem(ProtoReader_);
										TeamRoles teamRoles = Read(roles, ProtoReader_);
										ProtoReader.EndSubItem(token4, ProtoReader_);
										if (teamRoles != null)
										{
											Team_.roles = teamRoles;
										}
									}
								}
								else
								{
									if (Team_ == null)
									{
										Team team7 = new Team();
										ProtoReader.NoteObject(team7, ProtoReader_);
										Team_ = team7;
									}
									Strategy strategy = Team_.strategy;
									SubItemToken token5 = ProtoReader.StartSubItem(ProtoReader_);
									Strategy strategy2 = Read(strategy, ProtoReader_);
									ProtoReader.EndSubItem(token5, ProtoReader_);
									if (strategy2 != null)
									{
										Team_.strategy = strategy2;
									}
								}
							}
							else
							{
								if (Team_ == null)
								{
									Team team8 = new Team();
									ProtoReader.NoteObject(team8, ProtoReader_);
									Team_ = team8;
								}
								Tshirt tshirt = Team_.tshirt;
								SubItemToken token6 = ProtoReader.StartSubItem(ProtoReader_);
								Tshirt tshirt2 = Read(tshirt, ProtoReader_);
								ProtoReader.EndSubItem(token6, ProtoReader_);
								if (tshirt2 != null)
								{
									Team_.tshirt = tshirt2;
								}
							}
						}
						else
						{
							if (Team_ == null)
							{
								Team team9 = new Team();
								ProtoReader.NoteObject(team9, ProtoReader_);
								Team_ = team9;
							}
							// A null from ReadString does not overwrite a name that is already
							// set.
							string name = ProtoReader_.ReadString();
							if (name != null)
							{
								Team_.name = name;
							}
						}
					}
					else
					{
						if (Team_ == null)
						{
							Team team10 = new Team();
							ProtoReader.NoteObject(team10, ProtoReader_);
							Team_ = team10;
						}
						ProtoReader_.Hint(WireType.SignedVariant);
						Team_.country_id = ProtoReader_.ReadInt32();
					}
				}
				else
				{
					if (Team_ == null)
					{
						Team team11 = new Team();
						ProtoReader.NoteObject(team11, ProtoReader_);
						Team_ = team11;
					}
					// profile_id is read as Int64 to match the WriteInt64 in Write; reading it as
					// Int32 would fail for large ids.
					ProtoReader_.Hint(WireType.SignedVariant);
					Team_.profile_id = ProtoReader_.ReadInt64();
				}
			}
			else
			{
				if (Team_ == null)
				{
					Team team12 = new Team();
					ProtoReader.NoteObject(team12, ProtoReader_);
					Team_ = team12;
				}
				return Team_;
			}
		}
	}

	/// <summary>
	/// Writes a team score. For profile_id, score and penalty, -1 means "not set" and is left out
	/// of the message.
	/// </summary>
	private static void Write(TeamScore TeamScore_, ProtoWriter ProtoWriter_)
	{
		if (TeamScore_.GetType() != typeof(TeamScore))
		{
			ThrowUnexpectedSubtype(typeof(TeamScore), TeamScore_.GetType());
		}
		long num = TeamScore_.profile_id;
		// Since -1 is never written, Read never assigns it; an omitted field keeps whatever value
		// the object starts with.
		if (num != -1)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, ProtoWriter_);
			ProtoWriter.WriteInt64(num, ProtoWriter_);
		}
		int num2 = TeamScore_.score;
		// Any other negative score is still written, as a ZigZag varint.
		if (num2 != -1)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, ProtoWriter_);
			ProtoWriter.WriteInt32(num2, ProtoWriter_);
		}
		int num3 = TeamScore_.penalty;
		if (num3 != -1)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.SignedVariant, ProtoWriter_);
			ProtoWriter.WriteInt32(num3, ProtoWriter_);
		}
		// cards (field 4) and injuries (field 5) are repeated sub-messages, written in list order.
		List<Cards> value = TeamScore_.cards;
		if (value != null)
		{
			List<Cards>.Enumerator enumerator = value.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Cards current = enumerator.Current;
				ProtoWriter.WriteFieldHeader(4, WireType.String, ProtoWriter_);
				SubItemToken token = ProtoWriter.StartSubItem(current, ProtoWriter_);
				Write(current, ProtoWriter_);
				ProtoWriter.EndSubItem(token, ProtoWriter_);
			}
		}
		List<Injuries> value2 = TeamScore_.injuries;
		if (value2 != null)
		{
			List<Injuries>.Enumerator enumerator2 = value2.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				Injuries current2 = enumerator2.Current;
				ProtoWriter.WriteFieldHeader(5, WireType.String, ProtoWriter_);
				SubItemToken token2 = ProtoWriter.StartSubItem(current2, ProtoWriter_);
				Write(current2, ProtoWriter_);
				ProtoWriter.EndSubItem(token2, ProtoWriter_);
			}
		}
		ProtoWriter.AppendExtensionData(TeamScore_, ProtoWriter_);
	}

	/// <summary>
	/// Merges a team score. Missing scalar fields are not assigned, so they keep the instance's
	/// current values.
	/// </summary>
	private static TeamScore Read(TeamScore TeamScore_, ProtoReader ProtoReader_)
	{
		while (true)
		{
			int num = ProtoReader_.ReadFieldHeader();
			if (num > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (num != 5)
								{
									if (TeamScore_ == null)
									{
										TeamScore teamScore7 = new TeamScore();
										ProtoReader.NoteObject(teamScore7, ProtoReader_);
										TeamScore_ = teamScore7;
									}
									ProtoReader_.AppendExtensionData(TeamScore_);
									continue;
								}
								if (TeamScore_ == null)
								{
									TeamScore teamScore = new TeamScore();
									ProtoReader.NoteObject(teamScore, ProtoReader_);
									TeamScore_ = teamScore;
								}
								List<Injuries> list = TeamScore_.injuries;
								if (list == null)
								{
									list = new List<Injuries>();
								}
								// Consecutive injuries entries are consumed together; a field 5
								// entry that appears later appends on re-entry.
								int fieldNumber = ProtoReader_.FieldNumber;
								do
								{
									SubItemToken token = ProtoReader.StartSubItem(ProtoReader_);
									Injuries item = Read((Injuries)null, ProtoReader_);
									ProtoReader.EndSubItem(token, ProtoReader_);
									list.Add(item);
								}
								while (ProtoReader_.TryReadFieldHeader(fieldNumber));
							}
							else
							{
								if (TeamScore_ == null)
								{
									TeamScore teamScore2 = new TeamScore();
									ProtoReader.NoteObject(teamScore2, ProtoReader_);
									TeamScore_ = teamScore2;
								}
								List<Cards> list3 = TeamScore_.cards;
								if (list3 == null)
								{
									list3 = new List<Cards>();
								}
								// Each card entry is read into a new Cards instance and appended
								// in wire order.
								int fieldNumber2 = ProtoReader_.FieldNumber;
								do
								{
									SubItemToken token2 = ProtoReader.StartSubItem(ProtoReader_);
									Cards item2 = Read((Cards)null, ProtoReader_);
									ProtoReader.EndSubItem(token2, ProtoReader_);
									list3.Add(item2);
								}
								while (ProtoReader_.TryReadFieldHeader(fieldNumber2));
							}
						}
						else
						{
							if (TeamScore_ == null)
							{
								TeamScore teamScore3 = new TeamScore();
								ProtoReader.NoteObject(teamScore3, ProtoReader_);
								TeamScore_ = teamScore3;
							}
							ProtoReader_.Hint(WireType.SignedVariant);
							TeamScore_.penalty = ProtoReader_.ReadInt32();
						}
					}
					else
					{
						if (TeamScore_ == null)
						{
							TeamScore teamScore4 = new TeamScore();
							ProtoReader.NoteObject(teamScore4, ProtoReader_);
							TeamScore_ = teamScore4;
						}
						ProtoReader_.Hint(WireType.SignedVariant);
						TeamScore_.score = ProtoReader_.ReadInt32();
					}
				}
				else
				{
					if (TeamScore_ == null)
					{
						TeamScore teamScore5 = new TeamScore();
						ProtoReader.NoteObject(teamScore5, ProtoReader_);
						TeamScore_ = teamScore5;
					}
					// Any value read here, including -1 when another writer sends it, is stored as
					// is.
					ProtoReader_.Hint(WireType.SignedVariant);
					TeamScore_.profile_id = ProtoReader_.ReadInt64();
				}
			}
			else
			{
				if (TeamScore_ == null)
				{
					TeamScore teamScore6 = new TeamScore();
					ProtoReader.NoteObject(teamScore6, ProtoReader_);
					TeamScore_ = teamScore6;
				}
				return TeamScore_;
			}
		}
	}
}

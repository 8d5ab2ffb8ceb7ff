public sealed partial class SFSSerializer : ProtoBuf.Meta.TypeModel
{
    #pragma warning disable 1591, 0612
    #pragma warning disable 671
    /// <summary>
    /// Writes one PvPTimeOrder as protobuf fields in the order 1, 2, 3, 11, 12, 13, followed by any
    /// carried-over unknown fields. match_id, state and timeout_end are always written. The two
    /// teams and time_seed are written only under conditions, so a reader must treat their absence
    /// as "keep the current value".
    /// </summary>
    private static void Write(selrizo.pvp.PvPTimeOrder obj, ProtoBuf.ProtoWriter writer)
    {
        // Only the exact PvPTimeOrder type is accepted. An instance of a derived class is rejected
        // by ThrowUnexpectedSubtype before any byte is written, so no partial message reaches the
        // writer.
        if (obj.GetType() != typeof (selrizo.pvp.PvPTimeOrder))
          ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (selrizo.pvp.PvPTimeOrder), obj.GetType());
        // Field 1 uses the zigzag SignedVariant encoding, which keeps small negative numbers
        // short: 5 becomes 10 and is the single byte 0x0A, while -3 becomes 5. The matching Read
        // must Hint SignedVariant, or it would decode 0x0A as 10.
        long matchId = obj.match_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.SignedVariant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(matchId, writer);
        selrizo.pvp.PvPState state = obj.state;
        // State has no default check and is always emitted as field 2. The switch turns each named
        // member into a fixed wire number from 1 to 6, whatever the enum's own numeric values are.
        // The bytes stay stable as long as these cases and the Read switch stay paired.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        switch (state)
        {
          case selrizo.pvp.PvPState.LINE_UP:
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          case selrizo.pvp.PvPState.FIRST_TIME:
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            break;
          case selrizo.pvp.PvPState.SECOND_TIME:
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            break;
          case selrizo.pvp.PvPState.OVERTIME:
            ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            break;
          case selrizo.pvp.PvPState.PENALTY:
            ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            break;
          case selrizo.pvp.PvPState.CANCELLED:
            ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            break;
          // A value that matches none of the six named members, such as a cast integer, raises an
          // error through ThrowEnumException after the field 2 header has already been written.
          default:
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, state);
            break;
        }
        // timeout_end is always written as field 3 with zigzag encoding, even when it is zero, so
        // a reader always receives an explicit value for it.
        long timeoutEnd = obj.timeout_end;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.SignedVariant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(timeoutEnd, writer);
        // A null team is skipped entirely, so field 11 is absent rather than empty. When the
        // message is read into an existing object, that object's first team stays untouched.
        selrizo.pvp.Team first = obj.first;
        if (first != null)
        {
          // Field 11 with the length-delimited wire type gives the header byte (11 << 3) | 2 = 90.
          // StartSubItem and EndSubItem bracket the nested Team so its bytes are length-prefixed,
          // and each token goes back to EndSubItem in the order the items were started.
          ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(first, writer);
          // Calls the Team overload of Write, which overload resolution picks from the static type
          // of first.
          Write(first, writer);
          ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        selrizo.pvp.Team second = obj.second;
        if (second != null)
        {
          // Same pattern as field 11, for the second team as field 12 (header byte (12 << 3) | 2 =
          // 98).
          ProtoBuf.ProtoWriter.WriteFieldHeader(12 /*0x0C*/, ProtoBuf.WireType.String, writer);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(second, writer);
          Write(second, writer);
          ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        long timeSeed = obj.time_seed;
        // time_seed is written only when it is non-zero. A zero seed therefore produces no bytes,
        // and reading the message into an existing PvPTimeOrder whose time_seed is 7 leaves the 7
        // in place.
        if (timeSeed != 0L)
        {
          // The header still carries the varint wire type. The signed part only changes how the
          // value is zigzag-encoded.
          ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.SignedVariant, writer);
          ProtoBuf.ProtoWriter.WriteInt64(timeSeed, writer);
        }
        // Writes back, after the known fields, any fields this type has no case for, which Read
        // stored through AppendExtensionData. Fields such as 4 to 10 therefore survive a
        // read-then-write round trip.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Reads fields until the current message or sub-item ends, then returns the populated object.
    /// If obj is passed in, fields present in the data overwrite its values and absent ones stay as
    /// they were. If obj is null, an instance is created on the first field, and an empty message
    /// still yields a new instance.
    /// </summary>
    private static selrizo.pvp.PvPTimeOrder Read(selrizo.pvp.PvPTimeOrder obj, ProtoBuf.ProtoReader reader)
    {
        // Holds the decoded state between the inner switch and the assignment to obj.state. Each
        // matched case overwrites it before obj.state is assigned.
        selrizo.pvp.PvPState pvpState = new selrizo.pvp.PvPState();
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends the
        // loop. Fields may arrive in any order and may repeat, and a repeated scalar field keeps
        // the last value read.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
          switch (fieldNumber)
          {
            case 1:
              // The instance is created lazily inside each case, so a null obj is replaced only
              // once data arrives. NoteObject registers the new instance with the reader before
              // any of its fields are read.
              if (obj == null)
              {
                selrizo.pvp.PvPTimeOrder instance = new selrizo.pvp.PvPTimeOrder();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // Hint switches this varint field to zigzag decoding so the value matches how Write
              // encoded it: the byte 0x0A reads as 5, not 10. Without this line, positive values
              // would come back doubled and negatives would be misread.
              reader.Hint(ProtoBuf.WireType.SignedVariant);
              long matchId = reader.ReadInt64();
              obj.match_id = matchId;
              continue;
            case 2:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeOrder instance = new selrizo.pvp.PvPTimeOrder();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // Maps wire numbers 1 to 6 back to PvPState members, the exact inverse of the Write
              // switch. Changing one side without the other swaps states on a round trip.
              int stateValue = reader.ReadInt32();
              switch (stateValue)
              {
                case 1:
                  pvpState = selrizo.pvp.PvPState.LINE_UP;
                  break;
                case 2:
                  pvpState = selrizo.pvp.PvPState.FIRST_TIME;
                  break;
                case 3:
                  pvpState = selrizo.pvp.PvPState.SECOND_TIME;
                  break;
                case 4:
                  pvpState = selrizo.pvp.PvPState.OVERTIME;
                  break;
                case 5:
                  pvpState = selrizo.pvp.PvPState.PENALTY;
                  break;
                case 6:
                  pvpState = selrizo.pvp.PvPState.CANCELLED;
                  break;
                // Any other number, including 0, which Write never produces for this field, is
                // reported through ThrowEnumException instead of being stored.
                default:
                  reader.ThrowEnumException(typeof (selrizo.pvp.PvPState), stateValue);
                  break;
              }
              obj.state = pvpState;
              continue;
            case 3:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeOrder instance = new selrizo.pvp.PvPTimeOrder();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              reader.Hint(ProtoBuf.WireType.SignedVariant);
              long timeoutEnd = reader.ReadInt64();
              obj.timeout_end = timeoutEnd;
              continue;
            case 11:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeOrder instance = new selrizo.pvp.PvPTimeOrder();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // The current first team is handed to the nested Read as its target, and the result
              // is stored only when non-null, so a null result keeps the previous obj.first. If
              // field 11 appears twice, the second occurrence is read against the team produced by
              // the first.
              selrizo.pvp.Team first = obj.first;
              // StartSubItem reads the length prefix and limits the nested Read to those bytes.
              // EndSubItem must follow with the same token so the outer loop resumes right after
              // the Team's bytes.
              ProtoBuf.SubItemToken firstToken = ProtoBuf.ProtoReader.StartSubItem(reader);
              selrizo.pvp.Team readFirst = Read(first, reader);
              ProtoBuf.ProtoReader.EndSubItem(firstToken, reader);
              if (readFirst != null)
              {
                obj.first = readFirst;
                continue;
              }
              continue;
            case 12:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeOrder instance = new selrizo.pvp.PvPTimeOrder();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              selrizo.pvp.Team second = obj.second;
              ProtoBuf.SubItemToken secondToken = ProtoBuf.ProtoReader.StartSubItem(reader);
              selrizo.pvp.Team readSecond = Read(second, reader);
              ProtoBuf.ProtoReader.EndSubItem(secondToken, reader);
              if (readSecond != null)
              {
                obj.second = readSecond;
                continue;
              }
              continue;
            case 13:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeOrder instance = new selrizo.pvp.PvPTimeOrder();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              reader.Hint(ProtoBuf.WireType.SignedVariant);
              long timeSeed = reader.ReadInt64();
              obj.time_seed = timeSeed;
              continue;
            // Field numbers this type has no case for, for example 4 to 10 here, are kept as
            // extension data on obj rather than discarded, which is why obj must exist first.
            // Write re-emits them through AppendExtensionData.
            default:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeOrder instance = new selrizo.pvp.PvPTimeOrder();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              reader.AppendExtensionData(obj);
              continue;
          }
        }
        // Reached when the message had no fields at all and no target was supplied. A zero-length
        // PvPTimeOrder therefore reads as a fresh instance, never null.
        if (obj == null)
        {
          selrizo.pvp.PvPTimeOrder instance = new selrizo.pvp.PvPTimeOrder();
          ProtoBuf.ProtoReader.NoteObject(instance, reader);
          obj = instance;
        }
        return obj;
    }
    #pragma warning restore 671
    #pragma warning restore 1591, 0612
    #pragma warning disable 1591, 0612
    #pragma warning disable 671
    /// <summary>
    /// Follows the same layout rules as the PvPTimeOrder writer but with different numbering: state
    /// is field 1, match_id is field 2, and the two team scores use 4 and 5. Field 3 is not written
    /// here, so a field 3 on the wire is treated by Read as extension data.
    /// </summary>
    private static void Write(selrizo.pvp.PvPTimeResult obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof (selrizo.pvp.PvPTimeResult))
          ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (selrizo.pvp.PvPTimeResult), obj.GetType());
        selrizo.pvp.PvPState state = obj.state;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (state)
        {
          case selrizo.pvp.PvPState.LINE_UP:
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          case selrizo.pvp.PvPState.FIRST_TIME:
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            break;
          case selrizo.pvp.PvPState.SECOND_TIME:
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            break;
          case selrizo.pvp.PvPState.OVERTIME:
            ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            break;
          case selrizo.pvp.PvPState.PENALTY:
            ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            break;
          case selrizo.pvp.PvPState.CANCELLED:
            ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            break;
          default:
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, state);
            break;
        }
        long matchId = obj.match_id;
        // match_id keeps the zigzag encoding it has in PvPTimeOrder; only its field number changes
        // to 2.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.SignedVariant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(matchId, writer);
        // Each null score is omitted, so a result can carry zero, one or both team scores. The
        // scores are written through the TeamScore overload inside length-prefixed sub-items.
        selrizo.pvp.TeamScore firstTeamScore = obj.first_team_score;
        if (firstTeamScore != null)
        {
          ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(firstTeamScore, writer);
          Write(firstTeamScore, writer);
          ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        selrizo.pvp.TeamScore secondTeamScore = obj.second_team_score;
        if (secondTeamScore != null)
        {
          ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(secondTeamScore, writer);
          Write(secondTeamScore, writer);
          ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Reads a PvPTimeResult with the same lazy-creation and merge rules as the PvPTimeOrder
    /// reader. Here field 1 is state and field 2 is match_id, the reverse of PvPTimeOrder, so the
    /// two messages cannot be decoded as each other.
    /// </summary>
    private static selrizo.pvp.PvPTimeResult Read(selrizo.pvp.PvPTimeResult obj, ProtoBuf.ProtoReader reader)
    {
        selrizo.pvp.PvPState pvpState = new selrizo.pvp.PvPState();
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
          switch (fieldNumber)
          {
            case 1:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeResult instance = new selrizo.pvp.PvPTimeResult();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              int stateValue = reader.ReadInt32();
              switch (stateValue)
              {
                case 1:
                  pvpState = selrizo.pvp.PvPState.LINE_UP;
                  break;
                case 2:
                  pvpState = selrizo.pvp.PvPState.FIRST_TIME;
                  break;
                case 3:
                  pvpState = selrizo.pvp.PvPState.SECOND_TIME;
                  break;
                case 4:
                  pvpState = selrizo.pvp.PvPState.OVERTIME;
                  break;
                case 5:
                  pvpState = selrizo.pvp.PvPState.PENALTY;
                  break;
                case 6:
                  pvpState = selrizo.pvp.PvPState.CANCELLED;
                  break;
                default:
                  reader.ThrowEnumException(typeof (selrizo.pvp.PvPState), stateValue);
                  break;
              }
              obj.state = pvpState;
              continue;
            case 2:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeResult instance = new selrizo.pvp.PvPTimeResult();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // As in the writer, match_id is zigzag-encoded, so this Hint is needed here too.
              reader.Hint(ProtoBuf.WireType.SignedVariant);
              long matchId = reader.ReadInt64();
              obj.match_id = matchId;
              continue;
            case 4:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeResult instance = new selrizo.pvp.PvPTimeResult();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // Passes the existing first_team_score as the target of the nested read; only a
              // non-null result replaces it.
              selrizo.pvp.TeamScore firstTeamScore = obj.first_team_score;
              ProtoBuf.SubItemToken firstToken = ProtoBuf.ProtoReader.StartSubItem(reader);
              selrizo.pvp.TeamScore readFirstTeamScore = Read(firstTeamScore, reader);
              ProtoBuf.ProtoReader.EndSubItem(firstToken, reader);
              if (readFirstTeamScore != null)
              {
                obj.first_team_score = readFirstTeamScore;
                continue;
              }
              continue;
            case 5:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeResult instance = new selrizo.pvp.PvPTimeResult();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              selrizo.pvp.TeamScore secondTeamScore = obj.second_team_score;
              ProtoBuf.SubItemToken secondToken = ProtoBuf.ProtoReader.StartSubItem(reader);
              selrizo.pvp.TeamScore readSecondTeamScore = Read(secondTeamScore, reader);
              ProtoBuf.ProtoReader.EndSubItem(secondToken, reader);
              if (readSecondTeamScore != null)
              {
                obj.second_team_score = readSecondTeamScore;
                continue;
              }
              continue;
            // Covers field 3, which this type has no case for, along with any other unhandled
            // number. Each one is saved as extension data on obj.
            default:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeResult instance = new selrizo.pvp.PvPTimeResult();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              reader.AppendExtensionData(obj);
              continue;
          }
        }
        // An empty PvPTimeResult message still returns a new instance, never null.
        if (obj == null)
        {
          selrizo.pvp.PvPTimeResult instance = new selrizo.pvp.PvPTimeResult();
          ProtoBuf.ProtoReader.NoteObject(instance, reader);
          obj = instance;
        }
        return obj;
    }
    #pragma warning restore 671
    #pragma warning restore 1591, 0612
    #pragma warning disable 1591, 0612
    #pragma warning disable 671
    /// <summary>
    /// Writes match_id as field 1 and state as field 2, both unconditionally, followed by any
    /// extension data. Both fields use the same numbers and encodings as in PvPTimeOrder, so the
    /// PvPTimeOrder reader can decode this message, leaving its other fields absent.
    /// </summary>
    private static void Write(selrizo.pvp.PvPTimeView obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof (selrizo.pvp.PvPTimeView))
          ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (selrizo.pvp.PvPTimeView), obj.GetType());
        long matchId = obj.match_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.SignedVariant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(matchId, writer);
        selrizo.pvp.PvPState state = obj.state;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        switch (state)
        {
          case selrizo.pvp.PvPState.LINE_UP:
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          case selrizo.pvp.PvPState.FIRST_TIME:
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            break;
          case selrizo.pvp.PvPState.SECOND_TIME:
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            break;
          case selrizo.pvp.PvPState.OVERTIME:
            ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            break;
          case selrizo.pvp.PvPState.PENALTY:
            ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            break;
          case selrizo.pvp.PvPState.CANCELLED:
            ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            break;
          default:
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, state);
            break;
        }
        // Fields that Read kept as extension data are re-emitted after the two known ones.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Reads a PvPTimeView with the same lazy creation and merge rules as the other readers,
    /// handling only fields 1 and 2.
    /// </summary>
    private static selrizo.pvp.PvPTimeView Read(selrizo.pvp.PvPTimeView obj, ProtoBuf.ProtoReader reader)
    {
        selrizo.pvp.PvPState pvpState = new selrizo.pvp.PvPState();
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
          switch (fieldNumber)
          {
            case 1:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeView instance = new selrizo.pvp.PvPTimeView();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // Needed for the zigzag match_id: without it, -1, which is sent as 1, would read
              // back as 1.
              reader.Hint(ProtoBuf.WireType.SignedVariant);
              long matchId = reader.ReadInt64();
              obj.match_id = matchId;
              continue;
            case 2:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeView instance = new selrizo.pvp.PvPTimeView();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // Uses the same 1 to 6 mapping as the other two PvPState readers. All three must
              // stay in step with their writers.
              int stateValue = reader.ReadInt32();
              switch (stateValue)
              {
                case 1:
                  pvpState = selrizo.pvp.PvPState.LINE_UP;
                  break;
                case 2:
                  pvpState = selrizo.pvp.PvPState.FIRST_TIME;
                  break;
                case 3:
                  pvpState = selrizo.pvp.PvPState.SECOND_TIME;
                  break;
                case 4:
                  pvpState = selrizo.pvp.PvPState.OVERTIME;
                  break;
                case 5:
                  pvpState = selrizo.pvp.PvPState.PENALTY;
                  break;
                case 6:
                  pvpState = selrizo.pvp.PvPState.CANCELLED;
                  break;
                default:
                  reader.ThrowEnumException(typeof (selrizo.pvp.PvPState), stateValue);
                  break;
              }
              obj.state = pvpState;
              continue;
            // A PvPTimeOrder read through this type keeps its fields 3, 11, 12 and 13 here as
            // extension data, so they are carried along rather than lost.
            default:
              if (obj == null)
              {
                selrizo.pvp.PvPTimeView instance = new selrizo.pvp.PvPTimeView();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              reader.AppendExtensionData(obj);
              continue;
          }
        }
        // A message with no fields yields a fresh PvPTimeView.
        if (obj == null)
        {
          selrizo.pvp.PvPTimeView instance = new selrizo.pvp.PvPTimeView();
          ProtoBuf.ProtoReader.NoteObject(instance, reader);
          obj = instance;
        }
        return obj;
    }
    #pragma warning restore 671
    #pragma warning restore 1591, 0612
    #pragma warning disable 1591, 0612
    #pragma warning disable 671
    /// <summary>
    /// Writes a tournament match. stage is always written as field 1, and state is written as field
    /// 2 unless it is NOT_STARTED. The two preceding matches follow as fields 3 and 4 and the two
    /// team scores as fields 5 and 6, each only when non-null, and extension data comes last. The
    /// preceding matches go through this same method, so a whole tree of matches is written
    /// recursively.
    /// </summary>
    private static void Write(selrizo.pvp.PvPTournamentMatch obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof (selrizo.pvp.PvPTournamentMatch))
          ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (selrizo.pvp.PvPTournamentMatch), obj.GetType());
        selrizo.Stage stage = obj.stage;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        // Stage uses 0 to 4 on the wire, unlike PvPState, which starts at 1. UNDEFINED is 0 and is
        // still written every time, because this field has no default check.
        switch (stage)
        {
          case selrizo.Stage.UNDEFINED:
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            break;
          case selrizo.Stage.FINAL:
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          case selrizo.Stage.SEMI:
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            break;
          case selrizo.Stage.QUARTER:
            ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            break;
          case selrizo.Stage.EIGHTS:
            ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            break;
          // Any Stage value outside these five members raises an error through ThrowEnumException.
          default:
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, stage);
            break;
        }
        selrizo.pvp.MatchState state = obj.state;
        // NOT_STARTED is never put on the wire, so a match read back without field 2 keeps whatever
        // state the PvPTournamentMatch type starts with; the reader only gives NOT_STARTED if that
        // default is NOT_STARTED.
        if (state != selrizo.pvp.MatchState.NOT_STARTED)
        {
          // When state is written, its header is the byte (2 << 3) | 0 = 16, followed by 1 for
          // STARTED or 2 for FINISHED.
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
          switch (state)
          {
            // This case cannot run because of the check above. It only keeps the NOT_STARTED to 0 mapping
            // next to the other values so the Read switch and this one stay in step.
            case selrizo.pvp.MatchState.NOT_STARTED:
              ProtoBuf.ProtoWriter.WriteInt32(0, writer);
              break;
            case selrizo.pvp.MatchState.STARTED:
              ProtoBuf.ProtoWriter.WriteInt32(1, writer);
              break;
            case selrizo.pvp.MatchState.FINISHED:
              ProtoBuf.ProtoWriter.WriteInt32(2, writer);
              break;
            default:
              ProtoBuf.ProtoWriter.ThrowEnumException(writer, state);
              break;
          }
        }
        // Recursive call: the complete first_prev subtree, including its own preceding matches and
        // scores, is written and closed before second_prev starts. The recursion goes as deep as
        // the chain of preceding matches.
        selrizo.pvp.PvPTournamentMatch firstPrev = obj.first_prev;
        if (firstPrev != null)
        {
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(firstPrev, writer);
          Write(firstPrev, writer);
          ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        selrizo.pvp.PvPTournamentMatch secondPrev = obj.second_prev;
        if (secondPrev != null)
        {
          ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(secondPrev, writer);
          Write(secondPrev, writer);
          ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // team1 and team2 are TeamScore values and go through the TeamScore overload, the same one
        // PvPTimeResult uses for its scores.
        selrizo.pvp.TeamScore team1 = obj.team1;
        if (team1 != null)
        {
          ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(team1, writer);
          Write(team1, writer);
          ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        selrizo.pvp.TeamScore team2 = obj.team2;
        if (team2 != null)
        {
          ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(team2, writer);
          Write(team2, writer);
          ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Extension data always goes last, after all the nested matches and scores.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Reads a tournament match with the same lazy creation, merging into a supplied obj, and
    /// extension handling as the other readers. Fields 3 and 4 recurse into this same method, so
    /// nested matches are rebuilt depth-first in the order they appear on the wire.
    /// </summary>
    private static selrizo.pvp.PvPTournamentMatch Read(selrizo.pvp.PvPTournamentMatch obj, ProtoBuf.ProtoReader reader)
    {
        // Locals for the two decoded enums. Each valid case overwrites them before they are
        // assigned to obj.
        selrizo.Stage stage = new selrizo.Stage();
        selrizo.pvp.MatchState matchState = new selrizo.pvp.MatchState();
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
          switch (fieldNumber)
          {
            case 1:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentMatch instance = new selrizo.pvp.PvPTournamentMatch();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // Stage is read as a plain varint with no Hint, matching the Variant header Write
              // uses. Here 0 is a valid number and maps to UNDEFINED, unlike in the PvPState
              // readers.
              int stageValue = reader.ReadInt32();
              switch (stageValue)
              {
                case 0:
                  stage = selrizo.Stage.UNDEFINED;
                  break;
                case 1:
                  stage = selrizo.Stage.FINAL;
                  break;
                case 2:
                  stage = selrizo.Stage.SEMI;
                  break;
                case 3:
                  stage = selrizo.Stage.QUARTER;
                  break;
                case 4:
                  stage = selrizo.Stage.EIGHTS;
                  break;
                default:
                  reader.ThrowEnumException(typeof (selrizo.Stage), stageValue);
                  break;
              }
              obj.stage = stage;
              continue;
            case 2:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentMatch instance = new selrizo.pvp.PvPTournamentMatch();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // Accepts 0 for NOT_STARTED even though Write never sends it, so an explicit 0 on
              // the wire still decodes.
              int stateValue = reader.ReadInt32();
              switch (stateValue)
              {
                case 0:
                  matchState = selrizo.pvp.MatchState.NOT_STARTED;
                  break;
                case 1:
                  matchState = selrizo.pvp.MatchState.STARTED;
                  break;
                case 2:
                  matchState = selrizo.pvp.MatchState.FINISHED;
                  break;
                default:
                  reader.ThrowEnumException(typeof (selrizo.pvp.MatchState), stateValue);
                  break;
              }
              obj.state = matchState;
              continue;
            case 3:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentMatch instance = new selrizo.pvp.PvPTournamentMatch();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // The existing first_prev is passed as the target, and this method fills a non-null
              // target instead of creating one. A repeated field 3 therefore merges into the same
              // nested match: a second occurrence carrying only stage 1 changes that match's stage
              // to FINAL and keeps its scores.
              selrizo.pvp.PvPTournamentMatch firstPrev = obj.first_prev;
              ProtoBuf.SubItemToken firstPrevToken = ProtoBuf.ProtoReader.StartSubItem(reader);
              selrizo.pvp.PvPTournamentMatch readFirstPrev = Read(firstPrev, reader);
              ProtoBuf.ProtoReader.EndSubItem(firstPrevToken, reader);
              if (readFirstPrev != null)
              {
                obj.first_prev = readFirstPrev;
                continue;
              }
              continue;
            case 4:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentMatch instance = new selrizo.pvp.PvPTournamentMatch();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              selrizo.pvp.PvPTournamentMatch secondPrev = obj.second_prev;
              ProtoBuf.SubItemToken secondPrevToken = ProtoBuf.ProtoReader.StartSubItem(reader);
              selrizo.pvp.PvPTournamentMatch readSecondPrev = Read(secondPrev, reader);
              ProtoBuf.ProtoReader.EndSubItem(secondPrevToken, reader);
              if (readSecondPrev != null)
              {
                obj.second_prev = readSecondPrev;
                continue;
              }
              continue;
            case 5:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentMatch instance = new selrizo.pvp.PvPTournamentMatch();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // The existing team1 is passed as the target, and a null result keeps the old value.
              selrizo.pvp.TeamScore team1 = obj.team1;
              ProtoBuf.SubItemToken team1Token = ProtoBuf.ProtoReader.StartSubItem(reader);
              selrizo.pvp.TeamScore readTeam1 = Read(team1, reader);
              ProtoBuf.ProtoReader.EndSubItem(team1Token, reader);
              if (readTeam1 != null)
              {
                obj.team1 = readTeam1;
                continue;
              }
              continue;
            case 6:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentMatch instance = new selrizo.pvp.PvPTournamentMatch();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              selrizo.pvp.TeamScore team2 = obj.team2;
              ProtoBuf.SubItemToken team2Token = ProtoBuf.ProtoReader.StartSubItem(reader);
              selrizo.pvp.TeamScore readTeam2 = Read(team2, reader);
              ProtoBuf.ProtoReader.EndSubItem(team2Token, reader);
              if (readTeam2 != null)
              {
                obj.team2 = readTeam2;
                continue;
              }
              continue;
            default:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentMatch instance = new selrizo.pvp.PvPTournamentMatch();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              reader.AppendExtensionData(obj);
              continue;
          }
        }
        // An empty match message, including an empty nested preceding match, returns a new
        // instance rather than null. So obj.first_prev is set even when its bytes are zero-length.
        if (obj == null)
        {
          selrizo.pvp.PvPTournamentMatch instance = new selrizo.pvp.PvPTournamentMatch();
          ProtoBuf.ProtoReader.NoteObject(instance, reader);
          obj = instance;
        }
        return obj;
    }
    #pragma warning restore 671
    #pragma warning restore 1591, 0612
    #pragma warning disable 1591, 0612
    #pragma warning disable 671
    /// <summary>
    /// Writes a participant: profile_id always as field 1, then display_name as field 2 and tshirt
    /// as nested field 3 only when each is non-null, then extension data.
    /// </summary>
    private static void Write(selrizo.pvp.PvPTournamentParticipant obj, ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof (selrizo.pvp.PvPTournamentParticipant))
          ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (selrizo.pvp.PvPTournamentParticipant), obj.GetType());
        // Unlike match_id, profile_id uses the plain Variant wire type, so it is not
        // zigzag-encoded. The value 300 is written as the two bytes AC 02, while any negative
        // value takes ten bytes. Read must therefore not Hint SignedVariant for this field.
        long profileId = obj.profile_id;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(profileId, writer);
        // Only null is skipped; an empty string is still written as field 2 with length 0.
        string displayName = obj.display_name;
        if (displayName != null)
        {
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
          ProtoBuf.ProtoWriter.WriteString(displayName, writer);
        }
        // tshirt is written through the Tshirt overload inside a length-prefixed sub-item.
        selrizo.Tshirt tshirt = obj.tshirt;
        if (tshirt != null)
        {
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tshirt, writer);
          Write(tshirt, writer);
          ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Reads a participant with the same lazy creation and merge rules as the other readers. Fields
    /// other than 1 to 3 become extension data.
    /// </summary>
    private static selrizo.pvp.PvPTournamentParticipant Read(selrizo.pvp.PvPTournamentParticipant obj, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
          switch (fieldNumber)
          {
            case 1:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentParticipant instance = new selrizo.pvp.PvPTournamentParticipant();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // There is no Hint here, so the varint is read as plain two's complement, matching
              // the Variant encoding used by Write; the bytes AC 02 read back as 300.
              long profileId = reader.ReadInt64();
              obj.profile_id = profileId;
              continue;
            case 2:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentParticipant instance = new selrizo.pvp.PvPTournamentParticipant();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // Only a non-null string replaces display_name, and a missing field 2 leaves the
              // current name.
              string displayName = reader.ReadString();
              if (displayName != null)
              {
                obj.display_name = displayName;
                continue;
              }
              continue;
            case 3:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentParticipant instance = new selrizo.pvp.PvPTournamentParticipant();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              // The existing tshirt is the target of the nested read, and only a non-null result
              // replaces it.
              selrizo.Tshirt tshirt = obj.tshirt;
              ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
              selrizo.Tshirt readTshirt = Read(tshirt, reader);
              ProtoBuf.ProtoReader.EndSubItem(token, reader);
              if (readTshirt != null)
              {
                obj.tshirt = readTshirt;
                continue;
              }
              continue;
            default:
              if (obj == null)
              {
                selrizo.pvp.PvPTournamentParticipant instance = new selrizo.pvp.PvPTournamentParticipant();
                ProtoBuf.ProtoReader.NoteObject(instance, reader);
                obj = instance;
              }
              reader.AppendExtensionData(obj);
              continue;
          }
        }
        // With no fields at all, a fresh participant is returned, with display_name and tshirt
        // left at whatever the type's constructor gives them.
        if (obj == null)
        {
          selrizo.pvp.PvPTournamentParticipant instance = new selrizo.pvp.PvPTournamentParticipant();
          ProtoBuf.ProtoReader.NoteObject(instance, reader);
          obj = instance;
        }
        return obj;
    }
    #pragma warning restore 671
    #pragma warning restore 1591, 0612
}

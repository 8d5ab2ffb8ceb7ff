public sealed partial class SFSSerializer:ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Decodes a PromoNotification, merging into obj when the caller passes one and otherwise
    /// creating it only when needed. Fields 1 to 4 are each a length-delimited sub-message passed
    /// to the matching nested Read. Any other field number is kept as extension data rather than
    /// dropped.
    /// </summary>
    private static selrizo.PromoNotification Read(selrizo.PromoNotification obj, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, so the loop
        // stops at the boundary set by the caller's StartSubItem. Fields may arrive in any order,
        // and a field number that repeats is read again into the value already stored.
        while((fieldNumber=reader.ReadFieldHeader())>0)
        { if(fieldNumber==1)
            { {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PromoNotification();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.DoubleBoosters val=Read(obj.double_boosters,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.double_boosters=val;}}
            } else
            { if(fieldNumber==2)
                { {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PromoNotification();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.Euro val=Read(obj.euro,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.euro=val;}}
                } else
                { if(fieldNumber==3)
                    { {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PromoNotification();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.KickersPromo val=Read(obj.three_kickers,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.three_kickers=val;}}
                    } else
                    { if(fieldNumber==4)
                        { {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PromoNotification();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.KickersPromo val=Read(obj.mini_pack,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.mini_pack=val;}}
                        } else
                        { if(obj==null){obj=new selrizo.PromoNotification();ProtoBuf.ProtoReader.NoteObject(obj,reader);}reader.AppendExtensionData(obj);}}}}}
        // When the payload has no fields, the loop never creates obj, so this step still returns a
        // fresh, noted instance for an empty message. A caller therefore always gets a non-null
        // object back.
        if(obj==null){obj=new selrizo.PromoNotification();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
        return obj;

    }
    /// <summary>
    /// Writes ProtocolVersion as varint field 1. Only the value 169 is mapped; any other value goes
    /// to ThrowEnumException after the field header has already been written.
    /// </summary>
    private static void Write(selrizo.ProtocolVersion obj,ProtoBuf.ProtoWriter writer)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);switch(obj)
        { case (selrizo.ProtocolVersion)169:
                ProtoBuf.ProtoWriter.WriteInt32(169,writer);break;

            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(writer,obj);break;}

    }
    /// <summary>
    /// Reads a bare ProtocolVersion varint without consuming a field header, so the reader must
    /// already be positioned on the value. The obj argument is ignored, and the result starts as
    /// the enum default.
    /// </summary>
    private static selrizo.ProtocolVersion Read(selrizo.ProtocolVersion obj, ProtoBuf.ProtoReader reader)
    {
        selrizo.ProtocolVersion result = default;
        int rawValue = reader.ReadInt32();
        switch(rawValue)
        { case 169:
                result=(selrizo.ProtocolVersion)169;break;

            // An unmapped raw number, such as 168 or 170, is rejected through ThrowEnumException
            // rather than being cast into the enum.
            default:
                reader.ThrowEnumException(typeof(selrizo.ProtocolVersion),rawValue);break;}
        return result;
    }
    /// <summary>
    /// Encodes PublicProfile in this order: fields 1 and 2 as nested messages (omitted when null),
    /// then fields 3 and 4 as int64 varints (written even when zero), then any extension data.
    /// </summary>
    private static void Write(selrizo.PublicProfile obj,ProtoBuf.ProtoWriter writer)
    {
        // The exact-type check throws for a derived instance, since this method writes only the
        // fields declared on PublicProfile itself.
        if(obj.GetType()!=typeof(selrizo.PublicProfile)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.PublicProfile),obj.GetType());}
        // Each nested message is wrapped in StartSubItem/EndSubItem, which produces the length
        // prefix that the String (length-delimited) wire type needs. The token must be handed back
        // to EndSubItem on the same writer.
        selrizo.ShortProfile short_profile=obj.short_profile;
        if(short_profile!=null)
        { ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(short_profile,writer);Write(short_profile,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}

        selrizo.DetailedProfile detailed_profile=obj.detailed_profile;
        if(detailed_profile!=null)
        { ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(detailed_profile,writer);Write(detailed_profile,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}

        { long season_end_date=obj.season_end_date;ProtoBuf.ProtoWriter.WriteFieldHeader(3,ProtoBuf.WireType.Variant,writer);ProtoBuf.ProtoWriter.WriteInt64(season_end_date,writer);}
        { long last_active_date=obj.last_active_date;ProtoBuf.ProtoWriter.WriteFieldHeader(4,ProtoBuf.WireType.Variant,writer);ProtoBuf.ProtoWriter.WriteInt64(last_active_date,writer);}
        // Appending extension data last emits again the unknown fields that Read's default branch
        // stored, so an object read and then rewritten keeps fields this model does not declare.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);

    }
    /// <summary>
    /// Reads PublicProfile with the same pattern as the other readers: obj is created and noted
    /// only once a field arrives. Nested profiles are read into the existing short_profile or
    /// detailed_profile, so repeated occurrences merge rather than replace.
    /// </summary>
    private static selrizo.PublicProfile Read(selrizo.PublicProfile obj, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while((fieldNumber=reader.ReadFieldHeader())>0)
        { switch(fieldNumber)
            { case 1:
                    {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PublicProfile();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.ShortProfile val=Read(obj.short_profile,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.short_profile=val;}}break;
                case 2:
                    {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PublicProfile();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.DetailedProfile val=Read(obj.detailed_profile,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.detailed_profile=val;}}break;
                // Both dates are plain varint int64 values, and a later occurrence of the same
                // field overwrites an earlier one.
                case 3:
                    if(obj==null){obj=new selrizo.PublicProfile();ProtoBuf.ProtoReader.NoteObject(obj,reader);}obj.season_end_date=reader.ReadInt64();break;
                case 4:
                    if(obj==null){obj=new selrizo.PublicProfile();ProtoBuf.ProtoReader.NoteObject(obj,reader);}obj.last_active_date=reader.ReadInt64();break;
                // Unknown field numbers, for example a field 5, are stored through
                // AppendExtensionData so that Write can emit them again.
                default:
                    if(obj==null){obj=new selrizo.PublicProfile();ProtoBuf.ProtoReader.NoteObject(obj,reader);}reader.AppendExtensionData(obj);break;}}
        // Ensures a non-null result even when the message carried no fields.
        if(obj==null){obj=new selrizo.PublicProfile();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
        return obj;

    }
    /// <summary>
    /// Encodes PurchaseKicker as: id (varint field 1), currency (optional nested field 2),
    /// currency_type (enum field 3, limited to 1 through 4), and kicker (optional nested field 4).
    /// </summary>
    private static void Write(selrizo.PurchaseKicker obj,ProtoBuf.ProtoWriter writer)
    {
        // Same exact-type guard as the other writers; a derived instance throws before any byte is
        // written.
        if(obj.GetType()!=typeof(selrizo.PurchaseKicker)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.PurchaseKicker),obj.GetType());}
        { int id=obj.id;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);ProtoBuf.ProtoWriter.WriteInt32(id,writer);}
        // currency is omitted when null. On read the field is then absent, and obj.currency keeps
        // whatever the constructor gave it.
        selrizo.Int64ValueAndDelta currency=obj.currency;
        if(currency!=null)
        { ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(currency,writer);Write(currency,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}

        { selrizo.ResourceType currency_type=obj.currency_type;ProtoBuf.ProtoWriter.WriteFieldHeader(3,ProtoBuf.WireType.Variant,writer);switch(currency_type)
            { case (selrizo.ResourceType)1:
                    ProtoBuf.ProtoWriter.WriteInt32(1,writer);break;

                case (selrizo.ResourceType)2:
                    ProtoBuf.ProtoWriter.WriteInt32(2,writer);break;

                case (selrizo.ResourceType)3:
                    ProtoBuf.ProtoWriter.WriteInt32(3,writer);break;

                case (selrizo.ResourceType)4:
                    ProtoBuf.ProtoWriter.WriteInt32(4,writer);break;

                // currency_type is always written, so a field left at the enum default of 0 lands
                // here and throws. Callers must assign one of 1 to 4 before writing.
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer,currency_type);break;}}

        selrizo.Kicker kicker=obj.kicker;
        if(kicker!=null)
        { ProtoBuf.ProtoWriter.WriteFieldHeader(4,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(kicker,writer);Write(kicker,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}

        ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);

    }
    /// <summary>
    /// Decodes PurchaseKicker. The value decoded for field 3 is copied into obj only after it
    /// passes the explicit enum switch.
    /// </summary>
    private static selrizo.PurchaseKicker Read(selrizo.PurchaseKicker obj, ProtoBuf.ProtoReader reader)
    {
        // The currency_type local lives across loop passes and is only changed by a field 3 entry.
        // If field 3 never appears, obj.currency_type is never assigned.
        selrizo.ResourceType currency_type=default;int fieldNumber;
        while((fieldNumber=reader.ReadFieldHeader())>0)
        {
            switch(fieldNumber)
            { case 1:
                    if(obj==null){obj=new selrizo.PurchaseKicker();ProtoBuf.ProtoReader.NoteObject(obj,reader);}{int id=reader.ReadInt32();obj.id=id;}break;
                case 2:
                    {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PurchaseKicker();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.Int64ValueAndDelta val=Read(obj.currency,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.currency=val;}}break;
                case 3:
                    // Field 3 arrives as a raw int32 and is mapped case by case. For example, a
                    // raw 2 becomes (ResourceType)2, while a raw 0 or 5 is rejected.
                    if(obj==null){obj=new selrizo.PurchaseKicker();ProtoBuf.ProtoReader.NoteObject(obj,reader);}{int rawValue=reader.ReadInt32();switch(rawValue)
                        { case 1:
                                currency_type=(selrizo.ResourceType)1;break;

                            case 2:
                                currency_type=(selrizo.ResourceType)2;break;

                            case 3:
                                currency_type=(selrizo.ResourceType)3;break;

                            case 4:
                                currency_type=(selrizo.ResourceType)4;break;

                            default:
                                reader.ThrowEnumException(typeof(selrizo.ResourceType),rawValue);break;}obj.currency_type=currency_type;}break;
                // Field 4 is read into the existing kicker, if there is one, and assigned back
                // only when the nested Read returns non-null.
                case 4:
                    {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PurchaseKicker();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.Kicker val=Read(obj.kicker,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.kicker=val;}}break;
                default:
                    // Unknown fields are preserved for the matching Write.
                    if(obj==null){obj=new selrizo.PurchaseKicker();ProtoBuf.ProtoReader.NoteObject(obj,reader);}reader.AppendExtensionData(obj);break;}}
        if(obj==null){obj=new selrizo.PurchaseKicker();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
        return obj;

    }
    /// <summary>
    /// Encodes PurchaseKickersPromoPack: an optional reward as field 1, then each element of
    /// kickers as its own length-prefixed field 2 entry, which is protobuf's unpacked layout for
    /// repeated messages.
    /// </summary>
    private static void Write(selrizo.PurchaseKickersPromoPack obj,ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType()!=typeof(selrizo.PurchaseKickersPromoPack)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.PurchaseKickersPromoPack),obj.GetType());}
        selrizo.Reward reward=obj.reward;
        if(reward!=null)
        { ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(reward,writer);Write(reward,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}

        // A null list writes nothing for field 2, which gives the same bytes as an empty list, so
        // a reader cannot tell the two apart.
        System.Collections.Generic.List<selrizo.Kicker> kickers=obj.kickers;
        if(kickers!=null)
        { foreach(var item in kickers)
            { ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(item,writer);Write(item,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}
        }

        // Extension data goes after all declared fields.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);

    }
    /// <summary>
    /// Decodes PurchaseKickersPromoPack. Field 1 merges into the existing reward, and field 2
    /// entries are gathered into a list of Kicker values.
    /// </summary>
    private static selrizo.PurchaseKickersPromoPack Read(selrizo.PurchaseKickersPromoPack obj, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while((fieldNumber=reader.ReadFieldHeader())>0)
        { switch(fieldNumber)
            { case 1:
                    {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PurchaseKickersPromoPack();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.Reward val=Read(obj.reward,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.reward=val;}}break;
                case 2:
                    // The list comes from obj.kickers, or is new when that is null. Each element
                    // is read with a null target, so every Kicker is a fresh instance and is not
                    // merged into an earlier entry.
                    if(obj==null){obj=new selrizo.PurchaseKickersPromoPack();ProtoBuf.ProtoReader.NoteObject(obj,reader);}System.Collections.Generic.List<selrizo.Kicker> kickers=obj.kickers;
                    // originalFieldNumber records the field being read so the loop below can keep
                    // consuming adjacent entries with that same number.
                    if(kickers==null){kickers=new System.Collections.Generic.List<selrizo.Kicker>();}int originalFieldNumber=reader.FieldNumber;
                    // TryReadFieldHeader consumes the next header only when it is also field 2. So
                    // three adjacent kicker entries are read in one pass of the outer switch,
                    // while a field 2 that appears after some other field is handled by a later
                    // pass. Each element still needs its own StartSubItem/EndSubItem pair because
                    // each one is separately length-prefixed.
                    do { ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);selrizo.Kicker item=Read((selrizo.Kicker)null,reader);ProtoBuf.ProtoReader.EndSubItem(token,reader);kickers.Add(item);}while(reader.TryReadFieldHeader(originalFieldNumber));break;
                default:
                    if(obj==null){obj=new selrizo.PurchaseKickersPromoPack();ProtoBuf.ProtoReader.NoteObject(obj,reader);}reader.AppendExtensionData(obj);break;}}
        if(obj==null){obj=new selrizo.PurchaseKickersPromoPack();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
        return obj;

    }
    /// <summary>
    /// Encodes PurchaseQuest: id is always written as varint field 1, and boosters is written only
    /// when non-null, as nested field 2.
    /// </summary>
    private static void Write(selrizo.PurchaseQuest obj,ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType()!=typeof(selrizo.PurchaseQuest)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.PurchaseQuest),obj.GetType());}
        // id uses a plain varint rather than zigzag, so a negative id such as -1 takes the full
        // ten-byte varint form. kicker_id in Cards avoids this with zigzag encoding.
        int id=obj.id;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);ProtoBuf.ProtoWriter.WriteInt32(id,writer);
        selrizo.Int64ValueAndDelta boosters=obj.boosters;
        if(boosters!=null)
        { ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(boosters,writer);Write(boosters,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}

        // Emits any unknown fields kept from an earlier read.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);

    }
    /// <summary>
    /// Decodes PurchaseQuest. Field 2 is read into the existing boosters and replaces it only when
    /// the nested Read returns non-null.
    /// </summary>
    private static selrizo.PurchaseQuest Read(selrizo.PurchaseQuest obj, ProtoBuf.ProtoReader reader)
    {
        int fieldNumber;
        while((fieldNumber=reader.ReadFieldHeader())>0)
        { switch(fieldNumber)
            { case 1:
                    if(obj==null){obj=new selrizo.PurchaseQuest();ProtoBuf.ProtoReader.NoteObject(obj,reader);}{int id=reader.ReadInt32();obj.id=id;}break;
                case 2:
                    {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PurchaseQuest();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.Int64ValueAndDelta val=Read(obj.boosters,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.boosters=val;}}break;
                // Unknown field numbers go to extension data instead of being skipped.
                default:
                    if(obj==null){obj=new selrizo.PurchaseQuest();ProtoBuf.ProtoReader.NoteObject(obj,reader);}reader.AppendExtensionData(obj);break;}}
        if(obj==null){obj=new selrizo.PurchaseQuest();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
        return obj;

    }
    /// <summary>
    /// Encodes PurchaseSpecialist: specialist as enum field 1, accepting only values 1 through 6,
    /// then boosters as optional nested field 2.
    /// </summary>
    private static void Write(selrizo.PurchaseSpecialist obj,ProtoBuf.ProtoWriter writer)
    {
        // A derived instance is rejected before anything is written.
        if(obj.GetType()!=typeof(selrizo.PurchaseSpecialist)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.PurchaseSpecialist),obj.GetType());}
        { selrizo.SpecialistType specialist=obj.specialist;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);switch(specialist)
            { case (selrizo.SpecialistType)1:
                    ProtoBuf.ProtoWriter.WriteInt32(1,writer);break;

                case (selrizo.SpecialistType)2:
                    ProtoBuf.ProtoWriter.WriteInt32(2,writer);break;

                case (selrizo.SpecialistType)3:
                    ProtoBuf.ProtoWriter.WriteInt32(3,writer);break;

                case (selrizo.SpecialistType)4:
                    ProtoBuf.ProtoWriter.WriteInt32(4,writer);break;

                case (selrizo.SpecialistType)5:
                    ProtoBuf.ProtoWriter.WriteInt32(5,writer);break;

                case (selrizo.SpecialistType)6:
                    ProtoBuf.ProtoWriter.WriteInt32(6,writer);break;

                // An unassigned specialist (enum value 0), or any value above 6, throws here after
                // its field header has already been written.
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer,specialist);break;}}

        selrizo.Int64ValueAndDelta boosters=obj.boosters;
        if(boosters!=null)
        { ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,writer);ProtoBuf.SubItemToken token=ProtoBuf.ProtoWriter.StartSubItem(boosters,writer);Write(boosters,writer);ProtoBuf.ProtoWriter.EndSubItem(token,writer);}

        ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);

    }
    /// <summary>
    /// Decodes PurchaseSpecialist. The specialist local starts at 0 and changes only when field 1
    /// carries a value from 1 to 6.
    /// </summary>
    private static selrizo.PurchaseSpecialist Read(selrizo.PurchaseSpecialist obj, ProtoBuf.ProtoReader reader)
    {
        selrizo.SpecialistType specialist=default;int fieldNumber;
        while((fieldNumber=reader.ReadFieldHeader())>0)
        { switch(fieldNumber)
            { case 1:
                    if(obj==null){obj=new selrizo.PurchaseSpecialist();ProtoBuf.ProtoReader.NoteObject(obj,reader);}{int rawValue=reader.ReadInt32();switch(rawValue)
                        { case 1:
                                specialist=(selrizo.SpecialistType)1;break;

                            case 2:
                                specialist=(selrizo.SpecialistType)2;break;

                            case 3:
                                specialist=(selrizo.SpecialistType)3;break;

                            case 4:
                                specialist=(selrizo.SpecialistType)4;break;

                            case 5:
                                specialist=(selrizo.SpecialistType)5;break;

                            case 6:
                                specialist=(selrizo.SpecialistType)6;break;

                            default:
                                // An accepted value is stored on obj; an unrecognized raw value is
                                // rejected before this assignment is reached.
                                reader.ThrowEnumException(typeof(selrizo.SpecialistType),rawValue);break;}obj.specialist=specialist;}break;
                case 2:
                    {ProtoBuf.SubItemToken token=ProtoBuf.ProtoReader.StartSubItem(reader);if(obj==null){obj=new selrizo.PurchaseSpecialist();ProtoBuf.ProtoReader.NoteObject(obj,reader);}selrizo.Int64ValueAndDelta val=Read(obj.boosters,reader);{ProtoBuf.ProtoReader.EndSubItem(token,reader);}if(val!=null){obj.boosters=val;}}break;
                default:
                    if(obj==null){obj=new selrizo.PurchaseSpecialist();ProtoBuf.ProtoReader.NoteObject(obj,reader);}reader.AppendExtensionData(obj);break;}}
        if(obj==null){obj=new selrizo.PurchaseSpecialist();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
        return obj;

    }
    /// <summary>
    /// Encodes pvp.Cards: card as enum field 1, where only 1 or 2 is valid, then kicker_id as field
    /// 2 using SignedVariant, which is protobuf zigzag encoding. Small negative ids therefore stay
    /// as short as small positive ones.
    /// </summary>
    private static void Write(selrizo.pvp.Cards obj,ProtoBuf.ProtoWriter writer)
    {
        if(obj.GetType()!=typeof(selrizo.pvp.Cards)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.pvp.Cards),obj.GetType());}
        { selrizo.CardType card=obj.card;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);switch(card)
            { case (selrizo.CardType)1:
                    ProtoBuf.ProtoWriter.WriteInt32(1,writer);break;

                case (selrizo.CardType)2:
                    ProtoBuf.ProtoWriter.WriteInt32(2,writer);break;

                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer,card);break;}}

        { int kicker_id=obj.kicker_id;ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.SignedVariant,writer);ProtoBuf.ProtoWriter.WriteInt32(kicker_id,writer);}
        // Unknown fields captured by Read are written after the two declared fields.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);

    }
    /// <summary>
    /// Decodes pvp.Cards. If field 1 never appears, obj.card is never assigned, because the card
    /// local is copied only inside that case.
    /// </summary>
    private static selrizo.pvp.Cards Read(selrizo.pvp.Cards obj, ProtoBuf.ProtoReader reader)
    {
        selrizo.CardType card=default;int fieldNumber;
        while((fieldNumber=reader.ReadFieldHeader())>0)
        { switch(fieldNumber)
            { case 1:
                    if(obj==null){obj=new selrizo.pvp.Cards();ProtoBuf.ProtoReader.NoteObject(obj,reader);}{int rawValue=reader.ReadInt32();switch(rawValue)
                        { case 1:
                                card=(selrizo.CardType)1;break;

                            case 2:
                                card=(selrizo.CardType)2;break;

                            default:
                                reader.ThrowEnumException(typeof(selrizo.CardType),rawValue);break;}obj.card=card;}break;
                case 2:
                    // Hint makes ReadInt32 undo zigzag encoding to match the writer's
                    // SignedVariant: -1 arrives as 1, 1 as 2, and -2 as 3. Without it, the raw
                    // number would be taken as is, and an id of 1 would come back as 2.
                    if(obj==null){obj=new selrizo.pvp.Cards();ProtoBuf.ProtoReader.NoteObject(obj,reader);}{reader.Hint(ProtoBuf.WireType.SignedVariant);int kicker_id=reader.ReadInt32();obj.kicker_id=kicker_id;}break;
                default:
                    if(obj==null){obj=new selrizo.pvp.Cards();ProtoBuf.ProtoReader.NoteObject(obj,reader);}reader.AppendExtensionData(obj);break;}}
        if(obj==null){obj=new selrizo.pvp.Cards();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
        return obj;

    }
    /// <summary>
    /// Encodes pvp.Injuries in the same shape as Cards: injury as enum field 1, limited to values 1
    /// through 4, and kicker_id as zigzag field 2.
    /// </summary>
    private static void Write(selrizo.pvp.Injuries obj,ProtoBuf.ProtoWriter writer)
    {
        // The exact-type guard throws for any subclass of Injuries.
        if(obj.GetType()!=typeof(selrizo.pvp.Injuries)){ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(selrizo.pvp.Injuries),obj.GetType());}
        { selrizo.InjuryType injury=obj.injury;ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);switch(injury)
            { case (selrizo.InjuryType)1:
                    ProtoBuf.ProtoWriter.WriteInt32(1,writer);break;

                case (selrizo.InjuryType)2:
                    ProtoBuf.ProtoWriter.WriteInt32(2,writer);break;

                case (selrizo.InjuryType)3:
                    ProtoBuf.ProtoWriter.WriteInt32(3,writer);break;

                case (selrizo.InjuryType)4:
                    ProtoBuf.ProtoWriter.WriteInt32(4,writer);break;

                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer,injury);break;}}

        { int kicker_id=obj.kicker_id;ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.SignedVariant,writer);ProtoBuf.ProtoWriter.WriteInt32(kicker_id,writer);}
        ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);

    }
    /// <summary>
    /// Decodes pvp.Injuries. The injury local is only copied into obj after a raw value from 1 to 4
    /// has been matched.
    /// </summary>
    private static selrizo.pvp.Injuries Read(selrizo.pvp.Injuries obj, ProtoBuf.ProtoReader reader)
    {
        selrizo.InjuryType injury=default;int fieldNumber;
        while((fieldNumber=reader.ReadFieldHeader())>0)
        { switch(fieldNumber)
            { case 1:
                    if(obj==null){obj=new selrizo.pvp.Injuries();ProtoBuf.ProtoReader.NoteObject(obj,reader);}{int rawValue=reader.ReadInt32();switch(rawValue)
                        { case 1:
                                injury=(selrizo.InjuryType)1;break;

                            case 2:
                                injury=(selrizo.InjuryType)2;break;

                            case 3:
                                injury=(selrizo.InjuryType)3;break;

                            case 4:
                                injury=(selrizo.InjuryType)4;break;

                            default:
                                reader.ThrowEnumException(typeof(selrizo.InjuryType),rawValue);break;}obj.injury=injury;}break;
                case 2:
                    // The same zigzag hint as in Cards, needed so that negative kicker ids
                    // round-trip through the writer's SignedVariant encoding.
                    if(obj==null){obj=new selrizo.pvp.Injuries();ProtoBuf.ProtoReader.NoteObject(obj,reader);}{reader.Hint(ProtoBuf.WireType.SignedVariant);int kicker_id=reader.ReadInt32();obj.kicker_id=kicker_id;}break;
                default:
                    if(obj==null){obj=new selrizo.pvp.Injuries();ProtoBuf.ProtoReader.NoteObject(obj,reader);}reader.AppendExtensionData(obj);break;}}
        // Returns a fresh noted instance when the message was empty.
        if(obj==null){obj=new selrizo.pvp.Injuries();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
        return obj;

    }
}

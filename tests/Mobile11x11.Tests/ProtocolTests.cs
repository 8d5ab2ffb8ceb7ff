/*
 * Builds a complete two-team PvPTimeOrder and checks its protobuf encoding three ways.
 * SFSSerializer writes it and reads it back as the client does, and protobuf-net's runtime model
 * on the server side produces exactly the same bytes. State values the serializer does not know
 * are refused both when writing and when reading. AssertSameOrder compares the scalars, both teams
 * and a sample of each team's nested kickers.
 */
using System.IO;
using selrizo;
using selrizo.pvp;
using Xunit;

public class ProtocolTests
{
    static Kicker NewKicker(int id, Position position)
    {
        // The Cyrillic names make the strings multibyte in UTF-8, and one perk and one head part
        // give the repeated fields an entry each.
        Kicker k = new Kicker
        {
            id = id, number = id, country_id = 7, first_name_ru = "Иван", last_name_ru = "Петров",
            first_name_en = "Ivan", last_name_en = "Petrov", position = position, current_position = position,
            default_position = position, saved_position = position, level = 3, stamina = 0.75f, talent = 2,
            skill = new Skill { tackling = 40, passing = 55, athleticism = 60 }, injury = InjuryType.NONE,
        };
        k.perks.Add(new Perk { type = PerkType.PLAYMAKER, level = 2 });
        k.head_parts.Add(4);
        return k;
    }

    static Team NewTeam(long profileId, string name, int countryId)
    {
        Team team = new Team
        {
            profile_id = profileId, country_id = countryId, name = name, manager_level = 12, vip_level = 1,
            tshirt = new Tshirt { type = 2, primary_color = -16776961, secondary_color = 255, ternary_color = 0 },
            strategy = new Strategy { general_tactic = 1, attack_style = 2, tackling_style = 0 },
            roles = new TeamRoles(),
        };
        // The ids agree across the team: penalty kicker 9 is the first main kicker, and the
        // substitution swaps 9 for reserve 12.
        team.roles.penalty_kicker_ids.Add(9);
        team.main_kickers.Add(NewKicker(9, Position.CF));
        team.main_kickers.Add(NewKicker(1, Position.GK));
        team.reserve_kickers.Add(NewKicker(12, Position.CM_1_2));
        team.substitutions.Add(new Substitution { who_id = 9, by_whom_id = 12 });
        return team;
    }

    static PvPTimeOrder NewOrder()
    {
        // time_seed -42 and the second team's country -1 are negative, so the ZigZag fields carry
        // negative values.
        return new PvPTimeOrder
        {
            match_id = 501, state = PvPState.SECOND_TIME, timeout_end = 1700000000000L, time_seed = -42,
            first = NewTeam(10, "Home", 3), second = NewTeam(20, "Guest", -1),
        };
    }

    // SFSllxll.PvPReadyEvent's read.
    static PvPTimeOrder ReadAsClient(byte[] bytes)
    {
        // Deserialize gets no existing instance and the target type; the as cast leaves null if it
        // returns anything else.
        using (MemoryStream ms = new MemoryStream(bytes))
            return new SFSSerializer().Deserialize(ms, null, typeof(PvPTimeOrder)) as PvPTimeOrder;
    }

    static void AssertSameOrder(PvPTimeOrder expected, PvPTimeOrder actual)
    {
        Assert.Equal(expected.match_id, actual.match_id);
        Assert.Equal(expected.state, actual.state);
        Assert.Equal(expected.timeout_end, actual.timeout_end);
        Assert.Equal(expected.time_seed, actual.time_seed);
        foreach (var pair in new[] { (expected.first, actual.first), (expected.second, actual.second) })
        {
            Team e = pair.Item1, a = pair.Item2;
            Assert.Equal((e.profile_id, e.country_id, e.name, e.manager_level, e.vip_level), (a.profile_id, a.country_id, a.name, a.manager_level, a.vip_level));
            Assert.Equal((e.tshirt.type, e.tshirt.primary_color, e.tshirt.secondary_color), (a.tshirt.type, a.tshirt.primary_color, a.tshirt.secondary_color));
            Assert.Equal((e.strategy.general_tactic, e.strategy.attack_style, e.strategy.tackling_style), (a.strategy.general_tactic, a.strategy.attack_style, a.strategy.tackling_style));
            Assert.Equal(e.roles.penalty_kicker_ids, a.roles.penalty_kicker_ids);
            Assert.Equal(e.substitutions.Count, a.substitutions.Count);
            Assert.Equal((e.substitutions[0].who_id, e.substitutions[0].by_whom_id), (a.substitutions[0].who_id, a.substitutions[0].by_whom_id));
            Assert.Equal(e.main_kickers.Count, a.main_kickers.Count);
            // Only the reserve kicker is compared field by field; main kickers are checked by
            // count and by the keeper's place at index 1.
            Kicker ek = e.reserve_kickers[0], ak = a.reserve_kickers[0];
            Assert.Equal((ek.id, ek.position, ek.first_name_ru, ek.stamina, ek.injury), (ak.id, ak.position, ak.first_name_ru, ak.stamina, ak.injury));
            Assert.Equal((ek.skill.passing, ek.skill.athleticism), (ak.skill.passing, ak.skill.athleticism));
            Assert.Equal((ek.perks[0].type, ek.perks[0].level), (ak.perks[0].type, ak.perks[0].level));
            Assert.Equal(ek.head_parts, ak.head_parts);
            // The keeper was added second, so the order of the repeated field must survive the
            // round trip.
            Assert.Equal(Position.GK, a.main_kickers[1].position);
        }
    }

    [Fact]
    public void PvPTimeOrderWithBothTeamsReadsBackThroughSFSSerializerAsTheClientReadsIt()
    {
        PvPTimeOrder order = NewOrder();
        MemoryStream ms = new MemoryStream();
        // ToArray below returns everything written, whatever the stream's position after
        // Serialize.
        new SFSSerializer().Serialize(ms, order);

        AssertSameOrder(order, ReadAsClient(ms.ToArray()));
    }

    [Fact]
    public void ServerModelAndSFSSerializerAgreeOnZigZagFields()
    {
        // The server stand-in writes with protobuf-net's model built from the protocol attributes,
        // where match_id, time_seed, country_id and the ids are ZigZag (time_seed and one country
        // are negative here); the client reads with the precompiled SFSSerializer.
        PvPTimeOrder order = NewOrder();
        MemoryStream server = new MemoryStream();
        ProtoBuf.Serializer.Serialize(server, order);
        MemoryStream client = new MemoryStream();
        new SFSSerializer().Serialize(client, order);

        // The two encoders must agree byte for byte.
        Assert.Equal(server.ToArray(), client.ToArray());
        // The client reader also accepts what the server model wrote.
        AssertSameOrder(order, ReadAsClient(server.ToArray()));
    }

    [Fact]
    public void PvPStateOutsideTheKnownValuesIsRefusedBothWays()
    {
        // FULLTIME and NONE are the client's own marks; the serializer knows 1 to 6 only.
        PvPTimeOrder order = NewOrder();
        order.state = PvPState.FULLTIME;
        // Writing an order whose state the serializer does not know throws ProtoException.
        Assert.Throws<ProtoBuf.ProtoException>(() => new SFSSerializer().Serialize(new MemoryStream(), order));

        // match_id 1, state 0 (NONE): "An unknown number, including 0, throws rather than falling back".
        Assert.Throws<ProtoBuf.ProtoException>(() => ReadAsClient(new byte[] { 0x08, 0x02, 0x10, 0x00 }));
    }
}

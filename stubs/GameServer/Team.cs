// Part of the game server stand-in: the team and the club's common info (generate_team,
// update_common_info). A new team is eighteen players at the starting level of
// PlayersProgress.yaml: an eleven in a 4-4-2 and seven reserves (a left back among them, whom the tutorial's
// substitution brings on), skills and looks drawn at random.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameService
    {
        /// <summary>Positions of a new team: the eleven first, then the reserves.</summary>
        public static readonly selrizo.Position[] NewTeam =
        {
            selrizo.Position.GK, selrizo.Position.LD, selrizo.Position.CD_1_2, selrizo.Position.CD_2_2, selrizo.Position.RD,
            selrizo.Position.LM, selrizo.Position.CM_1_2, selrizo.Position.CM_2_2, selrizo.Position.RM,
            selrizo.Position.CF_1_2, selrizo.Position.CF_2_2,
            selrizo.Position.GK, selrizo.Position.CD, selrizo.Position.LD, selrizo.Position.CM, selrizo.Position.CM,
            selrizo.Position.LF, selrizo.Position.RF,
        };

        public const int StartingEleven = 11, MaxNameLength = 24;

        private static readonly string[] FirstNames = { "Alex", "Ben", "Carl", "Dan", "Eric", "Felix", "Gus", "Hugo", "Ivan", "Jon", "Karl", "Leo", "Marc", "Nico", "Oscar", "Paul", "Rui", "Sam", "Tom", "Victor" };
        private static readonly string[] LastSyllables = { "bar", "den", "fort", "gal", "hen", "kas", "lin", "mor", "nes", "pol", "ros", "san", "tor", "vel", "win", "zen" };

        /// <summary>generate_team: a club without players gets its first team, of the country it chose.</summary>
        private object GenerateTeam(Account a, selrizo.GenerateTeamRequest request)
        {
            if (a.Detailed.kickers.Count > 0)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            Dictionary<object, object> country = Data.Countries.Find(c => GameData.Int(c, "id") == request.country_id);
            if (country == null || GameData.Text(country, "UserCanSelect") != "true")
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            Random random = new Random(unchecked((int)a.Profile.short_profile.profile_id * 397 ^ request.country_id));
            selrizo.InitialTeam team = new selrizo.InitialTeam();
            a.Club.arrangement.positions.Clear();
            for (int i = 0; i < NewTeam.Length; i++)
            {
                selrizo.Kicker k = NewKicker(random, i + 1, NewTeam[i], request.country_id);
                if (i < StartingEleven)
                {
                    k.current_position = k.saved_position = k.default_position = NewTeam[i];
                    a.Club.arrangement.positions.Add(NewTeam[i]);
                }
                else
                    k.default_position = selrizo.Position.UNDEFINED_POSITION;
                a.Detailed.kickers.Add(k);
                team.kickers.Add(k);
            }
            a.Club.country_id = request.country_id;
            return team;
        }

        private selrizo.Kicker NewKicker(Random random, int id, selrizo.Position position, int countryId)
        {
            string first = FirstNames[random.Next(FirstNames.Length)];
            string last = LastSyllables[random.Next(LastSyllables.Length)] + LastSyllables[random.Next(LastSyllables.Length)];
            last = char.ToUpperInvariant(last[0]) + last.Substring(1);
            selrizo.Position basic = (selrizo.Position)((int)position & 0xFFFF);
            selrizo.Kicker k = new selrizo.Kicker
            {
                id = id,
                number = id,
                country_id = countryId,
                first_name_en = first,
                last_name_en = last,
                first_name_ru = first,
                last_name_ru = last,
                position = basic,
                default_position = basic,
                level = Data.TeamLevel,
                stamina = 100,
                talent = random.Next(1, 4),
                injury = selrizo.InjuryType.NONE,
                price = 1000L * Data.TeamLevel,
                skill = new selrizo.Skill(),
                extra_skill = new selrizo.Skill(),
            };
            if (basic == selrizo.Position.GK)
            {
                k.skill.one_on_one = Skill(random);
                k.skill.reaction = Skill(random);
                k.skill.gk_technical = Skill(random);
                k.skill.positioning = Skill(random);
            }
            else
            {
                k.skill.tackling = Skill(random);
                k.skill.passing = Skill(random);
                k.skill.shooting = Skill(random);
                k.skill.dribbling = Skill(random);
            }
            k.skill.athleticism = Skill(random);
            // Face, skin colour, nose, eyes, brows, lips, hair, hair colour, beard, beard colour.
            for (int i = 0; i < 10; i++)
                k.head_parts.Add(random.Next(4));
            return k;
        }

        private int Skill(Random random)
        {
            return 5 * Data.TeamLevel + random.Next(0, 6);
        }

        /// <summary>update_common_info: the club's name, kit, country and language, each when given (set, not empty).</summary>
        private object UpdateCommonInfo(Account a, selrizo.UpdateCommonInfo request)
        {
            if (!string.IsNullOrEmpty(request.display_name))
            {
                string name = request.display_name.Trim();
                if (name.Length == 0)
                    return new Refusal(selrizo.CommonError.TOO_SHORT_STRING);
                if (name.Length > MaxNameLength)
                    return new Refusal(selrizo.CommonError.TOO_LONG_STRING);
                a.Detailed.display_name = name;
            }
            if (request.t_shirt != null)
                a.Detailed.tshirt = request.t_shirt;
            if (request.country_id != 0)
                a.Club.country_id = request.country_id;
            if (!string.IsNullOrEmpty(request.language))
                a.Club.language = request.language;
            return request;
        }
    }
}

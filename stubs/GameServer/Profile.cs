// Part of the game server stand-in: the profile of a new club. It has the buildings of the
// parameter data (the stadium and the club base built, the other plots empty, the stadium parts
// not yet upgraded), every specialist at level 1 but the scout (level 0: the transfer chains of the
// tutorial give his price in boosters and hire him), starting money, XP and boosters, and no team:
// the tutorial's chains are done (unless NewClubsPassTutorial is off), so the client asks for a team first.
using System;

namespace GameServer
{
    public partial class GameService
    {
        public const long StartMoney = 5000, StartXp = 500, StartBoosters = 50;

        /// <summary>Chains of the tutorial a new club has passed (the ordered chains up to FINISH, then those started by a condition).</summary>
        public static readonly string[] PassedTutorial =
        {
            "INIT_MONEY", "BUILD_STADIUM", "CHOOSE_COMMAND", "CHOOSE_FORM", "WORLD_TOUR", "WT_FIRST_WIN",
            "BUILD_FIELD", "COLLECT_XP", "TRAIN", "SUBSTITUTION", "BUILD_SHOP", "COLLECT_MONEY",
            "ACHIEVED_REWARD", "BUILD_OFFICE", "OFFICE_ACHIEVEMENT_REWARD", "MANAGER_LEVEL", "FINISH",
            "TACTIC_TAB", "ROLES_TAB", "STADIUM_UPGRADE", "PVP", "PVP_MATCH", "STARTER_PROMO", "MINI_PACK_PROMO",
            "TRANSFER_GIVE_BOOSTERS", "TRANSFER_BUY_SCOUT", "TRANSFER_FINISH", "CHAMPIONSHIP",
        };

        /// <summary>Whether a new club starts with the ordered chains passed; off, it starts the tutorial from its first chain.</summary>
        public bool NewClubsPassTutorial = true;

        public static readonly string[] Specialists = { "BUILDER", "COACH", "SCOUT", "VETERAN", "DOCTOR", "SURGEON" };

        /// <summary>
        /// Gives the user of a login a second profile, a new club on the login's second account: the
        /// client's next login with no profile chosen on the device offers both, and the user's taking
        /// the second links the login to it (link_account). False when the login is unknown.
        /// </summary>
        public bool GiveSecondProfile(string login)
        {
            lock (_sfs.Sync)
            {
                Account a;
                if (!_accounts.TryGetValue(login, out a))
                    return false;
                a.SecondProfile = NewProfile(++_lastProfileId);
                return true;
            }
        }

        private selrizo.PublicProfile NewProfile(long id)
        {
            long now = Now;
            long midnight = new DateTimeOffset(DateTimeOffset.FromUnixTimeMilliseconds(now).UtcDateTime.Date.AddDays(1)).ToUnixTimeMilliseconds();
            selrizo.DetailedProfile p = new selrizo.DetailedProfile
            {
                activity_info = new selrizo.ActivityInfo { last_active_date = now, speed = 1 },
                club_info = new selrizo.ClubInfo
                {
                    money = StartMoney,
                    xp = StartXp,
                    boosters = StartBoosters,
                    manager_level = 1,
                    language = "en",
                    arrangement = new selrizo.Arrangement(),
                    roles = new selrizo.TeamRoles(),
                    injury = new selrizo.InjuryHeal { injury_daily_time = (midnight - now) / 1000 },
                },
                transfer = new selrizo.Transfer { transfer_meta = new selrizo.TransferMeta { update_time = midnight, daily_time = midnight } },
                strategy = new selrizo.Strategy(),
                quests = new selrizo.Quests { update_time = midnight },
                tshirt = new selrizo.Tshirt { type = 1, primary_color = unchecked((int)0xD01818FF), secondary_color = unchecked((int)0xFFFFFFFF), ternary_color = 0x000000FF },
                pvp_league = new selrizo.ProfilePvPLeague { season_id = 1, league_id = 1, league_level = 1, division_level = 1 },
                display_name = string.Empty,
                world_tour = new selrizo.WorldTour(),
                pvp_tournaments = new selrizo.PvPTournaments { state = selrizo.PvPTournaments.PvPTournamentState.NONE, tournament_id = -1, mulct_end = 0 },
                login_notifications = new selrizo.LoginNotifications(),
            };
            foreach (var b in Data.Buildings)
            {
                int bid = GameData.Int(b, "Id");
                // Level 1 of the stadium and the club base costs nothing: they stand from the start, but for the
                // stadium of a club that has the tutorial to pass (its first build).
                var first = GameData.Level(b, 1);
                bool standing = first != null && GameData.Int(first, "Money") == 0 && (NewClubsPassTutorial || GameData.Text(b, "Type") != "STADIUM");
                var building = new selrizo.Building { id = bid, level = standing ? 1 : 0 };
                if (GameData.Text(b, "Type") == "TRAINING_FIELD")
                    building.position_index = p.buildings.FindAll(x => GameData.Text(Data.Building(x.id), "Type") == "TRAINING_FIELD").Count;
                p.buildings.Add(building);
            }
            foreach (var part in Data.StadiumParts)
                p.buildings.Add(new selrizo.Building { id = GameData.Int(part, "Id") });
            foreach (string name in Specialists)
                p.specialists.Add(new selrizo.Specialist { name = name, level = name == "SCOUT" ? 0 : 1 });
            if (NewClubsPassTutorial)
                p.tutorials.AddRange(PassedTutorial);
            return new selrizo.PublicProfile
            {
                short_profile = new selrizo.ShortProfile { profile_id = id },
                detailed_profile = p,
                season_end_date = now + 7L * 24 * 3600 * 1000,
                last_active_date = now,
            };
        }
    }
}

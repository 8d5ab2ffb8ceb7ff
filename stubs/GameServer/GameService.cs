// Part of the game server stand-in: the game's zone extension. It logs users in (protocol version
// 169, by the device id of their login token), keeps each user's profile in memory, pushes it at
// login, and answers the extension commands the client sends. Commands are registered in one
// place (Register); their handlers live in the partial files by area (Buildings.cs, Team.cs, ...).
// A handler returns the reply sent under the command's own name: a protocol message, a Refusal,
// or null for none.
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace GameServer
{
    /// <summary>A request refused: its code goes under "c" and its text under "m" of the reply.</summary>
    public class Refusal
    {
        public Refusal(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public Refusal(Enum code) : this(Convert.ToInt32(code), code.ToString()) { }

        public int Code { get; private set; }
        public string Message { get; private set; }
    }

    /// <summary>One user: the login of the account and the profile the requests change.</summary>
    public class Account
    {
        public string Login;
        public selrizo.PublicProfile Profile;
        /// <summary>Whether a second account has been linked to this profile (link_account).</summary>
        public bool Linked;
        /// <summary>Another profile on the login's second account (GiveSecondProfile), offered beside Profile until link_account takes it.</summary>
        public selrizo.PublicProfile SecondProfile;
        /// <summary>The session the user is logged in with; null while offline.</summary>
        public Session Session;
        /// <summary>When each resource building was last emptied (unix ms).</summary>
        public readonly Dictionary<int, long> CollectedAt = new Dictionary<int, long>();
        /// <summary>When the daily counters (healings, stamina refreshes, transfer refreshes, daily quests) reset next (unix ms).</summary>
        public long DailyResetAt;
        /// <summary>When the players' stamina was last brought up to date (unix ms).</summary>
        public long StaminaAt;
        /// <summary>What the user has done towards the quests, by quest target (COLLECT_MONEY, WORLD_TOUR, ...).</summary>
        public readonly Dictionary<string, long> Done = new Dictionary<string, long>();
        /// <summary>The choices a finished master class offers, by player.</summary>
        public readonly Dictionary<int, selrizo.MasterClassResult> Offers = new Dictionary<int, selrizo.MasterClassResult>();
        /// <summary>The quests as last sent, to push them again only when they change.</summary>
        public string QuestsSent;
        /// <summary>A temporary season reward pushed and not yet confirmed (temp_season_reward).</summary>
        public selrizo.Income PendingReward;
        /// <summary>Whether the recruitment ads of this login wait for the user's first request past the login (ShowAds).</summary>
        public bool AdsDue;

        public selrizo.DetailedProfile Detailed { get { return Profile.detailed_profile; } }
        public selrizo.ClubInfo Club { get { return Profile.detailed_profile.club_info; } }

        /// <summary>Sends a push (or a reply) under <paramref name="cmd"/> if the user is online.</summary>
        public void Send(string cmd, object message)
        {
            if (Session != null)
                Session.Send(cmd, message is Refusal r ? Proto.Error(r.Code, r.Message) : Proto.Pack(message));
        }
    }

    public partial class GameService
    {
        public const int ProtocolVersion = 169;
        /// <summary>Names of the pushes no request asks for.</summary>
        public const string ProfilePush = "profile", KickPush = "kick";

        public readonly GameData Data;
        private readonly SfsServer _sfs;
        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private long _lastProfileId = 1000;

        public GameService(SfsServer sfs, GameData data)
        {
            _sfs = sfs;
            Data = data;
            sfs.CheckLogin = CheckLogin;
            sfs.LoggedIn += s => SendProfile((Account)s.State, ProfilePush);
            sfs.Disconnected += s =>
            {
                if (s.State is Account a && a.Session == s)
                    a.Session = null;
            };
            Register();
        }

        /// <summary>The one registration point: each command, the type of its request, its handler.</summary>
        private void Register()
        {
            On<common.Timestamp>("ping", Ping);
            On<selrizo.CreateProfileRequest>("link_account", LinkAccount);
            On<selrizo.CreateProfileRequest>("create_profile", (a, r) => ProfileMessage(a));
            On<selrizo.CreateProfileRequest>("get_profile", (a, r) => ProfileMessage(a));
            On<common.Str>("update_tutorial_progress", UpdateTutorialProgress);
            // Buildings.cs
            On<selrizo.BuildRequest>("build", Build);
            On<common.Int32>("get_building_resource", WithdrawResource);
            // Team.cs
            On<selrizo.GenerateTeamRequest>("generate_team", GenerateTeam);
            On<selrizo.UpdateCommonInfo>("update_common_info", UpdateCommonInfo);
            // Squad.cs, Transfers.cs, Specialists.cs, MasterClass.cs, Quests.cs, Economy.cs, Debug.cs
            On<selrizo.SaveArrangementRequest>("save_arrangement", SaveArrangement);
            On<selrizo.Arrangement>("update_team_arrangement", UpdateArrangement);
            On<selrizo.Strategy>("update_team_tactics", UpdateTactics);
            On<selrizo.TeamRoles>("update_team_roles", UpdateRoles);
            On<common.NullDTO>("refresh_team_stamina", RefreshTeamStamina);
            On<common.Int32>("refresh_kicker_stamina", RefreshKickerStamina);
            On<selrizo.UpdateKicker>("update_kicker", UpdateKicker);
            On<selrizo.UpdateKickers>("update_kickers", UpdateSquad);
            On<common.Int32>("training", Training);
            On<common.Int32>("tutorial_training", TutorialTraining);
            On<common.Int32>("boost_training", BoostTraining);
            On<common.Int32>("sell_kicker", SellKicker);
            On<selrizo.HealInjuryRequest>("heal_kicker_injury", HealInjury);
            On<common.NullDTO>("init_transfers", InitTransfers);
            On<selrizo.GenerateTransfer>("generate_transfers", GenerateTransfers);
            On<common.Int32>("purchase_transfer", PurchaseTransfer);
            On<selrizo.PurchaseSpecialist>("purchase_specialist", PurchaseSpecialist);
            On<selrizo.MasterClassStartRequest>("mc_start", StartMasterClass);
            On<common.Int32>("mc_boost", BoostMasterClass);
            On<common.Int32>("mc_result", MasterClassResult);
            On<selrizo.MasterClassComplete>("mc_complete", CompleteMasterClass);
            On<common.Int32>("reward_quest", RewardQuest);
            On<common.NullDTO>("purchase_quest", PurchaseQuest);
            On<selrizo.ExchangeBoosters>("exchange_boosters", ExchangeBoosters);
            On<selrizo.UpdateCommonInfo>("purchase_nickname", PurchaseNickname);
            On<common.NullDTO>("temp_season_reward", ConfirmSeasonReward);
            On<selrizo.DebugResources>("debug", Debug);
            // Matches, leagues, tournaments, alliances and chat (Championship.cs, WorldTour.cs, Pvp.cs,
            // PvpTournaments.cs, Alliances.cs, Chat.cs); at login the season is checked; the ads are shown
            // after the first request past the login.
            On<common.NullDTO>("generate_championship_schedule", GenerateChampionship);
            On<selrizo.ChampionshipMatchResult>("complete_championship_tour", CompleteChampionshipTour);
            On<common.NullDTO>("buy_championship_match", BuyChampionshipMatch);
            On<selrizo.CompleteStageRequest>("complete_wt_stage", CompleteWtStage);
            On<selrizo.pvp.Team>("join_pvp", JoinPvp);
            On<common.NullDTO>("leave_pvp", LeavePvp);
            On<selrizo.pvp.PvPTimeInfo>("start_pvp_time", StartPvpTime);
            On<selrizo.pvp.PvPTimeView>("view_pvp_time", ViewPvpTime);
            On<selrizo.pvp.PvPTimeView>("end_view_pvp_time", EndViewPvpTime);
            On<selrizo.pvp.PvPTimeResult>("finish_pvp", FinishPvp);
            On<common.Int64>("restore_pvp_match", RestorePvpMatch);
            On<common.NullDTO>("season_reward", SeasonRewardFor);
            On<common.NullDTO>("get_pvp_league", GetPvpLeague);
            On<common.NullDTO>("pvp_tournaments_list", PvpTournamentsList);
            On<common.Int32>("pvp_tournaments_join", PvpTournamentsJoin);
            On<common.NullDTO>("pvp_tournaments_leave", PvpTournamentsLeave);
            On<common.Int32>("pvp_tournament_cooldown", PvpTournamentCooldown);
            On<common.NullDTO>("pvp_tournament_get_state", PvpTournamentState);
            On<common.NullDTO>("debug_pvp_tournaments_schedule", PvpTournamentState);
            On<common.NullDTO>("pvp_tournament_unsubscribe", PvpTournamentUnsubscribe);
            On<common.NullDTO>("pvp_tournament_reset_backlog", PvpTournamentResetBacklog);
            On<selrizo.AllianceShort>("create_alliance", CreateAlliance);
            On<selrizo.GetAlliancesRequest>("get_alliances", GetAlliances);
            On<common.Int64>("get_alliance", GetAlliance);
            On<common.Int64>("join_to_alliance", JoinToAlliance);
            On<common.NullDTO>("leave_alliance", LeaveAlliance);
            On<selrizo.AllianceShort>("update_alliance", UpdateAlliance);
            On<selrizo.ProfileAllianceRole>("update_alliance_role", UpdateAllianceRole);
            On<selrizo.ApproveJoiningToAlliance>("approve_joining_to_alliance", ApproveJoining);
            On<common.Int64>("evict_alliance_member", EvictAllianceMember);
            On<common.NullDTO>("disband_alliance", DisbandAlliance);
            On<selrizo.ChatRequest>("give_ads", GiveAds);
            On<selrizo.ChatRequest>("chat", Chat);
            _sfs.LoggedIn += s => { CheckSeason((Account)s.State); ((Account)s.State).AdsDue = true; };
        }

        private void On<T>(string cmd, Func<Account, T, object> handler) where T : class
        {
            _sfs.Handlers[cmd] = (session, parameters) =>
            {
                Account a = (Account)session.State;
                T request = Proto.Unpack<T>(parameters);
                Settle(a);
                object reply = request == null ? new Refusal((int)common.RequestErrorCode.SECURITY_ERROR, "no " + typeof(T).Name + " under \"b\"") : handler(a, request);
                if (reply != null)
                    session.Send(cmd, reply is Refusal r ? Proto.Error(r.Code, r.Message) : Proto.Pack(reply));
                PushQuests(a);
                // The client's chat listens once it is in the game, which its first request past the login shows.
                if (a.AdsDue && Array.IndexOf(LoginCommands, cmd) < 0)
                {
                    a.AdsDue = false;
                    ShowAds(a);
                }
            };
        }

        /// <summary>The requests the client sends while it logs in: the ping and the profile's.</summary>
        private static readonly string[] LoginCommands = { "ping", "link_account", "create_profile", "get_profile" };

        /// <summary>Server time, unix milliseconds: the clock plus TimeOffset.</summary>
        public long Now
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + TimeOffset; }
        }

        /// <summary>Milliseconds the server's clock runs ahead, so a test can let game time pass.</summary>
        public long TimeOffset;

        /// <summary>The account of a login (the device id), or null.</summary>
        public Account Find(string login)
        {
            lock (_sfs.Sync)
                return _accounts.TryGetValue(login, out Account a) ? a : null;
        }

        /// <summary>Pushes a KickEvent to the session and closes it.</summary>
        public void Kick(Session session, common.KickReason reason)
        {
            lock (_sfs.Sync)
            {
                session.Send(KickPush, Proto.Pack(new common.KickEvent { reason = reason }));
                session.Disconnect();
            }
        }

        /// <summary>
        /// Login: the payload must be a LoginRequest of this protocol version; the user is the
        /// token's device id (a guest per session without one). A user already online on another
        /// session is kicked from it.
        /// </summary>
        private ISFSObject CheckLogin(Session session, ISFSObject parameters)
        {
            common.LoginRequest request = Proto.Unpack<common.LoginRequest>(parameters);
            if (request == null || request.version != ProtocolVersion)
                throw new LoginRefused((short)common.RequestErrorCode.VERSION_ERROR, (int)common.RequestErrorCode.VERSION_ERROR
                    + "_VERSION_ERROR: protocol " + (request == null ? "none" : request.version.ToString()) + ", the server speaks " + ProtocolVersion);
            string login = request.token != null && !string.IsNullOrEmpty(request.token.token) ? request.token.token : "guest-" + session.Token;
            if (!_accounts.TryGetValue(login, out Account a))
                _accounts[login] = a = new Account { Login = login, Profile = NewProfile(++_lastProfileId) };
            if (a.Session != null && a.Session != session)
                Kick(a.Session, common.KickReason.ANOTHER_SESSION_LOGIN);
            a.Session = session;
            session.State = a;
            a.Detailed.activity_info.launches++;
            a.Detailed.activity_info.last_active_date = Now;
            return null;
        }

        private object Ping(Account a, common.Timestamp clientTime)
        {
            return new common.PingResponse { clientTimestamp = clientTime, serverTimestamp = new common.Timestamp { value = Now } };
        }

        /// <summary>
        /// Links a second account (the same device) to the profile: both then point at it; where the
        /// second account holds another profile (the user took it), at that one.
        /// </summary>
        private object LinkAccount(Account a, selrizo.CreateProfileRequest request)
        {
            a.Linked = true;
            if (a.SecondProfile != null)
            {
                a.Profile = a.SecondProfile;
                a.SecondProfile = null;
            }
            return ProfileMessage(a);
        }

        private object UpdateTutorialProgress(Account a, common.Str chain)
        {
            if (a.Detailed.tutorials.Contains(chain.value))
                return chain;
            a.Detailed.tutorials.Add(chain.value);
            // The transfer lesson's boosters: the price of the scout it then hires.
            if (chain.value == "TRANSFER_GIVE_BOOSTERS")
                ChargeBoosters(a, -NextLevelPrice(a.Detailed.specialists.Find(x => x.name == "SCOUT")));
            return chain;
        }

        private void SendProfile(Account a, string cmd)
        {
            Settle(a);
            a.QuestsSent = null;
            PushQuests(a);
            a.Send(cmd, ProfileMessage(a));
        }

        private selrizo.Profile ProfileMessage(Account a)
        {
            selrizo.Account account = new selrizo.Account { login = a.Login };
            selrizo.Profile profile = new selrizo.Profile { primary_account = account, primary_profile = a.Profile };
            if (a.Linked || a.SecondProfile != null)
            {
                profile.secondary_account = account;
                profile.secondary_profile = a.SecondProfile ?? a.Profile;
            }
            return profile;
        }
    }
}

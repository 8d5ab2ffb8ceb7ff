/*
 * Generates match halves from match orders for the viewer and keeps PvP progress in step. A
 * GENERATE_TIME event, or GenerateRestoreMatch replaying several server orders, first sets up a
 * MatchOrder: from a server PvPTimeOrder, from a random seed for a local match, or updated from
 * the current squad. Generate then produces a TimeRecord for the current PvPState and copies it to
 * players and DataController. EndGenerate opens or resumes the viewer, may report the half to the
 * server, and advances the state. _matchInfo, _matchOrder and _localTeamIsHome carry over between
 * halves until Clear; the tech win/loss event gives the match a technical result instead.
 */
using UnityEngine;
using System.Collections.Generic;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using selrizo.pvp;
using System;
using Library11x11;
using Mobile11x11;
using selrizo;
using Viewer;
using Selravex;

namespace Mobile11x11 {
    public class MatchRecordController : Singleton<MatchRecordController> {
        /// <summary>
        /// Both teams' orders for the running match. Later halves reuse and refill this object
        /// rather than building a new one, so it must survive between GENERATE_TIME events.
        /// </summary>
        protected MatchOrder _matchOrder;
        /// <summary>
        /// Server record for the match, or a local one with match_id -1. Its state picks which half
        /// Generate plays, and EndGenerate advances it.
        /// </summary>
        protected PvPTimeOrder _matchInfo;
        /// <summary>
        /// True when the user's side is the home side. Set from profile ids for PvP and always true
        /// for a local match.
        /// </summary>
        protected bool _localTeamIsHome;

        public MatchRecordController() { }

        public PvPTimeOrder LastMatchInfo { get { return _matchInfo; } }

        /// <summary>
        /// True while match info exists and has not reached FULLTIME, i.e. while another period can
        /// still be generated.
        /// </summary>
        public bool needGenerateAditionTimes {
            get {
                return _matchInfo != null && _matchInfo.state != PvPState.FULLTIME;
            }
        }

        /// <summary>
        /// Init and Reset must be called in pairs: each Init adds the two listeners again, and
        /// Reset removes them without touching _matchInfo or _matchOrder.
        /// </summary>
        public void Init() {
            EventManager.Instance.addEventListener(InGameEvent.GENERATE_TIME, GenerateTime);
            EventManager.Instance.addEventListener(InGameEvent.PVP_OPPONENT_TECH_WIN_LOST, OpponentLost);
        }

        public void Reset() {
            EventManager.Instance.removeEventListener(InGameEvent.GENERATE_TIME, GenerateTime);
            EventManager.Instance.removeEventListener(InGameEvent.PVP_OPPONENT_TECH_WIN_LOST, OpponentLost);
        }

        /// <summary>
        /// Drops the match state so the next GENERATE_TIME without content starts a fresh local
        /// match in SetupMatchOrder.
        /// </summary>
        public void Clear() {
            _matchInfo = null;
            _matchOrder = null;
        }

        /// <summary>
        /// Content is read as a bool: true means the opponent dropped out (technical win), false
        /// means the user left (technical loss). The win is shown through the viewer when it is
        /// open; otherwise it is set on the current match, and the dialog appears only if an
        /// opponent is known.
        /// </summary>
        void OpponentLost(CallEventArgs callEventArgs = null) {
            bool isOpponentLost = (bool)callEventArgs.Content;
            Debug.LogWarning("OnPvPOpponentLost " + (isOpponentLost ? "TECH_WIN" : "TECH_LOSS"));

            if (isOpponentLost) {
                if (GameManager.Instance.CurrentState.state == eGameState.E_MATCH_VIEW) {
                    Debug.Log("eGameState.E_MATCH_VIEW");
                    MonoBehaviourSingleton<ViewerController>.Instance.SetTechnicalVictory();
                } else {
                    Debug.Log("eGameState.E_MATCH_CENTRE");
                    Globals.Instance.State.CurrentMatch.SetTechnicalVictory();
                    if (Globals.Instance.State.CurrentMatch.Opponent != null) {
                        TechIssueDialog.Show(TechIssueDialog.TechIssueType.TechWin);
                    }
                }
            } else {
                if (!isOpponentLost) {
                    YouLeftMatch();
                }
            }
        }

        /// <summary>
        /// Copies the opponent's name, country, match type and kit into a TempClassOpponent, with
        /// each kit colour packed into an int by ColorToInt, then records the technical loss and
        /// shows the dialog. It reads CurrentMatch.Opponent directly, so an opponent must already
        /// be set.
        /// </summary>
        void YouLeftMatch() {
            TempClassOpponent opponentInfo = new TempClassOpponent();
            opponentInfo.Name = Globals.Instance.State.CurrentMatch.Opponent.Name;
            opponentInfo.CountryId = Globals.Instance.State.CurrentMatch.Opponent.CountryID;
            opponentInfo.TShirt.type = Globals.Instance.State.CurrentMatch.Opponent.Kit.Type;
            opponentInfo.TShirt.primary_color = SelravexUtils.ColorToInt(Globals.Instance.State.CurrentMatch.Opponent.Kit.PrimaryColor);
            opponentInfo.TShirt.secondary_color = SelravexUtils.ColorToInt(Globals.Instance.State.CurrentMatch.Opponent.Kit.SecondaryColor);
            opponentInfo.TShirt.ternary_color = SelravexUtils.ColorToInt(Globals.Instance.State.CurrentMatch.Opponent.Kit.ThirdColor);
            opponentInfo.MatchType = Globals.Instance.State.CurrentMatch.Opponent.Type;
            Globals.Instance.State.CurrentMatch.InitTechnicalLose(opponentInfo);
            TechIssueDialog.Show(TechIssueDialog.TechIssueType.TechLoss);
        }

        /// <summary>
        /// Replays the server's halves in list order. Generate does not advance the state, so each
        /// order's own state chooses its half. The substitutes history singleton is deleted after
        /// every half so the next order's substitutions start from an empty history. EndGenerate
        /// runs once, after the last half.
        /// </summary>
        public void GenerateRestoreMatch(LinkedList<PvPTimeOrder> orders, selrizo.MatchType type) {
            foreach (PvPTimeOrder order in orders) {
                SetupMatchOrder(order);
                SetupMyTeamRoles(order);
                UpdateSubstHistory(order);
                Generate();
                Singleton<SubstitutesHistory>.Delete();
            }
            EndGenerate();
        }

        /// <summary>
        /// Content carries a server PvPTimeOrder for PvP. A null Content means a local match: the
        /// first call creates the order from a random seed, and later calls rebuild it from the
        /// squad as it stands now.
        /// </summary>
        void GenerateTime(CallEventArgs callEventArgs = null) {
            if (callEventArgs.Content != null) {
                PvPTimeOrder order = (callEventArgs.Content as PvPTimeOrder);
                SetupMatchOrder(order);
            } else {
                if (_matchOrder == null) {
                    SetupMatchOrder();
                } else {
                    UpdateMatchOrder();
                }
            }

            Generate();
            EndGenerate();
        }

        /// <summary>
        /// With an order, the match info is replaced and CreateMatchOrder also sets
        /// _localTeamIsHome. Without one, a new local match is made only if none exists yet;
        /// otherwise nothing changes here.
        /// </summary>
        void SetupMatchOrder(PvPTimeOrder order = null) {
            if (order != null) {
                _matchInfo = order;
                _matchOrder = CreateMatchOrder(_matchInfo, out _localTeamIsHome);
            } else {
                if (_matchOrder == null) {
                    // Random.value lies in [0, 1]; for example 0.25 * 2147483648f gives seed
                    // 536870912.
                    int seed = (int) (UnityEngine.Random.value * (float)(Int32.MaxValue));
                    Debug.Log("Match seed = " + seed);
                    _matchInfo = new PvPTimeOrder();
                    // A negative match_id keeps the first condition in EndGenerate from reporting
                    // this match to the server.
                    _matchInfo.match_id = -1;
                    _matchInfo.state = PvPState.FIRST_TIME;
                    _localTeamIsHome = true;

                    _matchOrder = CreateMatchOrder(seed);
                }
            }
        }

        /// <summary>
        /// Rebuilds the home order for the next local half. The user is home in a local match, so
        /// only OrderHome is refreshed from the squad.
        /// </summary>
        void UpdateMatchOrder() {
            _matchOrder.OrderHome.SubstitutionsInHalfTime = new List<Pair<Library11x11.Footballer, Library11x11.Footballer>>();

            // Each substitution made since the last half is marked on the outgoing player
            // (SubstOut = 1) and stored as an (out, in) pair.
            var subst = Singleton<SubstitutesHistory>.Instance.GetSubstitutions();
            foreach (var substitution in subst) {
                substitution.Out.SubstOut = 1;
                _matchOrder.OrderHome.SubstitutionsInHalfTime.Add(new Pair<Footballer, Footballer>(substitution.Out, substitution.In));
            }

            _matchOrder.OrderHome.FirstTeam = new List<Footballer>();
            _matchOrder.OrderHome.Substitutes = new List<Footballer>();

            // Players on the field who cannot play and bench players who cannot be on reserve end
            // up in neither list.
            foreach (Player p in Globals.Instance.State.Team.TeamList) {
                if (p.CurrentPositionOnField != Positions.SUBSTITUTE && p.CanBeOnField()) {
                    _matchOrder.OrderHome.FirstTeam.Add(p);
                } else if ( p.CurrentPositionOnField == Positions.SUBSTITUTE && p.CanBeOnReserve()) {
                    _matchOrder.OrderHome.Substitutes.Add(p);
                }
            }

            UpdateRoles(_matchOrder.OrderHome);
            _matchOrder.OrderHome.Tactic = Singleton<Globals>.Instance.State.Team.Tactic;

            // The opponent's order follows the engine's substitutions in play: a player it took off
            // injured has left his place to the substitute, and does not sit on the bench either.
            PlayerList guest = Globals.Instance.State.CurrentMatch.Opponent.TeamList;
            _matchOrder.OrderGuest.FirstTeam = guest.FindAll(p => p.CurrentPositionOnField != Positions.SUBSTITUTE).ConvertAll<Footballer>(p => p);
            _matchOrder.OrderGuest.Substitutes = guest.FindAll(p => p.CurrentPositionOnField == Positions.SUBSTITUTE && p.CanBeOnReserve()).ConvertAll<Footballer>(p => p);
        }

        void Generate() {
            Debug.Log("<GenerateTime> BEGIN");


            TimeRecord time = null;
            // Only the four playing states give a record. Any other state leaves time null, which
            // the lines below use, so callers check needGenerateAditionTimes first.
            switch (_matchInfo.state) {
                case PvPState.FIRST_TIME:
                time = GetTime(TimeNumber.FIRST, _matchOrder);
                break;
                case PvPState.SECOND_TIME:
                time = GetTime(TimeNumber.SECOND_TIME, _matchOrder);
                break;
                case PvPState.OVERTIME:
                time = GetTime(TimeNumber.EXTRA_TIME, _matchOrder);
                break;
                case PvPState.PENALTY:
                time = GetTime(TimeNumber.PENALTY_TIME, _matchOrder);
                break;
            }

            // Player data is updated from the record for the user's side of the pitch.
            Globals.Instance.UpdatePlayersFromTimeRecord(time, (_localTeamIsHome) ? TeamType.HOME : TeamType.GUEST);
            Globals.Instance.CheckForGuestForm();

            // The half's number comes from the record itself, so the viewer files it under the
            // half the generator produced.
            AddTimeToDataController(time, (int)time.TimeNumber, _localTeamIsHome);
        }

        void EndGenerate() {
            // The first half generated switches the game into the match view. Later halves arrive
            // while the view is open, so the timeline is refreshed and played instead, and for PvP
            // league, fake league and tournament it is then paused.
            if (GameManager.Instance.CurrentState.state != eGameState.E_MATCH_VIEW) {
                GameManager.Instance.SetState(eGameState.E_MATCH_VIEW, eGameState.E_PVP_LEAGUE, true, null);
            } else {
                TimeController.Instance.UpdateAndPlay();
                if (DataController.Instance.MatchType == eMatchType.PVP_LEAGUE || DataController.Instance.MatchType == eMatchType.FAKE_PVP_LEAGUE
                    || DataController.Instance.MatchType == eMatchType.PVP_TOURNAMENT) {
                    TimeController.Instance.Pause = true;
                }
            }

            // The half is reported in two cases. The first is a real server match (match_id >= 0)
            // past the first half and not being restored. The second is a restore that must
            // report, once its last listed half is generated. The report runs before
            // IncreaseTimeNumber, so it names the half just played.
            if (( _matchInfo.match_id >= 0 && _matchInfo.state != PvPState.FIRST_TIME && !Globals.Instance.State.MatchRestore.RestoreMatchNow ) ||
                ( Globals.Instance.State.MatchRestore.NeedSendViewPvPTime && _matchInfo.state == Globals.Instance.State.MatchRestore.LastTimeNumberInList )) {
                    Debug.LogFormat("<color=red> SFSllxll.Instance.SendViewPvPTime(_matchInfo.state); </color>");
                SFSllxll.Instance.SendViewPvPTime(_matchInfo.state);
            }
            IncreaseTimeNumber();
            Debug.Log("<GenerateTime> END");
        }

        /// <summary>
        /// Steps the match state after a half. FIRST_TIME always moves to the next PvPState value.
        /// After SECOND_TIME or OVERTIME, league, fake league and championship matches finish.
        /// Other types go on to the next value only on a dead heat, so a cup draw after the second
        /// half moves on instead of finishing. PENALTY always finishes, and FULLTIME is left as is.
        /// </summary>
        void IncreaseTimeNumber() {
            switch (_matchInfo.state) {
                case PvPState.FIRST_TIME:
                _matchInfo.state++;
                break;
                case PvPState.SECOND_TIME:
                case PvPState.OVERTIME:
                    if (DataController.Instance.MatchType == eMatchType.PVP_LEAGUE || 
                        DataController.Instance.MatchType == eMatchType.FAKE_PVP_LEAGUE ||
                        DataController.Instance.MatchType == eMatchType.CHAMPIONSHIP) {
                        _matchInfo.state = PvPState.FULLTIME;
                        Globals.Instance.State.CurrentMatch.State = eMatchState.FINISHED;
                    } else {
                        if (DataController.Instance.DeadHeat) {
                        _matchInfo.state++;
                    } else {
                        _matchInfo.state = PvPState.FULLTIME;
                        Globals.Instance.State.CurrentMatch.State = eMatchState.FINISHED;
                    }
                    }
                break;
                case PvPState.PENALTY:
                    _matchInfo.state = PvPState.FULLTIME;
                    Globals.Instance.State.CurrentMatch.State = eMatchState.FINISHED;
                break;
            }
        }

        /// <summary>
        /// The user's team is the side whose profile_id matches the logged-in user. Its role ids
        /// are turned into players from the squad, keeping their order. UpdateRoles later reads
        /// these lists for the left and right takers and the penalty order.
        /// </summary>
        public void SetupMyTeamRoles(PvPTimeOrder order) {
            Team my_team = (SFSllxll.Instance.UserData.UserID == order.first.profile_id) ? order.first : order.second;
            PlayerList team_list = Globals.Instance.State.Team.TeamList;
            List<Footballer> role_player_list = new List<Footballer>();

            foreach (int id in my_team.roles.free_kick_kicker_ids) {
                role_player_list.Add(team_list.Find(p => p.PlayerId == id));
            }
            Singleton<Globals>.Instance.State.Team.CurrentMatchFreeKickList = new List<Footballer>(role_player_list);
            role_player_list = new List<Footballer>();

            foreach (int id in my_team.roles.corner_kicker_ids) {
                role_player_list.Add(team_list.Find(p => p.PlayerId == id));
            }
            Singleton<Globals>.Instance.State.Team.CurrentMatchCornerList = new List<Footballer>(role_player_list);
            role_player_list = new List<Footballer>();

            foreach (int id in my_team.roles.penalty_kicker_ids) {
                role_player_list.Add(team_list.Find(p => p.PlayerId == id));
            }
            Singleton<Globals>.Instance.State.Team.CurrentMatchPenaltyList = new List<Footballer>(role_player_list);
        }

        /// <summary>
        /// Here the user's side is picked with IsUserTeam rather than by profile id. Each server
        /// substitution is applied to the substitutes history, and the outgoing player is moved to
        /// the bench so later squad reads see him as a substitute.
        /// </summary>
        protected void UpdateSubstHistory(PvPTimeOrder order) {
            List<Substitution> my_team_substitutions_list = (order.first.IsUserTeam()) ? order.first.substitutions : order.second.substitutions;
            PlayerList team_list = Globals.Instance.State.Team.TeamList;

            foreach (Substitution s in my_team_substitutions_list) {
                Player playerWho = team_list.Find(p => p.PlayerId == s.who_id);
                Player playerBy = team_list.Find(p => p.PlayerId == s.by_whom_id);

                Singleton<SubstitutesHistory>.Instance.Swap(playerBy, playerWho);

                playerWho.CurrentPositionOnField = Positions.SUBSTITUTE;
            }
        }

        /// <summary>
        /// LocalTeamIsHome is set before AddTime so the viewer knows which side is the user's when
        /// it takes the new half.
        /// </summary>
        protected void AddTimeToDataController(TimeRecord time, int number, bool localTeamIsHome = true) {
            Debug.Log("<AddTimeToDataController> Begin");
            DataController.Instance.LocalTeamIsHome = localTeamIsHome;
            DataController.Instance.AddTime((TimeNumber)number, time);
            Debug.Log("<AddTimeToDataController> End");
        }

        /// <summary>
        /// Builds a new Player from a kicker's data only; the team side and kit are set by the
        /// caller.
        /// </summary>
        protected Player KickerOppToPlayer(selrizo.Kicker kicker, bool guest) {
            Player p = new Player();
            p.UpdateFromKicker(kicker, true);
            return p;
        }

        /// <summary>
        /// Builds or refreshes both orders from a server PvPTimeOrder. The home side is the team
        /// with the lower profile_id: a user with id 120 facing id 45 is the guest. In the first
        /// half the opponent's players are created fresh. In later halves the existing player
        /// objects are found again by shirt number and the orders reused from _matchOrder, which
        /// must already exist. Writes _matchOrder and returns it.
        /// </summary>
        protected MatchOrder CreateMatchOrder(PvPTimeOrder matchInfo, out bool localTeamIsHome) {
            Order localTeamOrder = null;
            Order oppTeamOrder   = null;

            Debug.Log(string.Format("Profiles ID: {0} - {1}", matchInfo.first.profile_id, matchInfo.second.profile_id));

            bool isUserFirst = matchInfo.first.profile_id == SFSllxll.Instance.UserData.UserID;
            Team oppTeam             = isUserFirst ? matchInfo.second : matchInfo.first;
            Team team                = isUserFirst ? matchInfo.first : matchInfo.second;

            localTeamIsHome = team.profile_id < oppTeam.profile_id;

            PlayerList teamList = Globals.Instance.State.Team.TeamList;
            PlayerList oppList  = Globals.Instance.State.CurrentMatch.Opponent != null ? Globals.Instance.State.CurrentMatch.Opponent.TeamList : null;

            if (matchInfo.state == selrizo.pvp.PvPState.FIRST_TIME) {
                localTeamOrder = localTeamIsHome ? new Order(TeamType.HOME) : new Order(TeamType.GUEST);
                oppTeamOrder = localTeamIsHome ? new Order(TeamType.GUEST) : new Order(TeamType.HOME);

                // The opponent is created only in the first half and stored as
                // CurrentMatch.Opponent. Its players get its kit and the side opposite the user's,
                // and later halves look them up in its team list.
                PvPTeamInfo opponent = new PvPTeamInfo();
                opponent.Init(oppTeam);
                foreach (selrizo.Kicker kicker in oppTeam.main_kickers) {
                    Player p = KickerOppToPlayer(kicker, localTeamIsHome);
                    p.TeamType = (!localTeamIsHome) ? TeamType.HOME : TeamType.GUEST;
                    oppTeamOrder.FirstTeam.Add(p);
                    opponent.AddPlayer(p);
                    p.KitInfo = opponent.Kit;
                }
                foreach (selrizo.Kicker kicker in oppTeam.reserve_kickers) {
                    Player p = KickerOppToPlayer(kicker, localTeamIsHome);
                    p.TeamType = (!localTeamIsHome) ? TeamType.HOME : TeamType.GUEST;
                    oppTeamOrder.Substitutes.Add(p);
                    opponent.AddPlayer(p);
                    p.KitInfo = opponent.Kit;
                }
                // A negative profile id on the second team marks the opponent as a fake league
                // opponent.
                if (matchInfo.second.profile_id < 0) {
                    Debug.Log("FAKE_FRENDLIES");
                    opponent.Type = eMatchType.FAKE_PVP_LEAGUE;
                }
                Singleton<Globals>.Instance.State.CurrentMatch.Opponent = opponent;
                oppList = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.TeamList;

                Utils.OrderFillRoles(oppTeamOrder, oppTeam.roles, oppList);

                Debug.Log(string.Format("Home Count {0} - {1} ", team.main_kickers.Count, team.reserve_kickers.Count));

                foreach (selrizo.Kicker kicker in team.main_kickers) {
                    // The user's players are matched to kickers by shirt Number, not by id.
                    // Kickers with no matching player are logged and skipped, which leaves the
                    // order short.
                    Player p = teamList.Find(pa => pa.Number == kicker.number);
                    if (p != null) {
                        p.TeamType = (localTeamIsHome) ? TeamType.HOME : TeamType.GUEST;
                        p.UpdateFromKicker(kicker, true);
                        localTeamOrder.FirstTeam.Add(p);
                    } else {
                        Debug.Log("<MatchRecordController>Player was not found!");
                    }
                }

                foreach (selrizo.Kicker kicker in team.reserve_kickers) {
                    Player p = teamList.Find(pa => pa.Number == kicker.number);
                    if (p != null) {
                        p.TeamType = (localTeamIsHome) ? TeamType.HOME : TeamType.GUEST;
                        p.UpdateFromKicker(kicker, true);
                        localTeamOrder.Substitutes.Add(p);
                    } else {
                        Debug.Log("<MatchRecordController>Player was not found!");
                    }
                }

                Utils.OrderFillRoles(localTeamOrder, team.roles, teamList);
            }
            else {
                // Orders from the previous half are cleared and refilled in place, so the
                // MatchOrder keeps its identity and teams.
                localTeamOrder = localTeamIsHome ? _matchOrder.OrderHome : _matchOrder.OrderGuest;
                oppTeamOrder = localTeamIsHome ? _matchOrder.OrderGuest : _matchOrder.OrderHome;
                Utils.Clear(oppTeamOrder);
                Utils.Clear(localTeamOrder);

                Debug.Log(string.Format("Opponent Count {0} - {1} ", oppTeam.main_kickers.Count, oppTeam.reserve_kickers.Count));

                foreach (selrizo.Kicker kicker in oppTeam.main_kickers) {
                    Player p = oppList.Find(pa => pa.Number == kicker.number);
                    if (p != null) {
                        p.UpdateFromKicker(kicker, true);
                        p.TeamType = (!localTeamIsHome) ? TeamType.HOME : TeamType.GUEST;
                        oppTeamOrder.FirstTeam.Add(p);
                    } else {
                        Debug.Log("<MatchRecordController UPDATE OPPONENT TEAM>Player was not found!");
                    }
                }


                foreach (selrizo.Kicker kicker in oppTeam.reserve_kickers) {
                    Player p = oppList.Find(pa => pa.Number == kicker.number);
                    if (p != null) {
                        p.UpdateFromKicker(kicker, true);
                        p.TeamType = (!localTeamIsHome) ? TeamType.HOME : TeamType.GUEST;
                        oppTeamOrder.Substitutes.Add(p);
                    } else {
                        Debug.Log("<MatchRecordController UPDATE OPPONENT TEAM>Player was not found!");
                    }
                }

                oppTeamOrder.SubstitutionsInHalfTime = new List<Pair<Footballer, Footballer>>();

                // Server substitutions become (out, in) pairs looked up by player id in the
                // opponent's list.
                foreach (selrizo.pvp.Substitution item in oppTeam.substitutions) {
                    Player playerOut = oppList.Find(p => p.PlayerId == item.who_id);
                    Player playerIn = oppList.Find(p => p.PlayerId == item.by_whom_id);

                    oppTeamOrder.SubstitutionsInHalfTime.Add(new Pair<Footballer, Footballer>(playerOut, playerIn));
                }

                Utils.OrderFillRoles(oppTeamOrder, oppTeam.roles, oppList);   //присваивает правильные роли        -  если не делать получается в Timeline 3 подростка номер 20 вратарю

                Debug.Log(string.Format("Home Count {0} - {1} ", team.main_kickers.Count, team.reserve_kickers.Count));

                foreach (selrizo.Kicker kicker in team.main_kickers) {
                    Player p = teamList.Find(pa => pa.Number == kicker.number);
                    if (p != null) {
                        p.UpdateFromKicker(kicker, true);
                        p.TeamType = (localTeamIsHome) ? TeamType.HOME : TeamType.GUEST;
                        localTeamOrder.FirstTeam.Add(p);
                    } else {
                        Debug.Log("<MatchRecordController UPDATE HOME TEAM>Player was not found!");
                    }
                }

                foreach (selrizo.Kicker kicker in team.reserve_kickers) {
                    Player p = teamList.Find(pa => pa.Number == kicker.number);
                    if (p != null) {
                        p.UpdateFromKicker(kicker, true);
                        p.TeamType = (localTeamIsHome) ? TeamType.HOME : TeamType.GUEST;
                        localTeamOrder.Substitutes.Add(p);
                    } else {
                        Debug.Log("<MatchRecordController UPDATE HOME TEAM>Player was not found!");
                    }
                }

                localTeamOrder.SubstitutionsInHalfTime = new List<Pair<Footballer, Footballer>>();

                foreach (selrizo.pvp.Substitution item in team.substitutions) {
                    Player playerOut = teamList.Find(p => p.PlayerId == item.who_id);
                    Player playerIn = teamList.Find(p => p.PlayerId == item.by_whom_id);

                    localTeamOrder.SubstitutionsInHalfTime.Add(new Pair<Footballer, Footballer>(playerOut, playerIn));
                }

                Utils.OrderFillRoles(localTeamOrder, team.roles, teamList);   //присваивает правильные роли        -  если не делать получается в Timeline 3 подростка номер 20 вратарю
            }

            // The strategy's integer fields are cast straight to the tactic enums, so both sides
            // must use the same numbering.
            localTeamOrder.Tactic = new Tactic((GeneralTactic)team.strategy.general_tactic, (AttackStyle)team.strategy.attack_style, (TacklingStyle)team.strategy.tackling_style);
            oppTeamOrder.Tactic = new Tactic((GeneralTactic)oppTeam.strategy.general_tactic, (AttackStyle)oppTeam.strategy.attack_style, (TacklingStyle)oppTeam.strategy.tackling_style);

            Debug.Log(string.Format("MATCH SEED: {0}         {1}", matchInfo.time_seed , (int)matchInfo.time_seed));

            // Home is always the first order passed to MatchOrder. Later halves keep the existing
            // object and take only the new half's seed.
            if (matchInfo.state == selrizo.pvp.PvPState.FIRST_TIME) {
                if (localTeamOrder.TeamType == TeamType.HOME) {
                    _matchOrder = new MatchOrder(localTeamOrder, oppTeamOrder, (int)matchInfo.time_seed, Library11x11.MatchType.FRIENDLY);
                } else {
                    _matchOrder = new MatchOrder(oppTeamOrder, localTeamOrder, (int)matchInfo.time_seed, Library11x11.MatchType.FRIENDLY);
                }
            } else {
                _matchOrder.Seed = (int)_matchInfo.time_seed;
            }

            return _matchOrder;
        }

        /// <summary>
        /// Builds a local match with the user as home. Home players who can be on the field are
        /// split into starters and bench by their position. For the guest, entries below
        /// PLAYERS_ON_FIELD_MAX are starters if not marked SUBSTITUTE and able to play, and the
        /// rest are substitutes if able to play; an early entry marked SUBSTITUTE lands in neither
        /// list.
        /// </summary>
        public MatchOrder CreateMatchOrder(int seed) {
            Order homeTeam = new Order(TeamType.HOME);
            Order guestTeam = new Order(TeamType.GUEST);

            foreach(Player p in Globals.Instance.State.Team.TeamList) {
                if (p.CurrentPositionOnField == Positions.SUBSTITUTE) {
                    if (p.CanBeOnField()) {
                        homeTeam.Substitutes.Add(p);
                    }                    
                } else {
                    if (p.CanBeOnField()) {
                        homeTeam.FirstTeam.Add(p);
                    }
                }
            }
            UpdateRoles(homeTeam);
            homeTeam.Tactic = Globals.Instance.State.Team.Tactic;
            
            for (int i = 0; i < Globals.PLAYERS_ON_FIELD_MAX; i++) {
                // The loop indexes the opponent list up to PLAYERS_ON_FIELD_MAX, so the list needs
                // at least that many entries.
                Player p = Globals.Instance.State.CurrentMatch.Opponent.TeamList[i];
                if (p.CurrentPositionOnField != Positions.SUBSTITUTE && p.CanBeOnField()) {
                    guestTeam.FirstTeam.Add(p);
                }
            }
            for (int i = Globals.PLAYERS_ON_FIELD_MAX; i < Globals.Instance.State.CurrentMatch.Opponent.TeamList.Count; i++) {                
                Player p = Globals.Instance.State.CurrentMatch.Opponent.TeamList[i];
                if (p.CanBeOnField()) {
                    guestTeam.Substitutes.Add(p);
                }
            }
            Debug.LogFormat("_homeTeam = {0}  _homeSubstitudes = {1}  ", homeTeam.FirstTeam.Count, homeTeam.Substitutes.Count);
            Debug.LogFormat("_guestTeam = {0}  _guestSubstitudes = {1}  ", guestTeam.FirstTeam.Count, guestTeam.Substitutes.Count);

            // An opponent with no tactic plays normal general, attack and tackling styles.
            if (Globals.Instance.State.CurrentMatch.Opponent.Tactic != null) {
                guestTeam.Tactic = Globals.Instance.State.CurrentMatch.Opponent.Tactic;
            } else {
                guestTeam.Tactic = new Tactic(GeneralTactic.GT_NORMAL, AttackStyle.AS_NORMAL, TacklingStyle.TACKLE_NORMAL);
            }
            Debug.LogFormat("opponent general tactic = {0}  attack = {1}  tackling = {2}", guestTeam.Tactic.GeneralTactic, guestTeam.Tactic.AttackStyle, guestTeam.Tactic.TacklingStyle);

            // Local matches count as CUP unless the opponent is a fake league side, which plays
            // FRIENDLY.
            Library11x11.MatchType matchType = Library11x11.MatchType.CUP;

            if (Globals.Instance.State.CurrentMatch.Opponent.Type == eMatchType.FAKE_PVP_LEAGUE) {
                matchType = Library11x11.MatchType.FRIENDLY;
            }

            _matchOrder = new MatchOrder(homeTeam, guestTeam, seed, matchType);

            return _matchOrder;
        }
       
        /// <summary>
        /// Left and right free kick and corner takers are chosen from the current match lists. The
        /// penalty list is cleared before refilling, so repeated calls on the same order do not
        /// grow it.
        /// </summary>
        public void UpdateRoles(Order order) {
            PlayerTeamInfo info = Globals.Instance.State.Team;
            order.LeftFreekick = Utils.GetLeftPlayer(info.CurrentMatchFreeKickList);
            order.RightFreekick = Utils.GetRightPlayer(info.CurrentMatchFreeKickList);
            order.LeftCorner = Utils.GetLeftPlayer(info.CurrentMatchCornerList);
            order.RightCorner = Utils.GetRightPlayer(info.CurrentMatchCornerList);
            order.PenaltyList.Clear();
            order.PenaltyList.AddRange(info.CurrentMatchPenaltyList);
        }
        #region time_generation
        /// <summary>
        /// Generates one half. With no order given it builds a local one from seed, which also
        /// replaces _matchOrder. Both teams' last-half top 11 are updated before generation.
        /// </summary>
        public TimeRecord GetTime(TimeNumber number, MatchOrder order = null, int seed = 0) {
            MatchOrder o;
            if (order == null) {
                o = CreateMatchOrder(seed);
            } else {
                o = order;
            }

            Globals.Instance.State.CurrentMatch.Opponent.UpdateLastTimeTop11();
            Globals.Instance.State.Team.UpdateLastTimeTop11();
            // Substitutions made before this half are taken off the remaining count for the local
            // side only. For example, 3 left at home with 2 made at the break leaves Home = 1. They
            // are the order's (the history is emptied by then, and counts those made earlier too).
            if (number != TimeNumber.FIRST) {
                Scores newRemains = Singleton<Viewer.DataController>.Instance.MatchStatistic.SubstitutionsRemains;
                if (Singleton<Viewer.DataController>.Instance.LocalTeamIsHome) {
                    newRemains = new Scores(newRemains.Home - o.OrderHome.SubstitutionsInHalfTime.Count, newRemains.Guest);
                } else {
                    newRemains = new Scores(newRemains.Home, newRemains.Guest - o.OrderGuest.SubstitutionsInHalfTime.Count);
                }
                Singleton<Viewer.DataController>.Instance.MatchStatistic.SubstitutionsRemains = newRemains;
            }

            Debug.Log("Start Generate " + number.ToString());
            TimeRecord tr = null;


            // A fixed-winner half is generated for the world tour and second-match tutorials, and
            // for a world tour stage whose country requires a tutorial win. Every other half comes
            // from the autobalanced generator.
            bool generateWinner = MonoBehaviourSingleton<TutorialController>.Instance.IsWorldTour() || MonoBehaviourSingleton<TutorialController>.Instance.IsSecondMatch();
            if (!generateWinner && Globals.Instance.State.CurrentMatch.Type == eMatchType.WORLD_TOUR) {
                generateWinner = Globals.Instance.State.WorldTour.OpponentTeam.Tournament.Country.IsTutorialWinRequirement(Globals.Instance.State.WorldTour.OpponentTeam.Tournament.CurrentStage);
            }

            if (generateWinner) {
                tr = Generator.generateTutorialTimeWithWinner(o, number, _localTeamIsHome, Singleton<Viewer.DataController>.Instance.MatchStatistic, true, false);
            } else {
                tr = Generator.generateAutobalancedTime(o, number, Singleton<Viewer.DataController>.Instance.MatchStatistic, false);
            }

            Debug.Log("Frames count: " + tr.Frames.Count);
            Debug.Log("Final score (H:G): " + tr.Stats.Scores.Home + " : " + tr.Stats.Scores.Guest);
            return tr;
        }

        /// <summary>
        /// Like GetTime but always uses the fixed-winner generator with the local side passed as
        /// home. It also skips the top-11 and substitutions-remaining updates.
        /// </summary>
        public TimeRecord GetWinnerTime(TimeNumber number, MatchOrder order = null, int seed = 0) {
            MatchOrder o;
            if (order == null) {
                o = CreateMatchOrder(seed);
            } else {
                o = order;
            }

            TimeRecord tr = Generator.generateTutorialTimeWithWinner(o, number, true, Singleton<Viewer.DataController>.Instance.MatchStatistic, true, false);
            Debug.Log("Final score (H:G): " + tr.Stats.Scores.Home + " : " + tr.Stats.Scores.Guest);
            return tr;
        }
        #endregion

        protected void SetDataToDataController() {             
        }
    }
}

/*
 * Holds the user's own club: its players, kit, tactic, set-piece taker lists and stamina-refresh
 * count. Init must run first, since it creates the kit, tactic and lists that InitFromProfile and
 * the tactic properties write into. InitFromProfile rebuilds everything from a server profile, and
 * UpdateFromKickerList later merges player updates in by id. The remaining methods read team-wide
 * stamina and regeneration values and the price of the next stamina refresh.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using Library11x11;
using selrizo;
using Selravex;

namespace Mobile11x11
{
    public class PlayerTeamInfo : TeamInfo
    {
        protected int _staminaRefreshCount;
        
        protected XmlNode _info;
        public List<Footballer> FreeKickList;
        public List<Footballer> CornerList;
        public List<Footballer> PenaltyList;
        public List<Footballer> CurrentMatchFreeKickList;
        public List<Footballer> CurrentMatchCornerList;
        public List<Footballer> CurrentMatchPenaltyList;
        
        /// <summary>
        /// Default squad size, used until InitFromProfile replaces it with the club base building's
        /// limit.
        /// </summary>
        protected int _baseTeamSize = 13;
        
        protected string _realName = string.Empty;
        
        public PlayerTeamInfo()
        {
        }

        public int StaminaRefreshCount
        {
            get { return _staminaRefreshCount; }
        }
        
        public void Init()
        {
            _name = string.Empty;
            _countryId = 0;
            _list = new PlayerList();
            _kit = new KitInfo();
            _type = eMatchType.PVP_LEAGUE;
            _tactic = new Tactic(GeneralTactic.GT_NORMAL, AttackStyle.AS_NORMAL
                , TacklingStyle.TACKLE_NORMAL);

            FreeKickList = new List<Footballer>();
            CornerList  = new List<Footballer>();
            PenaltyList = new List<Footballer>();

            CurrentMatchFreeKickList = new List<Footballer>();
            CurrentMatchCornerList   = new List<Footballer>();
            CurrentMatchPenaltyList  = new List<Footballer>();
        }
        
        public string RealName
        {
            get
            {
                return _realName;
            }
            set
            {
                _realName = value;
            }
        }
        
        public int MaxTeamSize
        {
            // The squad limit adds the VIP rank's bonus slots to the base size.
            get { return _baseTeamSize + Globals.Instance.State.VipRank.BonusSlots; }
        }
        
        public int BaseTeamSize
        {
            get { return _baseTeamSize; }
            set { _baseTeamSize = value; }
        }
        
        public void InitFromProfile(DetailedProfile detailed)
        {
            // The roster is rebuilt from scratch, so players missing from the profile are dropped,
            // and each new player is registered for local notifications.
            TeamList.Clear();
            foreach (Kicker kicker in detailed.kickers)
            {
                Player player = new Player();
                player.UpdateFromKicker(kicker);
                LocalNotificationController.Instance.Register(player);
                player.KitInfo = _kit;
                TeamList.Add(player);
            }

            // The displayed name is a fixed placeholder, while the profile's display name is kept
            // separately in RealName.
            _name = Parameters.PLACEHOLDER_FOR_PLAYER_NAME;
            _realName = detailed.display_name;
            _countryId = detailed.club_info.country_id;
            _kit.Type = detailed.tshirt.type;
            _kit.PrimaryColor = SelravexUtils.IntToColor(detailed.tshirt.primary_color);
            _kit.SecondaryColor = SelravexUtils.IntToColor(detailed.tshirt.secondary_color);
            _kit.ThirdColor = SelravexUtils.IntToColor(detailed.tshirt.ternary_color);
            _tactic.AttackStyle = (AttackStyle)detailed.strategy.attack_style;
            _tactic.GeneralTactic = (GeneralTactic)detailed.strategy.general_tactic;
            _tactic.TacklingStyle = (TacklingStyle)detailed.strategy.tackling_style;

            
            // The taker lists follow the profile's id order, and an id with no matching player
            // adds a null entry.
            this.FreeKickList.Clear();
            foreach (int playerID in detailed.club_info.roles.free_kick_kicker_ids)
            {
                this.FreeKickList.Add(this.TeamList.Find((Player p) => p.PlayerId == playerID));
            }

            this.CornerList.Clear();
            foreach (int playerID in detailed.club_info.roles.corner_kicker_ids)
            {
                this.CornerList.Add(this.TeamList.Find((Player p) => p.PlayerId == playerID));
            }

            this.PenaltyList.Clear();
            foreach (int playerID in detailed.club_info.roles.penalty_kicker_ids)
            {
                this.PenaltyList.Add(this.TeamList.Find((Player p) => p.PlayerId == playerID));
            }
            
            // Uses the first building of type BASE, so the lookup must return at least one.
            var baseLevel = Globals.Instance.FindBuildingsWithType(eBuildingType.BASE)[0] as ClubBase;
            this._baseTeamSize = baseLevel.GetMaxPlayers();
            this._staminaRefreshCount = detailed.club_info.stamina_refresh_count;
        }
        
        public void UpdateFromKickerList(List<Kicker> list)
        {
            // Merges by PlayerId: known players are updated in place, new ones are created,
            // registered and added, and players absent from the list stay in the team.
            foreach (Kicker kicker in list)
            {
                Kicker tempKicker = kicker;
                Player player = TeamList.Find(x => x.PlayerId == tempKicker.id);
                if (player == null)
                {
                    player = new Player();
                    player.UpdateFromKicker(tempKicker);
                    LocalNotificationController.Instance.Register(player);
                    player.KitInfo = _kit;
                    TeamList.Add(player);
                }
                else
                {
                    player.UpdateFromKicker(tempKicker);
                }
            }
        }

        public void InitTacticFromRoster(XmlNode info)
        {
            _info = info;
            // The attribute values must be exact enum names, or Enum.Parse throws; a missing
            // attribute fails on Value. The general tactic is not read here.
            _tactic.AttackStyle = (AttackStyle)Enum.Parse(typeof(AttackStyle), _info.Attributes["AttackStyle"].Value);
            _tactic.TacklingStyle = (TacklingStyle)Enum.Parse(typeof(TacklingStyle), _info.Attributes["TacklingStyle"].Value);
        }
        
        public byte TacticAttack { get { return _tactic.Attack; } }

        public Library11x11.GeneralTactic GeneralTactic
        {
            get { return _tactic.GeneralTactic; }
            set { _tactic.GeneralTactic = value; }
        }
        
        public AttackStyle TacticAttackStyle
        {
            get { return _tactic.AttackStyle; }
            set { _tactic.AttackStyle = value; }
        }
        
        public TacklingStyle TacticTacklingStyle
        {
            get { return _tactic.TacklingStyle; }
            set { _tactic.TacklingStyle = value; }
        }
        
        public int GetRegenerationTime()
        {
            int time = 0;
            // Reads the team in global state rather than this instance's list. Returns the longest
            // regeneration time among uninjured players, or 0 when every player is injured.
            foreach (Player footballer in Globals.Instance.State.Team.TeamList)
            {
                if (!footballer.HasInjury)
                    time = Mathf.Max((int)footballer.RegenerationTime, time);
            }

            return time;
        }
        
        public int GetStamina()
        {
            // Starting at 100 caps the result: it returns the lowest stamina among uninjured
            // players, or 100 if no such player is lower or all players are injured.
            int temp = 100;
            foreach (Player footballer in TeamList)
            {
                if (!footballer.HasInjury && temp > footballer.Stamina)
                {
                    temp = footballer.Stamina;
                }
            }

            return temp;
        }
        
        public int GetNextStaminaRefreshPrice()
        {
            // The price tier is chosen by the number of refreshes already made, so it rises only
            // after IncrementStaminaRefreshCount.
            return Globals.Instance.Parms.RestoreTeamStaminaPrice.GetNextPrice(_staminaRefreshCount);
        }
        
        public void IncrementStaminaRefreshCount()
        {
            _staminaRefreshCount++;
        }
    }
}

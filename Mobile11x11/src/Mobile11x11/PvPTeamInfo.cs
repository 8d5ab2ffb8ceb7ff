/*
 * Builds the team data for a player-versus-player match in one of two ways. Init copies a Team
 * record's name, country, levels, tactic and kit colours into the base fields and picks league or
 * tournament type. InitFake copies the local team and renames it as an opponent. AddPlayer appends
 * to the list that Init creates, so call it only after Init.
 */
using System;
using selrizo.pvp;
using Selravex;
using Library11x11;
using Viewer;
using UnityEngine;

namespace Mobile11x11
{
    public class PvPTeamInfo : TeamInfo
    {
        public PvPTeamInfo ()
        {
        }

        public void Init(Team teamInfo)
        {
            _name =  teamInfo.name;
            _countryId = teamInfo.country_id;
            _managerLevel = teamInfo.manager_level;
            _vipLevel = teamInfo.vip_level;
            // Init starts from an empty player list and a blank kit; players are added afterwards
            // through AddPlayer.
            _list = new PlayerList();
            _kit = new KitInfo();
            _tactic = new Tactic((GeneralTactic)teamInfo.strategy.general_tactic,
                (AttackStyle)teamInfo.strategy.attack_style,
                (TacklingStyle)teamInfo.strategy.tackling_style);

            _kit.PrimaryColor = SelravexUtils.IntToColor(teamInfo.tshirt.primary_color);
            _kit.SecondaryColor = SelravexUtils.IntToColor(teamInfo.tshirt.secondary_color);
            _kit.ThirdColor = SelravexUtils.IntToColor(teamInfo.tshirt.ternary_color);
            _kit.Type = teamInfo.tshirt.type;
            _type = eMatchType.PVP_LEAGUE;

            // The league type is the default, and tournament replaces it whenever the global
            // tournament manager reports a tour as started.
            if (Singleton<Globals>.Instance.State.PvPTournamentManager.TourIsStarted)
            {
                _type = eMatchType.PVP_TOURNAMENT;
            }
        }

        public void InitFake()
        {
            InitFromInfo(Singleton<Globals>.Instance.State.Team);
            foreach (var player in TeamList)
            {
                // Every copied player is switched to the guest side so the copy can play against
                // the local team.
                player.TeamType = TeamType.GUEST;
            }

            _name = "Anti" + Singleton<Globals>.Instance.State.Team.UIName;

            _type = eMatchType.FAKE_PVP_LEAGUE;
        }

        public void AddPlayer(Player player)
        {
            _list.Add(player);
        }
    }
}

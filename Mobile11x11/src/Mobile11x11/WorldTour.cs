/*
 * Keeps the player's World Tour progress: the best medal per country, the tournaments created so
 * far and the zone last played. InitFromProfile rebuilds this from a detailed profile, restoring
 * medals first and then an unfinished tournament or, failing that, the latest open zone.
 * CreateTournament reuses one tournament object per country and makes it the last tournament,
 * which CurrentTournament and OpponentTeam read. EndTournament closes that tournament and picks
 * the zone again from medals and manager level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mobile11x11
{
    public class WorldTour
    {
        protected List<WTTournamentData> _currentTournaments;
        protected WTTournamentData _lastTournament;

        protected WTParmZone _lastZone;
        /// <summary>
        /// Best medal per country; SetMedal is the only method that writes to it.
        /// </summary>
        protected Dictionary<WTParmCountry, eMedal> _countryMedals;                

        public WorldTour()
        {
            _currentTournaments = new List<WTTournamentData>();
            _countryMedals = new Dictionary<WTParmCountry, eMedal>();
        }

        public void InitFromProfile(selrizo.DetailedProfile detailed)
        {
            var data = detailed.world_tour;
            //медальки
            foreach (var zone in data.zones)
            {
                foreach (var country in zone.country_progress)
                {
                    var countryId = country.coutryCode;
                    var parm = Globals.Instance.Parms.WorldTourParms.GetCountry(countryId);
                    SetMedal(parm, (eMedal)country.stage);
                }
            }

            if (data.tournament != null && !data.tournament.finished)
            {
                // Enum.Parse throws if the profile's zone string names no eWTZones member.
                var zone = (eWTZones)Enum.Parse(typeof(eWTZones), data.tournament.zone);
                _lastZone = Globals.Instance.Parms.WorldTourParms.GetZone(zone);
                var tmt = new WTTournamentData();                
                _currentTournaments.Add(tmt);
				// The tournament stays in the list even if InitTournament leaves it finished; it
				// only becomes the last tournament while still open.
				tmt.InitTournament(data.tournament);                
                //если не завершен
                if (!tmt.IsFinished)
                {
                    _lastTournament = tmt;
                }
            }
            else
            {
                // GetLatestZone counts gold medals through the global WorldTour state, so the
                // medal loop above must run before this call when that state is this object.
                _lastZone = Globals.Instance.Parms.WorldTourParms.GetLatestZone();
            }
        }

        public WTParmZone LastZone
        {
            get { return _lastZone; }
            set { _lastZone = value; }
        }

        public int GoldMedalsCount
        {
            get
            {
                var res = 0;
                foreach (var item in _countryMedals)
                {
                    if (item.Value == eMedal.E_MEDAL_GOLD)
                        res++;
                }

                return res;
            }
        }

        /// <summary>
        /// Counts gold medals inside a zone. A zone with sub-zones sums the recursive counts of its
        /// sub-zones instead of checking its own countries; for example, sub-zones holding 2 and 3
        /// golds give 5.
        /// </summary>
        public int ZoneGoldMedals(eWTZones zone)
        {
            var goldMedals = 0;
            var parm = Singleton<Globals>.Instance.Parms.WorldTourParms.GetZone(zone);

            if (parm.SubZones.Count <= 0)
            {
                foreach (var item in _countryMedals)
                {
                    if (item.Value == eMedal.E_MEDAL_GOLD && item.Key.Zone.ZoneType == zone)
                        goldMedals++;
                }    
            }
            else
            {
                foreach (var item in parm.SubZones)
                {
                    goldMedals += ZoneGoldMedals(item);
                }     
            }

            return goldMedals;
        }

        public eMedal CountryBestPrize(Country country)
        {
            return CountryBestPrize(country.Id);
        }

        /// <summary>
        /// Linear scan by CountryId; a country with no recorded medal gives E_MEDAL_NONE.
        /// </summary>
        public eMedal CountryBestPrize(int countryId)
        {
            foreach (var item in _countryMedals)
            {
                if (item.Key.CountryId == countryId)
                {
                    return item.Value;
                }
            }
            return eMedal.E_MEDAL_NONE;
        }

        public TournamentParticipant OpponentTeam
        {
            // Requires a last tournament; when there is none, LastTournament is null and this line
            // throws.
            get { return (TournamentParticipant)LastTournament.PlayerPod.GetOpponent(); }
        }

        public WTTournamentData CurrentTournament
        {
            get
            {
                if(LastTournament != null)
                {
                    Debug.Log("LastTournament != null");
                    // A lost or finished last tournament is not current, so callers get null in
                    // that case as well as when no tournament exists.
                    if(!LastTournament.IsLost && !LastTournament.IsFinished)
                        return LastTournament;
                    Debug.Log(string.Format("LastPlayerWon: {0} IsFinished {1}", LastTournament.LastPlayerWon, LastTournament.IsFinished));
                }

                return null;
            }
        }        

        public WTTournamentData LastTournament
        {
            get { return _lastTournament; }
        }

        public WTTournamentData CreateTournament(WTParmCountry country)
        {
            // Find returns the first tournament for this country, so each country keeps one reused
            // object.
            var tournament = _currentTournaments.Find(x => x.Country == country);

            if (tournament != null)
                Debug.Log(string.Format("Create Tournament: {0} {1}", tournament.IsFinished, tournament.IsLost));

            if (tournament == null)
            {
                tournament = new WTTournamentData();
                tournament.InitTournament(country);
                _currentTournaments.Add(tournament);
            }
            else if (tournament.IsFinished || tournament.IsLost)
            {
                // A finished or lost tournament is reset and re-initialised in place; an ongoing
                // one is returned unchanged and keeps its progress.
                tournament.Reset();
                tournament.InitTournament(country);
            }                

            // Creating or resuming a tournament also moves LastZone to that country's zone.
            LastZone = tournament.Country.Zone;

            _lastTournament = tournament;
            return tournament;
        }

        public void SetMedal(WTParmCountry country, eMedal medal)
        {
            // The first medal for a country is stored as given, even E_MEDAL_NONE. After that, a
            // medal other than NONE replaces the stored one only when the stored one is NONE or
            // has a larger enum value. A lower eMedal value therefore counts as better, and a
            // stored medal is never downgraded.
            if (!_countryMedals.ContainsKey(country))
                _countryMedals.Add(country, medal);
            //если заработали лучшую - сохраняем ее
            else if (medal != eMedal.E_MEDAL_NONE && (_countryMedals[country] == eMedal.E_MEDAL_NONE || _countryMedals[country] > medal))
                _countryMedals[country] = medal;
        }

        public eTourStage GetLastPassedStage(WTParmCountry country)
        {
            if (_countryMedals.ContainsKey(country))
            {
                var medal = _countryMedals[country];
                // Gold maps to E_FINAL, and so on down to eights mapping to E_EIGHTS; any other
                // medal, including E_MEDAL_NONE, gives E_UNDEFINED.
                switch (medal)
                {
                    case eMedal.E_MEDAL_GOLD:   return eTourStage.E_FINAL;
                    case eMedal.E_MEDAL_SILVER: return eTourStage.E_SEMI;
                    case eMedal.E_MEDAL_QUATER: return eTourStage.E_QUATER;
                    case eMedal.E_MEDAL_EIGHTS: return eTourStage.E_EIGHTS;
                    default:                    return eTourStage.E_UNDEFINED;
                }
            }

            return eTourStage.E_UNDEFINED;
        }

        public eMedal GetMedal(WTParmCountry country)
        {
            if (_countryMedals.ContainsKey(country))
                return _countryMedals[country];

            return eMedal.E_MEDAL_NONE;
        }

        public WTTournamentData GetTournamentBy(WTParmCountry country)
        {
            // Scans from the end, so if several tournaments exist for the country, the most
            // recently added one is returned.
            for (var i = _currentTournaments.Count - 1; i >= 0; i--)
            {
                if (_currentTournaments[i].Country == country)
                    return _currentTournaments[i];
            }
            
            return null;
        }

        public void EndTournament()
        {
            // A cup restored from the profile already over has no last tournament yet. The zone is
            // then chosen again from the current medals and manager level.
            if (LastTournament != null)
                LastTournament.EndTournament();
            _lastZone = Singleton<Globals>.Instance.Parms.WorldTourParms.GetLatestZone();
        }
    }
}

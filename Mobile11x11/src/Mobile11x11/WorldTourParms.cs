/*
 * Holds the World Tour configuration: zones containing countries, per-country stage lists with
 * prizes and skill summands, opponent teams with rosters, player templates and level progression.
 * WorldTourParms is the container with the lookups. After zones are added, SortZones orders them
 * by Required and then LockLevel, and GetLatestZone relies on that order to offer the first open
 * zone that still has gold medals to win. Several per-country lists are parallel to Stages by
 * index, and zone-level counts recurse into sub-zones through the global parms.
 */
using System;
using System.Collections.Generic;
using Library11x11;

namespace Mobile11x11
{
    public class ParmProgression
    {
        public ParmProgression() { }
        public int Level { get; set; }
        public float Skill { get; set; }
        public int Reward { get; set; }
        public int Boosters { get; set; }
    }

    public class ParmCountryTeam
    {
        public ParmCountryTeam() { } 
        public string Name { get; set; }
        public int Stage { get; set; }
        public int SkillSummand { get; set; }
        public int AdditionalSkillSummand { get; set; }
        public ParmTeam WorldTeam { get; set; }
    }

    public class ParmPlayer
    {
        public ParmPlayer()
        {
            Template = String.Empty;
            ParametrsWeights = new Dictionary<Skill, int>();
        }

        public string Template { get; set; }
        public Dictionary<Skill, int> ParametrsWeights { get; set; }
    }

    public class ParmTeamPlayer
    {
        public ParmTeamPlayer() { }

        public Positions Position { get; set; }
        public Positions CurrentPositionOnField { get; set; }
        public string FirstNameRus { get; set; }
        public string LastNameRus { get; set; }
        public string FirstNameEng { get; set; }
        public string LastNameEng { get; set; }        
        public int Number { get; set; }
        public int CountryID { get; set; }
        public float SkillMod { get; set; }
        public ParmPlayer PlayerParam { get; set; }
        public PlayerHead PlayerHead { get; set; }

        /// <summary>
        /// Builds a new PlayerHead from a YAML mapping. The seven shape keys are read without a
        /// null check and parsed with Int32.Parse, so a missing key or non-integer text throws. The
        /// three colour keys are optional and keep their default when GetText returns null.
        /// </summary>
        public void ParseHead(Selravex.Yaml.Mapping mapping)
        {
            PlayerHead = new PlayerHead();
            PlayerHead.Face = Int32.Parse(mapping.GetText("FaceShape").text);
            PlayerHead.Beard = Int32.Parse(mapping.GetText("FacialHairStyle").text);
            PlayerHead.Eyebrows = Int32.Parse(mapping.GetText("Brows").text);
            PlayerHead.Eyes = Int32.Parse(mapping.GetText("Eyes").text);
            PlayerHead.Mouth = Int32.Parse(mapping.GetText("Lips").text);
            PlayerHead.Hair = Int32.Parse(mapping.GetText("HairStyle").text);
            PlayerHead.Nose = Int32.Parse(mapping.GetText("Nose").text);

            var SkinColor = mapping.GetText("SkinColor");
            var Haircolor = mapping.GetText("HairColor");
            var BeardColor = mapping.GetText("FacialHairColor");

            if (SkinColor != null)
                PlayerHead.SkinColor = Int32.Parse(SkinColor.text);
            if (Haircolor != null)
                PlayerHead.HairColor = Int32.Parse(Haircolor.text);
            if (BeardColor != null)
                PlayerHead.BeardColor = Int32.Parse(BeardColor.text);
        }
    }

    public class ParmTeam
    {
        public ParmTeam()
        {
            Roster = new List<ParmTeamPlayer>();
        }

        public string Name { get; set; }
        public float ModSkill { get; set; }
        public UnityEngine.Color KitPrimaryColor { get; set; }
        public UnityEngine.Color KitSecondaryColor { get; set; }
        public int KitType { get; set; }
        public int CountryID { get; set; }
        public Tactic Tactic { get; set; }
        public List<ParmTeamPlayer> Roster { get; set; }       
    }

    public class WTParmGroup
    {
        public WTParmGroup()
        {
            Scoring = new List<int>();
            Prizes = new List<int>();
        }

        public int GroupCount { get; set; }
        public int PlayersInGroup { get; set; }
        public int Cycles { get; set; }
        public List<int> Scoring { get; set; }
        public List<int> Prizes { get; set; }
        public int WinnersInGroup { get; set; }
    }

    public class WTParmCountry
    {
        public WTParmCountry()
        {
            Stages      = new List<eTourStage>();
            StagesPrizeMod = new List<int>();
            StageSkillSummands = new List<int>();
            Teams       = new List<ParmCountryTeam>();
            TutorialWinRequirement = new List<int>();
        }

        public WTParmZone Zone { get; set; }
        public string Name { get; set; }
        public int CountryId { get; set; }
        public UnityEngine.Vector2 BtnPosition { get; set; }
        public int Skill { get; set; }
        public int Boosters { get; set; }
        /// <summary>
        /// StagesPrizeMod and TutorialWinRequirement are read at Stages.IndexOf(stage), so their
        /// entries must line up with Stages.
        /// </summary>
        public List<int> StagesPrizeMod { get; set; }
        public List<int> StageSkillSummands { get; set; }
        public List<int> TutorialWinRequirement { get; set; }
        public List<eTourStage> Stages { get; set; }
        public List<ParmCountryTeam> Teams { get; set; }
        public WTParmGroup Group { get; set; }

        public int FinalPrize
        {
            get { return GetStagePrize(eTourStage.E_FINAL); }
        }

        /// <summary>
        /// Sums the prizes of every stage ordered after the last passed stage, using eTourStage's
        /// underlying order. With a gold medal the last passed stage is E_FINAL, so only stages
        /// ordered after E_FINAL add to the total.
        /// </summary>
        public int AllStagesFinalPrize
        {
            get
            {                
                var lastPassedStage = Singleton<Globals>.Instance.State.WorldTour.GetLastPassedStage(this);
                var res = 0;
                foreach (var item in Stages)
                {
                	if (item > lastPassedStage)
				    {
                        var prize = GetStagePrize(item);
                        res += prize; 
                    }                       
                }
                return res;
            }
        }

        public float TournamentDifficulty
        {
            get
            {
                // The opponent's skill is the country's Skill plus the last StageSkillSummands
                // entry, so that list must not be empty.
                var result = Autobalance.getOutcomeProbabilities(Singleton<Globals>.Instance.State.Team.GetSkill(),
                    Skill + StageSkillSummands[StageSkillSummands.Count - 1], 0);

                // Dividing by win plus lose leaves draws out; for example, win 0.3 and lose 0.5
                // give 0.3 / 0.8 = 0.375.
                return (float)(result.winProbability / (result.winProbability + result.loseProbability));
            }
        }

        public bool IsTutorialWinRequirement(eTourStage stage)
        {
            // Returns true only when requirements exist, the stage is in Stages, and the team's
            // on-field level sum reaches the requirement at the same index. For example, with
            // Stages [E_EIGHTS, E_QUATER] and requirements [10, 20], asking about E_QUATER with a
            // sum of 25 compares 25 >= 20 and returns true.
            if (TutorialWinRequirement != null
                && TutorialWinRequirement.Count > 0 
                && Stages.Contains(stage) 
                && Utils.TeamOnFieldSumLevel() >= TutorialWinRequirement[Stages.IndexOf(stage)])
                return true;

            return false;
        }

        public int GetStagePrize(eTourStage stage)
        {
            // A stage not in Stages gives -1 here and a prize of 0.
            var index = Stages.IndexOf(stage);

            if (index >= 0)
                return GetStagePrize(index);

            return 0;
        }

        protected int GetStagePrize(int index)
        {
            // Indexes directly, so a StagesPrizeMod list shorter than Stages throws
            // ArgumentOutOfRangeException.
            return StagesPrizeMod[index];
        }

        public void Init()
        {

        }
    }

    public class WTParmZone
    {
        protected List<WTParmCountry> _countries;
        protected List<eWTZones> _subZones;

        public WTParmZone()
        {
            _countries = new List<WTParmCountry>();
            _subZones = new List<eWTZones>();
        }

        public eWTZones ZoneType { get; set; }
        public UnityEngine.Vector2 BtnPosition { get; set; }
        public int LockLevel { get; set; } //  На каком лвл.менеджера откроется регион
        public string MapTextureName { get; set; }
        public eWTInfoPosition InfoPosition { get; set; }
        public int Required { get; set; }
        public string Alias { get; set; }

        public List<WTParmCountry> Countries
        {
            get { return _countries; }
        }

        public List<eWTZones> SubZones
        {
            get { return _subZones; }
        }

        public int CountriesCount
        {
            get
            {
                // A zone with sub-zones adds up the country counts of each sub-zone, looked up
                // recursively in the global parms; otherwise it uses its own list. For example,
                // sub-zones with 4 and 6 countries give 10.
                if(_subZones != null && _subZones.Count > 0)
                {
                    var all = 0;
                    foreach (var item in _subZones)
                    {
                        all += Singleton<Globals>.Instance.Parms.WorldTourParms.GetZone(item).CountriesCount;
                    }
                    return all;
                }

                return _countries.Count;
            }
        }        
    }

    public class WorldTourParms
    {
        public WorldTourParms()
        {
            Progression = new List<ParmProgression>();
            Players     = new List<ParmPlayer>();
            Teams       = new List<ParmTeam>();
            Zones       = new List<WTParmZone>();
            SubZones    = new List<eWTZones>();
        }

        public List<WTParmZone> Zones { get;  set; }
        public List<eWTZones> SubZones { get; set; }
        public List<ParmTeam> Teams { get; set; }
        public List<ParmPlayer> Players { get; set; }
        public List<ParmProgression> Progression { get; set; }

        /// <summary>
        /// Returns the first zone in list order that is unlocked at the current manager level and
        /// has fewer gold medals than its own country count, or null when every open zone is
        /// complete. For example, at level 3 a zone with 5 countries and 5 golds is skipped, and a
        /// zone with 4 countries, 1 gold and LockLevel 3 is returned.
        /// </summary>
        public WTParmZone GetLatestZone()
        {
            var lvl = Singleton<Globals>.Instance.State.ManagerLevel;
            for (var i = 0; i < Zones.Count; i++)
                if (Zones[i].Countries.Count > Singleton<Globals>.Instance.State.WorldTour.ZoneGoldMedals(Zones[i].ZoneType) && Zones[i].LockLevel <= lvl)
                    return Zones[i];

            return null;
        }

        /// <summary>
        /// This and the other Find-based lookups return the first match, or null when nothing
        /// matches or the list is null.
        /// </summary>
        public WTParmZone GetZone(eWTZones zone)
        {
            return Zones != null ? Zones.Find(z => z.ZoneType == zone) : null;
        }

        public ParmTeam GetTeam(string name)
        {
            return Teams != null ? Teams.Find(t => t.Name == name) : null;
        }

        public WTParmCountry GetCountry(int id)
        {
            // Searches only each zone's own Countries, in zone order; the first zone holding the
            // id wins.
            foreach (var item in Zones)
            {
                var res = item.Countries.Find(c => c.CountryId == id);
                if (res != null)
                    return res;
            }

            return null;
        }

        public ParmPlayer GetPlayer(string template)
        {
            return Players != null ? Players.Find(p => p.Template == template) : null;
        }

        public void AddZone(WTParmZone zone)
        {
            Zones.Add(zone);
        }

        public ParmTeam AddTeam(string name, float modSkill, int countryId, int kitType, UnityEngine.Color kitColor0, UnityEngine.Color kitColor1, Tactic tactic)
        {
            var t = new ParmTeam();
            t.Name = name;
            t.ModSkill = modSkill;
            t.KitType = kitType;
            t.KitPrimaryColor = kitColor0;
            t.KitSecondaryColor = kitColor1;
            t.CountryID = countryId;
            t.Tactic = tactic;

            // The stored instance is returned, so later changes to it, such as filling Roster,
            // show through Teams.
            Teams.Add(t);
            return t;
        }

        
        public void AddPlayers(string template, Dictionary<Skill, int> Skills)
        {
            var p = new ParmPlayer();
            p.Template = template;
            // The dictionary is stored by reference, not copied.
            p.ParametrsWeights = Skills;

            Players.Add(p);
        }

        public void SortZones()
        {
            // List.Sort is not stable, so zones equal in both Required and LockLevel may end up in
            // any order.
            Zones.Sort(ZonesComparer);
        }

        private int ZonesComparer(WTParmZone a, WTParmZone b)
        {
            // Sorts ascending by Required; ties fall back to ascending LockLevel.
            var val = a.Required.CompareTo(b.Required);
            if (val == 0)
                val = a.LockLevel.CompareTo(b.LockLevel);
            
            return val;
        }

        public void FillSubZones()
        {
            // Appends every zone's sub-zones without clearing SubZones first, so calling this
            // twice lists each sub-zone twice.
            foreach (var zone in Zones)
            {
                if (zone.SubZones.Count > 0)
                {
                    foreach (var sub in zone.SubZones)
                    {
                        SubZones.Add(sub);
                    }
                }
            }
        }

        public WTParmZone GetSubZoneHolder(eWTZones zone)
        {
            foreach (var item in Zones)
            {
                // Returns the first zone that lists the given zone as a sub-zone, or null when no
                // zone contains it.
                if (item.SubZones.Contains(zone))
                    return item;
            }

            return null;
        }
    }
}

// Part of the game server stand-in: the parameter data the answers are computed from, read from
// the client's own YAML under Assets/Parameters (buildings, stadium parts, builders, manager levels,
// countries, players' starting level; the championship, world tour, PvP leagues and tournaments,
// alliances); the other sections are read on first use (Section).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using YamlDotNet.Serialization;

namespace GameServer
{
    public class GameData
    {
        public readonly List<Dictionary<object, object>> Buildings;
        public readonly List<Dictionary<object, object>> StadiumParts;
        public readonly List<object> BuildersAtOnce;
        public readonly List<Dictionary<object, object>> ManagerLevels;
        public readonly List<Dictionary<object, object>> Countries;
        public readonly int TeamLevel;
        private readonly string _dir;
        private readonly Dictionary<string, Dictionary<object, object>> _sections = new Dictionary<string, Dictionary<object, object>>();
        // Matches and alliances (Championship.cs, WorldTour.cs, Pvp.cs, PvpTournaments.cs, Alliances.cs).
        public readonly Dictionary<object, object> Championship;
        public readonly List<Dictionary<object, object>> WorldTourZones;
        public readonly List<Dictionary<object, object>> Leagues;
        public readonly List<Dictionary<object, object>> PvpTournaments;
        public readonly int LeavePvpTourMinutes;
        public readonly Dictionary<object, object> Alliance;

        public GameData(string assetsRoot)
        {
            string dir = _dir = Path.Combine(assetsRoot, "Parameters");
            Buildings = Maps(Read(dir, "Buildings")["Buildings"]);
            StadiumParts = Maps(Read(dir, "StadiumUpgrades")["StadiumUpgrades"]);
            BuildersAtOnce = (List<object>)Map(Map(Read(dir, "Specialists")["Specialists"])["Builder"])["BuildingsAtTheSameTime"];
            ManagerLevels = Maps(Read(dir, "ManagerProgress")["Levels"]);
            Countries = Maps(Read(dir, "Countries")["Countries"]);
            TeamLevel = Int(Map(Read(dir, "PlayersProgress")["Initial"]), "TeamLevel");
            Championship = Map(Read(dir, "ChampionshipParms")["Championship"]);
            WorldTourZones = Maps(Maps(Read(dir, "WorldTourParms")["WorldTour"])[0]["Zones"]);
            Dictionary<object, object> leagues = Map(Read(dir, "LeaguesInfo")["Pvpyaml"]);
            Leagues = Maps(leagues["Leagues"]);
            Dictionary<object, object> tours = Read(dir, "PvPTourParms");
            PvpTournaments = Maps(tours["PvpTournaments"]);
            LeavePvpTourMinutes = Int(tours, "LeavePvPTourMinutes");
            Alliance = Map(Read(dir, "Alliance")["Alliance"]);
        }

        /// <summary>The root mapping of a parameter file (Parameters/NAME.yaml), read once.</summary>
        public Dictionary<object, object> Section(string name)
        {
            if (!_sections.TryGetValue(name, out Dictionary<object, object> root))
                _sections[name] = root = Read(_dir, name);
            return root;
        }

        /// <summary>A mapping found by its path of keys from a file's root.</summary>
        public Dictionary<object, object> Section(string name, params string[] path)
        {
            Dictionary<object, object> map = Section(name);
            foreach (string key in path)
                map = Map(map[key]);
            return map;
        }

        public Dictionary<object, object> Building(int id)
        {
            return Buildings.Find(b => Int(b, "Id") == id);
        }

        public Dictionary<object, object> StadiumPart(int id)
        {
            return StadiumParts.Find(p => Int(p, "Id") == id);
        }

        /// <summary>The parameters of a building's (or stadium part's) level; null past the last.</summary>
        public static Dictionary<object, object> Level(Dictionary<object, object> building, int level)
        {
            return Maps(building["Upgrades"]).Find(u => Int(u, "Level") == level);
        }

        /// <summary>A number of a level: its own key, or an entry of its Properties list.</summary>
        public static int Int(Dictionary<object, object> map, string key)
        {
            if (map.TryGetValue(key, out object v))
                return int.Parse(v.ToString(), CultureInfo.InvariantCulture);
            if (map.TryGetValue("Properties", out object props))
                foreach (Dictionary<object, object> p in Maps(props))
                    if (p.ContainsKey(key))
                        return Int(p, key);
            return 0;
        }

        public static double Number(Dictionary<object, object> map, string key)
        {
            return map.TryGetValue(key, out object v) ? double.Parse(v.ToString(), CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>A list of numbers (a YAML sequence of scalars).</summary>
        public static List<double> Numbers(object seq)
        {
            List<double> list = new List<double>();
            if (seq is List<object> items)
                foreach (object o in items)
                    list.Add(double.Parse(o.ToString(), CultureInfo.InvariantCulture));
            return list;
        }

        /// <summary>The entry <paramref name="index"/> of a list, or its last entry past the end.</summary>
        public static double At(List<double> list, int index)
        {
            return list[Math.Max(0, Math.Min(index, list.Count - 1))];
        }

        public static string Text(Dictionary<object, object> map, string key)
        {
            return map.TryGetValue(key, out object v) ? v.ToString() : null;
        }

        public static List<Dictionary<object, object>> Maps(object seq)
        {
            List<Dictionary<object, object>> list = new List<Dictionary<object, object>>();
            if (seq is List<object> items)
                foreach (object o in items)
                    list.Add(Map(o));
            return list;
        }

        public static Dictionary<object, object> Map(object o)
        {
            return (Dictionary<object, object>)o;
        }

        private static Dictionary<object, object> Read(string dir, string name)
        {
            return new Deserializer().Deserialize<Dictionary<object, object>>(File.ReadAllText(Path.Combine(dir, name + ".yaml")));
        }
    }
}

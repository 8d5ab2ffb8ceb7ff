// Part of the game server stand-in: buildings and stadium parts (build, get_building_resource).
// Prices, times, dependencies, capacities and production come from Assets/Parameters
// (Buildings.yaml, StadiumUpgrades.yaml, Specialists.yaml); an upgrade holds one builder until it ends.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameService
    {
        /// <summary>
        /// build: Build starts the next level of a building or stadium part, charged and checked
        /// against the parameters and the free builders; Boost ends the one in progress for
        /// boosters. The reply is a LevelUpResponse (end_time in seconds, 0 when done).
        /// </summary>
        private object Build(Account a, selrizo.BuildRequest request)
        {
            Dictionary<object, object> parm = Data.Building(request.building_id);
            Dictionary<object, object> part = parm == null ? Data.StadiumPart(request.building_id) : null;
            if (parm == null && part == null)
                return new Refusal(selrizo.BuildErrorCode.UNKNOWN_BUILDING);
            selrizo.Building b = a.Detailed.buildings.Find(x => x.id == request.building_id);
            if (b == null)
                a.Detailed.buildings.Add(b = new selrizo.Building { id = request.building_id });
            if (request.type == selrizo.BuildType.Boost)
                return FinishNow(a, b);
            if (request.type != selrizo.BuildType.Build)
                return new Refusal(selrizo.BuildErrorCode.UNKNOWN_REQUEST_TYPE);
            if (b.build_finish_time != 0)
                return new Refusal(selrizo.BuildErrorCode.BUILDING_ALREADY_IN_PROGRESS);
            int builders = Convert.ToInt32(Data.BuildersAtOnce[Math.Min(SpecialistLevel(a, "BUILDER"), Data.BuildersAtOnce.Count) - 1]);
            if (a.Detailed.buildings.FindAll(x => x.build_finish_time != 0).Count >= builders)
                return new Refusal(selrizo.BuildErrorCode.NOT_ENOUGH_BUILDERS);
            Dictionary<object, object> next = GameData.Level(parm ?? part, b.level + 1);
            if (next == null)
                return new Refusal(selrizo.CommonError.MAX_LEVEL);
            if (a.Club.manager_level < GameData.Int(next, "ManagerLevel"))
                return new Refusal(selrizo.CommonError.LOW_MANAGER_LEVEL);
            long money, xp = 0, seconds;
            if (parm != null)
            {
                foreach (Dictionary<object, object> dep in GameData.Maps(next.TryGetValue("Dependencies", out object deps) ? deps : null))
                {
                    if (a.Club.manager_level < GameData.Int(dep, "ManagerLevel"))
                        return new Refusal(selrizo.CommonError.LOW_MANAGER_LEVEL);
                    string type = GameData.Text(dep, "Building");
                    if (type != null && BuildingLevel(a, type) < GameData.Int(dep, "Level"))
                        return new Refusal(selrizo.CommonError.NOT_ENOUGH_BUILDING_LEVEL);
                }
                money = GameData.Int(next, "Money");
                xp = GameData.Int(next, "Experience");
                seconds = GameData.Int(next, "ConstructionTime");
            }
            else
            {
                if (BuildingLevel(a, "STADIUM") < GameData.Int(part, "StadiumLevel"))
                    return new Refusal(selrizo.BuildErrorCode.LOW_STADIUM_LEVEL);
                money = GameData.Int(next, "Price");
                seconds = GameData.Int(next, "Cooldown");
            }
            if (a.Club.money < money)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_MONEY);
            if (a.Club.xp < xp)
                return new Refusal(selrizo.CommonError.LOW_XP);
            a.Club.money -= money;
            a.Club.xp -= xp;
            int level = b.level + 1;
            if (seconds > 0)
                b.build_finish_time = Now + seconds * 1000;
            else
                Complete(a, b);
            return new selrizo.LevelUpResponse { id = b.id, level = level, end_time = b.build_finish_time / 1000 };
        }

        /// <summary>Ends an upgrade in progress at once, for the boosters its time left costs.</summary>
        private object FinishNow(Account a, selrizo.Building b)
        {
            if (b.build_finish_time == 0)
                return new Refusal(selrizo.BuildErrorCode.BUILDING_NOT_IN_PROGRESS);
            long cost = BoostCost((b.build_finish_time - Now) / 1000.0);
            if (a.Club.boosters < cost)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            a.Club.boosters -= cost;
            Complete(a, b);
            return new selrizo.LevelUpResponse { id = b.id, level = b.level, end_time = 0 };
        }

        /// <summary>Boosters that end a wait of <paramref name="seconds"/>: floor(1 + 2·minutes^0.6), as the client prices it.</summary>
        public static long BoostCost(double seconds)
        {
            return (long)Math.Floor(1 + 2 * Math.Pow(Math.Max(seconds, 0) / 60, 0.6));
        }

        /// <summary>
        /// get_building_resource: empties a producing building. Its store grows by the level's
        /// ProductPerHour* since it was last emptied, up to the level's Capacity*.
        /// </summary>
        private object WithdrawResource(Account a, common.Int32 buildingId)
        {
            selrizo.Building b = a.Detailed.buildings.Find(x => x.id == buildingId.value);
            Dictionary<object, object> parm = Data.Building(buildingId.value);
            Dictionary<object, object> level = b == null || parm == null ? null : GameData.Level(parm, b.level);
            if (level == null || b.level == 0)
                return new Refusal(selrizo.BuildErrorCode.UNKNOWN_BUILDING);
            Produced(a, b);
            selrizo.ResourceType type;
            long delta;
            if (GameData.Int(level, "ProductPerHourMoney") > 0) { type = selrizo.ResourceType.MONEY; delta = b.available_money; a.Club.money += delta; }
            else if (GameData.Int(level, "ProductPerHourXP") > 0) { type = selrizo.ResourceType.XP; delta = b.available_xp; a.Club.xp += delta; }
            else if (GameData.Int(level, "ProductPerHourUnionPoints") > 0) { type = selrizo.ResourceType.UNION_POINTS; delta = b.available_union_points; a.Club.union_points += delta; }
            else
                return new Refusal(selrizo.BuildErrorCode.NO_CONFIGURED_RESOURCES);
            b.available_money = b.available_xp = b.available_union_points = 0;
            Did(a, "COLLECT_" + type, delta);
            a.CollectedAt[b.id] = Now;
            long total = type == selrizo.ResourceType.MONEY ? a.Club.money : type == selrizo.ResourceType.XP ? a.Club.xp : a.Club.union_points;
            return new selrizo.WithdrawBuildingResource { building_id = b.id, resource_type = type, resource = new selrizo.Int64ValueAndDelta { value = total, delta = delta } };
        }

        /// <summary>Brings the profile up to now: ends the upgrades whose time is over and fills the stores.</summary>
        private void Settle(Account a)
        {
            long now = Now;
            SettleSquad(a);
            foreach (selrizo.Building b in a.Detailed.buildings)
            {
                if (b.build_finish_time != 0 && b.build_finish_time <= now)
                    Complete(a, b);
                Produced(a, b);
            }
        }

        private void Complete(Account a, selrizo.Building b)
        {
            b.level++;
            // A building's new level brings the manager its experience, as the client counts it.
            Dictionary<object, object> parm = Data.Building(b.id);
            if (parm != null)
                AddManagerXp(a, GameData.Int(GameData.Level(parm, b.level), "ManagerExperience"));
            Dictionary<object, object> part = Data.StadiumPart(b.id);
            if (part != null)
                a.Club.fans += GameData.Int(GameData.Level(part, b.level), "Fans");
            // It produces from the end of its upgrade (now when it is ended early).
            a.CollectedAt[b.id] = b.build_finish_time != 0 && b.build_finish_time < Now ? b.build_finish_time : Now;
            b.build_finish_time = 0;
        }

        /// <summary>Sets what a building holds: production since it was last emptied, capped by its capacity.</summary>
        private void Produced(Account a, selrizo.Building b)
        {
            Dictionary<object, object> parm = Data.Building(b.id);
            Dictionary<object, object> level = parm == null || b.level == 0 ? null : GameData.Level(parm, b.level);
            if (level == null)
                return;
            if (!a.CollectedAt.TryGetValue(b.id, out long since))
                a.CollectedAt[b.id] = since = Now;
            double hours = (Now - since) / 3600000.0;
            b.available_money = Math.Min(GameData.Int(level, "CapacityMoney"), (long)(GameData.Int(level, "ProductPerHourMoney") * hours));
            b.available_xp = Math.Min(GameData.Int(level, "CapacityExperience"), (long)(GameData.Int(level, "ProductPerHourXP") * hours));
            b.available_union_points = Math.Min(GameData.Int(level, "CapacityUnionPoints"), (long)(GameData.Int(level, "ProductPerHourUnionPoints") * hours));
        }

        /// <summary>The highest level among the club's buildings of a type (0 when none stands).</summary>
        private int BuildingLevel(Account a, string type)
        {
            int level = 0;
            foreach (selrizo.Building b in a.Detailed.buildings)
            {
                Dictionary<object, object> parm = Data.Building(b.id);
                if (parm != null && GameData.Text(parm, "Type") == type)
                    level = Math.Max(level, b.level);
            }
            return level;
        }

        private static int SpecialistLevel(Account a, string name)
        {
            selrizo.Specialist s = a.Detailed.specialists.Find(x => x.name == name);
            return s != null ? s.level : 1;
        }
    }
}

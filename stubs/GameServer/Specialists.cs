// Part of the game server stand-in: hiring specialists (purchase_specialist). The price in boosters
// and the VIP rank of each level come from Specialists.yaml (lists indexed by level, from level 1);
// the tutorial's TRANSFER_GIVE_BOOSTERS gives the price of the scout's next level (GameService.cs).
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameService
    {
        /// <summary>purchase_specialist: the specialist's next level, for its boosters, at the VIP rank it needs.</summary>
        private object PurchaseSpecialist(Account a, selrizo.PurchaseSpecialist request)
        {
            string name = request.specialist.ToString();
            selrizo.Specialist s = a.Detailed.specialists.Find(x => x.name == name);
            Dictionary<object, object> parm = SpecialistParams(name);
            if (s == null || parm == null)
                return new Refusal(selrizo.RejectedReason.COULD_NOT_FIND_SPECIALIST);
            List<double> prices = GameData.Numbers(GameData.Map(parm["Prices"])["Boosters"]);
            List<double> ranks = GameData.Numbers(GameData.Map(parm["Thresholds"])["VipRanks"]);
            int next = s.level + 1;
            if (next > prices.Count)
                return new Refusal(selrizo.CommonError.MAX_LEVEL);
            if (a.Club.vip_level < GameData.At(ranks, next - 1))
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_VIP_LEVEL);
            long price = NextLevelPrice(s);
            if (a.Club.boosters < price)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            a.Club.boosters -= price;
            s.level = next;
            return new selrizo.PurchaseSpecialist { specialist = request.specialist, boosters = new selrizo.Int64ValueAndDelta { value = a.Club.boosters, delta = -price } };
        }

        /// <summary>The boosters of a specialist's next level (0 past the last), as the client prices it.</summary>
        private long NextLevelPrice(selrizo.Specialist s)
        {
            List<double> prices = GameData.Numbers(GameData.Map(SpecialistParams(s.name)["Prices"])["Boosters"]);
            return s.level < prices.Count ? (long)prices[s.level] : 0;
        }
    }
}

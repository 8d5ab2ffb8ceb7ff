// Part of the game server stand-in: the transfer market (init_transfers, generate_transfers,
// purchase_transfer). The market opens with the dependencies of TransferInfo.yaml, lists as many
// players as the scout's TransferListLength (Specialists.yaml; none before the scout is hired), is
// drawn anew each day and on a paid refresh (RefreshPrices, by the day's refreshes); its players are
// around the squad's level.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameService
    {
        private static readonly selrizo.Position[] MarketPositions =
        {
            selrizo.Position.GK, selrizo.Position.LD, selrizo.Position.CD, selrizo.Position.CD, selrizo.Position.RD,
            selrizo.Position.LM, selrizo.Position.CM, selrizo.Position.CM, selrizo.Position.RM,
            selrizo.Position.LF, selrizo.Position.CF, selrizo.Position.RF,
        };

        private Dictionary<object, object> TransferInfo { get { return Data.Section("TransferInfo", "Transfersyaml"); } }

        /// <summary>init_transfers: the market, drawn anew when it is empty or its time is over.</summary>
        private object InitTransfers(Account a, common.NullDTO request)
        {
            Refusal closed = Unmet(a, TransferInfo["Dependencies"]);
            if (closed != null)
                return closed;
            selrizo.Transfer t = a.Detailed.transfer;
            if (t.kickers.Count == 0 || t.transfer_meta.update_time <= Now)
                NewMarket(a);
            return t;
        }

        /// <summary>generate_transfers: a new market when its time is over, or at once for the day's next refresh price.</summary>
        private object GenerateTransfers(Account a, selrizo.GenerateTransfer request)
        {
            Refusal closed = Unmet(a, TransferInfo["Dependencies"]);
            if (closed != null)
                return closed;
            selrizo.TransferMeta meta = a.Detailed.transfer.transfer_meta;
            if (request.boosters)
            {
                long price = (long)GameData.At(GameData.Numbers(TransferInfo["RefreshPrices"]), meta.quantity);
                if (a.Club.boosters < price)
                    return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
                ChargeBoosters(a, price);
                meta.quantity++;
                NewMarket(a);
            }
            else if (meta.update_time <= Now + 5000)
                NewMarket(a);
            return a.Detailed.transfer;
        }

        /// <summary>purchase_transfer: a market player joins the squad for his price, while the squad has a free place.</summary>
        private object PurchaseTransfer(Account a, common.Int32 slot)
        {
            Refusal closed = Unmet(a, TransferInfo["Dependencies"]);
            if (closed != null)
                return closed;
            selrizo.TransferKicker offer = a.Detailed.transfer.kickers.Find(x => x.id == slot.value);
            if (offer == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            if (a.Detailed.kickers.Count >= MaxSquad(a))
                return new Refusal((int)selrizo.RejectedReason.BAD_REQUEST, "squad_full");
            if (offer.price_type == selrizo.ResourceType.BOOSTERS)
            {
                if (a.Club.boosters < offer.price)
                    return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
                a.Club.boosters -= offer.price;
            }
            else
            {
                if (a.Club.money < offer.price)
                    return new Refusal(selrizo.CommonError.NOT_ENOUGH_MONEY);
                a.Club.money -= offer.price;
            }
            a.Detailed.transfer.kickers.Remove(offer);
            selrizo.Kicker k = offer.kicker;
            k.id = 1;
            foreach (selrizo.Kicker x in a.Detailed.kickers)
                k.id = Math.Max(k.id, x.id + 1);
            for (k.number = 1; a.Detailed.kickers.Exists(x => x.number == k.number); k.number++) { }
            a.Detailed.kickers.Add(k);
            Did(a, "TRANSFER", 1);
            return new selrizo.PurchaseKicker
            {
                id = offer.id,
                kicker = k,
                currency_type = offer.price_type,
                currency = new selrizo.Int64ValueAndDelta { value = Balance(a, offer.price_type), delta = -offer.price },
            };
        }

        /// <summary>Draws the market: players of the squad's average level ±1, some rare; until the day's end.</summary>
        private void NewMarket(Account a)
        {
            selrizo.Transfer t = a.Detailed.transfer;
            t.kickers.Clear();
            Random random = new Random(unchecked((int)(a.Profile.short_profile.profile_id * 7919 + Now)));
            int level = Data.TeamLevel;
            if (a.Detailed.kickers.Count > 0)
            {
                double sum = 0;
                foreach (selrizo.Kicker k in a.Detailed.kickers)
                    sum += k.level;
                level = (int)Math.Round(sum / a.Detailed.kickers.Count);
            }
            List<Dictionary<object, object>> countries = Data.Countries.FindAll(c => GameData.Text(c, "UserCanSelect") == "true");
            List<Dictionary<object, object>> rarities = GameData.Maps(Progress["RarePlayers"]);
            int count = SpecialistValue(a, "SCOUT", "TransferListLength");
            for (int i = 0; i < count; i++)
            {
                int country = countries.Count > 0 ? GameData.Int(countries[random.Next(countries.Count)], "id") : a.Club.country_id;
                // A market player goes by his slot's id; he gets the squad's next id and number when bought.
                selrizo.Kicker k = NewKicker(random, i + 1, MarketPositions[random.Next(MarketPositions.Length)], country);
                k.level = Math.Max(1, level + random.Next(-1, 2));
                k.talent = random.Next(1, 4);
                int roll = random.Next(100);
                k.rarity = Math.Min(rarities.Count - 1, roll < 70 ? 0 : roll < 88 ? 1 : roll < 96 ? 2 : 3);
                int extra = 2 * (k.level - 1) + GameData.Int(rarities[k.rarity], "ExtraPoints");
                if (k.position == selrizo.Position.GK)
                    k.skill.reaction += extra;
                else
                    k.skill.passing += extra;
                k.price = KickerValue(k);
                bool rare = k.rarity >= 2;
                t.kickers.Add(new selrizo.TransferKicker
                {
                    id = i + 1,
                    kicker = k,
                    price = rare ? 10 * k.rarity + k.level : 2 * k.price,
                    price_type = rare ? selrizo.ResourceType.BOOSTERS : selrizo.ResourceType.MONEY,
                });
            }
            t.transfer_meta.update_time = a.DailyResetAt;
        }

        /// <summary>What a player is worth (his sale price): 1000 a level and 5 money for each XP his trainings cost.</summary>
        private long KickerValue(selrizo.Kicker k)
        {
            long xp = 0;
            for (int level = 1; level < k.level; level++)
            {
                Dictionary<object, object> threshold = Threshold(level);
                if (threshold != null)
                    xp += RoundDown3(GameData.Int(threshold, "Experience") * Math.Pow(GameData.Number(Progress, "TrainDiscountForTalent"), k.talent - 1));
            }
            return 1000L * k.level + 5 * xp;
        }

        /// <summary>The first dependency the club does not meet ({Building, Level, ManagerLevel}) as a refusal; null when all are met.</summary>
        private Refusal Unmet(Account a, object dependencies)
        {
            foreach (Dictionary<object, object> dep in GameData.Maps(dependencies))
            {
                if (a.Club.manager_level < GameData.Int(dep, "ManagerLevel"))
                    return new Refusal(selrizo.CommonError.LOW_MANAGER_LEVEL);
                string type = GameData.Text(dep, "Building");
                if (type != null && BuildingLevel(a, type) < GameData.Int(dep, "Level"))
                    return new Refusal(selrizo.CommonError.NOT_ENOUGH_BUILDING_LEVEL);
            }
            return null;
        }
    }
}

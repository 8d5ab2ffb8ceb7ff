// Part of the game server stand-in: the club's balances (exchange_boosters, purchase_nickname,
// temp_season_reward) and the pushes that change them: "boosters" (BoostersChange, the absolute
// count), "subscription" (PaymentBoostersChange: boosters that count towards the VIP rank) and
// "income" (Income: a gift, an offer's award or a temporary season reward). Exchange prices come
// from ResourcePrices.yaml, VIP ranks from VipRanks.yaml, manager levels from ManagerProgress.yaml.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameService
    {
        public const string BoostersPush = "boosters", SubscriptionPush = "subscription", IncomePush = "income";
        public const long NicknamePrice = 300;
        public const string TempSeasonReward = "temp_season_reward";

        /// <summary>Takes boosters and tells the client the new count.</summary>
        private void ChargeBoosters(Account a, long cost)
        {
            a.Club.boosters -= cost;
            if (cost != 0)
                a.Send(BoostersPush, new selrizo.BoostersChange { boosters = a.Club.boosters, delta = -cost });
        }

        /// <summary>
        /// exchange_boosters: boosters buy the missing money, XP or union points; the price is the
        /// manager level's ratio × the amount, raised by log10(price) - 1 for large prices, as the
        /// client prices it.
        /// </summary>
        private object ExchangeBoosters(Account a, selrizo.ExchangeBoosters request)
        {
            string key = request.type == selrizo.ResourceType.MONEY ? "BoostersForOneGold"
                : request.type == selrizo.ResourceType.XP ? "BoostersForOneExp"
                : request.type == selrizo.ResourceType.UNION_POINTS ? "BoostersForOneUnionPoint" : null;
            if (key == null || request.currency <= 0)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            List<double> ratios = GameData.Numbers(Data.Section("ResourcePrices", "Prices", key)["ManagerLevels"]);
            // The ratios are keyed by manager level from 1, and the level is capped at Count.
            float ratio = (float)ratios[Math.Min(a.Club.manager_level, ratios.Count) - 1];
            long cost = Math.Max(1, (int)(ratio * request.currency));
            cost = (int)(cost * Math.Max(Math.Log10(cost) - 1, 1));
            if (a.Club.boosters < cost)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            a.Club.boosters -= cost;
            Add(a, request.type, request.currency);
            return new selrizo.BoostersChange { boosters = a.Club.boosters, delta = -cost };
        }

        /// <summary>purchase_nickname: a new club name (and country); the first rename is free, the next ones cost 300 boosters.</summary>
        private object PurchaseNickname(Account a, selrizo.UpdateCommonInfo request)
        {
            string name = (request.display_name ?? string.Empty).Trim();
            if (name.Length == 0)
                return new Refusal(selrizo.CommonError.TOO_SHORT_STRING);
            if (name.Length > MaxNameLength)
                return new Refusal(selrizo.CommonError.TOO_LONG_STRING);
            if (a.Club.nicknameCount > 0)
            {
                if (a.Club.boosters < NicknamePrice)
                    return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
                ChargeBoosters(a, NicknamePrice);
            }
            a.Club.nicknameCount++;
            a.Detailed.display_name = name;
            if (request.country_id > 0)
                a.Club.country_id = request.country_id;
            return request;
        }

        /// <summary>
        /// Pushes an Income to the user of a login: a gift ("admin"), an offer's award ("tapjoy"),
        /// credited at once, or a temporary season reward, credited when the client confirms it
        /// with temp_season_reward. False when the login is unknown.
        /// </summary>
        public bool Income(string login, selrizo.ResourceType type, long amount, string initiator)
        {
            lock (_sfs.Sync)
            {
                Account a;
                if (!_accounts.TryGetValue(login, out a))
                    return false;
                selrizo.Income income = new selrizo.Income { type = type, initiator = initiator, currency = new selrizo.Int64ValueAndDelta { delta = amount } };
                if (initiator == TempSeasonReward)
                    a.PendingReward = income;
                else
                    Add(a, type, amount);
                income.currency.value = Balance(a, type) + (initiator == TempSeasonReward ? amount : 0);
                a.Send(IncomePush, income);
                return true;
            }
        }

        /// <summary>A day's offer of the first pack of a promo of Promo.yaml, with no players yet.</summary>
        private selrizo.KickersPromoDetails PromoDetails(string promo)
        {
            Dictionary<object, object> item = GameData.Maps(Data.Section("Promo", "Promo", promo)["Items"])[0];
            return new selrizo.KickersPromoDetails { pack_id = GameData.Int(item, "PackID"), end_time = Now + 24L * 3600 * 1000 };
        }

        /// <summary>
        /// Offers the user of a login the mini pack of Promo.yaml (a player of the club's country and
        /// resources, for a day); the client hears of it with the profile of its next login. False
        /// when the login is unknown.
        /// </summary>
        public bool OfferMiniPack(string login)
        {
            lock (_sfs.Sync)
            {
                Account a;
                if (!_accounts.TryGetValue(login, out a))
                    return false;
                selrizo.KickersPromoDetails details = PromoDetails("MINIPACK");
                details.kickers.Add(NewKicker(new Random(unchecked((int)Now)), 1000, selrizo.Position.CF, a.Club.country_id > 0 ? a.Club.country_id : 1));
                a.Detailed.login_notifications.promo_notification = new selrizo.PromoNotification { mini_pack = new selrizo.KickersPromo { details = details } };
                return true;
            }
        }

        /// <summary>
        /// Offers the user of a login the starter pack of Promo.yaml (three players of the club's country, a
        /// keeper, a defender and a forward, and resources, for a day), beside any other offer; the client
        /// hears of it with the profile of its next login. False when the login is unknown.
        /// </summary>
        public bool OfferStarterPack(string login)
        {
            lock (_sfs.Sync)
            {
                Account a;
                if (!_accounts.TryGetValue(login, out a))
                    return false;
                selrizo.KickersPromoDetails details = PromoDetails("THREE_KICKERS");
                Random random = new Random(unchecked((int)Now));
                foreach (selrizo.Position position in new[] { selrizo.Position.GK, selrizo.Position.CD, selrizo.Position.CF })
                    details.kickers.Add(NewKicker(random, 1001 + details.kickers.Count, position, a.Club.country_id > 0 ? a.Club.country_id : 1));
                selrizo.LoginNotifications notifications = a.Detailed.login_notifications;
                notifications.promo_notification = notifications.promo_notification ?? new selrizo.PromoNotification();
                notifications.promo_notification.three_kickers = new selrizo.KickersPromo { details = details };
                return true;
            }
        }

        /// <summary>temp_season_reward: the client has applied the pushed season reward; the server credits it too.</summary>
        private object ConfirmSeasonReward(Account a, common.NullDTO request)
        {
            if (a.PendingReward == null)
                return new Refusal((int)selrizo.RejectedReason.BAD_REQUEST, "no temporary season reward");
            selrizo.Income income = a.PendingReward;
            a.PendingReward = null;
            Add(a, income.type, income.currency.delta);
            return income;
        }

        private void Add(Account a, selrizo.ResourceType type, long amount)
        {
            switch (type)
            {
                case selrizo.ResourceType.MONEY: a.Club.money += amount; break;
                case selrizo.ResourceType.XP: a.Club.xp += amount; break;
                case selrizo.ResourceType.BOOSTERS: a.Club.boosters += amount; break;
                case selrizo.ResourceType.UNION_POINTS: a.Club.union_points += amount; break;
            }
        }

        private static long Balance(Account a, selrizo.ResourceType type)
        {
            switch (type)
            {
                case selrizo.ResourceType.MONEY: return a.Club.money;
                case selrizo.ResourceType.XP: return a.Club.xp;
                case selrizo.ResourceType.BOOSTERS: return a.Club.boosters;
                default: return a.Club.union_points;
            }
        }

        /// <summary>Manager experience: each level's Experience taken in turn lifts the manager a level, the rest carries over.</summary>
        private void AddManagerXp(Account a, long xp)
        {
            a.Club.manager_xp += xp;
            for (Dictionary<object, object> level = ManagerLevel(a.Club.manager_level);
                level != null && a.Club.manager_xp >= GameData.Int(level, "Experience");
                level = ManagerLevel(a.Club.manager_level))
            {
                a.Club.manager_xp -= GameData.Int(level, "Experience");
                a.Club.manager_level++;
            }
        }

        private Dictionary<object, object> ManagerLevel(int level)
        {
            return Data.ManagerLevels.Find(l => GameData.Int(l, "Level") == level);
        }

        private Dictionary<object, object> VipRank(int level)
        {
            return GameData.Maps(Data.Section("VipRanks")["VIP Ranks"]).Find(r => GameData.Int(r, "Lvl") == level);
        }

        /// <summary>
        /// Boosters that count towards the VIP rank: the rank is the highest whose Threshold they
        /// reach; the client hears of them by a "subscription" push (PaymentBoostersChange).
        /// </summary>
        private void AddVipBoosters(Account a, long boosters)
        {
            a.Club.vip_boosters += boosters;
            foreach (Dictionary<object, object> rank in GameData.Maps(Data.Section("VipRanks")["VIP Ranks"]))
                if (a.Club.vip_boosters >= GameData.Int(rank, "Threshold"))
                    a.Club.vip_level = GameData.Int(rank, "Lvl");
            a.Send(SubscriptionPush, new selrizo.PaymentBoostersChange { profile_boosters = a.Club.boosters, vip_boosters = boosters });
        }
    }
}

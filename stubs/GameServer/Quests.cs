// Part of the game server stand-in: quests (reward_quest, purchase_quest, the "quests" push).
// The quests handed out are those of QuestsConfig.yaml, with the goals and rewards below: the
// achievements count what the club has built or done since it began, the daily quests what it has
// done since the day began (Did records it: trainings, transfers, master classes, money collected,
// and wins in the world tour, PvP or with a tactic, by "TACTIC:<general tactic>"). After each
// request the quests whose progress changed are pushed. A daily quest more is bought for the
// boosters of PaidQuests' Stages.
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    public partial class GameService
    {
        public const string QuestsPush = "quests";
        public const int PaidQuestId = 47;
        /// <summary>The PvP quest's goal: the Bronze league's (2) first division, III.</summary>
        private const int PvpQuestDivision = 23;

        private class QuestGoal
        {
            public int Id;
            public selrizo.QuestType Type;
            /// <summary>What counts: a counter of Did, or BUILDING:&lt;type&gt; (its level), SQUAD (the squad's size).</summary>
            public string Target;
            public long Total, Money, Xp, Boosters, ManagerXp, UnionPoints;
        }

        private static readonly QuestGoal[] QuestGoals =
        {
            // The shop's achievement takes a new manager to level 2, whose dialog leads the tutorial on to the office.
            new QuestGoal { Id = 1, Type = selrizo.QuestType.ACHIEVEMENT, Target = "BUILDING:SHOP", Total = 1, Money = 500, ManagerXp = 100 },
            new QuestGoal { Id = 13, Type = selrizo.QuestType.ACHIEVEMENT, Target = "BUILDING:OFFICE", Total = 1, Boosters = 5, ManagerXp = 30 },
            new QuestGoal { Id = 5, Type = selrizo.QuestType.ACHIEVEMENT, Target = "SQUAD", Total = 20, Money = 2000, ManagerXp = 50 },
            new QuestGoal { Id = 43, Type = selrizo.QuestType.ACHIEVEMENT, Target = "PVP", Total = 10, Boosters = 20, ManagerXp = 50 },
            new QuestGoal { Id = 2, Type = selrizo.QuestType.DAILY, Target = "TRAINING", Total = 2, Xp = 200, ManagerXp = 10 },
            new QuestGoal { Id = 3, Type = selrizo.QuestType.DAILY, Target = "COLLECT_MONEY", Total = 500, Xp = 100, ManagerXp = 10 },
            new QuestGoal { Id = 4, Type = selrizo.QuestType.DAILY, Target = "WORLD_TOUR", Total = 2, Money = 1000, ManagerXp = 15 },
            new QuestGoal { Id = 37, Type = selrizo.QuestType.DAILY, Target = "TACTIC:", Total = 1, Money = 800, ManagerXp = 15 },
            new QuestGoal { Id = PaidQuestId, Type = selrizo.QuestType.DAILY, Target = "TACTIC:", Total = 2, Boosters = 15, UnionPoints = 50, ManagerXp = 20 },
        };

        /// <summary>Records what the user has done towards the quests (a target and how much).</summary>
        public void Did(Account a, string target, long amount)
        {
            a.Done.TryGetValue(target, out long done);
            a.Done[target] = done + amount;
        }

        private static QuestGoal Goal(int id)
        {
            return Array.Find(QuestGoals, g => g.Id == id);
        }

        /// <summary>A new day: the daily counters start again, the day's quests are drawn, and the achievements not yet rewarded stand.</summary>
        private void NewDailyQuests(Account a)
        {
            selrizo.Quests quests = a.Detailed.quests;
            quests.quests.RemoveAll(q => q.type == selrizo.QuestType.DAILY);
            foreach (string key in new List<string>(a.Done.Keys))
                if (!key.StartsWith("rewarded:") && Array.Exists(QuestGoals, g => g.Type == selrizo.QuestType.DAILY && key.StartsWith(g.Target)))
                    a.Done.Remove(key);
            Random random = new Random(unchecked((int)a.DailyResetAt ^ (int)a.Profile.short_profile.profile_id));
            foreach (QuestGoal g in QuestGoals)
            {
                bool standing = quests.quests.Exists(q => q.id == g.Id) || a.Done.ContainsKey("rewarded:" + g.Id);
                if (g.Id != PaidQuestId && !standing)
                    quests.quests.Add(NewQuest(a, g, random));
            }
            quests.update_time = a.DailyResetAt;
            quests.dailyPaid = quests.paid = 0;
        }

        private selrizo.Quest NewQuest(Account a, QuestGoal g, Random random)
        {
            selrizo.Quest q = new selrizo.Quest
            {
                id = g.Id,
                type = g.Type,
                show = true,
                total_progress = g.Total,
                // A tactic quest names the general tactic to win with, the PvP quest the league and division to reach
                // (league×10+division, as the client reads it); the others show their goal.
                description_param = g.Target == "TACTIC:" ? random.Next(0, 5) : g.Target == "PVP" ? PvpQuestDivision : g.Total,
                reward = new selrizo.Reward
                {
                    money = new selrizo.Int64ValueAndDelta { delta = g.Money },
                    xp = new selrizo.Int64ValueAndDelta { delta = g.Xp },
                    boosters = new selrizo.Int64ValueAndDelta { delta = g.Boosters },
                    manager_xp = new selrizo.Int64ValueAndDelta { delta = g.ManagerXp },
                    union_points = new selrizo.Int64ValueAndDelta { delta = g.UnionPoints },
                },
            };
            // Counted from now on: what was done before the quest was handed out does not count.
            a.Done["base:" + g.Id] = Counter(a, g, q);
            return q;
        }

        private long Counter(Account a, QuestGoal g, selrizo.Quest q)
        {
            if (g.Target == "SQUAD")
                return a.Detailed.kickers.Count;
            if (g.Target.StartsWith("BUILDING:"))
                return BuildingLevel(a, g.Target.Substring("BUILDING:".Length));
            a.Done.TryGetValue(g.Target == "TACTIC:" ? g.Target + q.description_param : g.Target, out long done);
            return done;
        }

        /// <summary>Each quest's progress from what the club has and has done; a quest that reaches its goal is complete.</summary>
        private void UpdateQuests(Account a)
        {
            foreach (selrizo.Quest q in a.Detailed.quests.quests)
            {
                QuestGoal g = Goal(q.id);
                if (g == null || q.complete)
                    continue;
                long counted = Counter(a, g, q);
                // The state targets (buildings, squad) count what stands, the others what was done since the quest came.
                if (!g.Target.StartsWith("BUILDING:") && g.Target != "SQUAD")
                    counted -= a.Done.TryGetValue("base:" + q.id, out long b) ? b : 0;
                q.current_progress = Math.Min(Math.Max(counted, 0), q.total_progress);
                q.complete = q.current_progress >= q.total_progress;
            }
        }

        /// <summary>Pushes the quests when they have changed since they were last sent (the login profile carries the first).</summary>
        private void PushQuests(Account a)
        {
            UpdateQuests(a);
            selrizo.Quests quests = a.Detailed.quests;
            StringBuilder sb = new StringBuilder().Append(quests.update_time).Append('/').Append(quests.paid).Append('/').Append(quests.dailyPaid);
            foreach (selrizo.Quest q in quests.quests)
                sb.Append('|').Append(q.id).Append(':').Append(q.current_progress).Append(':').Append(q.complete).Append(':').Append(q.description_param);
            string sent = a.QuestsSent;
            a.QuestsSent = sb.ToString();
            if (sent != null && sent != a.QuestsSent)
                a.Send(QuestsPush, quests);
        }

        /// <summary>reward_quest: a complete quest's reward is credited and the quest leaves the list (an achievement for good).</summary>
        private object RewardQuest(Account a, common.Int32 id)
        {
            UpdateQuests(a);
            selrizo.Quest q = a.Detailed.quests.quests.Find(x => x.id == id.value);
            if (q == null)
                return new Refusal((int)selrizo.RejectedReason.BAD_REQUEST, "no such quest");
            if (!q.complete)
                return new Refusal((int)selrizo.RejectedReason.BAD_REQUEST, "quest not complete");
            a.Club.money += q.reward.money.delta;
            a.Club.xp += q.reward.xp.delta;
            a.Club.boosters += q.reward.boosters.delta;
            a.Club.union_points += q.reward.union_points.delta;
            AddManagerXp(a, q.reward.manager_xp.delta);
            a.Detailed.quests.quests.Remove(q);
            a.Done.Remove("base:" + q.id);
            if (q.type == selrizo.QuestType.ACHIEVEMENT)
                a.Done["rewarded:" + q.id] = 1;
            if (q.id == PaidQuestId)
                a.Detailed.quests.paid--;
            q.show = false;
            return q;
        }

        /// <summary>purchase_quest: one daily quest more (while none bought is open), for the boosters of the day's next stage.</summary>
        private object PurchaseQuest(Account a, common.NullDTO request)
        {
            Dictionary<object, object> paid = Data.Section("QuestsConfig", "PaidQuests");
            Refusal closed = Unmet(a, paid["Dependencies"]);
            if (closed != null)
                return closed;
            selrizo.Quests quests = a.Detailed.quests;
            if (quests.quests.Exists(q => q.id == PaidQuestId))
                return new Refusal((int)selrizo.RejectedReason.BAD_REQUEST, "a bought quest is open");
            long price = (long)GameData.At(GameData.Numbers(paid["Stages"]), quests.dailyPaid);
            if (a.Club.boosters < price)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            ChargeBoosters(a, price);
            quests.quests.Add(NewQuest(a, Goal(PaidQuestId), new Random(unchecked((int)Now))));
            quests.dailyPaid++;
            quests.paid++;
            // The quests come first: the client tells of the bought quest once it holds them.
            PushQuests(a);
            return new selrizo.PurchaseQuest { id = PaidQuestId, boosters = new selrizo.Int64ValueAndDelta { value = a.Club.boosters, delta = -price } };
        }
    }
}

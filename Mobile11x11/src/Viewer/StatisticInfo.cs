/*
 * Counts home and guest goals, shots, hits on target, yellow cards, red cards and fouls in one
 * pass over the events of every frame passed in. Ball possession is kept as two frame counts and
 * turned into rounded percentages only when read. Both constructors zero every field first, so a
 * count starts from nothing and the frame list is read once. The operators build a new instance
 * from the sixteen stored values of two others, and the percentages are worked out again from the
 * combined counts.
 */
using System.Collections.Generic;
using Library11x11;
using UnityEngine;

namespace Viewer
{
    /// <summary>
    /// Per-team match totals counted from frame events; instances can be added or subtracted field
    /// by field.
    /// </summary>
    public class StatisticInfo
    {
        /// <summary>
        /// Leaves every counter at zero, so both possession percentages read 0.
        /// </summary>
        public StatisticInfo()
        {
            ResetInfo();
        }

        /// <summary>
        /// A null list throws when its Count is read. An empty list, or frames with no counted
        /// events, leaves everything at zero.
        /// </summary>
        public StatisticInfo(List<Frame> _matchFrames)
        {
            ResetInfo();
            UpdateStatisticInfo(_matchFrames);
        }

        public int GoalHome { get; set; }

        public int GoalGuest { get; set; }

        public int ShotHome { get; set; }

        public int ShotGuest { get; set; }

        public int HitOnTargetHome { get; set; }

        public int HitOnTargetGuest { get; set; }

        public int YellowCardHome { get; set; }

        public int YellowCardGuest { get; set; }

        public int RedCardHome { get; set; }

        public int RedCardGuest { get; set; }

        public int FoulHome { get; set; }

        public int FoulGuest { get; set; }

        public int CornerKickHome { get; set; }

        public int CornerKickGuest { get; set; }

        /// <summary>
        /// Kept as a float, so the division in the percentage getters is done in floating point and
        /// not cut short as integer division.
        /// </summary>
        public float BallPossessionInFrameHome { get; set; }

        public int BallPossessionHome
        {
            get
            {
                // With no possession recorded the sum is 0 and 0 is returned. Example: 300 home,
                // 200 guest gives 60 and 40.
                if (BallPossessionInFrameHome + BallPossessionInFrameGuest == 0) return 0;
                // The share is multiplied by 100 and then rounded. For example, 1 home and 2 guest
                // frames give 33.3, rounded to 33, while the guest share of 66.7 rounds to 67.
                return Mathf.RoundToInt(BallPossessionInFrameHome / (BallPossessionInFrameHome + BallPossessionInFrameGuest) * 100);
            }
        }

        public float BallPossessionInFrameGuest { get; set; }

        public int BallPossessionGuest
        {
            get
            {
                // This uses the same guard as the home getter, so the two percentages are either
                // both 0 or both computed from the same sum.
                if (BallPossessionInFrameHome + BallPossessionInFrameGuest == 0) return 0;
                return Mathf.RoundToInt(BallPossessionInFrameGuest / (BallPossessionInFrameHome + BallPossessionInFrameGuest) * 100);
            }
        }

        /// <summary>
        /// Zeroes all sixteen stored values, and the derived percentages go to 0 with them. Because
        /// it is public, a caller can use it to clear an instance before filling it again.
        /// </summary>
        public void ResetInfo()
        {

            GoalHome = 0;
            GoalGuest = 0;

            ShotHome = 0;
            ShotGuest = 0;

            HitOnTargetHome = 0;
            HitOnTargetGuest = 0;

            YellowCardHome = 0;
            YellowCardGuest = 0;

            RedCardHome = 0;
            RedCardGuest = 0;

            FoulHome = 0;
            FoulGuest = 0;

            CornerKickHome = 0;
            CornerKickGuest = 0;

            BallPossessionInFrameHome = 0;
            BallPossessionInFrameGuest = 0;

        }

        /// <summary>
        /// Corner kicks and possession are never counted here, so they stay 0 unless set from
        /// outside.
        /// </summary>
        private void UpdateStatisticInfo(List<Frame> _matchFrames)
        {
            // Frames are read in list order. Each matching event adds one to a counter and nothing
            // is set back in between, so running this on an instance that already holds counts
            // would add to them.
            for (int i = 0; i < _matchFrames.Count; i++)
            {
                Frame frame = _matchFrames[i];
                foreach (AbstractGameEvent gameEvent in frame.GameEvents)
                {
                    // Only the type decides which pair of counters changes. The team is read after
                    // the cast, inside each case.
                    switch (gameEvent.EventType)
                    {
                        case GameEventType.Goal:
                            // Any team other than HOME counts as guest; the cast gives null if the
                            // event is not a GameEvent, and that throws.
                            if ((gameEvent as GameEvent).InitiatorTeam == TeamType.HOME)
                            {
                                GoalHome++;
                            }
                            else
                            {
                                GoalGuest++;
                            }
                            break;
                        case GameEventType.SHOT:
                            if ((gameEvent as GameEvent).InitiatorTeam == TeamType.HOME)
                            {
                                ShotHome++;
                            }
                            else
                            {
                                ShotGuest++;
                            }
                            break;
                        case GameEventType.HIT_ON_TARGET:
                            if ((gameEvent as GameEvent).InitiatorTeam == TeamType.HOME)
                            {
                                HitOnTargetHome++;
                            }
                            else
                            {
                                HitOnTargetGuest++;
                            }
                            break;
                        case GameEventType.YellowCard:
                            if ((gameEvent as GameEvent).InitiatorTeam == TeamType.HOME)
                            {
                                YellowCardHome++;
                            }
                            else
                            {
                                YellowCardGuest++;
                            }
                            break;
                        case GameEventType.RedCard:
                            if ((gameEvent as GameEvent).InitiatorTeam == TeamType.HOME)
                            {
                                RedCardHome++;
                            }
                            else
                            {
                                RedCardGuest++;
                            }
                            break;
                        case GameEventType.FOUL:
                            if ((gameEvent as GameEvent).InitiatorTeam == TeamType.HOME)
                            {
                                FoulHome++;
                            }
                            else
                            {
                                FoulGuest++;
                            }
                            break;
                        // All other event types are skipped and leave every counter unchanged.
                        default:
                            break;
                    }
                }
            }
        }

        public override string ToString()
        {
            // Writes sixteen numbers separated by spaces, home before guest within each pair.
            // Possession appears as the derived percentages, not the frame counts, and nothing
            // labels the fields.
            return GoalHome + " " + GoalGuest + " " + ShotHome + " " + ShotGuest + " " + HitOnTargetHome + " " + HitOnTargetGuest + " " +
            YellowCardHome + " " + YellowCardGuest + " " + RedCardHome + " " + RedCardGuest + " " + FoulHome + " " + FoulGuest + " " +
            CornerKickHome + " " + CornerKickGuest + " " + BallPossessionHome + " " + BallPossessionGuest;
        }

        /// <summary>
        /// Possession frame counts are combined like the other fields.
        /// </summary>
        public static StatisticInfo operator + (StatisticInfo a, StatisticInfo b)
        {
            // A new instance is built, so neither operand is changed. A null operand throws when
            // its first property is read.
            StatisticInfo sum = new StatisticInfo();
            sum.GoalHome = a.GoalHome + b.GoalHome;
            sum.GoalGuest = a.GoalGuest + b.GoalGuest;

            sum.ShotHome = a.ShotHome + b.ShotHome;
            sum.ShotGuest = a.ShotGuest + b.ShotGuest;

            sum.HitOnTargetHome = a.HitOnTargetHome + b.HitOnTargetHome;
            sum.HitOnTargetGuest = a.HitOnTargetGuest + b.HitOnTargetGuest;

            sum.YellowCardHome = a.YellowCardHome + b.YellowCardHome;
            sum.YellowCardGuest = a.YellowCardGuest + b.YellowCardGuest;

            sum.RedCardHome = a.RedCardHome + b.RedCardHome;
            sum.RedCardGuest = a.RedCardGuest + b.RedCardGuest;

            sum.FoulHome = a.FoulHome + b.FoulHome;
            sum.FoulGuest = a.FoulGuest + b.FoulGuest;

            sum.CornerKickHome = a.CornerKickHome + b.CornerKickHome;
            sum.CornerKickGuest = a.CornerKickGuest + b.CornerKickGuest;

            // Frame counts are summed before any percentage is taken. For example, 300/200 (60%)
            // plus 100/900 (10%) gives 400/1100, which reads as 27% home, not the 35% you would
            // get by averaging 60 and 10.
            sum.BallPossessionInFrameHome = a.BallPossessionInFrameHome + b.BallPossessionInFrameHome;
            sum.BallPossessionInFrameGuest = a.BallPossessionInFrameGuest + b.BallPossessionInFrameGuest;
            return sum;
        }

        public static StatisticInfo operator - (StatisticInfo a, StatisticInfo b)
        {
            // Each stored value is a minus b. For example, 3 home goals minus 1 gives 2, and a
            // result can go below zero when b holds more than a.
            StatisticInfo difference = new StatisticInfo();
            difference.GoalHome = a.GoalHome - b.GoalHome;
            difference.GoalGuest = a.GoalGuest - b.GoalGuest;

            difference.ShotHome = a.ShotHome - b.ShotHome;
            difference.ShotGuest = a.ShotGuest - b.ShotGuest;

            difference.HitOnTargetHome = a.HitOnTargetHome - b.HitOnTargetHome;
            difference.HitOnTargetGuest = a.HitOnTargetGuest - b.HitOnTargetGuest;

            difference.YellowCardHome = a.YellowCardHome - b.YellowCardHome;
            difference.YellowCardGuest = a.YellowCardGuest - b.YellowCardGuest;

            difference.RedCardHome = a.RedCardHome - b.RedCardHome;
            difference.RedCardGuest = a.RedCardGuest - b.RedCardGuest;

            difference.FoulHome = a.FoulHome - b.FoulHome;
            difference.FoulGuest = a.FoulGuest - b.FoulGuest;

            difference.CornerKickHome = a.CornerKickHome - b.CornerKickHome;
            difference.CornerKickGuest = a.CornerKickGuest - b.CornerKickGuest;

            // The percentages of the result are derived from these differences in frame counts. If
            // they add up to exactly 0, both percentages read 0.
            difference.BallPossessionInFrameHome = a.BallPossessionInFrameHome - b.BallPossessionInFrameHome;
            difference.BallPossessionInFrameGuest = a.BallPossessionInFrameGuest - b.BallPossessionInFrameGuest;

            return difference;
        }
    }
}

/*
 * Drives a numeric badge: it counts something chosen by the counter type, shows that count on Back
 * and Label, and hides Back when the count is zero. Setting Type, enabling the object and any
 * subscribed game event all recompute through UpdateCounter. Every listener goes to that one
 * method, so a quest event also refreshes an alliance badge, and so on. Counts come from the
 * global game state, except the PvP count, which comes from PVPTournamentNotificationManager.
 */
using System;
using UnityEngine;

public class NotificationCntr : MonoBehaviour
{
    /// <summary>
    /// QuestAndAchievement is the first value, so it is what _type holds until Type is assigned.
    /// </summary>
    public enum eCounterType
    {
        QuestAndAchievement,
        Quest,
        Achievement,
        AllianceRequests,
        PlayersFreeSkills,
        PvPTournament
    }

    /// <summary>
    /// Each branch of UpdateCounter shows or hides the count by toggling this object's active
    /// state.
    /// </summary>
    public Selravex.UI.SelravexUISprite Back;
    public Selravex.UI.SelravexUILabel Label;

    private eCounterType _type;
    /// <summary>
    /// Write-only: assigning a type recomputes the badge at once, so it is correct even before any
    /// event arrives.
    /// </summary>
    public eCounterType Type
    {
        set
        {
            _type = value;
            UpdateCounter(null);
        }
    }

    /// <summary>
    /// Refreshes on every enable; on first activation Unity runs this before Start, so this refresh
    /// comes before the listeners are registered.
    /// </summary>
    private void OnEnable()
    {
        print("[NotificationCntr] OnEnable()");
        UpdateCounter(null);
    }

    void Start()
    {
        // Listeners are added once here and kept until OnDestroy, so they stay registered while
        // the object is disabled.
        EventManager.Instance.addEventListener(InGameEvent.QUEST_UPDATE, UpdateCounter);
        EventManager.Instance.addEventListener(InGameEvent.QUESTS_RESET, UpdateCounter);
        EventManager.Instance.addEventListener(InGameEvent.QUEST_CLAIM_REWARD, UpdateCounter);

        EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_ANTICIPANT_ADDED, UpdateCounter);
        EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_ANTICIPANT_REMOVED, UpdateCounter);

        EventManager.Instance.addEventListener(InGameEvent.PLAYER_SKILLS_SAVED, UpdateCounter);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, UpdateCounter);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END_WITHOUT_COOLDOWN, UpdateCounter);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_SOLD, UpdateCounter);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, UpdateCounter);

        EventManager.Instance.addEventListener(InGameEvent.PVP_TOURNAMENTS_SECTION_OPEN, UpdateCounter);
    }

    void OnDestroy()
    {
        // Removes exactly the listeners added in Start; both lists must be changed together when
        // an event is added or dropped.
        EventManager.Instance.removeEventListener(InGameEvent.QUEST_UPDATE, UpdateCounter);
        EventManager.Instance.removeEventListener(InGameEvent.QUESTS_RESET, UpdateCounter);
        EventManager.Instance.removeEventListener(InGameEvent.QUEST_CLAIM_REWARD, UpdateCounter);

        EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_ANTICIPANT_ADDED, UpdateCounter);
        EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_ANTICIPANT_REMOVED, UpdateCounter);

        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SKILLS_SAVED, UpdateCounter);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, UpdateCounter);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END_WITHOUT_COOLDOWN, UpdateCounter);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SOLD, UpdateCounter);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, UpdateCounter);

        EventManager.Instance.removeEventListener(InGameEvent.PVP_TOURNAMENTS_SECTION_OPEN, UpdateCounter);
    }

    /// <summary>
    /// The argument is ignored and state is reread every time, which is why it can be called with
    /// null.
    /// </summary>
    private void UpdateCounter(ExtentionBehaviour.CallEventArgs arg)
    {
        int dailyCompleatedCount = 0;
        int achievementCompleatedCount = 0;
        // Quest lists are scanned only for the three quest-based types; for the other types both
        // counts stay 0 and are not used.
        if (_type == eCounterType.QuestAndAchievement || _type == eCounterType.Quest || _type == eCounterType.Achievement)
        {
            // A null list counts as zero completed quests, so the loop is skipped instead of
            // failing.
            if (Mobile11x11.Globals.Instance.State.Quests.ActiveDailyQuests != null)
            {
                foreach (var quest in Mobile11x11.Globals.Instance.State.Quests.ActiveDailyQuests)
                {
                    if (quest.Completed) dailyCompleatedCount++;
                }
            }
            if (Mobile11x11.Globals.Instance.State.Quests.ActiveAchievementQuests != null)
            {
                foreach (var quest in Mobile11x11.Globals.Instance.State.Quests.ActiveAchievementQuests)
                {
                    if (quest.Completed) achievementCompleatedCount++;
                }
            }
        }

        switch(_type)
        {
            case eCounterType.QuestAndAchievement:
                // Example: 2 completed daily quests and 1 completed achievement give a badge of 3.
                int allCompleated = dailyCompleatedCount + achievementCompleatedCount;
                if (allCompleated > 0)
                {
                    Back.gameObject.SetActive(true);
                    Label.text = allCompleated.ToString();
                }
                else
                {
                    // Label keeps its previous text while hidden; it is rewritten the next time
                    // the count is positive.
                    Back.gameObject.SetActive(false);
                }
                break;

            case eCounterType.Quest:
                if (dailyCompleatedCount > 0)
                {
                    Back.gameObject.SetActive(true);
                    Label.text = dailyCompleatedCount.ToString();
                }
                else
                {
                    Back.gameObject.SetActive(false);
                }
                break;
                
            case eCounterType.Achievement:
                if (achievementCompleatedCount > 0)
                {
                    Back.gameObject.SetActive(true);
                    Label.text = achievementCompleatedCount.ToString();
                }
                else
                {
                    Back.gameObject.SetActive(false);
                }
                break;
                
            case eCounterType.AllianceRequests:
                // Shows the number of entries in the local alliance's Anticipants list, with no
                // filtering.
                int count = Mobile11x11.Globals.Instance.State.Alliance.Local.Anticipants.Count;
                if (count > 0)
                {
                    Back.gameObject.SetActive(true);
                    Label.text = count.ToString();
                }
                else
                {
                    Back.gameObject.SetActive(false);
                }
                break;

            case eCounterType.PvPTournament:
                int countPvpTournamentSection = 0;
                // The count is worked out by the notification manager; this badge only displays
                // it.
                countPvpTournamentSection = PVPTournamentNotificationManager.Instance.CountOpenSectionToNotification;
                if (countPvpTournamentSection > 0)
                {
                    Back.gameObject.SetActive(true);
                    Label.text = countPvpTournamentSection.ToString();
                }
                else
                {
                    Back.gameObject.SetActive(false);
                }
                break;

            case eCounterType.PlayersFreeSkills:
                int countPlayersWhoHasFreeSkills = 0;
                // Counts players, not points: three players with 2, 0 and 5 SkillPoints give a
                // badge of 2.
                foreach (var player in Mobile11x11.Globals.Instance.State.Team.TeamList)
                {
                    if (player.SkillPoints > 0)
                    {
                        countPlayersWhoHasFreeSkills++;
                    }
                }
                if (countPlayersWhoHasFreeSkills > 0)
                {
                    Back.gameObject.SetActive(true);
                    Label.text = countPlayersWhoHasFreeSkills.ToString();
                }
                else
                {
                    Back.gameObject.SetActive(false);
                }
                break;

            // All six enum values have cases, so this branch is reached only by a value cast from
            // outside the enum, and the badge is then left as it was.
            default:
                break;
        }
    }
}

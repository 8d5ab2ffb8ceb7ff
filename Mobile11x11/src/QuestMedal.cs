/*
 * Draws a quest medal. Start tints the stripes with the team's original kit colours. Init picks
 * the background colour and medal sprite from the quest and takes the icon sprite from the quest's
 * Icon.
 */
using UnityEngine;
using Mobile11x11;
using Selravex.UI;
using selrizo;
using Quest = Mobile11x11.Quest;

public class QuestMedal : MonoBehaviour {

    [SerializeField]
    private SelravexUISprite _bg;
    [SerializeField]
    private SelravexUISprite _medal;
    [SerializeField]
    private SelravexUISprite _medalIcon;
    [SerializeField]
    private SelravexUISprite _primaryStripes;
    [SerializeField]
    private SelravexUISprite _secondaryStripes;

    public SelravexUISprite Bg
    {
        get { return _bg; }
    }

    void Start()
    {
        _primaryStripes.color = Globals.Instance.State.Team.OriginalKit.PrimaryColor;
        _secondaryStripes.color = Globals.Instance.State.Team.OriginalKit.SecondaryColor;
    }

    public void Init(Quest quest)
    {
        // Paid status is checked before type, so a paid daily quest still gets the first colour;
        // only unpaid quests are split into daily and non-daily.
        _bg.color = quest.IsPaid ? new Color32(94, 177, 200, 255) :
            quest.Type == QuestType.DAILY ? new Color32(220, 220, 220, 255) : new Color32(255, 223, 144, 255);

        _medal.spriteName = quest.Type == QuestType.DAILY ? "medal" : "medal_achievement";
        _medalIcon.spriteName = quest.Icon;
    }
}

/*
 * Shows one bracket pair as two team rows, each with a name, a shirt and a highlight, plus the
 * match score. SetData fills the rows from a PVPTournamentPair and writes scores only when
 * matchCompleted is true. SetScoreTeam formats each score and widens its background when a penalty
 * value is present.
 */
using UnityEngine;

public class TournamentPairItem : MonoBehaviour
{
    [SerializeField]
    private UIWidget container;
    [SerializeField]
    private Selravex.UI.SelravexUISprite bg1;
    [SerializeField]
    private Selravex.UI.SelravexUILabel teamName1;
    [SerializeField]
    private Selravex.UI.SelravexUILabel score1;
    [SerializeField]
    private ShirtCell shirt1;
    [SerializeField]
    private Selravex.UI.SelravexUISprite bg2;
    [SerializeField]
    private Selravex.UI.SelravexUILabel teamName2;
    [SerializeField]
    private Selravex.UI.SelravexUILabel score2;
    [SerializeField]
    private ShirtCell shirt2;

    [SerializeField]
    private Selravex.UI.SelravexUISprite scoreBg1;
    [SerializeField]
    private Selravex.UI.SelravexUISprite scoreBg2;

    public void SetData(PVPTournamentPair pair, bool matchCompleted)
    {
        if (pair == null)
            return;

        // Names and scores are blanked first, so a missing team or an unfinished match shows
        // nothing from earlier data.
        teamName1.text = string.Empty;
        teamName2.text = string.Empty;

        score1.text = string.Empty;
        score2.text = string.Empty;


        if (pair.Team0 != null)
        {
            teamName1.text = pair.Team0.UIName;
            shirt1.KitInfo = pair.Team0.Kit;
            // The player's own team gets the highlight color, and every other team gets white.
            bg1.color = pair.Team0.IsPlayer ? NGUIMath.HexToColor(0xffd500ff) : Color.white;
        }
        else
            teamName1.text = pair.Team0TechLoss ? "—" : string.Empty;

        if (pair.Team1 != null)
        {
            teamName2.text = pair.Team1.UIName;
            shirt2.KitInfo = pair.Team1.Kit;
            bg2.color = pair.Team1.IsPlayer ? NGUIMath.HexToColor(0xffd500ff) : Color.white;
        }
        else
            teamName2.text = pair.Team1TechLoss ? "—" : string.Empty;

        shirt1.gameObject.SetActive(pair.Team0 != null);
        shirt2.gameObject.SetActive(pair.Team1 != null);

        // When both teams lost technically, neither has a score, so both show "-" on red.
        if (matchCompleted && pair.Team0TechLoss && pair.Team1TechLoss)
        {
            score1.text = score2.text = "-";
            SetScoreBackGroundColor(Color.red);
        }
        else if (matchCompleted)
        {
            SetScoreTeam(score1, scoreBg1, pair.Score0, pair.PenaltyScore0, pair.Team0TechLoss);
            SetScoreTeam(score2, scoreBg2, pair.Score1, pair.PenaltyScore1, pair.Team1TechLoss);

            // Red is applied only when at least one side lost technically. Otherwise the
            // background colors are left as they are.
            SetScoreBackGroundColor(Color.red, pair.Team0TechLoss || pair.Team1TechLoss);

            // The winner is chosen by total score. On a tie, neither name turns bold.
            if (pair.TotalSore0 > pair.TotalSore1)
                teamName1.trueTypeFont = GlobalVars.TahomaBoldFont;
            else if (pair.TotalSore1 > pair.TotalSore0)
                teamName2.trueTypeFont = GlobalVars.TahomaBoldFont;
        }

        Utils.UpdateAnchors(this.gameObject);
    }

    public UIWidget Container
    {
        get { return container; }
    }

    public void UpdateFormat()
    {

    }

    /// <summary>
    /// When check is false, the colors are left unchanged.
    /// </summary>
    private void SetScoreBackGroundColor(Color color, bool check = true)
    {
        if (check)
        {
            scoreBg1.color = scoreBg2.color = color;
        }
    }

    /// <summary>
    /// A technical loss always shows "0". A penalty of -1 or below means there was no shootout. For
    /// example, score 1 with penalty 4 shows "1(4)" and moves the background's left anchor to -100
    /// to fit the longer text, while a plain score uses -56.
    /// </summary>
    private void SetScoreTeam(Selravex.UI.SelravexUILabel label, Selravex.UI.SelravexUISprite bgscore, int score, int penalty, bool techLose)
    {
        if (techLose)
        {
            label.text = "0";
        }
        else if (penalty > -1)
        {
            label.text = string.Format("{0}({1})", score, penalty);
            bgscore.leftAnchor.absolute = -100;
        }
        else
        {
            label.text = score.ToString();
            bgscore.leftAnchor.absolute = -56;
        }
    }
}

/*
 * Shows one bracket pairing as two rows, each with a flag and a team name. For a completed match
 * it also shows each score, with penalties when present, and sets the winner's name in bold. The
 * player's row gets a yellow background. Container is exposed so that the bracket layout can set
 * the item's width.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;


public class WTTournamentPairItem : MonoBehaviour
{
    [SerializeField]
    private UIWidget container;

    [SerializeField]
    private SelravexUISprite bg1;

    [SerializeField]
    private Flag flag1;

    [SerializeField]
    private SelravexUILabel teamName1;

    [SerializeField]
    private SelravexUILabel score1;


    [SerializeField]
    private SelravexUISprite bg2;

    [SerializeField]
    private Flag flag2;

    [SerializeField]
    private SelravexUILabel teamName2;

    [SerializeField]
    private SelravexUILabel score2;

    [SerializeField]
    private SelravexUISprite scoreBg1;

    [SerializeField]
    private SelravexUISprite scoreBg2;

    public void SetData(TournamentPair pair, bool matchCompleted)
    {
        // A null pair leaves the item unchanged.
        if (pair != null)
        {
            

            flag1.CountryID = pair.Team0.CountryID;
            flag1.gameObject.SetActive(true);
            teamName1.text = pair.Team0.UIName;
            

            flag2.CountryID = pair.Team1.CountryID;
            flag2.gameObject.SetActive(true);
            teamName2.text = pair.Team1.UIName;

            if (matchCompleted)
            {
                int p1score = pair.GetScore(pair.Team0);
                int penalty = pair.GetPenaltyScore(pair.Team0);

                // A penalty above -1 shows the score without the penalty, then the penalty in
                // parentheses, on a wider score background: a score of 5 with penalty 3 reads
                // "2(3)". Otherwise only the plain score is shown.
                if (penalty > -1)
                {
                    score1.text = p1score - penalty  + "(" + penalty + ")";
                    scoreBg1.leftAnchor.absolute = -100;
                }
                else
                {
                    score1.text = p1score.ToString() ;
                    scoreBg1.leftAnchor.absolute = -56;
                }

                

                int p2score = pair.GetScore(pair.Team1);
                penalty = pair.GetPenaltyScore(pair.Team1);

                if (penalty > -1)
                {
                    score2.text = p2score  - penalty + "(" + penalty + ")";
                    scoreBg2.leftAnchor.absolute = -100;

                }
                else
                {
                    score2.text = p2score.ToString();
                    scoreBg2.leftAnchor.absolute = -56;
                }


                // wining pair team name bold font
                if (p1score > p2score)
                    teamName1.trueTypeFont = GlobalVars.TahomaBoldFont;
                else if (p2score > p1score)
                    teamName2.trueTypeFont = GlobalVars.TahomaBoldFont;

                // Refreshes the anchors so the score backgrounds take their new left offsets;
                // winners are compared on full scores including penalties, and a draw bolds
                // neither name.
                Utils.UpdateAnchors(gameObject);
            }

            // Only one row is highlighted, and Team0 is checked first.
            if (pair.Team0.IsPlayer)
            {
                bg1.color = new Color32(255, 213, 0, 255);
            }
            else if (pair.Team1.IsPlayer)
            {
                bg2.color = new Color32(255, 213, 0, 255);
            }
        }
    }

    public UIWidget Container
    {
        get { return container; }
    }
}

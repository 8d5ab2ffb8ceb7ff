/*
 * A table cell that writes one value of its Data into a label, choosing which value and which font
 * from the CellType stored in Param. Setting Data first runs the base setter, then fills the label
 * text, and finally sizes and aligns the label to the cell width unless the label resizes freely.
 * Types without a case, such as the League values, leave the label text empty.
 */
using UnityEngine;
using Mobile11x11;

public class TextCell : BaseCell
{
    public enum CellType
    {
        ChampionshipTeamName,
        ChampionshipTeamMatches,
        ChampionshipTeamWin,
        ChampionshipTeamDraw,
        ChampionshipTeamLose,
        ChampionshipTeamGoals,
        ChampionshipTeamPoints,
        ChampionshipHomeTeamName,
        ChampionshipGuestTeamName,
        ChampionshipMatсhResult,
        LeagueOpponentName,
        LeagueMatchResult,
        LeaguePoints,
        LeagueTourNumber,
        ReplaysOpponentName,
        ReplaysMatchResult,
        ReplaysTournament,
        ReplaysDate,
    }
    public Selravex.UI.SelravexUILabel Label;

    public override object Data
    {  
        set
        {
            base.Data = value;
            
            // When Param is not a CellType, the label text is left as it is and only the width and
            // alignment are updated.
            if(Param is CellType)
            {
                // Cases that set no font or overflow keep whatever the label already had,
                // including settings left by an earlier Data value.
                string text = string.Empty;
                CellType type = (CellType)Param;
                ChampionshipPod pod;
                switch(type)
                {
                    case CellType.ChampionshipTeamName:
                        Label.overflowMethod = UILabel.Overflow.ClampContent;
                        Label.trueTypeFont = GlobalVars.TahomaBoldFont;
                        text = (Data as ChampionshipParticipant).UIName;
                        break;
                    case CellType.ChampionshipTeamMatches:
                        text = (Data as ChampionshipParticipant).GamesPlayed.ToString();
                        break;
                    case CellType.ChampionshipTeamWin:
                        text = (Data as ChampionshipParticipant).Wins.ToString();
                        break;
                    case CellType.ChampionshipTeamDraw:
                        text = (Data as ChampionshipParticipant).Draws.ToString();
                        break;
                    case CellType.ChampionshipTeamLose:
                        text = (Data as ChampionshipParticipant).Loses.ToString();
                        break;
                    case CellType.ChampionshipTeamGoals:
                        // Goals read as scored:allowed, for example 12:7.
                        text = (Data as ChampionshipParticipant).ScoredGoals.ToString() + ":" + (Data as ChampionshipParticipant).AllowedGoals.ToString();
                        break;
                    case CellType.ChampionshipTeamPoints:
                        text = (Data as ChampionshipParticipant).Score.ToString();
                        Label.trueTypeFont = GlobalVars.TahomaBoldFont;
                        break;
                    case CellType.ChampionshipHomeTeamName:
                        Label.overflowMethod = UILabel.Overflow.ClampContent;
                        pod = Data as ChampionshipPod;
                        text = pod.Team0.UIName;
                        // The team with the strictly higher score is bold; on a tie, both names
                        // use the regular font.
                        Label.trueTypeFont = pod.GetScore(pod.Team0) > pod.GetScore(pod.Team1) ? GlobalVars.TahomaBoldFont : GlobalVars.TahomaFont;
                        break;
                    case CellType.ChampionshipGuestTeamName:
                        Label.overflowMethod = UILabel.Overflow.ClampContent;
                        pod = Data as ChampionshipPod;
                        text = pod.Team1.UIName;
                        Label.trueTypeFont = pod.GetScore(pod.Team1) > pod.GetScore(pod.Team0) ? GlobalVars.TahomaBoldFont : GlobalVars.TahomaFont;
                        break;
                    case CellType.ChampionshipMatсhResult:
                        // Home team first, for example 2:1.
                        text = (Data as ChampionshipPod).GetScore((Data as ChampionshipPod).Team0).ToString() + ":" + (Data as ChampionshipPod).GetScore((Data as ChampionshipPod).Team1).ToString();
                        Label.trueTypeFont = GlobalVars.TahomaBoldFont;
                        break;
                    case CellType.ReplaysMatchResult:
                        text = (Data as ReplayData).Score.Home.ToString() + ":" + (Data as ReplayData).Score.Guest.ToString();
                        // A home penalty score of -1 means there was no shootout. Otherwise the
                        // penalties are appended, so 2:2 with penalties 4:3 gives 2:2(4:3).
                        if((Data as ReplayData).PenaltyScore.Home > -1)
                            text += "(" + (Data as ReplayData).PenaltyScore.Home + ":" + (Data as ReplayData).PenaltyScore.Guest + ")";
                        Label.trueTypeFont = GlobalVars.TahomaBoldFont;
                        break;
                    case CellType.ReplaysOpponentName:
                        text = (Data as ReplayData).GuestTeamName;
                        Label.trueTypeFont = GlobalVars.TahomaBoldFont;
                        break;
                    case CellType.ReplaysTournament:
                        // The match type's name serves as the localisation key.
                        text = (string)Localization.Get((Data as ReplayData).MatchType.ToString());
                        Label.trueTypeFont = GlobalVars.TahomaBoldFont;
                        break;
                    case CellType.ReplaysDate:
                        text = (Data as ReplayData).Date;
                        break;
                }
                Label.text = text;
            }
            UpdateWidth();
        }
    }
    /// <summary>
    /// A fixed or clamped label takes the cell's width; a freely resizing label keeps its own.
    /// </summary>
    protected override void UpdateWidth()
    {
        if (Label.overflowMethod != UILabel.Overflow.ResizeFreely)
        {
            Label.width = Width;
        }
        UpdateAlign();
    }
    
    /// <summary>
    /// For fixed-width labels, the content is reset to the cell origin and the label does the
    /// alignment; for freely resizing labels, the base class positions the content.
    /// </summary>
    public override void UpdateAlign()
    {
        if (Label.overflowMethod != UILabel.Overflow.ResizeFreely)
        {
            content.transform.localPosition = Vector3.zero;
            if (Align == CellDataAlign.Left)
            {
                Label.alignment = NGUIText.Alignment.Left;
            }
            else if (Align == CellDataAlign.Right)
            {
                Label.alignment = NGUIText.Alignment.Right;
            }
            else
            {
                Label.alignment = NGUIText.Alignment.Center;
            }
        }
        else
        {
            base.UpdateAlign();
        }
    }
}

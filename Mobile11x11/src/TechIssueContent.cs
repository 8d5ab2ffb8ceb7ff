/*
 * Fills the body of the technical-result dialog from the shared game state. It sets the
 * competition line, team names, flags and kits, a fixed score and a result caption. For a
 * technical win or loss it also shows the friendly-match rewards. Init is the only entry point:
 * the caller passes the issue type, and everything else is read from the global singletons.
 */
using System;
using Selravex.UI;
using Selravex.Utils;
using Mobile11x11;
using Viewer;
using selrizo;
using UnityEngine;

public class TechIssueContent : MonoBehaviour
{
    /// <summary>
    /// Y position the caption moves to when the reward table is shown.
    /// </summary>
    private const int TimeNumberPos = -342;
    /// <summary>
    /// Caption height, applied for every issue type.
    /// </summary>
    private const int TechnicalWinLabelHeight = 90;
    
    [SerializeField] private SelravexUILabel _matchTypeLbl;
    
    [SerializeField] private UITable _rewardTable;
    [SerializeField] private SelravexUILabel _xpLbl;
    [SerializeField] private SelravexUILabel _moneyLbl;
    [SerializeField] private SelravexUILabel _mgrLbl;
    [SerializeField] private SelravexUILabel _ratingLbl;
    [SerializeField] private SelravexUILabel _timeNumberLbl;
    [SerializeField] private SelravexUILabel _scoreLbl;
    [SerializeField] private BigShirt _homeShirt;
    [SerializeField] private BigShirt _opponentShirt;
    [SerializeField] private Flag _homeFlag;
    [SerializeField] private SelravexUILabel _homeName;
    [SerializeField] private Flag _opponentFlag;
    [SerializeField] private SelravexUILabel _opponentName;
    [SerializeField] private GameObject _ballProcessObj;
    [SerializeField] private SelravexUILabel _homeBallProcess;
    [SerializeField] private SelravexUILabel _opponentBallProcess;

    public void Init(TechIssueDialog.TechIssueType type)
    {
        // League matches show the localised league name. Tournament matches show the tour name and
        // the user's current stage. Any other match type hides the label.
        switch (Globals.Instance.State.CurrentMatch.Opponent.Type)
        {
            case eMatchType.PVP_LEAGUE:
                _matchTypeLbl.Alias = "pvp_tour_info";
                _matchTypeLbl.Format(Localization.Get("league_" + Globals.Instance.State.LeagueManager.CurrentLeague).String);
                break;
            case eMatchType.PVP_TOURNAMENT:
                _matchTypeLbl.Alias = "pvp_tournament_info";
                string nameAlias = Localization.Get(Globals.Instance.State.PvPTournamentManager.GetCurrentTourParams().NameAlias).String;
                _matchTypeLbl.Format(nameAlias, Localization.Get(Globals.Instance.State.PvPTournamentManager.TournamentData.UserCurrentState.userStage.ToString()).String);
                break;
            default:
                _matchTypeLbl.gameObject.SetActive(false);
                break;
        }

        _timeNumberLbl.Alias = DataController.Instance.GetTimeNumberByNumberFrame(TimeController.Instance.Frame).ToString();

        _homeFlag.CountryID = Globals.Instance.State.Team.CountryID;
        _homeName.text = Globals.Instance.State.Team.UIName;
        _opponentFlag.CountryID = Globals.Instance.State.CurrentMatch.Opponent.CountryID;
        _opponentName.text = Globals.Instance.State.CurrentMatch.Opponent.UIName;
        _homeShirt.KitInfo = Globals.Instance.State.Team.Kit;
        _opponentShirt.KitInfo = Globals.Instance.State.CurrentMatch.Opponent.Kit;

        // The score stays 0:0 for a type outside the switch. InvalidTeam and TechLoss give 0:3,
        // and TechWin gives 3:0.
        int scoreHome = 0;
        int scoreOpponent = 0;

        switch(type)
        {
            case TechIssueDialog.TechIssueType.InvalidTeam:
                _timeNumberLbl.Alias = "end_game_technical_lose_2";
                scoreHome = 0;
                scoreOpponent = 3;
                break;
            case TechIssueDialog.TechIssueType.TechLoss:
                _timeNumberLbl.Alias = "end_game_technical_lose";
                scoreHome = 0;
                scoreOpponent = 3;
                break;
            case TechIssueDialog.TechIssueType.TechWin:
                _timeNumberLbl.Alias = "end_game_technical_win";
                scoreHome = 3;
                scoreOpponent = 0;
                break;
        }

        _scoreLbl.text = string.Format("{0}:{1}", scoreHome, scoreOpponent);

        _timeNumberLbl.height = TechnicalWinLabelHeight;

        // An invalid team gets the 0:3 score and caption but no award call, so the reward table
        // keeps its prefab state.
        if (type == TechIssueDialog.TechIssueType.InvalidTeam)
        {
            return;
        }
        
        int rewardMoney = 0;
        int rewardXP = 0;
        int rewardMgr = 0;

        // Awards the friendly-match rewards and returns the amounts through the out parameters.
        // This runs for both a technical win and a technical loss.
        AwardManager.Instance.AwardPlayerFriendlies(out rewardMgr, out rewardMoney, out rewardXP, true);

        // The table appears only if at least one amount is positive. The row under _mgrLbl is
        // hidden, and the manager amount is written to _ratingLbl. Each row with a zero amount is
        // hidden. Example: money 50, XP 0, manager 2 shows the rating and money rows and hides the
        // XP row.
        if (rewardMgr > 0 || rewardXP > 0 || rewardMoney > 0)
        {
            _rewardTable.gameObject.SetActive(true);
            _mgrLbl.transform.parent.gameObject.SetActive(false);

            if (rewardMgr != 0)
                _ratingLbl.text = rewardMgr.ToString();
            else
                _ratingLbl.transform.parent.gameObject.SetActive(false);

            if (rewardMoney != 0)
                _moneyLbl.text = rewardMoney.ToString();
            else
                _moneyLbl.transform.parent.gameObject.SetActive(false);

            Debug.LogWarning(rewardXP.ToString() + " TechIssue Content");
            if (rewardXP != 0)
                _xpLbl.text = rewardXP.ToString();
            else
                _xpLbl.transform.parent.gameObject.SetActive(false);

            // Moves the caption to -342, then Reposition lays out only the rows still active.
            _timeNumberLbl.transform.localPosition = new Vector3(0, TimeNumberPos);
            _rewardTable.Reposition();
        }
    }
}

/*
 * Holds the state of one match: the opponent team, player and opponent scores, penalty shoot-out
 * scores, match state and league outcome. The match type comes from the opponent and decides two
 * things: which reward AwardManager looks up, and whether the result goes to the world tour or the
 * championship division. Play first copies final scores from the viewer's data controller into the
 * global current match, then records the result. CleanUp later shows any league change dialog
 * once. SetOpponentTop11 can freeze the opponent's strength, so later reward calculations use that
 * stored value instead of a fresh GetSkill call.
 */
using UnityEngine;
using System.IO;

namespace Mobile11x11
{
	public class MatchKeeper
	{		
		protected TeamInfo _opponent;
		protected TeamInfo _team1;
		protected int _score0;
		protected int _score1;
        /// <summary>
        /// Первый индекс - наша команда, второй - команда соперника.
        /// </summary>
		protected int _penaltyScore0;
		protected int _penaltyScore1;
		protected bool _finished;
		protected eMatchState _state;
		protected bool _fake;
        protected eLeagueResult _leagueResult;

		public MatchKeeper()
		{
			_fake = false;
		}

        //transient
        private int _opponentTop11 = int.MinValue;

        public int OpponentTop11
        {
            get
            {
                // With no stored value the opponent's skill is computed live, which requires
                // Opponent to be non-null.
                if (_opponentTop11 <= int.MinValue)
                {
                    Debug.Log("<color=red>GETING Opponent.GetSkill() TOP11 :</color>" + Opponent.GetSkill());
                    return Opponent.GetSkill();
                }
                else
                {
                    Debug.Log("<color=red>GETING SAVED TOP11 :</color>" + _opponentTop11);
                    return _opponentTop11;
                }
            }
        }

		public TeamInfo Opponent
		{
            get
            {
                return _opponent;
            }
            set
            {
                // Resetting before the swap stops a Top11 stored for a previous opponent from
                // applying to the new one. Call SetOpponentTop11 after assigning to freeze the new
                // value. A non-null new team also gets its guest kit refreshed.
                ResetOpponentTop11();
                _opponent = value;
                if (_opponent != null) _opponent.UpdateGuestKit();
            }
		}

        /// <summary>
        /// Счет игрока в матче - влияет на исход текущего. 
        /// Например, техническая победа - 3:0
        /// Также этот счет отображается в MatchInfo
        /// </summary>
		public int ScorePlayer
		{
			get { return _score0; }
			set{ _score0 = value;}
		}

        /// <summary>
        /// Счет соперника в матче - влияет на исход текущего. 
        /// Например, техническая победа - 3:0
        /// Также этот счет отображается в MatchInfo
        /// </summary>
        public int ScoreOpponent
		{
			get{return _score1;}
            set { _score1 = value; }
		}

        /// <summary>
        /// Счет игрока по пенальти, если был сыгран пенальти-шутаут. 
        /// По сути - всегда меньше чем ScorePlayer
        /// </summary>
		public int PenaltyScorePlayer
		{
			get { return _penaltyScore0; }
            set { _penaltyScore0 = value; }
		}

        /// <summary>
        /// Счет соперника по пенальти, если был сыгран пенальти-шутаут.
        /// По сути - всегда меньше чем ScoreOpponent
        /// </summary>
		public int PenaltyScoreOpponent
		{
            get { return _penaltyScore1; }
            set { _penaltyScore1 = value; }
		}

		/// <summary>
		/// Match type is the opponent's type, or NONE while no opponent is assigned. Rewards and
		/// result recording therefore depend on Opponent being set.
		/// </summary>
		public eMatchType Type
		{
			get
			{
				if (_opponent != null)
				{
					return _opponent.Type;
				}
				return eMatchType.NONE;
			}
		}
		
		public eMatchState State
		{
			get{ return _state; }
			set{ _state = value;}
		}

        public eLeagueResult LeagueResult
        {
            get { return _leagueResult; }
            set { _leagueResult = value; }
        }
		

		/// <summary>
		/// True after both SetTechnicalVictory and InitTechnicalLose, since both set TECHNICAL_WIN.
		/// Update then keeps the fixed score instead of reading the viewer.
		/// </summary>
		public bool TechicalIssue
		{
			get { return _state == eMatchState.TECHNICAL_WIN; }
		}
		
		/// <summary>
		/// A 3:0 score makes GetReward classify the match as a victory.
		/// </summary>
		public void SetTechnicalVictory()
		{
			State = eMatchState.TECHNICAL_WIN;
			ScorePlayer = 3;
			ScoreOpponent = 0;
		}

        public void SetOpponentTop11()
        {
            if (Opponent != null)
            {
                _opponentTop11 = Opponent.GetSkill();
                Debug.Log("<color=red> OpponentTop11 Setted:" + _opponentTop11+"</color>");
            }
            else
            {
                _opponentTop11 = int.MinValue;
                Debug.Log("<color=red> OpponentTop11 Setted: Error Opponetn == null</color>");
            }
        }

        public void ResetOpponentTop11()
        {
            _opponentTop11 = int.MinValue;
        }

		/// <summary>
		/// Builds a minimal opponent from tco (name, country, a kit from its shirt, match type) and
		/// scores the match 0:3, which GetReward classifies as a loss. Opponent is assigned last
		/// through the property, so any stored Top11 is cleared and the guest kit is updated.
		/// </summary>
		public void InitTechnicalLose(TempClassOpponent tco)
		{
			State = eMatchState.TECHNICAL_WIN;			
			ScorePlayer = 0;
			ScoreOpponent = 3;
			
			TeamInfo opponent = new TeamInfo();
			opponent.Name = tco.Name;
			opponent.CountryID = tco.CountryId;
			opponent.Kit = new KitInfo();
			opponent.Kit.Init(tco.TShirt);
			opponent.Type = tco.MatchType;
			
			Opponent = opponent;
		}
		
		/// <summary>
		/// The result comes only from ScorePlayer against ScoreOpponent; penalty scores are not
		/// consulted. Example: 2:1 is a victory, 1:1 a draw and 0:3 a loss.
		/// </summary>
		public void GetReward(out int money, out int xp, out int mxp)
		{
            eMatchResultType resultType;
            if (ScorePlayer > ScoreOpponent)
            {// victory
                resultType = eMatchResultType.E_VICTORY;
                Debug.Log("E_VICTORY");
            }
            else
            {
                if (ScorePlayer == ScoreOpponent)
                {// draw
                    resultType = eMatchResultType.E_DRAW;
                    Debug.Log("E_DRAW");
                }
                else
                {// lose
                    resultType = eMatchResultType.E_LOSE;
                    Debug.Log("E_LOSE");
                }
            }
            money = 0;
            xp = 0;
            mxp = 0;
            // Rewards are looked up by Type, so a PVP or unlisted type yields zeros.
            Singleton<AwardManager>.Instance.GetCurrentResourceAward(Type, resultType, out money, out xp, out mxp);
		}
		
        /// <summary>
        /// Жадный. Пока трогаем.
        /// </summary>
        /// <param name="money"></param>
        /// <param name="xp"></param>
		public void GetReward(out int money, out int xp)
		{
            int mxp = 0;
			GetReward(out money, out xp, out mxp);
		}
		
        /// <summary>
        /// Жадный. Пока трогаем
        /// </summary>
		public void Play()
		{
            // Update must run first so the tournament or division receives the final viewer
            // scores.
            Update();

			//getting opponent points:
			{
                // Results are recorded in two cases: a debug match of type NONE or CHAMPIONSHIP,
                // or any match where the match record controller does not need to generate
                // additional times. Otherwise nothing is written here.
                if ( ( DebugUI.IsDebugMatch && ( Type==eMatchType.NONE || Type == eMatchType.CHAMPIONSHIP ) )
                    ||
                    !MatchRecordController.Instance.needGenerateAditionTimes )
                {
                    switch (Type)
                    {
                        case eMatchType.WORLD_TOUR:
                            // The world tour also receives penalty scores, which stay -1 when
                            // Update saw a technical result. The last world tour match time is
                            // stamped straight after.
                            Singleton<Globals>.Instance.State.WorldTour.LastTournament.Play(ScorePlayer, ScoreOpponent, PenaltyScorePlayer, PenaltyScoreOpponent);
                            Singleton<Settings>.Instance.WTLastMatchTime = Selravex.Utils.GlobalTimer.Now;
                            break;
                        case eMatchType.PVP_LEAGUE:
                            break;
                        case eMatchType.CHAMPIONSHIP:
                            // The championship takes only the regular scores and the opponent's
                            // name, so Opponent must be non-null.
                            Singleton<Globals>.Instance.State.Championship.CurrentDivision.Play(ScorePlayer, ScoreOpponent, Opponent.Name);
                            break;
                        default:
                            break;
                    }
                }
			}
		}

        /// <summary>
        /// Works on the global current match, not on this instance, and reads the type from that
        /// match's Opponent. When the debug flag hides the viewer, only PVP league and PVP
        /// tournament matches are updated.
        /// </summary>
        private void Update()
        {
            eMatchType type = Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Type;
            if ((type != eMatchType.PVP_LEAGUE && type != eMatchType.PVP_TOURNAMENT) && DebugUI.DontShowViewer)
            {
                return;
            }
            int score0 = 0;
            int score1 = 0;

            // Penalties default to -1, and that value is kept for technical results, where no
            // viewer data is read.
            int penaltyScore0 = -1;
            int penaltyScore1 = -1;
            if (Singleton<Globals>.Instance.State.CurrentMatch.TechicalIssue)
            {
                score0 = Singleton<Globals>.Instance.State.CurrentMatch.ScorePlayer;
                score1 = Singleton<Globals>.Instance.State.CurrentMatch.ScoreOpponent;
            }
            else
            {
                // The viewer keeps scores as home and guest, and LocalTeamIsHome maps them to
                // player and opponent. Example: with the local team away, home 2 and guest 1 give
                // player 1 and opponent 2.
                if (Singleton<Viewer.DataController>.Instance.LocalTeamIsHome)
				{
                    score0 = Singleton<Viewer.DataController>.Instance.GetTotalHomeScore();
                    penaltyScore0 = Singleton<Viewer.DataController>.Instance.GetPenaltyHomeScore();
                    score1 = Singleton<Viewer.DataController>.Instance.GetTotalGuestScore();
                    penaltyScore1 = Singleton<Viewer.DataController>.Instance.GetPenaltyGuestScore();
                }
                else
                {
                    score1 = Singleton<Viewer.DataController>.Instance.GetTotalHomeScore();
                    penaltyScore1 = Singleton<Viewer.DataController>.Instance.GetPenaltyHomeScore();
                    score0 = Singleton<Viewer.DataController>.Instance.GetTotalGuestScore();
                    penaltyScore0 = Singleton<Viewer.DataController>.Instance.GetPenaltyGuestScore();
                }

                Singleton<Globals>.Instance.State.CurrentMatch.ScorePlayer = score0;
                Singleton<Globals>.Instance.State.CurrentMatch.ScoreOpponent = score1;
            }
            // Penalty scores are written in both branches, so a technical result overwrites any
            // earlier values with -1.
            Singleton<Globals>.Instance.State.CurrentMatch.PenaltyScorePlayer = penaltyScore0;
            Singleton<Globals>.Instance.State.CurrentMatch.PenaltyScoreOpponent = penaltyScore1;
        }

        public void CleanUp()
        {
            // The dialog appears only when a league change was recorded. The result is reset
            // afterwards, so a second call shows nothing.
            if (_leagueResult != eLeagueResult.E_LEAGUE_NONE)
            {
                string tmpUp = Localization.Get("league_up").String;
                string tmpDown = Localization.Get("league_down").String;
                switch (_leagueResult)
                {
                    case eLeagueResult.E_LEAGUE_DOWN:
                        // The up and down messages are filled in with LeagueManager's
                        // CurrentLeague as it stands at the time of the call.
                        string descrDown = string.Format(tmpDown, Singleton<Globals>.Instance.State.LeagueManager.CurrentLeague);
                        Utils.ShowMessageDialog("league_changed", descrDown, true, false, true, "ok");
                        break;
                    case eLeagueResult.E_LEAGUE_UP:
                        string descrUp = string.Format(tmpUp, Singleton<Globals>.Instance.State.LeagueManager.CurrentLeague);
                        Utils.ShowMessageDialog("league_changed", descrUp, true, false, true, "ok");
                        break;
                    case eLeagueResult.E_LEAGUE_STAY:
                        Utils.ShowMessageDialog("league_changed", "league_stay", true, true);
                        break;
                }
                _leagueResult = eLeagueResult.E_LEAGUE_NONE;
            }
        }
	}
}

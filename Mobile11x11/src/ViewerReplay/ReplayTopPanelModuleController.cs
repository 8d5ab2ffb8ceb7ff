/*
 * Drives the replay's top panel: team names, flags, kits, score, game clock, red-card icons and
 * penalty shootout. Start fills in team details from ReplayDataController, gathers the red-card
 * events once and subscribes to ReplayTimeController's frame event. Update reads the score, clock
 * and penalty series for the current frame on every frame. Red-card icons change only when
 * OnNewFrame finds a different number of cards up to that frame.
 */
using System.Collections;
using System.Collections.Generic;
using Selravex;
using Selravex.UI;
using UnityEngine;

namespace ViewerReplay {
	public class ReplayTopPanelModuleController : MonoBehaviour {
		[SerializeField, Header("Home")]
		SelravexUILabel _homeNameLbl;
		[SerializeField]
		UISprite _homeFlagSpr;
		[SerializeField]
		UISprite _homeShirtkSpr;
		[SerializeField]
		UISprite _homeShirtMaskSpr;
		[SerializeField]
		UISprite _homeShirtMaskSpr2;
		[SerializeField]
		GameObject _homeRedCards;
		[SerializeField]
		UIGrid _homeTeamPenaltyGrid;
		[SerializeField, Header("Opponent")]
		SelravexUILabel _opponentNameLbl;
		[SerializeField]
		UISprite _opponentFlagSpr;
		[SerializeField]
		UISprite _opponentShirtSpr;
		[SerializeField]
		UISprite _opponentShirtMaskSpr;
		[SerializeField]
		UISprite _opponentShirtMaskSpr2;
		[SerializeField]
		GameObject _opponentRedCards;
		[SerializeField]
		UIGrid _guestTeamPenaltyGrid;

		[SerializeField, Header("Misc")]
		SelravexUILabel _scoreLbl;
		[SerializeField]
		SelravexUILabel _gameTimerLbl;
		[SerializeField]
		SelravexUILabel _gameAddedTimeLbl;
		[SerializeField]
		SelravexUISprite _penaltyShootout;
		[SerializeField]
		SelravexUILabel _penaltyScoreLbl;

		bool visiblePlayer = true;
		/// <summary>
		/// Created the first time penalty time is reached, five dots per team, and reused
		/// afterwards.
		/// </summary>
		List<SelravexUISprite> _homeTeamPenaltyDots;
		List<SelravexUISprite> _guestTeamPenaltyDots;

		/// <summary>
		/// Filled once by OnNewTime; OnNewFrame counts how many fall at or before the current
		/// frame.
		/// </summary>
		GameEventAtFrame[] homeRedCardEvents;
		GameEventAtFrame[] guestRedCardEvents;
		/// <summary>
		/// Both start at 0, so the icons are first touched when a team's first red card is reached.
		/// </summary>
		int prevHomeRedCardCount;
		int prevGuestRedCardCount;

		void Start() {
			TeamForReplay home = ReplayDataController.Instance.GetPlayerTeam;
			TeamForReplay guest = ReplayDataController.Instance.GetOpponentTeam;

			// The coroutine waits one frame before setting the names.
			StartCoroutine(ShowTeamName());
			_homeFlagSpr.spriteName = string.Format("flag_{0}", home.CountryId);
			_opponentFlagSpr.spriteName = string.Format("flag_{0}", guest.CountryId);

			_homeShirtMaskSpr.spriteName = string.Format("shirt_part_small_{0}", home.KitInfo.Type);
			_homeShirtkSpr.color = home.KitInfo.PrimaryColor;
			_homeShirtMaskSpr.color = home.KitInfo.SecondaryColor;
			// Kit types at or above FirstVipShirtID get a second overlay named with a "_2" suffix;
			// for lower types that overlay object is hidden.
			if (home.KitInfo.Type >= GlobalVars.FirstVipShirtID) {
				_homeShirtMaskSpr2.spriteName = string.Format("shirt_part_small_{0}_2", home.KitInfo.Type);
			}
			_homeShirtMaskSpr2.gameObject.SetActive(home.KitInfo.Type >= GlobalVars.FirstVipShirtID);
			_homeShirtMaskSpr2.color = home.KitInfo.ThirdColor;
			_opponentShirtMaskSpr.spriteName = string.Format("shirt_part_small_{0}", guest.KitInfo.Type);
			_opponentShirtSpr.color = guest.KitInfo.PrimaryColor;
			_opponentShirtMaskSpr.color = guest.KitInfo.SecondaryColor;
			if (guest.KitInfo.Type >= GlobalVars.FirstVipShirtID) {
				_opponentShirtMaskSpr2.spriteName = string.Format("shirt_part_small_{0}_2", guest.KitInfo.Type);
			}
			_opponentShirtMaskSpr2.gameObject.SetActive(guest.KitInfo.Type >= GlobalVars.FirstVipShirtID);
			_opponentShirtMaskSpr2.color = guest.KitInfo.ThirdColor;

			
			UICamera.onClick += OnScreenClick;

			// Must run before subscribing so the red-card arrays exist when OnNewFrame first
			// fires.
			OnNewTime();
			ReplayTimeController.Instance.OnNewFrame += OnNewFrame;
		}

		System.Collections.IEnumerator ShowTeamName() {
			yield return null;
			Utils.ClampTextWithEllipsis( _homeNameLbl, Utils.GetNameWithPlayerCheck( ReplayDataController.Instance.GetPlayerTeam.TeamName ) );
			Utils.ClampTextWithEllipsis( _opponentNameLbl, Utils.GetNameWithPlayerCheck( ReplayDataController.Instance.GetOpponentTeam.TeamName ) );
		}

		void OnDestroy() {
			ReplayTimeController.Instance.OnNewFrame -= OnNewFrame;
		}

		void Update() {
			_scoreLbl.text = ReplayDataController.Instance.GetCurScore();

			int addedTime;
			int gameTime = ReplayDataController.Instance.GetGameSeconds( ReplayTimeController.Instance.Frame, out addedTime );
			// For example, gameTime 754 gives "12" and "34", shown as "12:34".
			var minutes = (gameTime / 60).ToString( "00" );
			var seconds = (gameTime % 60).ToString( "00" );
			_gameTimerLbl.text = string.Format( "{0}:{1}", minutes, seconds );

			// Added time appears as "+N" only when positive; otherwise the label is hidden.
			if ( addedTime > 0 ) {
				_gameAddedTimeLbl.text = "+" + addedTime;
				_gameAddedTimeLbl.enabled = true;
			} else {
				_gameAddedTimeLbl.enabled = false;
			}

			if ( ReplayDataController.Instance.GetCurrentTimeNumber() == Library11x11.TimeNumber.PENALTY_TIME ) {
				var homeScoring = 0;
				var homeScoringSeries = ReplayDataController.Instance.GetHomePenaltyShootoutAtFrame( ReplayTimeController.Instance.Frame );
				// Each true entry is a scored kick, so the count is the team's shootout score.
				foreach (var recordScoring in homeScoringSeries)
					if (recordScoring)
						homeScoring++;

				var guestScoring = 0;
				var guestScoringSeries = ReplayDataController.Instance.GetOpponentPenaltyShootoutAtFrame( ReplayTimeController.Instance.Frame );
				foreach (var recordScoring in guestScoringSeries)
					if (recordScoring)
						guestScoring++;
				
				_penaltyScoreLbl.text = homeScoring + " : " + guestScoring;

				if (_homeTeamPenaltyDots == null) {
					_homeTeamPenaltyDots = new List<SelravexUISprite>(5);
					_guestTeamPenaltyDots = new List<SelravexUISprite>(5);
					for ( int i = 0; i < 5; i++ ) {
						var dot = SelravexUtils.AddChild<SelravexUISprite>(_homeTeamPenaltyGrid.gameObject, GlobalVars.ViewerPenaltyDotPath);
						_homeTeamPenaltyDots.Add(dot);
						dot = SelravexUtils.AddChild<SelravexUISprite>(_guestTeamPenaltyGrid.gameObject, GlobalVars.ViewerPenaltyDotPath);
						_guestTeamPenaltyDots.Add(dot);
					}

					_homeTeamPenaltyGrid.Reposition();
					_guestTeamPenaltyGrid.Reposition();
				}
				// Picks the block of five holding the latest kick of either team. With home 7
				// kicks and guest 6, both give (x/5)*5 = 5, so dots show kicks 5 to 9. With 5 and
				// 5 the offset is 0. An empty series gives (-1/5)*5 = 0 by integer division.
				var dotsOffset = Mathf.Max(((homeScoringSeries.Count-1) / 5) * 5, ((guestScoringSeries.Count - 1) / 5) * 5, 0);
				var dotIndex = 0;
				// White marks a kick not yet taken, green a scored kick and red a miss.
				for (var k = dotsOffset; k < dotsOffset+5; k++) {
					//разные порядки для хозяев и гостей, чтобы кружочки симметрично сходились
					_homeTeamPenaltyDots[4-dotIndex].color = (k >= homeScoringSeries.Count) ? Color.white : (homeScoringSeries[k] ? Color.green : Color.red);
					_guestTeamPenaltyDots[dotIndex].color = (k >= guestScoringSeries.Count) ? Color.white : (guestScoringSeries[k] ? Color.green : Color.red);
					dotIndex++;
				}

				_penaltyShootout.gameObject.SetActive( true );
			} else {
				_penaltyShootout.gameObject.SetActive( false );
			}
		}

		/// <summary>
		/// A click only reverses the panel tween while it is hidden, then marks it visible.
		/// </summary>
		void OnScreenClick( GameObject go ) {
			if ( !visiblePlayer ) {
				GetComponent<TweenPosition>().PlayReverse();
				visiblePlayer = true;
			}
		}

		void OnNewTime() {
			// A second yellow card counts as a red card.
			var redCards = ReplayDataController.Instance.GetAllVisibleGameEvents().FindAll( evt => evt.gEvent.EventType == Library11x11.GameEventType.RedCard || evt.gEvent.EventType == Library11x11.GameEventType.SecondYellowCard );
			homeRedCardEvents = redCards.FindAll( evt => evt.gEvent.InitiatorTeam == Library11x11.TeamType.HOME ).ToArray();
			guestRedCardEvents = redCards.FindAll( evt => evt.gEvent.InitiatorTeam == Library11x11.TeamType.GUEST ).ToArray();
		}

		void OnNewFrame( int frame ) {
			// Counting by frame makes rewinding lower the count again, and InitRedCards then hides
			// icons.
			int homeRedCount = System.Array.FindAll( homeRedCardEvents, evt => evt.frame <= frame ).Length;
			if ( homeRedCount != prevHomeRedCardCount ) {
				InitRedCards( _homeRedCards, homeRedCount );
				prevHomeRedCardCount = homeRedCount;
			}

			int guestRedCount = System.Array.FindAll( guestRedCardEvents, evt => evt.frame <= frame ).Length;
			if ( guestRedCount != prevGuestRedCardCount ) {
				InitRedCards( _opponentRedCards, guestRedCount );
				prevGuestRedCardCount = guestRedCount;
			}

		}

		/// <summary>
		/// Turns on the first count sprites among the children, including inactive ones, and turns
		/// off the rest; a count above the number of sprites shows them all.
		/// </summary>
		static void InitRedCards( GameObject cards, int count ) {
			UISprite[] cardSprites = cards.GetComponentsInChildren<UISprite>( true );
			for ( int i = 0; i < cardSprites.Length; i++ ) {
				cardSprites[i].gameObject.SetActive( count > i );
			}

		}

	}
}

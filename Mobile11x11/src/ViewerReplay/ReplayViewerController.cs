/*
 * Sets up and runs a match replay scene. Awake deletes the live viewer's singletons, pauses replay
 * time, loads the current recorded match into ReplayDataController, clears that record from global
 * state and spawns the stadium. Start creates puppets for both teams' players, the referee and the
 * ball, each with a shadow. It registers them with ReplayMasterPuppeteer and starts the time,
 * sound and message controllers. Update advances time, puppets and events only while unpaused, and
 * the arrow keys step by rewindFrameCnt frames. When time runs out, the match statistics dialog
 * opens.
 */
using UnityEngine;
using Library11x11;

namespace ViewerReplay {
	public class ReplayViewerController : MonoBehaviour {

		/// <summary>
		/// Frames moved per arrow-key press, limited to 0–50 in the Inspector.
		/// </summary>
		[Range( 0, 50 )]
		public int rewindFrameCnt = 1;

		void Awake() {
			Singleton<Viewer.TimeController>.Delete();
			Singleton<Viewer.DataController>.Delete();
			Singleton<Viewer.GameEvents.GameEventObserver>.Delete();
			// The shirts' puppets subscribe to the shared time controller as they are built: it must be the replay's.
			ReplayTimeController.Instance.Pause = true;

			// The record must be read and passed to Init before ClearCurrentRecord runs.
			var record = Mobile11x11.Globals.Instance.State.ReplayController.CurrentRecord;
			ReplayDataController.Instance.Init( record );

			Mobile11x11.Globals.Instance.State.ReplayController.ClearCurrentRecord();

			var stadium = Selravex.SelravexUtils.AddChild<ViewerStadium>(null, GlobalVars.StadiumPath);
			// The field texture file name is the field index followed by ".png".
			stadium.FieldMR.material.mainTexture = GlobalLoad.Get<Texture>(GlobalVars.ViewerStadiumTexturesPath + ReplayDataController.Instance.FieldIndex.ToString() + ".png");
		}

		void Start() {
			ReplayMasterPuppeteer.Instance.Init();
			ReplayMasterPuppeteer.Instance.Init();

			var mainColor = Color.yellow;
			var secondColor = Color.black;
			// Out parameters must be assigned by the call, so the yellow and black starting values
			// are always replaced.
			Utils.GetRefereeColors( ReplayDataController.Instance.GetPlayerTeam.KitInfo, ReplayDataController.Instance.GetOpponentTeam.KitInfo, out mainColor, out secondColor );

			var percController = Selravex.SelravexUtils.AddChild<Viewer.UI.PerkIcoController>(null, GlobalVars.PercIcocontrollerPath);			

			var team = ReplayDataController.Instance.GetPlayerTeam;
			foreach ( var player in team.PlayerTeam ) {
				var shirt = Selravex.SelravexUtils.Instantiate<Viewer.FootballerPuppet>( GlobalVars.FootballerShirtPath );
				var shadow = Selravex.SelravexUtils.Instantiate<Shadow>(GlobalVars.PlayerShadowPath);
				shadow.SetTarget = shirt.Leg;
				// A goalkeeper on the user's side gets the PLAYER_GK type; every other player gets
				// NOT_GK.
				shirt.SetData( team.KitInfo, player.Number, player.Position == Positions.GK ? Viewer.FootballerPuppet.ePosType.PLAYER_GK : Viewer.FootballerPuppet.ePosType.NOT_GK );
				shirt.percController = percController;
				// Puppets are first placed at (0, 0, -50).
				shirt.transform.position = new Vector3( 0, 0, -50 );
				ReplayMasterPuppeteer.Instance.AddPlayer( player.Id, shirt.transform );
			}
			team = ReplayDataController.Instance.GetOpponentTeam;
			foreach ( var player in team.PlayerTeam ) {
				var shirt = Selravex.SelravexUtils.Instantiate<Viewer.FootballerPuppet>( GlobalVars.FootballerShirtPath );
				var shadow = Selravex.SelravexUtils.Instantiate<Shadow>(GlobalVars.PlayerShadowPath);
				shadow.SetTarget = shirt.Leg;
				// The opponent's goalkeeper wears the opponent's goalkeeper kit, the user's the user's.
				shirt.SetData( team.KitInfo, player.Number, player.Position == Positions.GK ? Viewer.FootballerPuppet.ePosType.OPPONENT_GK : Viewer.FootballerPuppet.ePosType.NOT_GK );
				shirt.percController = percController;
				shirt.transform.position = new Vector3( 0, 0, -50 );
				ReplayMasterPuppeteer.Instance.AddPlayer( player.Id, shirt.transform );
			}

			var referee = Selravex.SelravexUtils.Instantiate<RefereePuppet>( GlobalVars.RefereeShirtPath );
			var refereeShadow = Selravex.SelravexUtils.Instantiate<Shadow>(GlobalVars.PlayerShadowPath);
			refereeShadow.SetTarget = referee.Leg;
			referee.SetData( mainColor, secondColor );
			referee.transform.position = new Vector3( 0, 0, -50 );

			var ball = Selravex.SelravexUtils.Instantiate( GlobalVars.NewBallPath ).transform;
			var ballClone = Selravex.SelravexUtils.Instantiate(GlobalVars.BallClonePath).GetComponent<BallClone>();
			var ballShadow = Selravex.SelravexUtils.Instantiate<Shadow>(GlobalVars.BallShadowPath);
			var ballCTRL = ball.GetComponent<BallTeleportationController>();
			ballCTRL.shadowSprite = ballShadow.GetComponent<SpriteRenderer>();
			ballCTRL.myShadow = ballShadow;
			ballCTRL.ballClone = ballClone;
			ballCTRL.isReplay = true;
			// With alfaByTargetHeight set, the ball's shadow fades as the ball rises.
			ballShadow.SetTarget = ball;
			ball.position = new Vector3( 0, 0, -50 );
			ballShadow.alfaByTargetHeight = true;

			ReplayMasterPuppeteer.Instance.Referee = referee.transform;
			ReplayMasterPuppeteer.Instance.Ball = ball;
			ReplayMasterPuppeteer.Instance.BallClone = ballClone.transform;
			Viewer.CameraManager.Instance.Ball = ball;

			ReplayTimeController.Instance.Init( 10, false );

			ReplaySoundController.Instance.Init();

			// OnTimeEnd opens the statistics dialog when playback reaches its end.
			ReplayTimeController.Instance.OnTimeEnd += OnTimeEnd;

			ReplayGameMessage.Instance.Init();
		}

		void Update() {
			// While paused, time, puppets and events stay frozen, but the arrow keys below still
			// move the frame.
			if ( !ReplayTimeController.Instance.Pause ) {
				ReplayTimeController.Instance.Update( Time.deltaTime );
				ReplayMasterPuppeteer.Instance.Update();
				ReplayGameEventObserver.Instance.Update();
			}

			if (Input.GetKeyDown(KeyCode.LeftArrow)) {
				ReplayTimeController.Instance.Rewind(-rewindFrameCnt);	
			}
			else if (Input.GetKeyDown(KeyCode.RightArrow)) {
				ReplayTimeController.Instance.Rewind(rewindFrameCnt);	
			}
			
		}

		/// <summary>
		/// Removes the replay singletons so that a later scene starts with new ones.
		/// </summary>
		void OnDestroy() {
			Singleton<Viewer.TimeController>.Delete();
			ReplayDataController.Delete();
			ReplayGameEventObserver.Delete();
		}

		void OnTimeEnd() {
			// Any open settings dialog is closed before the statistics dialog is shown.
			var settingsDialog = SelravexUIRoot.Instance.GetModuleComponent<SettingsDialog>();
			if (settingsDialog != null) {
				settingsDialog.DestroyDialogNow(false);
			}

			MatchStatisticDialog.Show( MatchStatisticDialog.DialogType.Replay );
		}
	}
}

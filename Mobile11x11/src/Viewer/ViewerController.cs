/*
 * Sets up and drives the match replay scene. Awake builds the stadium with a randomly picked field
 * texture and deletes the replay singletons. Start spawns a puppet and shadow for every player,
 * the referee and the ball, registers them with the MasterPuppeteer and splits both lineups into
 * starters and substitutes. Each Update advances the shared TimeController, puppets and event
 * observer unless playback is paused, and fires tutorial steps when the frame counter reaches
 * frames derived from the first time's StartTime event. World tour and championship matches
 * generate their time data locally, while PvP matches request it from the server, and server
 * events drive the pause, the preloader and puppet visibility. When a time ends, OnTimeEnd reports
 * either the end of the match or the end of a time, updates card counters, and then shows
 * statistics or notifies the PvP server.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ViewerReplay;
using Mobile11x11;
using Library11x11;
using selrizo;
using selrizo.pvp;
using Viewer.GameEvents;
using Viewer.UI;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using Selravex;


namespace Viewer
{
	public class ViewerController : MonoBehaviourSingleton<ViewerController>
	{
		/// <summary>
		/// Number of stadium field textures; Awake passes it as the upper argument of the random
		/// pick, then appends the result to the texture path and stores it as FieldIndex.
		/// </summary>
		private const int FIELDS_COUNT = 7;
	
		/// <summary>
		/// Frames stepped back or forward per Left/Right arrow press in Update; the keys are read
		/// whether or not playback is paused.
		/// </summary>
		[Range(0,50)]
		public int rewindFrameCnt = 1;
	
		/// <summary>
		/// Tutorial trigger frames set by GetTutorialFrames; Update compares each with
		/// TimeController.Frame for exact equality.
		/// </summary>
		private int _viewerControlsTutorialFrame;
		private int _mediaPlayerShowTutorialFrame;
		private int _pvpLoudspeakerTutorialFrame;
		/// <summary>
		/// Lineups split in Start by CurrentPositionOnField; they stay null until Start has run, so
		/// the public getters return null before that.
		/// </summary>
		private List<Player> _homeTeam;
		private List<Player> _homeSubstitudes;
		private List<Player> _guestTeam;
		private List<Player> _guestSubstitudes;
		/// <summary>
		/// One-shot flags: Update clears each one after its tutorial step fires, so each step runs
		/// at most once per scene.
		/// </summary>
		private bool _needCheckControlsTutor;
		private bool _needShowMediaPlayerInTutorial;
		private bool _needCheckPvPLoudspeakerTutor;
		/// <summary>
		/// When true, OnTimeEnd ignores its re-entry guard and raises neither MATCH_IS_OVER nor
		/// TIME_IS_OVER; SetTechnicalVictory clears it.
		/// </summary>
		public  bool matchReplay = false;
		/// <summary>
		/// Handle of the pending ShowInsetsDialogWhithDelay coroutine, stopped by the skip-match
		/// and rewind-slider callbacks set up in Start.
		/// </summary>
		private Coroutine _delayedShow;
		
		public List<Player> HomeTeam{get{ return _homeTeam;}}
		public List<Player> HomeSubstitudes{get{ return _homeSubstitudes;}}
		public List<Player> GuestTeam{get{ return _guestTeam;}}
		public List<Player> GuestSubstitudes{get{ return _guestSubstitudes;}}

		public ViewerController() : base(false)
		{
		}
				
		private void Awake()
		{
			var stadium = SelravexUtils.AddChild<ViewerStadium>(null, GlobalVars.StadiumPath);

			uint selected = Globals.Instance.NkRandom.randomInt(0, FIELDS_COUNT);

			stadium.FieldMR.material.mainTexture = GlobalLoad.Get<Texture>(GlobalVars.ViewerStadiumTexturesPath + selected + ".png");
			Globals.Instance.State.FieldIndex = (int)selected;

			var cl = SelravexUtils.AddChild(null, GlobalVars.CharactersRenderPath);
			cl.transform.position = new Vector3(-0.19859f, 1.300f, 1.2f);
			cl.transform.localScale = new Vector3(6f, 6f, 6.299f);

			// Removes any existing time, replay-data and replay-observer singletons before this
			// scene uses them in Start.
			Singleton<TimeController>.Delete();
			MonoBehaviourSingleton<ReplayDataController>.Delete();
			ReplayGameEventObserver.Delete();

			bool addNewTutorialCallback = false;

			// For PvP matches the trigger frames are read at once, here in Awake, from the first
			// time's frames.
			if (Globals.Instance.State.CurrentMatch.Opponent.Type == eMatchType.PVP_LEAGUE || Globals.Instance.State.CurrentMatch.Opponent.Type == eMatchType.PVP_TOURNAMENT) {
				_needCheckPvPLoudspeakerTutor = TutorialController.Instance.CheckPvPMatchChain();
				GetTutorialFrames();
			}

			// The controls tutorial is checked only while the active tutorial chain is of the
			// WORLD_TOUR type.
			_needCheckControlsTutor = TutorialController.Instance.GetCurrentChain () != null && 
				TutorialController.Instance.GetCurrentChain ().Type == eTutorChain.WORLD_TOUR;

			// Hides the media player until Update reaches the show frame, and defers
			// GetTutorialFrames until DataController reports that a new time was added.
			if(_needCheckControlsTutor) {
				MediaPlayerModuleController.Instance.HidePlayer();
				_needShowMediaPlayerInTutorial = true;				
				addNewTutorialCallback = true;
			}
							
			if (addNewTutorialCallback)
			{
				DataController.Instance.onNewTimeAdd += GetTutorialFrames;	
			}
		}

		//temporary to prevent huge anti-cheat killing us in release via speedhack
		private System.DateTime olddt; 
		private long oldTick = 0;
		private int errorCount = 0;
		protected bool isUseSpeedHack = false;
		private bool isOnTimeEndCall = false;

		/// <summary>
		/// Stores a wall-clock time and a tick count as the baseline, then runs invSpeedHack by
		/// name every 5 seconds, the first time 5 seconds from now.
		/// </summary>
		private void StartSpeedHack()
		{
			olddt = System.DateTime.Now;
			oldTick = System.Environment.TickCount;
			
			InvokeRepeating("invSpeedHack", 5f, 5f);
		}
				
		/// <summary>
		/// Compares elapsed DateTime.Now time with elapsed Environment.TickCount over the same
		/// interval and counts a mismatch when the ticks exceed 1.3 times the clock delta. Example:
		/// 5000 ms on the clock against 7000 ticks gives 6500 &lt; 7000, which is one mismatch.
		/// errorCount is not reset here, so the sixth mismatch over the scene's life sets
		/// isUseSpeedHack, and that stops SendEndViewPvPTime from notifying the server.
		/// </summary>
		private void invSpeedHack()
		{			
			System.TimeSpan ts = System.DateTime.Now - olddt;
			olddt = System.DateTime.Now;		
			long ticks = System.Environment.TickCount - oldTick;
			oldTick = System.Environment.TickCount;
			
			if(ts.TotalMilliseconds * 1.30f < ticks) { 
				errorCount++;
			}	
			
			if(errorCount > 5) {
				Debug.Log("SH detected");	
				isUseSpeedHack = true; 			
			}
		}
		
		
		private void Start()
		{
			StartSpeedHack();

			Singleton<MasterPuppeteer>.Instance.Init();
			
			Color refColor = Color.yellow;
			Color autoSleeveColor = Color.black;

			// Chooses referee shirt and sleeve colours from both team kits; the out parameters
			// overwrite the yellow and black defaults.
			Utils.GetRefereeColors(Globals.Instance.State.Team.Kit, Globals.Instance.State.CurrentMatch.Opponent.Kit, out refColor, out autoSleeveColor);
			
			PerkIcoController percController = SelravexUtils.AddChild<PerkIcoController>(null, GlobalVars.PercIcocontrollerPath) as PerkIcoController;			
						
			// Every home player, substitutes included, gets a puppet and a shadow that tracks its
			// Leg, parked at z = -50 until the MasterPuppeteer moves it.
			Transform playersTransform = new GameObject("Home Players").transform;	
			
			foreach(var player in Globals.Instance.State.Team.TeamList)			
			{
				var fPuppet = SelravexUtils.Instantiate<FootballerPuppet>(GlobalVars.FootballerShirtPath);
				var sh = SelravexUtils.Instantiate<Shadow>(GlobalVars.PlayerShadowPath);
				sh.SetTarget = fPuppet.Leg;
				
				// Goalkeeper type differs by side: PLAYER_GK for home, OPPONENT_GK for the guest
				// loop below, NOT_GK for everyone else.
				fPuppet.SetData(Globals.Instance.State.Team.Kit, player.Number, 
					player.Position == Positions.GK ? FootballerPuppet.ePosType.PLAYER_GK : FootballerPuppet.ePosType.NOT_GK); 				
				fPuppet.percController = percController;
				fPuppet.name = string.Format("{0} {1}", player.FirstName, player.LastName);
				fPuppet.transform.parent = playersTransform;			
				fPuppet.transform.position = new Vector3(0f, 0f, -50f);				
				Singleton<MasterPuppeteer>.Instance.AddPlayer(player, fPuppet.transform);					
			}
			
			// Same setup for the opponent side, using the opponent kit.
			Transform guestPlayersTransform = new GameObject("Opponent Players").transform;	
			foreach(var player in Globals.Instance.State.CurrentMatch.Opponent.TeamList)			
			{								
				var fPuppet = SelravexUtils.Instantiate<FootballerPuppet>(GlobalVars.FootballerShirtPath);
				var sh = SelravexUtils.Instantiate<Shadow>(GlobalVars.PlayerShadowPath);	
				sh.SetTarget = fPuppet.Leg;
				
				fPuppet.SetData(Globals.Instance.State.CurrentMatch.Opponent.Kit, player.Number, 
					 player.Position == Positions.GK ? FootballerPuppet.ePosType.OPPONENT_GK : FootballerPuppet.ePosType.NOT_GK );
				
				fPuppet.percController = percController;
				fPuppet.name = string.Format("{0} {1}", player.FirstName, player.LastName);
				fPuppet.transform.parent = guestPlayersTransform;			
				fPuppet.transform.position = new Vector3(0f, 0f, -50f);				
				Singleton<MasterPuppeteer>.Instance.AddPlayer(player, fPuppet.transform);		
			}
			
			var refereePuppet = SelravexUtils.Instantiate<RefereePuppet>(GlobalVars.RefereeShirtPath);
			var rsh = SelravexUtils.Instantiate<Shadow>(GlobalVars.PlayerShadowPath);
			rsh.SetTarget = refereePuppet.Leg;
			
			refereePuppet.SetData(refColor, autoSleeveColor);			
			refereePuppet.transform.position = new Vector3(0f, 0f, -50f);	
			
			// The ball's teleportation controller is wired to the ball shadow and a separate ball
			// clone; alfaByTargetHeight makes the shadow's alpha depend on the ball's height.
			Transform ball = SelravexUtils.Instantiate(GlobalVars.NewBallPath).transform;			
			BallClone ballClone = SelravexUtils.Instantiate(GlobalVars.BallClonePath).GetComponent<BallClone>();
			Shadow ballSh = SelravexUtils.Instantiate<Shadow>(GlobalVars.BallShadowPath);		

			BallTeleportationController ballTeleportController = ball.GetComponent<BallTeleportationController>(); 

			ballTeleportController.shadowSprite = ballSh.GetComponent<SpriteRenderer>();
			ballTeleportController.myShadow = ballSh;
			ballTeleportController.ballClone = ballClone;
			ballSh.SetTarget = ball;
			ballSh.alfaByTargetHeight = true;
			ball.position = new Vector3(0f, 0f, -50f);

			// The puppeteer gets the referee, ball and clone transforms alongside the players, and
			// the camera manager gets the ball.
			Singleton<MasterPuppeteer>.Instance.Referee = refereePuppet.transform;
			Singleton<MasterPuppeteer>.Instance.Ball = ball;	
			Singleton<MasterPuppeteer>.Instance.BallClone = ballClone.transform;	

			MonoBehaviourSingleton<CameraManager>.Instance.Ball = ball;
			
			_homeTeam = new List<Player>();
			_homeSubstitudes = new List<Player>();

			// Starters are all players whose CurrentPositionOnField is not SUBSTITUTE; both lists
			// keep TeamList order.
			for(int i = 0; i < Globals.Instance.State.Team.TeamList.Count; i++)
			{
				Player player = Globals.Instance.State.Team.TeamList[i];

				if(player.CurrentPositionOnField != Positions.SUBSTITUTE)
				{
					_homeTeam.Add(player);
				}
				else
				{
					_homeSubstitudes.Add(player);
				}
			}

			_guestTeam = new List<Player>();
			_guestSubstitudes = new List<Player>();

			for(int i = 0; i < Globals.Instance.State.CurrentMatch.Opponent.TeamList.Count; i++)
			{
				Player player = Globals.Instance.State.CurrentMatch.Opponent.TeamList[i];
				
				if(player.CurrentPositionOnField != Positions.SUBSTITUTE)
				{
					_guestTeam.Add(player);
				}
				else
				{
					_guestSubstitudes.Add(player);
				}
			}

			// World tour and championship raise GENERATE_TIME at once; PvP subscribes to the
			// server-driven events; any other type only logs and waits for GENERATE_TIME to be
			// raised from elsewhere.
			switch(Globals.Instance.State.CurrentMatch.Opponent.Type)
			{
			case eMatchType.WORLD_TOUR:
			case eMatchType.CHAMPIONSHIP:			
				EventManager.Instance.callEvent(InGameEvent.GENERATE_TIME);
				break;

			case eMatchType.PVP_TOURNAMENT:
			case eMatchType.PVP_LEAGUE:
				EventManager.Instance.addEventListener(InGameEvent.PVP_REQUEST_NEXT_TIME, OnPvPRequest);
				EventManager.Instance.addEventListener(InGameEvent.PVP_OPPONENT_TECH_WIN_LOST, OnPvPOpponentLost);
				EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_PREPARE_TEAM_EVENT, OnPvpPrepareTeamEvent);
				break;

			default:
				Debug.Log("Wait apponent, InGameEvent.GENERATE_TIME must call server");
				break;
			}

			// Initialises the shared clock with Generator's key-frames-per-real-second value and
			// subscribes OnTimeEnd to its end-of-time notification.
			Singleton<TimeController>.Instance.Init(Generator.getKeyFramesByRealSecond(), false);
						
			Singleton<TimeController>.Instance.OnTimeEnd += OnTimeEnd;
			
			MonoBehaviourSingleton<ViewerSoundListener>.Instance.Init();
		
			// Skip and rewind stop a pending delayed OnTimeEnd, so it cannot fire after the user
			// has jumped elsewhere.
			MediaPlayerModuleController.Instance.onSkipMatchBtnClick += ()=>
			{
				if (_delayedShow != null)
				{
					StopCoroutine(_delayedShow);
				}
			};
			
			MediaPlayerModuleController.Instance.atRewindSlider += ()=>
			{
				if (_delayedShow != null)
				{
					StopCoroutine(_delayedShow);
				}
			};
			
			if (TutorialController.Instance.NeedTutorInViewer())
			{
				StartCoroutine(StartTutor());
			}
						
			if(Globals.Instance.State.CurrentMatch.Opponent.Type == eMatchType.PVP_LEAGUE || 
			   Globals.Instance.State.CurrentMatch.Opponent.Type == eMatchType.PVP_TOURNAMENT)
			{				
				// A fresh PvP match pauses playback, asks the server for the first time and shows
				// a wait preloader until PVP_OPPONENT_READY reaches OnPVPReady; a restored match
				// raises VIEWER_WAS_LOAD instead.
				if(!Globals.Instance.State.MatchRestore.RestoreMatchNow)
				{
					Debug.LogFormat("<color=red> !Globals.Instance.State.MatchRestore.RestoreMatchNow </color>");

					Singleton<TimeController>.Instance.Pause = true;
					SFSllxll.Instance.SendViewPvPTime(PvPState.FIRST_TIME);
					Preloader.Instance.Show("opponent_team_wait");
				}
				else
				{
					EventManager.Instance.callEvent(InGameEvent.VIEWER_WAS_LOAD);
				}

				EventManager.Instance.addEventListener(InGameEvent.PVP_OPPONENT_READY, OnPVPReady);
			}

			Singleton<HealPlayersManager>.Instance.NeedToShow = true;
		}

		private void OnDestroy()
		{
			// Deletes the per-match singletons, clearing DataController before deleting it, then
			// removes the listeners that Start may have added.
			Singleton<TimeController>.Delete();
			Singleton<DataController>.Instance.Clear();
			Singleton<DataController>.Delete();
			Singleton<GameEventObserver>.Delete();
			
			EventManager.Instance.removeEventListener(InGameEvent.PVP_REQUEST_NEXT_TIME, OnPvPRequest);
			EventManager.Instance.removeEventListener(InGameEvent.PVP_OPPONENT_TECH_WIN_LOST, OnPvPOpponentLost);
			EventManager.Instance.removeEventListener(InGameEvent.PVP_OPPONENT_READY, OnPVPReady);
			EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_PREPARE_TEAM_EVENT, OnPvpPrepareTeamEvent);
		}
		
		/// <summary>
		/// Unsubscribes itself first, so as an onNewTimeAdd handler it runs only once. It finds the
		/// first frame of the first time that holds a StartTime event and places the controls and
		/// media-player frames one frame before it and the loudspeaker frame six frames earlier.
		/// Example: StartTime in frame 40 gives 39, 39 and 33; with no such frame FindIndex returns
		/// -1, which gives -2 and -8.
		/// </summary>
		private void GetTutorialFrames()
		{
			DataController.Instance.onNewTimeAdd -= GetTutorialFrames;
			List<Frame> frames01 = DataController.Instance.gameFrames[TimeNumber.FIRST];
			int frameIndex = frames01.FindIndex (f=> f.GameEvents.Find (e=>e.EventType == GameEventType.StartTime) != null);
	
			_viewerControlsTutorialFrame = frameIndex - 1;
			_pvpLoudspeakerTutorialFrame = _viewerControlsTutorialFrame - 6;
			_mediaPlayerShowTutorialFrame = _viewerControlsTutorialFrame;
		}

		private IEnumerator StartTutor()
		{
			// Waits one frame, so the pause and the VIEWER trigger happen after Start has
			// returned.
			yield return null;

			Singleton<TimeController>.Instance.Pause = true;	
			TutorialController.Instance.OnTrigger(eTutorTrigger.VIEWER);
		}
		
		private void OnPVPReady(CallEventArgs arg)
		{
			// Reverses OnPvPRequest and the initial PvP pause: shows the puppets, resumes time and
			// hides the wait preloader.
			Singleton<MasterPuppeteer>.Instance.ShowAll();
			Singleton<TimeController>.Instance.Pause = false;
			Preloader.Instance.Hide();
		}

		private void Update()
		{
			if(_needCheckControlsTutor)
			{
				int frame = Singleton<TimeController>.Instance.Frame;
								
				// Both frames are equal as set by GetTutorialFrames, so the media player is shown
				// on the same Update that pauses for the controls step, just before it.
				if (_needShowMediaPlayerInTutorial && frame == _mediaPlayerShowTutorialFrame)
				{
					MediaPlayerModuleController.Instance.ShowPlayerInTutorial();
					
					_needShowMediaPlayerInTutorial = false;
				}
			
				// Pauses playback, closes every open BaseDialog, triggers the controls step and
				// waits for DIALOG_CLOSED so that OnTutorialStepDone can resume.
				if(frame == _viewerControlsTutorialFrame)						
				{
					Singleton<TimeController>.Instance.Pause = true;	
					
					BaseDialog[] dialogs = FindObjectsOfType<BaseDialog> ();
					foreach(var d in dialogs) {
						d.DestroyDialog();
					}
					
					TutorialController.Instance.OnTrigger(eTutorTrigger.VIEWER_CONTROLS);										
					EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, OnTutorialStepDone);
					_needCheckControlsTutor = false;
				}
			}
			if (_needCheckPvPLoudspeakerTutor)
			{
				int frame = Singleton<TimeController>.Instance.Frame;
				
				// The loudspeaker step closes open dialogs but does not pause playback.
				if(frame == _pvpLoudspeakerTutorialFrame)						
				{								
					BaseDialog[] dialogs = FindObjectsOfType<BaseDialog> ();
					foreach(var d in dialogs) {
						d.DestroyDialog();
					}
					
					TutorialController.Instance.OnTrigger(eTutorTrigger.PVP_MATCH_STARTED);					
					_needCheckPvPLoudspeakerTutor = false;
				}
			}

			// Time advances first so the puppeteer and the observer work on the new frame; while
			// paused, none of the three is updated.
			if (!Singleton<TimeController>.Instance.Pause)
			{
				Singleton<TimeController>.Instance.Update(Time.deltaTime);
				Singleton<MasterPuppeteer>.Instance.Update();
				Singleton<GameEventObserver>.Instance.Update();
			}

			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				Singleton<TimeController>.Instance.Rewind(-rewindFrameCnt);
			}
			else if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				Singleton<TimeController>.Instance.Rewind(rewindFrameCnt);
			}
		}
		
		private void OnTutorialStepDone(CallEventArgs args)
		{
			// Only closing a TutorialDialog resumes playback and removes the listener; closing any
			// other dialog leaves it subscribed.
			if (args.Content is TutorialDialog)
			{
				Singleton<TimeController>.Instance.Pause = false;
				EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, OnTutorialStepDone);
			}	
		} 

		private void OnTimeEnd()
		{
			// The isOnTimeEndCall guard blocks repeat calls until the flag is cleared, except in
			// replay mode; an already open statistics dialog also stops the call.
			if(isOnTimeEndCall && !matchReplay) {
				return;	
			}

			if(SelravexUIRoot.Instance.GetModule("match_statistic_dialog") != null) {
				return;	
			}

			isOnTimeEndCall = true;

			// An open tutorial dialog is closed and the current chain step is marked done.
			TutorialDialog td = FindObjectOfType<TutorialDialog>();
			if(td != null) {
				td.DestroyDialog();
				TutorialController.Instance.GetCurrentChain().CurrentStepDone();	
			}
			
			Debug.Log("Blabla OnTimeEnd");
			if (!matchReplay)
			{
				// A false needGenerateAditionTimes means the match is over, so MATCH_IS_OVER is
				// raised and counters are reset; otherwise only this time is over and the card
				// counts accumulate.
				if (!MatchRecordController.Instance.needGenerateAditionTimes)
				{
					EventManager.Instance.callEvent(InGameEvent.MATCH_IS_OVER);
					ResetPlayersData();
				}
				else
				{
					EventManager.Instance.callEvent(InGameEvent.TIME_IS_OVER);
					UpdatePlayersData();
				}
			}
			
			SettingsDialog settingsDialog = SelravexUIRoot.Instance.GetModuleComponent<SettingsDialog> ();
			if(settingsDialog != null) {
				settingsDialog.DestroyDialogNow(false);
			}

			// For PvP the guard stays set until OnPvpPrepareTeamEvent clears it; other matches
			// show statistics and clear it at once.
			if(Globals.Instance.State.CurrentMatch.Type == eMatchType.PVP_TOURNAMENT || 
			   Globals.Instance.State.CurrentMatch.Type == eMatchType.PVP_LEAGUE) 
			{
				SendEndViewPvPTime();
			}
			else{
				MatchStatisticDialog.Show(MatchStatisticDialog.DialogType.Match);
				isOnTimeEndCall = false;	
			}			
		}
		
		/// <summary>
		/// If the match is over, statistics appear at once. Otherwise the server is told which time
		/// was viewed, unless the speed check has fired, and a preloader stays up until
		/// SFS_PVP_PREPARE_TEAM_EVENT arrives.
		/// </summary>
		private void SendEndViewPvPTime() 
		{
			if(!MatchRecordController.Instance.needGenerateAditionTimes) {
				MatchStatisticDialog.Show(MatchStatisticDialog.DialogType.Match);
			} else {
				if (!isUseSpeedHack) {
					SFSllxll.Instance.SendEndViewPvPTime(DataController.Instance.GetCurrentTimeNumber().ToPvPState());
				}
				Preloader.Instance.Show(string.Empty);
			}						
		}

		private void OnPvpPrepareTeamEvent(CallEventArgs callEventArgs)
		{
			isOnTimeEndCall = false;
			// Content must be a boxed long, otherwise the cast throws InvalidCastException.
			long startTime = (long)callEventArgs.Content;
			Globals.Instance.TimeInfo.SetPvPStartTime(startTime);
			
			Preloader.Instance.Hide();
			
			MatchStatisticDialog.Show(MatchStatisticDialog.DialogType.Match);
		}

		public void ShowInsetsDialog(float dt)
		{
			// Runs OnTimeEnd after dt seconds; the handle is kept so skip and rewind can stop it,
			// and a later call replaces the stored handle.
			_delayedShow = StartCoroutine(ShowInsetsDialogWhithDelay(dt));
		}

		private IEnumerator ShowInsetsDialogWhithDelay(float dt)
		{
			yield return new WaitForSeconds(dt);

			OnTimeEnd();
		}

		private void OnPvPRequest(CallEventArgs callEventArgs)
		{
			// Hides the puppets while the opponent's next time is awaited; OnPVPReady shows them
			// again.
			Singleton<MasterPuppeteer>.Instance.HideAll();
			Preloader.Instance.Show("opponent_team_wait");
		}

		private void OnPvPOpponentLost(CallEventArgs callEventArgs)
		{
			Preloader.Instance.Hide();
		}

		public void SetTechnicalVictory()
		{
			Preloader.Instance.Hide();
			// Marks the technical win on both the match state and the replay controller and clears
			// matchReplay, then raises MATCH_IS_OVER, resets counters and shows the tech-win
			// dialog.
			Globals.Instance.State.CurrentMatch.SetTechnicalVictory();
			matchReplay = false;
			Globals.Instance.State.ReplayController.SetTechnicalVictory();
			EventManager.Instance.callEvent(InGameEvent.MATCH_IS_OVER);
			ResetPlayersData();
			TechIssueDialog.Show(TechIssueDialog.TechIssueType.TechWin);
		}
		
		private void UpdatePlayersData()
		{
			// Collects six event types into one list, but only the three card types change a
			// counter; the rest fall through the switch.
			List<GameEvent> evts = DataController.Instance.GetGameEvents(GameEventType.RedCard);
			evts.AddRange(DataController.Instance.GetGameEvents(GameEventType.SecondYellowCard));
			evts.AddRange(DataController.Instance.GetGameEvents(GameEventType.YellowCard));
			evts.AddRange(DataController.Instance.GetGameEvents(GameEventType.GameEvent_Warning));
			evts.AddRange(DataController.Instance.GetGameEvents(GameEventType.Injury));
			evts.AddRange(DataController.Instance.GetGameEvents(GameEventType.GameEvent_Heal));
				
			foreach (GameEvent evt in evts)
			{
				// Since == binds tighter than ^, this is true exactly when the initiator is the
				// local team: local home with a HOME initiator gives true ^ false = true, and
				// local away with a GUEST initiator gives false ^ true = true.
				bool hasHomeTeam = DataController.Instance.LocalTeamIsHome ^ evt.InitiatorTeam == TeamType.GUEST;
				
				PlayerList list = hasHomeTeam ? Globals.Instance.State.Team.TeamList : Globals.Instance.State.CurrentMatch.Opponent.TeamList;
				
				foreach (Player player in list)
				{
					// Players are matched only by shirt number within the chosen team.
					if (player.Number == evt.FirstFootballer.Number)
					{
						switch (evt.EventType)
						{
						
							case GameEventType.RedCard:
							case GameEventType.SecondYellowCard:
								player.TempRedCards++;
								break;
							case GameEventType.YellowCard:
								player.TempYellowCards++;
								break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Resets only the local team's temporary counters and match flags; an injury not yet
		/// activated is added to HealPlayersManager and then activated, and players with
		/// InjuryActivated already set are skipped.
		/// </summary>
		public void ResetPlayersData()
		{	
			foreach (Player player in Globals.Instance.State.Team.TeamList)
			{
				player.TempRedCards = 0;
				player.TempYellowCards = 0;
				player.SetUpForMatch = false;
				player.SubstOut = 0;

				if (player.HasInjury && !player.InjuryActivated)
				{
					Singleton<HealPlayersManager>.Instance.AddPlayerToList(player);
					player.ActivateInjury();
				}			
			}		
		}		
	}
}

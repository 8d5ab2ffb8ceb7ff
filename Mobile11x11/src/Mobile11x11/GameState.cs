/*
 * Holds the client-side state of one player's club (resources, buildings, squad, staff, transfers,
 * tournaments, quests and line-up scheme) and keeps it in step with the server. InitFromProfile
 * fills every sub-manager from a server profile, and Update then advances their timers each tick.
 * Player actions such as upgrading, training or regenerating charge resources locally and, in
 * several cases, send a request through SFSllxll. Replies arrive as InGameEvent callbacks,
 * subscribed in the constructor, which apply the server's figures. A small queue holds events back
 * until a given eGameState is checked, and local push reminders are scheduled from the team's
 * regeneration time.
 */
using System.Collections.Generic;
using UnityEngine;
using selrizo;
using Viewer;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using Library11x11;
using Facebook.Unity;
using selrizo.pvp;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Mobile11x11
{
	/// <summary>
	/// Init passes this instance to LocalNotificationController.Register as an
	/// INotifiableInterface.
	/// </summary>
	public class GameState : INotifiableInterface
	{
		/// <summary>
		/// Permission flags tested with a bitwise AND against the profile's permissions field in
		/// InitFromProfile; there the admin flag also turns debug on.
		/// </summary>
		const int PERMISSION_ADMIN = 32768;
		const int PERMISSION_DEBUG = 16384;

		protected StaffInfo			_staff;
		protected IResourceManager	_resources;
		protected BuildingList		_buildings;
		protected TransferManager	_transfer;
		protected WorldTour			_worldTour;
		protected Championship		_championship;
		protected LeagueManager 	_leagueManager;
		protected AllianceManager	_allianceManager;
		protected Quests			_quests;
		protected TeamInfo			_opponent;
		protected PlayerTeamInfo	_team;
		protected MatchKeeper		_currentMatch;
		protected SFSRoster			_roster;
		protected ReplayController	_replayContr;
		/// <summary>
		/// Events waiting for a game state; AddNotificaton fills this list and CheckNotifications
		/// drains it.
		/// </summary>
		protected List<GameNotification> 	_notifications;
		protected StadiumUpgrades	 _stadiumUpgrades;
		protected SubscriptionManager _subscriptions;
		protected VipRanks 			_vipRanks;
		protected MatchRestoreManager _restoreManager;
		/// <summary>
		/// Taken from the profile as a list reference and exposed through ReceiptID.
		/// </summary>
		protected List<string>		_receiptID;
		protected bool				_debugOn;
		protected bool				_adminOn;
		protected PromoManager		_promoManager;
		protected PVPTournamentManager _pvpTournamentManager;

		/// <summary>
		/// Creates every sub-manager and the three scheme lists before subscribing to events, so
		/// the handlers subscribed last find every member already built; the team also gets its
		/// Init call here. Init must still be called separately to register with the local
		/// notification controller.
		/// </summary>
		public GameState ()
		{
			_team = new PlayerTeamInfo ();
			_team.Init ();
			_staff = new StaffInfo ();
			_resources = new ResourceInfo ();
			_buildings = new BuildingList ();
			_transfer = new TransferManager ();
			_worldTour = new WorldTour ();
			_championship = new Championship ();
			_quests = new Quests ();
			_currentMatch = new MatchKeeper ();
			_leagueManager = new LeagueManager ();
			_roster = new SFSRoster ();
			_replayContr = new ReplayController ();
			_notifications = new List<GameNotification> ();
			_stadiumUpgrades = new StadiumUpgrades ();
			_subscriptions = new SubscriptionManager ();
			_vipRanks = new VipRanks ();
			_allianceManager = new AllianceManager ();

			_defaultScheme = new List<Positions> ();
			_schemeMain = new List<Positions> ();
			_schemeSecondary = new List<Positions> ();

			_promoManager = new PromoManager ();
			_pvpTournamentManager = new PVPTournamentManager ();
			_restoreManager = new MatchRestoreManager();
			_shemesCombination = new AutoSchemesCombination ();
			_pvpHelper = new PvPHelper ();

			InitEventListeners ();
		}

		public void Init ()
		{
			// register notification manager interace to be notified on start
			Singleton<LocalNotificationController>.Instance.Register (this);
		}

		/// <summary>
		/// Fires every queued notification whose state matches. Each fired entry is removed from
		/// the queue, so it fires only once.
		/// </summary>
		public void CheckNotifications (eGameState state)
		{
			// Iterates over a copy so entries can be removed inside the loop; notifications added
			// by the fired events are not in the copy and wait for the next check. Example: with
			// (E_MAIN_SCREEN, X) and (E_MATCH_CENTRE, Y) queued, a call with E_MAIN_SCREEN fires
			// X, removes it, and leaves Y queued.
			foreach (GameNotification gn in _notifications.ToArray ()) {
				Debug.Log (string.Format ("Notification {0} - {1} checked", gn.Event, gn.State));
				if (state == gn.State) {
					_notifications.Remove (gn);
					EventManager.Instance.callEvent (gn.Event, gn.UserData);
				}
			}
		}

		/// <summary>
		/// Appends without checking for duplicates, so queuing the same state and event twice fires
		/// the event twice when that state is checked.
		/// </summary>
		public void AddNotificaton (eGameState state, InGameEvent evnt, object userData)
		{
			GameNotification gn = new GameNotification ();
			gn.State = state;
			gn.Event = evnt;
			gn.UserData = userData;
			_notifications.Add (gn);
		}

		/// <summary>
		/// Builds one Building subclass per profile entry, chosen by the Type of the BuildingParm
		/// whose Id matches the entry's id; entries with no matching parm are skipped. Each
		/// building is set up from its parameters first and from the profile data second, and is
		/// appended to Buildings, which is not cleared here.
		/// </summary>
		public void InitBuildingFromProfile (selrizo.DetailedProfile profile)
		{
			foreach (selrizo.Building buildInfo in profile.buildings) {
				Building building = null;
				BuildingParm bp = Singleton<Globals>.Instance.Parms.BuildParameters.Find (delegate (BuildingParm b) {
					return b.Id == buildInfo.id;
				});

				if(bp == null)
					continue;
				
				// A type with no case here leaves building null, so nothing is added for it.
				switch (bp.Type) {
				case eBuildingType.STADIUM:
					{
						building = new Stadium();
					}
					break;
				case eBuildingType.BASE:
					{
						building = new ClubBase();
					}
					break;
					
				case eBuildingType.OFFICE:
					{
						building = new Office();
					}
					break;
				case eBuildingType.SHOP:
					{
						building = new Shop();
					}
					break;
				case eBuildingType.RESTAURANT:
					{
						building = new Restaurant();
					}
					break;
				case eBuildingType.PARKING:
					{
						building = new Parking();
					}
					break;
				case eBuildingType.TRAINING_FIELD:
					{
						building = new TrainingField();
						// Training fields are also recorded in the global BuildingsInfo list,
						// whose positions UpdateTrainingFieldPositions recomputes after the loop.
						Singleton<Globals>.Instance.Parms.BuildingsInfo.TrainingFields.Add(building as TrainingField);
					}
					break;
				case eBuildingType.POOL:
					{
						building = new Pool();
					}
					break;
				case eBuildingType.GYM:
					{
						building = new Gym();
					}
					break;
				case eBuildingType.SCHOOL:
					{
						building = new School();
					}
					break;
				case eBuildingType.GUILD_HOUSE:
					{
						building = new GuildHouse();
					}
					break;
				case eBuildingType.MEDICAL_CENTRE:
					{
						building = new MedCentre();
					}
					break;
				case eBuildingType.TICKET:
					{
						building = new Ticket();
					}
					break;
				case eBuildingType.HOTEL:
				{
					building = new Hotel();
				}
					break;
				case eBuildingType.UNKNOWN:
					{
						building = new Building();
					}break;
				}

				if (building != null) {
					building.InitWithParm (bp);
					building.InitWithProfile (buildInfo);
					Buildings.Add (building);
					// The list is re-sorted by Type after every insert, so it is ordered by
					// building type at each step; List.Sort is not stable, so buildings of equal
					// type keep no guaranteed order.
					Buildings.Sort (delegate(Building a, Building b) {
						return a.Type.CompareTo(b.Type);
					});
				}
			}

			Singleton<Globals>.Instance.Parms.BuildingsInfo.UpdateTrainingFieldPositions();
		}

		public SubscriptionManager Subscriptions {
			get {
				return _subscriptions;
			}
		}

		public StaffInfo Staff { get { return _staff; } }
		public IResourceManager Resources { get { return _resources; } }
		public BuildingList Buildings { get { return _buildings; } }
		public PlayerTeamInfo Team { get { return _team; } }
		public int ManagerLevel { get; set; }
		public TransferManager Transfer { get { return _transfer; } }
		public WorldTour WorldTour { get { return _worldTour; } }
		public Championship Championship { get { return _championship; } }
		public LeagueManager LeagueManager { get { return _leagueManager; } }
		public AllianceManager Alliance { get { return _allianceManager; } }
		public Quests Quests { get { return _quests; } }
		public MatchKeeper CurrentMatch { get { return _currentMatch; } }
		public SFSRoster ProfileRoster { get { return _roster; } }
		public ReplayController ReplayController { get { return _replayContr; } }
		public StadiumUpgrades StadiumUpgrades { get { return _stadiumUpgrades; } }
		public int FieldIndex { get; set; }
		public int CountNicknameUpdate { get; set; }

		/// <summary>
		/// Advances every timed part of the state by dt, which defaults to 1.0: each player, each
		/// building, quests, stadium upgrades, transfers, staff, PvP tournaments and the
		/// championship. PromoManager.Update is the one call that takes no time step.
		/// </summary>
		public void Update (float dt = 1.0f)
		{       
            Team.TeamList.ForEach(delegate (Player plr) {
                plr.Update(dt);
            });

            Buildings.ForEach(delegate (Building b) {
                b.Update(dt);
            });

			this.Quests.Update(dt);
			this.StadiumUpgrades.Update(dt);
			Transfer.Update(dt);
			Staff.Update(dt);
			PromoManager.Update ();
			PvPTournamentManager.Update (dt);
			Championship.Update (dt);
		}

		/// <summary>
		/// Transfers are loaded only when Globals reports them available, and the championship and
		/// subscription only when the profile carries them; every other part is initialised on each
		/// call.
		/// </summary>
		public void InitFromProfile (PublicProfile profile)
		{
			Debug.Log("GameState: InitFromProfile");
			selrizo.DetailedProfile detailed = profile.detailed_profile;

			// Counts are set, not added, so values held before are replaced by the profile's;
			// SetResourceCount returns the manager, which lets the calls chain.
			Resources.SetResourceCount(eCurrency.E_MONEY, detailed.club_info.money)
				.SetResourceCount(eCurrency.E_XP, detailed.club_info.xp)
				.SetResourceCount(eCurrency.E_MANAGER_XP, detailed.club_info.manager_xp)
				.SetResourceCount(eCurrency.E_BOOST, detailed.club_info.boosters)
				.SetResourceCount(eCurrency.E_FANS, detailed.club_info.fans);

			if(detailed.club_info != null)
				Resources.SetResourceCount(eCurrency.E_UNION_POINTS, detailed.club_info.union_points);
			ManagerLevel = detailed.club_info.manager_level;
			InitDefaultSchemeFromProfile(detailed);
			LeagueManager.InitFromProfile(profile);
			VipRank.Init(detailed.club_info);
			Staff.InitFromProfile(detailed);
			InitBuildingFromProfile(detailed);
			StadiumUpgrades.Init(detailed);
			Team.InitFromProfile(detailed);
			Quests.InitFromProfile (detailed);
			this.Alliance.InitFromProfile(detailed);
			PvPTournamentManager.InitFromProfile (detailed);
			CountNicknameUpdate = detailed.club_info.nicknameCount;
			if(Singleton<Globals>.Instance.IsTransferAvailable())
				Transfer.InitFromProfile(detailed.transfer);
			InitLanguageFromProfile(detailed);
			WorldTour.InitFromProfile(detailed);

			if (detailed.championship != null)
				this.Championship.Init (detailed.championship);

			if (detailed.subscription != null)
				this.Subscriptions.Init (detailed.subscription);

			_receiptID = detailed.receipt_id;
			// Example: permissions holding only PERMISSION_DEBUG give admin false and debug true;
			// holding PERMISSION_ADMIN gives both true whether or not the debug flag is set.
			_adminOn = (detailed.permissions & PERMISSION_ADMIN) > 0;
			_debugOn = _adminOn || (detailed.permissions & PERMISSION_DEBUG) > 0;

			Debug.Log(string.Format ("Admin: {0} Debug: {1}", _adminOn, _debugOn));
		}

		void InitLanguageFromProfile (selrizo.DetailedProfile profile)
		{
		}

		/// <summary>
		/// Splits the stored arrangement into main and secondary lists. A position carrying the
		/// SCHEME_SECONDARY flag goes to the secondary list with the flag cleared, and any other
		/// position goes to the main list. Every value, flag included, also stays in the default
		/// list, and the profile's schema_type becomes SavedMatchType.
		/// </summary>
		public void InitDefaultSchemeFromProfile(DetailedProfile profile)
		{
			// The default, main and secondary lists are all cleared here, so calling this twice
			// does not append the same positions again.
			_defaultScheme.Clear ();
			_schemeMain.Clear ();
			_schemeSecondary.Clear ();
			SavedMatchType = (eGameState)profile.club_info.arrangement.schema_type;
			foreach(int pos in profile.club_info.arrangement.positions)
			{
				Positions position = (Positions)pos;
				_defaultScheme.Add (position);

				if (position.CheckSchemePosition (Positions.SCHEME_SECONDARY)) {
					// In this branch CheckSchemePosition has matched the flag, and XOR clears it;
					// SaveScheme sets it back with OR.
					_schemeSecondary.Add (position ^ Positions.SCHEME_SECONDARY);
				} else {
					_schemeMain.Add (position);
				}
			}
		}

		/// <summary>
		/// Counts buildings of the type that are built (level 1 or higher) or are upgrading, so a
		/// level-0 building counts only while its upgrade is in progress.
		/// </summary>
		public int GetBuildCountOfType(eBuildingType bldType)
		{
			return Buildings.FindAll(delegate(Building b) {
				return b.Type == bldType && (b.Level >= 1 || b.Process == eBuildProcessType.E_UPGRADING); 
			}).Count;
		}

		/// <summary>
		/// Returns the first building of that type in list order, or null when there is none.
		/// </summary>
		public Building GetBuilding(eBuildingType buildType)
		{
			return Buildings.Find(delegate(Building b) {
				return b.Type == buildType;
			});
        }

		/// <summary>
		/// Compares the level after casting it to int; returns null when no building of that type
		/// has that level.
		/// </summary>
		public Building GetBuilding(eBuildingType buildType, int level)
		{
			return Buildings.Find(delegate(Building b) {
				return b.Type == buildType && (int)b.Level == level;
			});
        }

		/// <summary>
		/// Looks up by parameter Id, the same id that build replies and resource withdrawals carry.
		/// </summary>
		public Building GetBuilding(int ID)
		{
			return Buildings.Find(delegate(Building b) {
				return b.Parm.Id == ID;
			});
		}

		/// <summary>
		/// Returns buildings with the given resource type. For E_RESOURCE_KEEPER the currency
		/// argument is ignored; for any other resource type the result is narrowed to those whose
		/// ResourceKeeper currency equals the argument, which defaults to money.
		/// </summary>
		protected List<Building> GetBuildings(eBuildResourceType resourceType, eCurrency currency = eCurrency.E_MONEY)
		{
			var ofType = Buildings.FindAll(delegate(Building b) {
				return (b.ResourceType == resourceType);
			});
			if (resourceType == eBuildResourceType.E_RESOURCE_KEEPER)
				return ofType;
			return ofType.FindAll(delegate(Building b) {
				return (b as ResourceKeeper).Currency == currency;
			});
		}

		/// <summary>
		/// Only raises PLAYER_SELL_REQUESTED and asks the server to sell; squad and money change
		/// later, in PlayerSellConfirmation, when the server confirms.
		/// </summary>
		public void SellPlayer(Player player)
		{
			int playerID = player.PlayerId;
			EventManager.Instance.callEvent (InGameEvent.PLAYER_SELL_REQUESTED, null);
			SFSllxll.Instance.RequestPlayerSell(playerID);
		}

		/// <summary>
		/// Rebuilds the default list as the main positions followed by the secondary ones with
		/// SCHEME_SECONDARY set again, then sends it with UpdateArrangement. Example: main [A, B]
		/// and secondary [C] give [A, B, C | SCHEME_SECONDARY], which InitDefaultSchemeFromProfile
		/// splits back into the same two lists.
		/// </summary>
		public void SaveScheme()
		{
			_defaultScheme = new List<Positions> (_schemeMain);
			foreach(Positions pos in _schemeSecondary)
			{
				_defaultScheme.Add (pos | Positions.SCHEME_SECONDARY);
			}
			SFSllxll.Instance.UpdateArrangement (0, _defaultScheme);
		}

		/// <summary>
		/// Applies a confirmed sale. It finds the sold player by kicker_id, returns a coach if the
		/// player was training and a veteran if a master class was running, and removes the player
		/// from the squad and from the free kick, corner and penalty lists. It then adds the
		/// reply's money delta and raises PLAYER_SOLD.
		/// </summary>
		protected void PlayerSellConfirmation(CallEventArgs args)
		{
			SellKickerResponse sellInfo = (SellKickerResponse)args.Content;
			
			int playerId = sellInfo.kicker_id;
			Player player = Team.TeamList.Find(delegate(Player p) {
				return p.PlayerId == playerId;
			});

			// Hands back the staff taken by TrainPlayer through UseCoach and by
			// MasterclassTrainPlayer through UseVeteran.
			if(player.Process == ePlayerProcessType.E_TRAINING)
					Singleton<Globals>.Instance.State.Staff.ReleaseCoach();

			if(player.MasterClassTrainTime > 0)
			{
					Singleton<Globals>.Instance.State.Staff.ReleaseVeteran();
			}
			
			Team.TeamList.Remove(player);

			// SetupScheme where removed player places on field (if he is there)
			if (player.CurrentPositionOnField != Positions.NONE)
				SchemesCombination.SetupTeamScheme (Singleton<Globals>.Instance.State.DefaultScheme);
				
			Team.FreeKickList.Remove(player);
			Team.CornerList.Remove(player);
			Team.PenaltyList.Remove(player);
			
			// The server sends a delta, so the sale price is added to current money rather than
			// replacing it.
			long cost = sellInfo.money.delta;
			
			Resources.AddResourceCount(eCurrency.E_MONEY, cost);
			Debug.Log (string.Format ("PlayerSellConfirmation {0}", cost));
			EventManager.Instance.callEvent (InGameEvent.PLAYER_SOLD, player);
		}
		
		/// <summary>
		/// Handles a withdrawal from a generator: the reply's resource type is mapped to a
		/// currency, money when none of the four cases match, and its delta is added to the
		/// resources.
		/// </summary>
		void GetResourcesFromGenerator (CallEventArgs callEventArgs)
		{
			WithdrawBuildingResource r = callEventArgs.Content as WithdrawBuildingResource;
			Building building = Buildings.Find (delegate(Building b) {
				return b.Parm.Id == r.building_id;
			});
			ResourceGenerator generator = building as ResourceGenerator;
			eCurrency currency = eCurrency.E_MONEY;
			switch (r.resource_type)
			{
			case ResourceType.MONEY: currency = eCurrency.E_MONEY; break;
			case ResourceType.XP: currency = eCurrency.E_XP; break;
			case ResourceType.BOOSTERS: currency = eCurrency.E_BOOST; break;
			case ResourceType.UNION_POINTS: currency = eCurrency.E_UNION_POINTS; break;
			}

			Singleton<Globals>.Instance.State.Resources.AddResourceCount(currency, r.resource.delta);
			Debug.Log("GetResourcesFromGenerator");
		}

		void SpecialistWasBought (CallEventArgs callEventArgs)
		{
			PurchaseSpecialist data = callEventArgs.Content as PurchaseSpecialist;

			// Boosters are overwritten with the absolute value from the reply; then the Staff
			// upgrade call for the specialist type runs, and any other type changes only the
			// boosters.
			Resources.SetResourceCount(eCurrency.E_BOOST, data.boosters.value);

			switch (data.specialist) {
			case (SpecialistType.BUILDER):
					Staff.UpgradeBuilders();
					break;
			case (SpecialistType.COACH):
					Staff.UpgradeCoaches();
					break;
			case (SpecialistType.SCOUT):
					Staff.UpgradeScouts();
					break;
			case (SpecialistType.VETERAN):
					Staff.UpgradeVeterans();
					break;
			case (SpecialistType.DOCTOR):
					Staff.UpgradeDoctors();
					break;
			case (SpecialistType.SURGEON):
					Staff.UpgradeSurgeons();
					break;
			}

		}

		public void BuyPlayer(TransferSlot player)
		{
			Transfer.BuyPlayer(player);
		}

		/// <summary>
		/// Applies a confirmed purchase. A Player is built from the reply's kicker, given the team
		/// kit and added to the squad, and the slot is removed from the transfer list by the reply
		/// id. The paid currency is set to the absolute value the server reports, and a fresh
		/// TransferSlot built from the reply is the payload of PLAYER_BOUGHT.
		/// </summary>
		protected void SuccessfullPlayerBought(CallEventArgs arg)
		{
			PurchaseKicker data = arg.Content as PurchaseKicker;
			
			Player playerBoght = new Player ();
			playerBoght.UpdateFromKicker(data.kicker);

            playerBoght.KitInfo = Team.Kit;

            Team.TeamList.Add (playerBoght);

		    Transfer.RemovePlayer(data.id);

			eCurrency currency = eCurrency.E_MONEY;

		    // Currency types other than boosters and XP fall back to money.
		    switch (data.currency_type)
		    {
		        case ResourceType.MONEY: currency = eCurrency.E_MONEY; break;
		        case ResourceType.BOOSTERS: currency = eCurrency.E_BOOST; break;
		        case ResourceType.XP: currency = eCurrency.E_XP; break;
		    }

			Resources.SetResourceCount(currency, data.currency.value);

			var slot = new TransferSlot();
			slot.InitFromKicker(data);

			EventManager.Instance.callEvent (InGameEvent.PLAYER_BOUGHT, slot);
		}

		/// <summary>
		/// Takes a builder, charges money and XP for the next level locally and starts the upgrade;
		/// no server request is sent here, and BuildResponse writes a building's end time when a
		/// build reply arrives.
		/// </summary>
		public void UpgradeBuilding(Building building)
		{
			Staff.UseBuilder();

			Resources.SubResourceCount(eCurrency.E_MONEY, (int)building.NextUpgrade.Money)
						.SubResourceCount(eCurrency.E_XP, (int)building.NextUpgrade.Experience);
			
			building.StartUpgrade();
			ActionLogManager.Instance.SaveAction (string.Format ("Building {0} StartUpgrade to lvl {1}", building.Name, building.NextUpgrade.Level));
		}

		/// <summary>
		/// Pays the boost price instead of money and XP, and calls Finish straight after
		/// StartUpgrade instead of waiting for the timer; the log reads building.Level after
		/// Finish.
		/// </summary>
		public void UpgradeBuildingByBoost(Building building)
		{
			Staff.UseBuilder();

			Resources.SubResourceCount(eCurrency.E_BOOST, (int)building.NextUpgrade.Bonus);

			building.StartUpgrade ();
			building.Finish ();

			ActionLogManager.Instance.SaveAction (string.Format ("Upgrade Building {0} By Boost to lvl {1}", building.Name, building.Level));
		}

		/// <summary>
		/// Finishes a running upgrade early. It completes the upgrade locally, then tells the
		/// server with BuildType.Boost, passing the training field's PositionIndex, or -1 for any
		/// other type. Finally it subtracts boostCount boosters, so with the default of 0 nothing
		/// is charged.
		/// </summary>
		public void FinishBuildingProcess(Building building, int boostCount = 0)
		{
			building.Finish ();
			int positionIndex = building.Type == eBuildingType.TRAINING_FIELD ? (building as TrainingField).PositionIndex : -1;
			SFSllxll.Instance.RequestBuild (building, BuildType.Boost, positionIndex);
			Resources.SubResourceCount (eCurrency.E_BOOST, boostCount);

			EventManager.Instance.callEvent (InGameEvent.BUILDING_UPGRADE_END_WITHOUT_COOLDOWN, building);
			ActionLogManager.Instance.SaveAction (string.Format ("Upgrade Building {0} to lvl {1} finish", building.Name, building.Level));
		}

		/// <summary>
		/// Takes a builder and creates the stadium part's record on its first upgrade, so
		/// GetNextLevelUpgradePrice is read from an existing entry; that price is charged in money
		/// before the upgrade starts.
		/// </summary>
		public void UpgradeStadiumPart (StadiumUpgradeParm upgrade)
		{
			Staff.UseBuilder ();
			StadiumUpgrade part = Singleton<Globals>.Instance.State.StadiumUpgrades.GetByType (upgrade.Type);
			if (part == null)
				part = Singleton<Globals>.Instance.State.StadiumUpgrades.AddUpgrade (upgrade.Type);
			Resources.SubResourceCount (eCurrency.E_MONEY, part.GetNextLevelUpgradePrice ());
			part.StartUpgrade ();
		}

		/// <summary>
		/// Looks the part up by type and uses it directly; the server request is sent before the
		/// part is ended locally, and boostCount boosters are charged.
		/// </summary>
		public void FinishPartBuildingProcess (StadiumUpgradeParm upgrade, int boostCount = 0)
		{
			StadiumUpgrade part = Singleton<Globals>.Instance.State.StadiumUpgrades.GetByType (upgrade.Type);
			SFSllxll.Instance.RequestUpgradeStadium (upgrade, BuildType.Boost);
			part.EndUpgrading ();
			Resources.SubResourceCount (eCurrency.E_BOOST, boostCount);
		}

		/// <summary>
		/// Takes a coach and charges XP priced by Globals from the threshold and the player's
		/// talent, then starts training with the given end time.
		/// </summary>
		public void TrainPlayer(Player player, TrainingThreshold trainInfo, long endTime)
		{
			Staff.UseCoach();

			int cost = Singleton<Globals>.Instance.GetTrainCost(trainInfo, (int)player.Talent);
			Resources.SubResourceCount(eCurrency.E_XP, cost);
			player.StartTraining(endTime);
			ActionLogManager.Instance.SaveAction (string.Format ("Start Training Process player {0} ", player.GetFullName()));
		}

		/// <summary>
		/// Same coach use and XP charge as TrainPlayer, but the player's training is not started
		/// and no end time is set.
		/// </summary>
		public void TutorialTrainPlayer (Player player, TrainingThreshold trainInfo)
		{
			Staff.UseCoach ();
			int cost = Singleton<Globals>.Instance.GetTrainCost (trainInfo, (int)player.Talent);
			Resources.SubResourceCount (eCurrency.E_XP, cost);
			ActionLogManager.Instance.SaveAction (string.Format ("Start Training Process player {0} ", player.GetFullName ()));
		}

		/// <summary>
		/// Ends training early for boostCount boosters and raises
		/// PLAYER_TRAINING_END_WITHOUT_COOLDOWN with the player.
		/// </summary>
		public void FinishTrainProcess(Player player, int boostCount = 0)
		{
			Resources.SubResourceCount(eCurrency.E_BOOST, boostCount);
			player.EndTraining();
			EventManager.Instance.callEvent(InGameEvent.PLAYER_TRAINING_END_WITHOUT_COOLDOWN, player);
			ActionLogManager.Instance.SaveAction(string.Format("Finish Training Process player {0} By Boost to lvl {1}", player.GetFullName(), player.LevelWhisBonuses));
		}

		/// <summary>
		/// Takes a veteran, starts the master class, then charges union points at the
		/// MasterClassParms price for that type and player.
		/// </summary>
		public void MasterclassTrainPlayer(Player player, MasterClassType trainingType, long  endDate)
		{
			Staff.UseVeteran();
			player.StartMasterClassTraining(trainingType, endDate);
			Resources.SubResourceCount(eCurrency.E_UNION_POINTS, Singleton<Globals>.Instance.Parms.MasterClassParms.GetTrainPrice(trainingType, player));
            ActionLogManager.Instance.SaveAction(string.Format("Start Masterclass {0} for player {1}", trainingType, player.GetFullName()));
        }

		/// <summary>
		/// One server request refreshes the whole team; locally the boosters are charged, the
		/// team's refresh counter is raised, and every uninjured player in the given list is
		/// regenerated.
		/// </summary>
		public void RegenerateStamina(PlayerList players, int boostCount = 0)
		{
		    SFSllxll.Instance.RequestRefreshStamina();

			Resources.SubResourceCount(eCurrency.E_BOOST, boostCount);
			Team.IncrementStaminaRefreshCount();

			foreach (Player player in players)
			{
				if (!player.HasInjury)
					player.Regenerate();
			}
			ActionLogManager.Instance.SaveAction (string.Format ("Regenerate Stamina By Boost for team"));
		}

		/// <summary>
		/// Unlike the team overload, this regenerates the player even when injured and does not
		/// raise the team refresh counter.
		/// </summary>
		public void RegenerateStamina(Player player, int boostCount = 0)
		{
			Debug.Log (string.Format ("player.Id = {0}, Number = {1}", player.PlayerId, player.Number));
			SFSllxll.Instance.RequestRefreshStamina(player.PlayerId);

			Resources.SubResourceCount(eCurrency.E_BOOST, boostCount);
			player.Regenerate ();
			ActionLogManager.Instance.SaveAction (string.Format ("Regenerate Stamina By Boost for player {0}", player.GetFullName ()));
		}
		public void FinishBuildingProcess(Player player, int boostCount = 0)
		{
			// Only charges boostCount boosters.
			Resources.SubResourceCount(eCurrency.E_BOOST, boostCount);
		}

		/// <summary>
		/// Currency is treated as flags, so a generator holding several currencies has each
		/// collected in turn. Each amount is read and rounded down before Collect, so the event
		/// reports what was held: 12.7 stored money raises MONEY_COLLECTED with 12.
		/// </summary>
		public void CollectResourcesFromGenerator(ResourceGenerator generator)
		{
			if ((generator.Currency & eCurrency.E_MONEY) != eCurrency.E_NONE)
			{
				int s = (int)System.Math.Floor(generator.UsedCapacityMoney);
				generator.Collect(eCurrency.E_MONEY);
				EventManager.Instance.callEvent(InGameEvent.MONEY_COLLECTED, s);
				ActionLogManager.Instance.SaveAction (string.Format ("Collect Money From Generator"));
			}
			if ((generator.Currency & eCurrency.E_XP) != eCurrency.E_NONE)
			{
				int s = (int)System.Math.Floor(generator.UsedCapacityExperience);
				generator.Collect(eCurrency.E_XP);
				EventManager.Instance.callEvent(InGameEvent.XP_COLLECTED, s);
				ActionLogManager.Instance.SaveAction (string.Format ("Collect XP From Generator"));
			}
			if ((generator.Currency & eCurrency.E_UNION_POINTS) != eCurrency.E_NONE)
			{
				int s = (int)System.Math.Floor(generator.UsedCapacityUnionPoints);
				generator.Collect(eCurrency.E_UNION_POINTS);
				EventManager.Instance.callEvent(InGameEvent.UNION_POINTS_COLLECTED, s);
				ActionLogManager.Instance.SaveAction (string.Format ("Collect Union Points From Generator"));
			}
		}

		/// <summary>
		/// World tour and championship matches get their next time through GENERATE_TIME. PvP
		/// tournament and league matches raise PVP_REQUEST_NEXT_TIME and ask the server to start
		/// the next time from the last recorded match state. Other match types do nothing.
		/// </summary>
		public void NextTimeInMatch ()
		{
			Debug.Log ("NextTimeInMatch");
			switch (Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Type) {
			case eMatchType.WORLD_TOUR:
			case eMatchType.CHAMPIONSHIP:
				EventManager.Instance.callEvent(InGameEvent.GENERATE_TIME);
				break;
			case eMatchType.PVP_TOURNAMENT:
            case eMatchType.PVP_LEAGUE:
				EventManager.Instance.callEvent (InGameEvent.PVP_REQUEST_NEXT_TIME);
				SFSllxll.Instance.RequestStartTime (Singleton<MatchRecordController>.Instance.LastMatchInfo.state);
				break;
			}
		}

		protected void SeparateResourcesBetweenKeepers(eCurrency currency)
		{
		}

		/// <summary>
		/// All five rewards are added to the local counts before the quest is removed and the
		/// server is asked to grant the reward.
		/// </summary>
		public void CollectQuestReward(Quest quest)
		{
			Resources.AddResourceCount (eCurrency.E_BOOST, quest.RewardBoosters)
				.AddResourceCount (eCurrency.E_MONEY, quest.RewardMoney)
				.AddResourceCount (eCurrency.E_XP, quest.RewardExperience)
				.AddResourceCount (eCurrency.E_MANAGER_XP, quest.RewardManagerExperience)
				.AddResourceCount (eCurrency.E_UNION_POINTS, quest.RewardUnionPoints);

			Quests.RemoveQuest(quest);
            SFSllxll.Instance.RewardQuestRequest(quest.Id);
            ActionLogManager.Instance.SaveAction (string.Format ("Collect Quest Reward"));
		}

		public PromoManager PromoManager { get { return _promoManager; } }
		
		public bool DebugOn { get { return _debugOn; } }
		public bool AdminOn { get { return _adminOn; } }

		public List<string> ReceiptID {
			get {
				return _receiptID;
			}
		}

		protected selrizo.pvp.PvPLeague _pvpLeague;
		public PVPTournamentManager PvPTournamentManager
		{
			get { return _pvpTournamentManager; }
		}

		public VipRanks VipRank
		{
			get
			{
				return _vipRanks;
			}
			protected set
			{
				_vipRanks = value;
			}
		}
		
		/// <summary>
		/// Looks the reply id up among building parameters first and only then among stadium
		/// upgrade parameters by BuildingId, so an id present in both is handled as a building. The
		/// reply's end time is written to the matching building, when one exists locally, or to the
		/// matching stadium upgrade.
		/// </summary>
		protected void BuildResponse(CallEventArgs callEventArgs)
		{
			selrizo.LevelUpResponse resp = callEventArgs.Content as selrizo.LevelUpResponse;
			Debug.Log(string.Format("BUILD RESPONSE Name:{0} - Level:{1}", resp.id, resp.level));
			BuildingParm bParm = Singleton<Globals>.Instance.Parms.BuildParameters.Find(delegate(BuildingParm bp) {
				return bp.Id == resp.id;
			});
			StadiumUpgradeParm stupgrade = Singleton<Globals>.Instance.Parms.StadiumUpgradesParms.Upgrades.Find (delegate(StadiumUpgradeParm su) {
				return su.BuildingId == resp.id;
			});
			if (bParm != null) {
				Building building = GetBuilding (resp.id);
				if (building != null) {
					building.EndTime = resp.end_time;
				}
			} else if (stupgrade != null) {
				StadiumUpgrade upg = StadiumUpgrades.Upgrades.Find (delegate(StadiumUpgrade supg) {
					return supg.Parm == stupgrade;
				});
				upg.EndTime = resp.end_time;
			} else {
				Debug.LogWarning ("BuildResponse<ERROR> Not found");
			}
		}
		
		protected void  BuildFailed(CallEventArgs callEventArgs)
		{
			SFSProtocolResponse resp = callEventArgs.Content as SFSProtocolResponse;
			// Shows the server's message in a dialog under the build_event_failed key.
			Utils.ShowMessageDialog("build_event_failed", resp.Message, true);
		}

		/// <summary>
		/// When the season assignment arrives outside the main screen and match centre, the same
		/// event and arguments are queued to fire again once E_MAIN_SCREEN is checked; on those two
		/// screens nothing is done here.
		/// </summary>
		protected void SeasonAssigned(CallEventArgs callEventArgs)
		{
			bool isMainScreen = GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN;
			bool isMatch = GameManager.Instance.CurrentState.state == eGameState.E_MATCH_CENTRE;
			if (isMainScreen == false && !isMatch) {
				Singleton<Globals>.Instance.State.AddNotificaton(eGameState.E_MAIN_SCREEN, InGameEvent.SFS_PVP_SEASON_ASSIGN, callEventArgs);
			}
		}

		protected void TeamGenerated(CallEventArgs callEventArgs)
		{
			// Adds every kicker of the generated team as a new Player with the team kit, and
			// registers each with LocalNotificationController.
			InitialTeam teamInfo = callEventArgs.Content as InitialTeam;
			
			foreach (Kicker data in teamInfo.kickers)
			{
				Player playerData = new Player ();
                playerData.KitInfo = Team.Kit;
                playerData.UpdateFromKicker(data);
				Team.TeamList.Add(playerData);
				Singleton<LocalNotificationController>.Instance.Register (playerData);
			}
		}
		

		protected void TransferGenerated(CallEventArgs callEventArgs)
		{
			Debug.Log ("Event: TransferGenerated");
			selrizo.Transfer transfer = callEventArgs.Content as selrizo.Transfer;
			// Loads the generated transfer through the same Transfer.InitFromProfile used at
			// startup.
			Transfer.InitFromProfile(transfer);
		}

        protected void TeamStaminaRefresh(CallEventArgs callEventArgs)
        {
            Debug.Log("Event: TeamStaminaRefresh");
        }

        /// <summary>
        /// Regenerates every uninjured squad player as RegenerateStamina does, but sends no request
        /// and charges no boosters.
        /// </summary>
        protected void QuestStaminaRefresh(CallEventArgs callEventArgs)
        {
            Debug.Log("Event: QuestStaminaRefresh");
            foreach (Player player in Team.TeamList)
            {
                if (!player.HasInjury)
                    player.Regenerate();
            }
            ActionLogManager.Instance.SaveAction(string.Format("Refresh stamina by QUEST for team"));
        }

        protected void TimeIsOver(CallEventArgs callEventArgs)
        {
			// Only runs CurrentMatch.Play; MatchIsOver does the same and then reports the result.
			Singleton<Globals>.Instance.State.CurrentMatch.Play();
		}

		/// <summary>
		/// Regenerates every uninjured player, logs the new level to Facebook as the standard
		/// fb_mobile_level_achieved app event with fb_level, and gives ManagerNewLevelController a
		/// dialog for that level.
		/// </summary>
		protected void OnManagerLevelChange(CallEventArgs callEventArgs)
		{
			foreach (Player player in Singleton<Globals>.Instance.State.Team.TeamList)
			{
				if (!player.HasInjury)
					player.Regenerate();
			}

			Dictionary<string, object> fbMobileLevelParams = new Dictionary<string, object> ();
			fbMobileLevelParams ["fb_level"] = Singleton<Globals>.Instance.State.ManagerLevel;
			
			FB.LogAppEvent (	"fb_mobile_level_achieved",
			               	null,
			               	fbMobileLevelParams);
			
			Singleton<ManagerNewLevelController>.Instance.AddDialogOnLvl(Singleton<Globals>.Instance.State.ManagerLevel);
		}

		protected void OnVipLevelChange(CallEventArgs callEventArgs)
		{
			// Sets a static flag only; the dialog is not opened here.
			VipLevelUpDialog.NeedToShow = true;
		}

		/// <summary>
		/// After playing the match, world tour stages are completed on the server, and PvP matches
		/// send their finish with the current time converted to a PvP state unless the match ended
		/// as a technical win.
		/// </summary>
		protected void MatchIsOver(CallEventArgs callEventArgs)
		{
			Singleton<Globals>.Instance.State.CurrentMatch.Play();
		
			switch (Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Type) {
			case eMatchType.WORLD_TOUR:
				Debug.Log ("WORLD_TOUR FINISHED");
				SFSllxll.Instance.CompleteWTStageRequest ();
				break;
			case eMatchType.PVP_TOURNAMENT:
			case eMatchType.PVP_LEAGUE:
				if (CurrentMatch.State != eMatchState.TECHNICAL_WIN)
					SFSllxll.Instance.SendPvPFinish(Singleton<Viewer.DataController>.Instance.GetCurrentTimeNumber().ToPvPState());
				break;
			}
        }

        protected void BotReady (CallEventArgs callEventArgs)
		{
			Debug.Log ("BOT READY");
		}
		
		/// <summary>
		/// Schedules the local push reminders: one team-ready reminder when regeneration is
		/// pending, and three invite reminders.
		/// </summary>
		public void SetNotifications()
		{
			FireTeamReadyNotification ();
			FireGameInviteNotification ();
		}
		
		protected void FireTeamReadyNotification()
		{
			int time = Team.GetRegenerationTime ();
			// No reminder is set when no regeneration time remains.
			if (time > 0) {
				string title = (string)Localization.Get("push_team_ready_title");
				string msg = (string)Localization.Get("push_team_ready");
				Singleton<LocalNotificationController>.Instance.SetNotification (title , msg, time);
			}
		}

		protected void FireGameInviteNotification()
		{
			string title = (string)Localization.Get("push_invite_title");
			string msg = (string)Localization.Get("push_invite");
			
			// Three reminders with the same text: 8 * 3600 = 28800 seconds (eight hours), then
			// three and seven days using Utils.SECONDS_IN_A_DAY.
			long secondsToRemind = 8 * 3600;
			Singleton<LocalNotificationController>.Instance.SetNotification (title, msg, (int)secondsToRemind);
			
			secondsToRemind = 3*Utils.SECONDS_IN_A_DAY;
			Singleton<LocalNotificationController>.Instance.SetNotification (title, msg, (int)secondsToRemind);
			
			secondsToRemind = 7*Utils.SECONDS_IN_A_DAY;
			Singleton<LocalNotificationController>.Instance.SetNotification (title, msg, (int)secondsToRemind);
			
		}
		
		#region Scheme
		
		/// <summary>
		/// The default list holds positions as stored on the server, secondary ones with
		/// SCHEME_SECONDARY set; the main and secondary lists hold them split and without the flag.
		/// </summary>
		List<Positions> _defaultScheme;
		List<Positions> _schemeMain;
		List<Positions> _schemeSecondary;

		// Currently operating (on field) scheme
		eGameState _schemeType;

		public eGameState SavedMatchType
		{
			get { return _schemeType; }
			set { _schemeType = value; }
		}

		/// <summary>
		/// Reads and writes the main list, not _defaultScheme; PlayerSellConfirmation passes this
		/// list to SetupTeamScheme.
		/// </summary>
		public List<Positions> DefaultScheme
		{
			get { return _schemeMain; }
			set { _schemeMain = value; }
		}

		/// <summary>
		/// The setters replace the list objects, so SaveScheme then works from whatever lists were
		/// last assigned.
		/// </summary>
		public List<Positions> SchemeSecondary
		{
			get { return _schemeSecondary; }
			set { _schemeSecondary = value; }
		}

		#endregion

		#region Notifications
		
		/// <summary>
		/// Called once from the constructor; every handler subscribed here is a method of this
		/// instance.
		/// </summary>
		void InitEventListeners()
		{
			EventManager.Instance.addEventListener (InGameEvent.PVP_BOT_READY, BotReady);
			
			EventManager.Instance.addEventListener (InGameEvent.SFS_BUILD_RESPONSE, BuildResponse);
			
			EventManager.Instance.addEventListener (InGameEvent.SFS_BUILD_FAILED, BuildFailed);
			EventManager.Instance.addEventListener (InGameEvent.SFS_TEAM_GENERATED, TeamGenerated);
			EventManager.Instance.addEventListener (InGameEvent.SFS_TRANSFER_GENERATED, TransferGenerated);

            EventManager.Instance.addEventListener(InGameEvent.SFS_TEAM_STAMINA_REFRESH, TeamStaminaRefresh);
            EventManager.Instance.addEventListener(InGameEvent.SFS_QUEST_STAMINA_REFRESH, QuestStaminaRefresh);

			EventManager.Instance.addEventListener (InGameEvent.SFS_PVP_SEASON_ASSIGN, SeasonAssigned);

			EventManager.Instance.addEventListener (InGameEvent.SFS_TRANSFER_BUY_SUCCESS, SuccessfullPlayerBought);
			EventManager.Instance.addEventListener (InGameEvent.SFS_PLAYER_SELL_CONFIRM, PlayerSellConfirmation);
			
			EventManager.Instance.addEventListener (InGameEvent.SFS_BUY_SPECIALIST, SpecialistWasBought);
			
			EventManager.Instance.addEventListener (InGameEvent.SFS_GET_RESOURCES, GetResourcesFromGenerator);

			EventManager.Instance.addEventListener (InGameEvent.MATCH_IS_OVER, MatchIsOver);
            EventManager.Instance.addEventListener(InGameEvent.TIME_IS_OVER, TimeIsOver);

			EventManager.Instance.addEventListener (InGameEvent.MANAGER_LEVEL_CHANGE, OnManagerLevelChange);
			EventManager.Instance.addEventListener(InGameEvent.VIP_LEVEL_CHANGE, OnVipLevelChange);
		}

		/// <summary>
		/// Created in the constructor; the protected setter lets only this class and its subclasses
		/// replace it.
		/// </summary>
		public MatchRestoreManager MatchRestore 
		{ 
			get { return _restoreManager; } 
			protected set { _restoreManager = value; }
		}

		AutoSchemesCombination _shemesCombination;
		
		public AutoSchemesCombination SchemesCombination 
		{ 
			get { return _shemesCombination; } 
			protected set { _shemesCombination = value; }
		}

		PvPHelper _pvpHelper;

		public PvPHelper PvPHelper
		{
			get { return _pvpHelper; }
		}
		
		#endregion
	}
}

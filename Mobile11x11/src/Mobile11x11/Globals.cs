/*
 * Keeps one shared game context (parameters, game state, random source, time info, timer and
 * payment manager), built in the constructor, and forwards player, building and staff actions to
 * GameState. The Ck* methods are read-only checks that compare a cost with State.Resources counts,
 * staff availability or manager level, and report reasons as eShopProblems flags, which several of
 * them combine. Action methods such as UpgradeBuilding send the server request and then change
 * local state at once. InitGame must run before the state is used, and Reset clears Initialized so
 * the next InitGame rebuilds it. After a match, UpdatePlayersFromTimeRecord applies injuries and
 * stamina and asks the server to update kickers; the reply arrives through
 * UpdateKickersFromResponse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Selravex.Utils;
using Library11x11;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using selrizo;
using common;
using Viewer;
using System.Linq;
using Selravex;
using Selravex.Yaml;

namespace Mobile11x11
{
    public class Globals : Singleton<Globals>
    {
		/// <summary>
		/// Number of distinct players DbgTeamSkill draws; it is a mutable static, not a constant.
		/// </summary>
		public static int PLAYERS_ON_FIELD_MAX = 11;

		public bool Initialized { get; set; }
		public bool IsDebug { get; set; }

		protected Parameters _parms;
		protected GameState _state;
		protected SelravexRandom _random;
		protected GameTimeInfo _timeInfo;
		protected SimpleTimer _timer;

		protected PaymentManager _paymentManager;

		public PaymentManager PaymentManager
		{
			get { return _paymentManager; }
		}

		public Parameters Parms {
			get {
				return _parms;
			}
			set {
				_parms = value;
			}
		}

		public GameState State {
			get {
				return _state;
			}
			set {
				_state = value;
			}
		}

		public GameTimeInfo TimeInfo {
			get {
				return _timeInfo;
			}
			set {
				_timeInfo = value;
			}
		}

		public SelravexRandom NkRandom {
			get {
				return _random;
			}
			set {
				_random = value;
			}
		}

		public SimpleTimer InternalTimer {
			get {
				return _timer;
			}
		}


		public Globals()
		{
			Initialized = false;
			IsDebug = true;
			Parms = new Parameters ();
			State = new GameState ();
			TimeInfo = new GameTimeInfo ();
			NkRandom = new SelravexRandom ();
			_timer = new SimpleTimer ();

			_paymentManager = new PaymentManager();

			// Subscribes to build-approval and kick events as soon as the instance is built, so
			// EventManager.Instance must already be usable then.
			EventManager.Instance.addEventListener(InGameEvent.BUILDING_SERVER_APPROVE, (args) => ServerBuildApprove(args));
			EventManager.Instance.addEventListener(InGameEvent.SFS_USER_KICKED, (args) => UserKicked(args));
		}

		/// <summary>
		/// if newGame - no load save file, and create starting datas from parms
		/// </summary>
		/// <param name="newGame">If set to <c>true</c> new game.</param>
		public void InitGame(bool newGame = false)
		{
			// Runs the setup once; later calls do nothing unless newGame forces State,
			// DataController and ChatController to initialise again, in that order. Initialized is
			// set only after all three return.
			if (!Initialized || newGame) {
				State.Init ();
				Singleton<DataController>.Instance.Init ();
				Singleton<ChatController>.Instance.Init ();
				Initialized = true;
			}
		}

		public void Reset()
		{
			Debug.Log ("GLOBALS: RESET");

			// Reset does not rebuild State itself; because Initialized drops to false, the next
			// InitGame call runs State.Init again.
			Settings.Instance.Reset ();

			State.ReplayController.Clear ();
			State.PromoManager.ResetPromoSettings ();

			Initialized = false;
		}

		public long GetSelravexTime()
		{
			return GlobalTimer.GetTime;
		}

		public void BuyPlayerFromTransfer(TransferSlot player)
		{
			State.BuyPlayer (player);
		}

		public void SellPlayerFromList(Player player)
		{
			State.SellPlayer (player);
		}

		public void TrainPlayer(LevelUpResponse param)
		{
			// The response id must match a player in TeamList; otherwise Find yields null and the
			// overload below throws when it reads player.Level.
			Player player = State.Team.TeamList.Find((Player ts) => ts.PlayerId == param.id);

			TrainPlayer(player, param.end_time);
		}

		public void TrainPlayer(Player player, long end_time)
		{
			// The threshold row matches the player's current level and is passed on as found,
			// including null when no row exists for that level.
			TrainingThreshold threshold = _parms.PlayerThresholds.Find((TrainingThreshold ts) => ts.Level == player.Level);

			_state.TrainPlayer(player, threshold, end_time);
		}

		public void TutorialTrainPlayer(Player player)
		{
			TrainingThreshold threshold = _parms.PlayerThresholds.Find((TrainingThreshold ts) => ts.Level == player.Level);

			_state.TutorialTrainPlayer(player, threshold);
		}

		public void FinishTrainProcess(Player player, int boostCount)
		{
			_state.FinishTrainProcess(player, boostCount);
		}

		public void MasterclassTrainPlayer(selrizo.MasterClassStartResponse param)
		{
			Player player = State.Team.TeamList.Find((Player ts) => ts.PlayerId == param.kicker_id);

			_state.MasterclassTrainPlayer(player, param.type, param.end_time);
		}

		public void RegenerateStamina(PlayerList players, int boostCount)
		{
			_state.RegenerateStamina(players, boostCount);
		}

		public void RegenerateStamina(Player player, int boostCount)
		{
			_state.RegenerateStamina(player, boostCount);
		}

		/// <summary>
		/// All three checks run even after one fails, so the flags add up; for example, too little
		/// XP and no free coach give false with E_NOT_ENOUGH_RESOURCES_XP | E_NOT_ENOUGH_COACH.
		/// </summary>
		public bool CkTrainAvailability(Player player, out eShopProblems problem)
		{
			bool result = true;
			problem = eShopProblems.E_NONE;

			int level = player.Level;
			int talent = (int)player.Talent;

			// The cost comes from the level's threshold, scaled by the talent discount and the
			// coaches' current multiplier (see GetTrainCost).
			int xpCost = GetTrainCost (level, talent);

			if(xpCost > _state.Resources.GetResourceCount(eCurrency.E_XP)) {
				result = false;
				problem |= eShopProblems.E_NOT_ENOUGH_RESOURCES_XP;
			}

			if (_state.Staff.Coaches.Available == 0) {
				result = false;
				problem |= eShopProblems.E_NOT_ENOUGH_COACH;
			}

			// The manager level needed is read from the threshold row at Level - Talent + 2, not
			// at the player's own level.
			if (_state.ManagerLevel < GetManagerlevelToTrain(player)) {
				result = false;
				problem |= eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL;
			}

			return result;
		}

		public bool CkMasterClassAvailability(Player player, selrizo.MasterClassType mcType, out eShopProblems problem, out int priceRequired)
		{
			bool result = true; 
			priceRequired = 0;
			problem = eShopProblems.E_NONE;

			// priceRequired is filled in only when union points are short; a failure that is only
			// about veterans leaves it at 0.
			int trainCost = this.Parms.MasterClassParms.GetTrainPrice(mcType, player);

			if (State.Staff.Veterans.Available <= 0) 
			{
				result = false;
				problem |= eShopProblems.E_NOT_ENOUGH_VETERAN;
			}

			if(trainCost > _state.Resources.GetResourceCount(eCurrency.E_UNION_POINTS)) 
			{
				result = false;
				problem |= eShopProblems.E_NOT_ENOUGH_RESOURCES_UNION_POINTS;
				priceRequired = trainCost;
			}

			return result;
		}

		public bool CkMasterClassSkipAvailability(Player player, out eShopProblems problem) 
		{
			bool result = true;
			problem = eShopProblems.E_NONE;

			int nbooster = player.FinishMasterClassTrainCost;

			if(nbooster > _state.Resources.GetResourceCount(eCurrency.E_BOOST)) {
				result = false;
				problem |= eShopProblems.E_NOT_ENOUGH_BOOSTERS;
			}
			return result;
		}

		public bool CkTrainAvailabilityByBoost(Player player, out eShopProblems problem)
		{
			bool result = true;
			problem = eShopProblems.E_NONE;

			// This is the only check, so a failure assigns the single boosters flag and returns at
			// once.
			if(player.FinishProcessCost > _state.Resources.GetResourceCount(eCurrency.E_BOOST)) {
				result = false;
				problem = eShopProblems.E_NOT_ENOUGH_BOOSTERS;
				return result;
			}

			return result;
		}

		public bool CkPlayerHealAvailabilityBySpec(Player player, out eShopProblems problem) 
		{
			bool result = true;
			problem = eShopProblems.E_NONE;

			if (!State.Staff.CheckHealingAvailable(player.Injury)) 
			{
				result = false;
				// A heavy injury needs a surgeon; every other injury type reports a missing
				// doctor.
				problem |= (player.Injury == InjuryType.HEAVY) ? eShopProblems.E_NOT_ENOUGH_SURGEON : eShopProblems.E_NOT_ENOUGH_DOCTOR;
			}

			return result;
		}

		public bool CkPlayerHealAvailabilityByCost(Player player, out eShopProblems problem, out int priceRequired) 
		{
			bool result = true;
			problem = eShopProblems.E_NONE;
			priceRequired = 0;

			eCurrency currency;
			// The currency depends on staff: money when a healer of the right kind is available,
			// boosters otherwise. The problem flag follows that currency.
			int price = GetPlayerHealingCost(player.InjuryTimeLeft, player.Injury, player.Level, out currency);

			if(price > _state.Resources.GetResourceCount(currency)) 
			{
				result = false;
				problem |= (currency == eCurrency.E_MONEY) ? eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY : eShopProblems.E_NOT_ENOUGH_BOOSTERS;
				priceRequired = price;
			}

			return result;
		}

		public void CheckForGuestForm()
		{
			float distDirectMain = 0, distCrossMain = 0;

			Color colorMainPrimary = State.Team.OriginalKit.PrimaryColor;
			Color colorMainSecondary = State.Team.OriginalKit.SecondaryColor;

			Color colorGuestPrimary = State.CurrentMatch.Opponent.OriginalKit.PrimaryColor;
			Color colorGuestSecondary = State.CurrentMatch.Opponent.OriginalKit.SecondaryColor;

			// Sums the distances of primary-to-primary and secondary-to-secondary colours; the
			// next line sums the crossed pairing (primary against secondary).
			distDirectMain = Utils.GetColorDistance(colorMainPrimary, colorGuestPrimary) +	Utils.GetColorDistance(colorMainSecondary, colorGuestSecondary);
			distCrossMain = Utils.GetColorDistance(colorMainPrimary, colorGuestSecondary) +	Utils.GetColorDistance(colorMainSecondary, colorGuestPrimary);

			// This takes the smaller of the two sums, so the kits clash if either pairing is close.
			float minDist = UnityEngine.Mathf.Min(distDirectMain, distCrossMain);

			// Only the opponent ever switches to a guest kit; our team's UseGuestKit is set false
			// in both branches.
			if (minDist < 0.25)  
			{
				State.CurrentMatch.Opponent.UseGuestKit = true;
				State.Team.UseGuestKit = false;
			}
			else 
			{
				State.CurrentMatch.Opponent.UseGuestKit = false;
				State.Team.UseGuestKit = false;
			}
		}

		/// <summary>
		/// GetSpentXpAsMoney
		/// 
		/// Calculate sum spends XP for player 
		/// </summary>
		/// <returns>
		/// The spent xp as money.
		/// </returns>
		/// <param name="player">Player.</param>
		protected int GetSpentXpAsMoney(Player player)
		{
			// Adds the train cost of every level from 1 to Level-1 at the player's current talent
			// and current coach discount, then multiplies by 5. For example, a level 3 player sums
			// the costs of levels 1 and 2, and a level 1 player returns 0.
			int xp = 5;
			int sumXpSpend = 0;
			for(int i = 1; i <= (player.Level - 1); i++)
			{
				sumXpSpend += GetTrainCost (i, (int)player.Talent);
			}

			return xp * sumXpSpend;
		}

		//------------------------- BUILDINGS --------------//

		private void ServerBuildApprove(CallEventArgs args)
		{
			Debug.Log ("ServerBuildApprove");
		}

		private void UserKicked(CallEventArgs args)
		{
			// Only ANOTHER_SESSION_LOGIN is shown as such; every other kick reason opens the
			// dialog as maintenance. SFS_CONNECTION_ERROR is raised afterwards in both cases.
			var content = (KickEvent)args.Content;

			Debug.Log ("User was kicked!");
			ReconnectDialog.Show(content.reason == KickReason.ANOTHER_SESSION_LOGIN ? ReconnectDialog.ReconnectReason.ANOTHER_SESSION_LOGIN : ReconnectDialog.ReconnectReason.MAINTANANCE);
			EventManager.Instance.callEvent (InGameEvent.SFS_CONNECTION_ERROR);
		}

		public void UpgradeBuilding(Building building)
		{
			Debug.Log ("UpgradeBuilding");
			// Only training fields carry a position index; every other building type sends -1.
			int positionIndex = building.Type == eBuildingType.TRAINING_FIELD ? (building as TrainingField).PositionIndex: -1;
			// Local state is upgraded right after the request is sent, without waiting for a
			// server reply; the approval handler above only logs.
			SFSllxll.Instance.RequestBuild (building, BuildType.Build, positionIndex);
			_state.UpgradeBuilding (building);
		}

		public void FinishBuildingProcess(Building building, int boostCount)
		{
			_state.FinishBuildingProcess (building, boostCount);
		}

		public void UpgradeBuildingByBoost(Building building)
		{
			_state.UpgradeBuildingByBoost (building);
		}

		public void UpgradeStadiumPart(StadiumUpgradeParm upgrade)
		{
			Debug.Log ("UpgradeBuilding");
			SFSllxll.Instance.RequestUpgradeStadium (upgrade, BuildType.Build);
			_state.UpgradeStadiumPart (upgrade);
		}

		public void FinishPartBuildingProcess(StadiumUpgradeParm upgrade, int boostCount)
		{
			_state.FinishPartBuildingProcess (upgrade, boostCount);
		}

		public bool CkBuildingWith(eBuildingType type, int level)
		{
			// True if any building of the type is at the given level or higher; for example, a
			// level 3 building meets a level 2 requirement.
			return _state.Buildings.Find ((Building b) => b.Type == type && b.Level >= level) != null;
		}

		public Building FindBuildingWithGE(eBuildingType type, int level)
		{
			return _state.Buildings.Find ((Building b) => b.Type == type && b.Level >= level);
		}

		public Building FindBuildingWithType(eBuildingType type)
		{
			return _state.Buildings.Find ((Building b) => b.Type == type);
		}

        public List<Building> FindBuildingsWithType(eBuildingType type)
        {
            return _state.Buildings.FindAll((Building b) => b.Type == type);
        }

        public Building FindBuildingWith(BuildingParm parm)
		{
			// Buildings are matched to a parameter set by Name only, and the first match is
			// returned, or null.
			return _state.Buildings.Find ((Building b) =>  b.Parm.Name == parm.Name);
		}

		public bool CkUpgradeAvailability(Building building, out eShopProblems problem) 
		{
			bool result = true;
			problem = eShopProblems.E_NONE;

			// With no next upgrade, problem is assigned E_UPGRADE_NOT_FOUND alone and no other
			// check runs.
			if (building.NextUpgrade == null) 
			{
				problem = eShopProblems.E_UPGRADE_NOT_FOUND;
				return false;
			}

			// Building requirements and manager-level requirements are checked separately here, so
			// each reports its own flag. The list overload of GetFirstProblemDependency merges
			// both into one answer.
			Dependency fpDep = GetFirstProblemDependency(building); 

			if (fpDep != null) 
			{
				problem |= eShopProblems.E_DEPENDENCY_ISSUE;

            	result = false;
			}

			fpDep = GetFirstProblemDependencyMgr(building);
			if (fpDep != null) 
			{
			    problem |= eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL;

            	result = false;
			}

			if (building.NextUpgrade.Money > _state.Resources.GetResourceCount(eCurrency.E_MONEY)) 
			{
				problem |= eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY;

				result = false;
			}

			if (building.NextUpgrade.Experience > _state.Resources.GetResourceCount(eCurrency.E_XP)) 
			{
				problem |= eShopProblems.E_NOT_ENOUGH_RESOURCES_XP;

				result = false;
			}

			if (_state.Staff.Builders.Available == 0) 
			{
				problem |= eShopProblems.E_NOT_ENOUGH_BUILDER;
				result = false;
			}

			return result;
		}

		/// <summary>
		///  functions return list of items
		/// </summary>
		/// <remarks>
		///  function find items with dependencies which found by parm and level params
		///  in our game we need only one unit params and one level param 
        /// </remarks>
		/// <param name="parm">param of unit with dependencies</param>
		/// <param name="level">level of param with dependensis</param>
		public List<ShopUnit> GetAvailableUnitsAfter(BuildingParm parm, int level)
		{
			// Lists buildings whose next upgrade is blocked by a dependency and that require
			// parm's type at exactly the given level. For example, for a type at level 3, a
			// building whose next upgrade needs that type at level 3 is listed with its next
			// upgrade's level. A building is skipped if it is not built yet.
			List<ShopUnit> output = new List<ShopUnit>();

			eShopProblems ctl = eShopProblems.E_NONE;

			foreach(BuildingParm buildingParam in Parms.BuildParameters)
			{
				if (parm != buildingParam)
				{ // if it is not unit param eshop antagonist
					Building building = FindBuildingWith(buildingParam);
					if (building != null)
					{
						if (CkUpgradeAvailability(building, out ctl) == false)
						{ // if the check fail because of a dependency issue
							if ((ctl & eShopProblems.E_DEPENDENCY_ISSUE) != 0)
							{
								// Each matching dependency adds its own entry, so a building can
								// appear more than once if several of its dependencies match.
								foreach(Dependency dependency in building.NextUpgrade.Dependencies)
								{ // got unit with param on requested level
									if ((dependency.RequiredLevel == level) && (dependency.Type == parm.Type))
									{
										ShopUnit newUnit = new ShopUnit ();
										newUnit.BuildingParam = buildingParam;
										newUnit.Level = (int)building.NextUpgrade.Level;
										output.Add (newUnit);
									}
								}
							}
						}
					}
				}
			}
			return output;
		}

		/// <summary>
		/// The boost path checks only building dependencies, the Bonus price in boosters and a free
		/// builder; manager level, money and XP are not checked.
		/// </summary>
		public bool CkUpgradeAvailabilityByBoost(Building building, out eShopProblems problem) 
		{
			bool result = true;
			problem = eShopProblems.E_NONE;

			if (building.NextUpgrade == null) 
			{
				problem = eShopProblems.E_UPGRADE_NOT_FOUND;
				return false;
			}

			Dependency fpDep = GetFirstProblemDependency(building); 

			if (fpDep != null) 
			{
				problem |= eShopProblems.E_DEPENDENCY_ISSUE;
				result = false;
			}

			if(building.NextUpgrade.Bonus > _state.Resources.GetResourceCount(eCurrency.E_BOOST)) 
			{
				problem |= eShopProblems.E_NOT_ENOUGH_BOOSTERS;
				result = false;
			}

			if (_state.Staff.Builders.Available == 0) 
			{
				problem |= eShopProblems.E_NOT_ENOUGH_BUILDER;
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Stops at the first dependency that fails either the building requirement or the manager
		/// level, and returns it; null means everything is met, including for an empty list.
		/// </summary>
		public Dependency GetFirstProblemDependency(List<Dependency> Dependencies) 
		{
			Dependency fpDep = null; 

			foreach (Dependency dp in Dependencies) 
			{
				if(!CkBuildingWith(dp.Type, dp.RequiredLevel)) 
				{
					fpDep = dp;
					break;
				}
				if (!(_state.ManagerLevel >= dp.Managerlevel))
                {
                    fpDep = dp;
                    break;
				}
			}

			return fpDep;
		}

		/// <summary>
		/// Checks building requirements only and needs a non-null NextUpgrade.
		/// </summary>
		public Dependency GetFirstProblemDependency(Building building) 
		{
			Dependency fpDep = null; 

			foreach (Dependency dp in building.NextUpgrade.Dependencies) 
			{
				if(!CkBuildingWith(dp.Type, dp.RequiredLevel)) 
				{
					fpDep = dp;
					break;
				}
			}

			return fpDep;
		}

        /// <summary>
        /// Returns the first dependency whose manager level is above the current one, ignoring
        /// building requirements.
        /// </summary>
        public Dependency GetFirstProblemDependencyMgr(Building building)
        {
            Dependency fpDep = null;

            foreach (Dependency dp in building.NextUpgrade.Dependencies)
            {
                if (!(_state.ManagerLevel >= dp.Managerlevel))
                {
                    fpDep = dp;
                    break;
                }
            }

            return fpDep;
        }

        public bool CkStadiumUpgradeAvailability(StadiumUpgradeParm upgrade, out eShopProblems problem) 
		{
			bool result = true;
			problem = eShopProblems.E_NONE;
					
			// With no record of this upgrade, level 1 is checked at price 0; otherwise the next
			// level and its price are used.
			StadiumUpgrade stadiumUpgrade = _state.StadiumUpgrades.GetByType(upgrade.Type);
			StadiumUpgradeLevelParm upgradeLevelParms = upgrade.GetLevelParm(stadiumUpgrade == null ? 1 : stadiumUpgrade.Level + 1);
			int price = stadiumUpgrade == null ? 0 : stadiumUpgrade.GetNextLevelUpgradePrice();
			
			// When there are no parameters for the requested level, the result is false while
			// problem stays E_NONE.
			if (upgradeLevelParms == null) 
			{
				result = false;
			}
			else
			{
				if (price > _state.Resources.GetResourceCount(eCurrency.E_MONEY)) 
				{
					result = false;
					problem |= eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY;
				}

				if (upgradeLevelParms.ManagerLevel > _state.ManagerLevel) 
				{
					result = false;
					problem |= eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL;
				}

				if (_state.Staff.Builders.Available == 0) 
				{
					problem |= eShopProblems.E_NOT_ENOUGH_BUILDER;
					result = false;
				}
			}

			return result;
		}
//------------------------- BUILDINGS --------------//

		/// <summary>
		/// CkTransferPlayer
		/// 
		/// Check Transfer player availability 
		/// 
		/// By various parametres:
		///  - player price:
		///    - by boosters
		///    - by money (gold)
		///  - avaliable teamsize to manage
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance can transfer player the specified player; otherwise, <c>false</c>.
		/// </returns>
		/// <param name="player">Player.</param>
		/// <param name="problem">Problem.</param>
		public bool CkTransferPlayer(TransferSlot player, out eShopProblems problem)
		{
            // Every check runs, and the result is true only when no flag was set. The team counts
            // as full once TeamList.Count reaches MaxTeamSize.
            problem = eShopProblems.E_NONE;

            if(player.PriceType == ResourceType.MONEY && State.Resources.GetResourceCount(eCurrency.E_MONEY) < player.Price)
			{
				problem |= eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY;
			}

			if(player.PriceType == ResourceType.BOOSTERS && State.Resources.GetResourceCount(eCurrency.E_BOOST) < player.Price)
			{
				problem |= eShopProblems.E_NOT_ENOUGH_BOOSTERS;
			}

			if(State.Team.TeamList.Count >= State.Team.MaxTeamSize)
			{
				problem |= eShopProblems.E_NOT_ENOUGH_SPACE_FOR_PLAYER;
			}

			return (problem == eShopProblems.E_NONE);
		}

		public bool CkStaffUpgrade(SpecialistType type, int reqLevel, out eShopProblems problem)
		{
			problem = eShopProblems.E_NONE;

			int cost = 0;
			int vipLevel = 0;

			SpecialistsParms spParams = Parms.SpecialistParameters;
			BaseSpecialistParams type_params = spParams.GetParams (type);
			// For a specialist type with no parameters, cost and VIP rank stay 0, so the check
			// passes.
			if (type_params != null) 
			{
				cost = type_params.GetBoostersByLevel (reqLevel);
                vipLevel = type_params.GetVipRankByLevel(reqLevel);
            }

            // The VIP rank is checked before boosters and each failure returns at once, so at most
            // one flag is reported.
            if(State.VipRank.Level < vipLevel)
            {
                problem |= eShopProblems.E_NOT_ENOUGH_VIP_LEVEL;
                return false;
            }

            if (State.Resources.GetResourceCount(eCurrency.E_BOOST) < cost)
			{
				problem |= eShopProblems.E_NOT_ENOUGH_BOOSTERS;
				return false;
			}

            return true;
		}

		public bool CkReqruitmentAvailability(eStaff staffType)
		{
			switch (staffType) {
			case eStaff.E_BUILDER:
				break;
			case eStaff.E_COACH:
				break;
			case eStaff.E_PLAYER:
				break;
			}


			return true;
		}

		/// <summary>
		/// Gets the count of build of type.
		/// </summary>
		/// <returns>The build count of type.</returns>
		/// <param name="bldType">Bld type.</param>
		public int GetBuildCountOfType(eBuildingType bldType)
		{
			return _state.GetBuildCountOfType (bldType);
		}

		public int GetTrainCost(int level, int talent)
		{
			TrainingThreshold threshold = _parms.PlayerThresholds.Find((TrainingThreshold ts) => ts.Level == level);

			return GetTrainCost (threshold, talent);
		}

		public int GetManagerlevelToTrain(Player p)
		{
			// The threshold row is chosen at Level - Talent + 2; for example, level 5 with talent
			// 2 reads row 5, and with talent 1 reads row 6. If no row matches, the answer is 0.
			TrainingThreshold threshold = _parms.PlayerThresholds.Find((TrainingThreshold ts) => ts.Level == p.Level - (int)p.Talent + 2);

			return threshold != null ? threshold.ManagerLevel : 0;
		}

		public int GetTrainCost(TrainingThreshold trainInfo, int talent)
		{
            if (trainInfo != null)
            {
                // Cost = Experience × TrainDiscountForTalent^(talent - 1) × the coaches' current
                // discount multiplier, then passed to RoundDownToFirstDigits with 3. Talent 1
                // makes the talent factor 1.
                float trainCost = trainInfo.Experience * 
                                  (float) Math.Pow(Parms.TrainDiscountForTalent, (float) talent - 1) *
                                  (float) _state.Staff.Coaches.GetCurrentDiscountMultiplier();

                return Utils.RoundDownToFirstDigits(trainCost, 3);
            }

			// A missing threshold row yields cost 0, so the affordability checks pass for that
			// level.
			return 0;
		}

		public bool CkRegenerateByBoost(int cost, out eShopProblems problem)
		{
			return CkBuyAvailability (cost, eCurrency.E_BOOST, out problem);
		}

		public bool CkUpdateTransferByBoost(int cost, out eShopProblems problem)
		{
			return CkBuyAvailability (cost, eCurrency.E_BOOST, out problem);
		}

		public bool CkChampionshipMatchByBoost(int cost, out eShopProblems problem)
		{
			return CkBuyAvailability (cost, eCurrency.E_BOOST, out problem);
		}

		public bool CkBuyAvailability(int cost, eCurrency currency, out eShopProblems problem)
		{
			bool result = true;
			problem = eShopProblems.E_NONE;

			// Only one flag is assigned. A currency without a mapped flag logs an error and
			// reports E_DEPENDENCY_ISSUE.
			if (cost > _state.Resources.GetResourceCount(currency)) 
			{
				result = false;

				switch (currency)
				{
				case eCurrency.E_BOOST:
					problem = eShopProblems.E_NOT_ENOUGH_BOOSTERS;
					break;
				case eCurrency.E_MONEY:
					problem = eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY;
					break;
				case eCurrency.E_XP:
					problem = eShopProblems.E_NOT_ENOUGH_RESOURCES_XP;
					break;
				default:
					UnityEngine.Debug.LogErrorFormat("CkBuyAvailability - strange check with currency {0}", currency.ToString());
					problem = eShopProblems.E_DEPENDENCY_ISSUE;
					break;
				}
			}

			return result;
		}

		public void UpgradeBuilders()
		{
			// Does not check affordability itself; CkStaffUpgrade with this same next level is the
			// matching check. The booster cost is taken before the staff level rises. UpgradeCoach
			// and UpgradeScout follow the same order.
			int level = _state.Staff.Builders.Level + 1;

			int cost = Parms.SpecialistParameters.BuilderParams.GetBoostersByLevel (level);

			_state.Resources.SubResourceCount (eCurrency.E_BOOST, cost);

			_state.Staff.UpgradeBuilders ();
		}

		public void UpgradeCoach()
		{
			int level = _state.Staff.Coaches.Level + 1;

			int cost = Parms.SpecialistParameters.CoachParams.GetBoostersByLevel (level);

			_state.Resources.SubResourceCount (eCurrency.E_BOOST, cost);

			_state.Staff.UpgradeCoaches ();
		}

		public void UpgradeScout()
		{
			int level = _state.Staff.Scouts.Level + 1;

			int cost = Parms.SpecialistParameters.ScoutParams.GetBoostersByLevel (level);

			_state.Resources.SubResourceCount (eCurrency.E_BOOST, cost);

			_state.Staff.UpgradeScouts ();
		}
			
		/// <summary>
		/// Gets the failed dependecies.
		/// </summary>
		public void GetFailedDependecies(Upgrade upgrade, out List<Dependency> failedDpList)
		{
			// Unlike GetFirstProblemDependency, this collects every unmet building requirement
			// rather than stopping at the first, and it ignores manager level.
			failedDpList = new List<Dependency> ();

			foreach (Dependency dp in upgrade.Dependencies) 
			{
				if(!CkBuildingWith(dp.Type, dp.RequiredLevel)) 
				{
					failedDpList.Add (dp);
				}
			}
		}

		/// <summary>
		/// Gets the building boost cost.
		/// </summary>
		/// <returns>The building boost cost.</returns>
		/// <param name="seconds">Seconds.</param>
		public int GetBuildingBoostCost(float seconds)
		{
			// floor(1 + 2 × (seconds/60)^0.6): 0 s costs 1, 60 s costs 3, and 600 s costs
			// floor(8.96) = 8.
			return (int)Math.Floor (1 + 2 * Math.Pow(seconds/60, 0.6f));
		}

		public int GetPlayerBoostCost(float seconds)
		{
			// Uses the same curve as buildings, so equal remaining times cost the same number of
			// boosters.
			return (int)Math.Floor (1 + 2 * Math.Pow(seconds/60, 0.6f));
		}

		public int GetPlayerHealingMoneyCost(float seconds, int playerLevel, InjuryType injuryType)
		{
			float multiplier = 1.0f;
			// Surgeons discount heavy injuries and doctors light ones; any other type keeps the
			// multiplier at 1.
			switch (injuryType)
			{
				case InjuryType.HEAVY:
					multiplier = State.Staff.Surgeons.GetCurrentDiscountMultiplier();
					break;
				case InjuryType.LIGHT:
					multiplier = State.Staff.Doctors.GetCurrentDiscountMultiplier();
					break;
			}

			// For example, 60 s at level 4 with a staff multiplier of 1 gives 3 × 4 ×
			// PriceMultiplier before rounding.
			return Utils.RoundDownToFirstDigits(GetPlayerBoostCost(seconds) * playerLevel * Parms.Injuries.PriceMultiplier * multiplier, 3);
		}

		/// <summary>
		/// Gets the player healing cost
		/// Can be used as single source to check healing price
		/// for any case 
		/// 	- for common healing   
		/// 	- for healing where player has logic for instant healing 
		/// </summary>
		/// <param name="seconds">seconds to heal</param>
		/// <param name="injuryType">Injury type.</param>
		/// <param name="playerLevel">Player level.</param>
		/// <param name="currency">Currency</param>
		public int GetPlayerHealingCost(float seconds, InjuryType injuryType, int playerLevel, out eCurrency currency)
		{
			// Money is charged only when the matching healer is available; otherwise healing is
			// paid in boosters at the plain time-based rate, with no level factor.
			if (State.Staff.CheckHealingAvailable (injuryType))
			{
				currency = eCurrency.E_MONEY;
				return GetPlayerHealingMoneyCost (seconds, playerLevel, injuryType);
			}
			else
			{
				currency = eCurrency.E_BOOST;
				return GetPlayerBoostCost (seconds);
			}
		}

		/// <summary>
		/// Dbgs the team skill.
		/// </summary>
		public float DbgTeamSkill()
		{
			float ret = 0.0f;

			List<Player> playersList = new List<Player>();
			// Draws random indexes until PLAYERS_ON_FIELD_MAX distinct players are picked, so
			// TeamList must hold at least that many for the loop to end.
			while (playersList.Count < PLAYERS_ON_FIELD_MAX)
			{
				int random = UnityEngine.Random.Range (0, State.Team.TeamList.Count);

				if (!playersList.Contains(State.Team.TeamList[random])) 
				{
					playersList.Add (State.Team.TeamList[random]);
				}
			}

			foreach (Player pl in playersList) 
			{
				ret += pl.SummarySkill;
			}

			return ret;
		}

        public ManagerLevelParm GetCurrentManagerLevelParm()
        {
            return _parms.ManagerProgress.GetCurrentManagerLevelParm();
        }

        public ManagerLevelParm GetManagerLevelParm(int level)
        {
            return _parms.ManagerProgress.GetManagerLevelParm(level);
        }

        public string GetCountryName(int id)
        {
            string ret = string.Empty;

            Country country = Parms.Countries.GetCountryById(id);
            if (country != null)
            {
                ret = country.Name;
            }

            return ret;
        }

		/// <summary>
		/// Return position where is better player 
		/// 
		/// call player.getPowerOnPosition with param Pos specified parameter
		/// </summary>
		/// <returns>The for position.</returns>
		/// <param name="pos">Position.</param>
		/// <param name="players">Players.</param>
		public Player BestForPosition(Positions pos, List<Player> players)
		{
			// Starting at -1 lets a player with power 0 win. Only players whose Position or
			// Combination equals pos are considered, and ties keep the earlier player.
			int value = -1;
			int pIndex = -1;

			for (int i = 0; i < players.Count; i++)
			{
				if (players[i].Position == pos || players[i].Combination == pos)
				{
					int t = players [i].getPowerOnPosition (pos);
					if (t > value) 
					{
						value = t;
						pIndex = i;
					}
				}
			}

			 return (pIndex < 0) ? null : players[pIndex];
		}


		public Player WorseForPosition(Positions pos, List<Player> players) 
		{
			int value = -1;
			int pIndex = -1;

			for (int i = 0; i < players.Count; i++) 
			{
				// Returns the non-goalkeeper with the highest power at pos. When pos is GK, no
				// player qualifies and the result is null.
				if (pos != Positions.GK && players [i].Position != Positions.GK) 
				{
					int t = players [i].getPowerOnPosition (pos);
					if (t > value) {
						value = t;
						pIndex = i;
					}
				}
			}

			 return (pIndex < 0) ? null : players[pIndex];
		}

		public void UpdatePlayersFromTimeRecord(TimeRecord timeRecord, TeamType ourTeamType)
		{
            List<AbstractGameEvent> injuryEventList = new List<AbstractGameEvent>();
            // Only light and heavy injury events are kept, which is why the default branch below
            // is not expected.
            injuryEventList.AddRange(timeRecord.GameEvents.FindAll((e) => e.EventType == GameEventType.LightInjury || e.EventType == GameEventType.HeavyInjury));


            foreach (AbstractGameEvent evt in injuryEventList)
			{
                // The as-cast assumes each injury event is a GameEvent.
                GameEvent gameEvent = evt as GameEvent;

				// Injury events come from both teams, so the player is looked up by shirt number in
				// the matching team's list.
				PlayerList playerList = gameEvent.FirstFootballer.TeamType == ourTeamType ? State.Team.TeamList : State.CurrentMatch.Opponent.TeamList;

                // Players are matched by shirt number; an injury for a number that is not in the
                // list is skipped.
                Player player = playerList.Find(p => p.Number == gameEvent.FirstFootballer.Number);
                if (player != null)
                {
                    switch (evt.EventType)
			        {
				        case GameEventType.LightInjury:
					        player.SetInjury(InjuryType.LIGHT);
					        break;
				        case GameEventType.HeavyInjury:
					        player.SetInjury(InjuryType.HEAVY);
					        break;
				        default:
					        Debug.LogError("UpdatePlayersFromTimeRecord SUSPICIOUS - not injury event");
					        break;
			        }
                }
			}

			foreach (Player pl in State.Team.TeamList)
			{
				// Stamina is updated only for our team, matching each entry by team type and shirt
				// number.
				Pair<Footballer, double> stamina = timeRecord.FootballersStamina.Find ((p) => p.First.TeamType == ourTeamType && p.First.Number == pl.Number);

				if (stamina != null)
				{
					int current = Mathf.FloorToInt ((float)stamina.Second);
					// The loss is measured against the old float stamina before Stamina is
					// overwritten with the floored value. For example, 80.0 falling to 72.6 stores
					// 72, and a positive temporary stamina of 90 drops by 7.4 to 82.6.
					float realDiff = pl.StaminaFloat - (float)stamina.Second;

					pl.Stamina = current;

					if (pl.TempRealStaminaFloat > 0)
					{
						// update Temp stamina!
						pl.TempRealStaminaFloat -= realDiff;
					}
				}
			}

			// The server is asked to update kickers only after local injuries and stamina are
			// applied; its answer comes back through UpdateKickersFromResponse.
			SFSllxll.Instance.SendUpdateKickers();
		}

		/// <summary>
		/// UpdateKickersFromResponse
		/// </summary>
		/// <param name="updateKickers">Response.</param>
		public void UpdateKickersFromResponse(InjuryKickersResponse updateKickers)
		{
			foreach (InjuryKickersResponse.InjuryKicker kicker in updateKickers.kickers)
			{
				// Every kicker id in the response must be in TeamList, because pl is used without
				// a null check.
				Player pl = State.Team.TeamList.Find((Player p) => p.PlayerId == kicker.kicker_id);
				// Players whose injury is already validated are left as they are.
				if(!pl.InjuryValidated)
					pl.ValidateInjury(kicker);
			}

			// The event is raised once, after all kickers have been processed.
			EventManager.Instance.callEvent (InGameEvent.SFS_PLAYERS_INJURIES_UPDATED);
		}

		public bool IsMasterClassAvailable()
		{
			// A feature is open only when every dependency meets both its building level and its
			// manager level. IsTransferAvailable and IsCreateAllianceAvailable use the same rule.
			Dependency fpDep = GetFirstProblemDependency(Parms.MasterClassParms.Dependencies); 

			return (fpDep == null);
		}

		public bool IsTransferAvailable()
		{
			Dependency fpDep = GetFirstProblemDependency(Parms.TransferDependencies); 

			return (fpDep == null);
		}

		public bool IsCreateAllianceAvailable() 
		{
			Dependency fpDep = GetFirstProblemDependency(Parms.AllianceParam.Dependencies);

			return (fpDep == null);
		}

		public bool IsPvPLeagueAvailable() 
		{
			return (_state.ManagerLevel >= Parms.ManagerProgress.PVPLevel);
		}

		public bool IsChampionshipAvailable() 
		{
			return (_state.ManagerLevel >= Parms.ManagerProgress.ChampionshipLevel);
		}

		public bool IsPVPTournamentAvailable() {
			return (_state.ManagerLevel >= Parms.ManagerProgress.PVPTournamentLevel);
		}

		public bool IsJoinAllianceAvailable() 
		{
			// A guild house at level 0 counts as not built; this assumes GetBuilding returns a
			// building for this type.
			return (State.GetBuilding(eBuildingType.GUILD_HOUSE).Level > 0);
		}

		public bool IsSpecialistsAvailable() 
		{
			return (State.GetBuilding(eBuildingType.OFFICE).Level > 0);
		}
	}
}

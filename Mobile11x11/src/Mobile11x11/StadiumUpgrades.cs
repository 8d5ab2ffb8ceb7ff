/*
 * Builds the player's stadium buildings from the profile and accumulates their experience, PvP and
 * money bonuses. It also keeps the buildings under construction sorted by time left. Init must run
 * first, because it creates both lists and subscribes to the upgrade start and end events. Those
 * events keep the construction list and the bonuses current as StadiumUpgrade objects start and
 * finish.
 */
using System.Collections.Generic;
using selrizo;

namespace Mobile11x11
{
	public class StadiumUpgrades
	{
		protected List<StadiumUpgrade> _upgrades;
		protected List<StadiumUpgrade> _upgradesUnderConstruction;
		/// <summary>
		/// The factors start at 1 and gain each built level's percentage divided by 100. Example:
		/// level bonuses 5 and 10 give 1.15.
		/// </summary>
		protected float _expBonusFactor = 1f;
		protected float _pvpBonusFactor = 1f;
		protected int _moneyBonus;
		
		public StadiumUpgrades()
		{
			
		}

		public List<StadiumUpgrade> Upgrades
		{
			get {return _upgrades;}
		}

		public List<StadiumUpgrade> UpgradesUnderConstruction
		{
			get { return _upgradesUnderConstruction; }
		}

		public float ExpBonusFactor
		{
			get { return _expBonusFactor; }
		}

		public float PvPBonusFactor
		{
			get { return _pvpBonusFactor; }
		}

		public int MoneyBonus
		{
			get { return _moneyBonus; }
		}

		public void Init(DetailedProfile profile)
		{
			_upgradesUnderConstruction = new List<StadiumUpgrade>();
			_upgrades = new List<StadiumUpgrade>();
			// Profile buildings without a matching parameter entry are skipped entirely.
			foreach (var upgderadeInfo in profile.buildings)
			{
				var upgrade = upgderadeInfo;
				var upgparam = Globals.Instance.Parms.StadiumUpgradesParms.Upgrades.Find(u => u.BuildingId == upgrade.id);
				if (upgparam != null)
				{
					var upgo = new StadiumUpgrade();
					upgo.InitFromProfile(upgderadeInfo);
					_upgrades.Add(upgo);

					if (upgo.Level > 0)
					{
						// Adds the bonus of every level already reached, 1 through the current
						// level.
						for (int i = 1; i <= upgo.Level; ++i)
						{
							var lvlparm = upgparam.GetLevelParm(i);
							_expBonusFactor += lvlparm.ExpBonus / 100f;
							_pvpBonusFactor += lvlparm.PvPBonus / 100f;
							_moneyBonus += lvlparm.MoneyBonus;
						}
					}

					if (upgo.TimeLeft > 0)
					{
						_upgradesUnderConstruction.Add(upgo);
					}
				}
			}
			UnityEngine.Debug.Log("ExpBonusFactor = " + ExpBonusFactor + " PvPBonusFactor = " + PvPBonusFactor +
			               " MoneyBonus = " + MoneyBonus);
			SortUpgrades();
			EventManager.Instance.addEventListener(InGameEvent.INSIDE_UPGRADE_START, OnStartUpgrade);
			EventManager.Instance.addEventListener(InGameEvent.INSIDE_UPGRADE_END, OnEndUpgrade);
		}

		/// <summary>
		/// The list is re-sorted so the soonest-finishing construction comes first.
		/// </summary>
		void OnStartUpgrade(ExtentionBehaviour.CallEventArgs callEventArgs)
		{
			_upgradesUnderConstruction.Add((StadiumUpgrade)callEventArgs.Content);
			SortUpgrades();
		}

		/// <summary>
		/// Relies on EndUpgrading raising Level before the event, so the bonus added is that of the
		/// level just completed. No re-sort is needed, because removing an item keeps the order.
		/// </summary>
		void OnEndUpgrade(ExtentionBehaviour.CallEventArgs callEventArgs)
		{
			_upgradesUnderConstruction.Remove((StadiumUpgrade)callEventArgs.Content);
			var lvlparm = (callEventArgs.Content as StadiumUpgrade).Parm.GetLevelParm((callEventArgs.Content as StadiumUpgrade).Level);
			_expBonusFactor += lvlparm.ExpBonus / 100f;
			_pvpBonusFactor += lvlparm.PvPBonus / 100f;
			_moneyBonus += lvlparm.MoneyBonus;
		}

		private void SortUpgrades()
		{
			_upgradesUnderConstruction.Sort((a, b) =>  a.TimeLeft.CompareTo(b.TimeLeft));
		}

		/// <summary>
		/// Ticks every building. Idle ones return at once. A building finishing here fires the end
		/// event, which changes only the construction list, not the list being iterated.
		/// </summary>
		public void Update(float dt)
		{
			foreach (StadiumUpgrade upgrade in Upgrades)
			{
				upgrade.Update(dt);
			}
		}

	    public StadiumUpgrade GetByType(eStadiumUpgrade type)
	    {
	        return _upgrades.Find(x => x.Type == type);
	    }

		/// <summary>
		/// The new building starts at level 0, so no bonus is added.
		/// </summary>
		public StadiumUpgrade AddUpgrade(eStadiumUpgrade type)
		{
			var up = new StadiumUpgrade();
			up.InitByType(type);
			_upgrades.Add(up);
			return up;
		}
	}
}

/*
 * Produces resources over time at the hourly rates named in the level entries, storing them up to
 * the keeper's capacities. Update first lets the base class finish any upgrade, then Generate adds
 * this frame's share of each enabled currency through AddResource, which clamps at capacity and
 * reports overflow. Collect empties the local store and asks the server to hand the resources
 * over. SetNotifications adds a "storage full" local notification timed from the current fill
 * level and rate. Current, next and last level rates are exposed per currency for display.
 */
using System;
using UnityEngine;
using Mobile11x11;
using Selravex.Utils;
using selrizo;

namespace Mobile11x11
{
	public class ResourceGenerator : ResourceKeeper
	{
		/// <summary>
		/// Set when the object is created and on each Collect; it is only used for the log line.
		/// </summary>
		private DateTime _lastWithdrawDate = GlobalTimer.Now;

		public float ProductPerHourMoney
		{
			get {
				// Looks up the property by name in the current level's list; a missing property
				// yields 0.
				Property p = Parm[(int)Level].Properties.Find(x => x.Name == "ProductPerHourMoney");
				if (p != null)
				{
					return p.Value;
				}
				else
					return 0;
			}
		}
		public float ProductPerHourXP
		{
			get {
				Property p = Parm[(int)Level].Properties.Find(x => x.Name == "ProductPerHourXP");
				if (p != null)
				{
					return p.Value;
				}
				else
					return 0;
			}
		}
		public float ProductPerHourUnionPoints
		{
			get {
				Property p = Parm[(int)Level].Properties.Find(x => x.Name == "ProductPerHourUnionPoints");
				if (p != null)
				{
					return p.Value;
				}
				else
					return 0;
			}
		}

		/// <summary>
		/// Currencies other than the three produced ones give 0.
		/// </summary>
		public float ProductPerHour(eCurrency cur)
		{
			switch (cur)
			{
			case eCurrency.E_MONEY:
				return ProductPerHourMoney;
			case eCurrency.E_XP:
				return ProductPerHourXP;
			case eCurrency.E_UNION_POINTS:
				return ProductPerHourUnionPoints;
			default:
				return 0;
			}
			
		}

		public float NextUpgradeProductPerHourMoney
		{
			get {
				// When the table has no entry for Level+1 (null is checked here), the rate is
				// reported as 0.
				Property p = Parm[(int)Level + 1] != null?Parm[(int)Level + 1].Properties.Find(x => x.Name == "ProductPerHourMoney"):null;
				if (p != null)
				{
					return p.Value;
				}
				else
					return 0;
			}
		}
		public float NextUpgradeProductPerHourXP
		{
			get {
				Property p = Parm[(int)Level + 1]!= null? Parm[(int)Level + 1].Properties.Find(x => x.Name == "ProductPerHourXP"):null;
				if (p != null)
				{
					return p.Value;
				}
				else
					return 0;
			}
		}
		public float NextUpgradeProductPerHourUnionPoints
		{
			get {
				Property p = Parm[(int)Level + 1]!= null? Parm[(int)Level + 1].Properties.Find(x => x.Name == "ProductPerHourUnionPoints"):null;
				if (p != null)
				{
					return p.Value;
				}
				else
					return 0;
			}
		}

		public float NextUpgradeProductPerHour(eCurrency cur)
		{
			switch (cur)
			{
			case eCurrency.E_MONEY:
				return NextUpgradeProductPerHourMoney;
			case eCurrency.E_XP:
				return NextUpgradeProductPerHourXP;
			case eCurrency.E_UNION_POINTS:
				return NextUpgradeProductPerHourUnionPoints;
			default:
				return 0;
			}
			
		}

		public bool IsMaxResourceReached
		{
			get { return _maxResourceReached; }
		}

		/// <summary>
		/// Rates at the table's final level, used regardless of the present level.
		/// </summary>
		public float LastUpgradeProductPerHourMoney
		{
			get {
				Property p = Parm.LastUpgrade.Properties.Find(x => x.Name == "ProductPerHourMoney");
				if (p != null)
				{
					return p.Value;
				}
				else
					return 0;
			}
		}
		public float LastUpgradeProductPerHourXP
		{
			get {
				Property p = Parm.LastUpgrade.Properties.Find(x => x.Name == "ProductPerHourXP");
				if (p != null)
				{
					return p.Value;
				}
				else
					return 0;
			}
		}
		public float LastUpgradeProductPerHourUnionPoints
		{
			get {
				Property p = Parm.LastUpgrade.Properties.Find(x => x.Name == "ProductPerHourUnionPoints");
				if (p != null)
				{
					return p.Value;
				}
				else
					return 0;
			}
		}

		public float LastUpgradeProductPerHour(eCurrency cur)
		{
			switch (cur)
			{
			case eCurrency.E_MONEY:
				return LastUpgradeProductPerHourMoney;
			case eCurrency.E_XP:
				return LastUpgradeProductPerHourXP;
			case eCurrency.E_UNION_POINTS:
				return LastUpgradeProductPerHourUnionPoints;
			default:
				return 0;
			}
			
		}

		public ResourceGenerator():base()
		{
			// Runs after the ResourceKeeper constructor, so this type replaces the keeper type.
			_resourceType = eBuildResourceType.E_RESOURCE_GENERATOR;
		}

		public override void SetNotifications()
		{
			base.SetNotifications();
			
			StartResourcesNotification();
		}

		protected void StartResourcesNotification()
		{
			double now = 0;
			double max = 0;
			double productPerHour = 0;
			
			// The switch compares the whole flag value, so it only matches when _currency holds
			// exactly one currency; any other value returns without a notification.
			switch(_currency)
			{
				case eCurrency.E_MONEY:
					now = UsedCapacityMoney;
					max = CapacityMoney;
					productPerHour = ProductPerHourMoney;
					break;
				case eCurrency.E_XP:
					now = UsedCapacityExperience;
					max = CapacityXP;
					productPerHour = ProductPerHourXP;
					break;
				case eCurrency.E_UNION_POINTS: 
					now = UsedCapacityUnionPoints;
					max = CapacityUnionPoints;
					productPerHour = ProductPerHourUnionPoints;
					break;
				default:
					return;
			}
			
			// Converting production per hour to per second
			productPerHour /= 3600;
			
			// Seconds until full, e.g. capacity 1000, stored 400 and 360 per hour (0.1 per second)
			// give 6000. A full store gives 0 and sets nothing.
			int time = (int)((max - now) / productPerHour);
			
			if (time > 0)
			{
				string title = Localization.Get("push_resources_full_title");
				string msg = Localization.Format("push_resources_full");
				
				Singleton<LocalNotificationController>.Instance.SetNotification(title, msg, time);
			}
		}

		/// <summary>
		/// Set by Generate, cleared by Collect and by EndUpgrading, whose new level has a new
		/// capacity.
		/// </summary>
		private bool _maxResourceReached;

		public override void Update(float dt)
		{
			// The base update runs first, so an upgrade that finishes this frame already applies
			// its new level's rate and capacity.
			base.Update(dt);

			Generate(dt);
		}
		
		public override void EndUpgrading()
		{
			base.EndUpgrading();
			_maxResourceReached = false;
		}

		/// <summary>
		/// Returns true only when this addition went past capacity and was clamped, e.g. capacity
		/// 100, stored 99.8, adding 0.5 stores 100 and returns true.
		/// </summary>
		public override bool AddResource(float count,eCurrency currency)
		{
			switch (currency)
			{
			case eCurrency.E_MONEY:
				UsedCapacityMoney+=count;
				if (UsedCapacityMoney > CapacityMoney)
				{
					UsedCapacityMoney = CapacityMoney;
					return true;
				}
				break;
			case eCurrency.E_XP:
				UsedCapacityExperience+=count;
				if (UsedCapacityExperience > CapacityXP)
				{
					UsedCapacityExperience = CapacityXP;
					return true;
				}
				break;
			case eCurrency.E_UNION_POINTS:
				UsedCapacityUnionPoints+=count;
				if (UsedCapacityUnionPoints > CapacityUnionPoints)
				{
					UsedCapacityUnionPoints = CapacityUnionPoints;
					return true;
				}

				break;
			}
			return false;
		}

		// Generate resources according to keeper
		public void Generate(float dt)
		{
			// This frame's amount is the hourly rate / 3600 * dt, e.g. 720 per hour and dt 0.5 add
			// 0.1. A currency is produced only if its flag is set and its capacity is above 0.
			if ((_currency & eCurrency.E_MONEY) != 0 && CapacityMoney > 0)
			{
				_maxResourceReached = AddResource((ProductPerHourMoney / 3600f) * dt,eCurrency.E_MONEY);
			}
			if ((_currency & eCurrency.E_XP) != 0 && CapacityXP > 0)
			{
				_maxResourceReached = AddResource((ProductPerHourXP / 3600f) * dt,eCurrency.E_XP);
			}
			if ((_currency & eCurrency.E_UNION_POINTS) != 0 && CapacityUnionPoints > 0)
			{
				_maxResourceReached = AddResource((ProductPerHourUnionPoints / 3600f) * dt,eCurrency.E_UNION_POINTS);
			}
		}

		// Collect resources from building
		public void Collect(eCurrency currency)
		{
			// The local store is emptied before the server request; currencies not listed are
			// ignored but still clear the full flag.
			switch (currency)
			{
			case eCurrency.E_MONEY:
				SetResource (0, eCurrency.E_MONEY);
				break;
			case eCurrency.E_XP:
				SetResource (0, eCurrency.E_XP);
				break;
			case eCurrency.E_UNION_POINTS:
				SetResource (0, eCurrency.E_UNION_POINTS);
				break;
			}
			_maxResourceReached = false;

            DateTime now = GlobalTimer.Now;
            TimeSpan diff = now - _lastWithdrawDate;
            Debug.Log (string.Format("Getting resources from building, withdraw date: {0}, since last withdraw: {1}", now.ToString() + ":" + now.Millisecond, (long)diff.TotalMilliseconds));
			_lastWithdrawDate = now;
			
			// The server request names the building by its table Id.
			SFSllxll.Instance.GetResourcesFromBuilding(Parm.Id);
		}
	}//endof cls
}

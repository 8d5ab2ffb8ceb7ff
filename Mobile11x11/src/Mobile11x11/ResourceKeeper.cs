/*
 * Stores resources up to per-level capacities for the currencies marked in a bit-flag field.
 * CkCurrencyUse decides those flags from the capacities of the present level, or of level 1 while
 * the building is still at level 0. AddResource and SetResource change the stored amounts
 * directly. Finished upgrades also raise a keeper-specific event.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Mobile11x11
{
	public class ResourceKeeper :Building
	{
		/// <summary>
		/// Bit flags of stored currencies; CkCurrencyUse only ever adds bits with |=.
		/// </summary>
		protected eCurrency _currency;

		public long CapacityMoney
		{
			get {
				// Capacity of the present level, truncated through int before widening to long.
				return (int)Parm[(int)Level].CapacityMoney;
			}
		}
		public long CapacityXP
		{
			get {
				return (int)Parm[(int)Level].CapacityExperience;
			}
		}
		
		public long CapacityUnionPoints
		{
			get 
			{ 
				return (int) Parm[(int)Level].CapacityUnionPoints;
			}
		}

		public eCurrency Currency
		{
			get { return _currency; }
		}

		public long CapacityResource(eCurrency cur)
		{
			switch (cur)
			{
			case eCurrency.E_MONEY:
				return CapacityMoney;
			case eCurrency.E_XP:
				return CapacityXP;
			case eCurrency.E_UNION_POINTS:
				return CapacityUnionPoints;
				default:
					return 0;
			}
		}
		/// <summary>
		/// Capacities of the next level; these fail if the table has no entry for Level+1.
		/// </summary>
		public long NextUpgradeCapacityResource(eCurrency cur)
		{
			switch (cur)
			{
				case eCurrency.E_MONEY:
					return (int)NextUpgrade.CapacityMoney;
				case eCurrency.E_XP:
					return (int)NextUpgrade.CapacityExperience;
				case eCurrency.E_UNION_POINTS:
					return (int)NextUpgrade.CapacityUnionPoints;
				default:
					return 0;
			}
		}
		public long LastUpgradeCapacityResource(eCurrency cur)
		{
			switch (cur)
			{
				case eCurrency.E_MONEY:
					return (int)Parm.LastUpgrade.CapacityMoney;
				case eCurrency.E_XP:
					return (int)Parm.LastUpgrade.CapacityExperience;
				case eCurrency.E_UNION_POINTS:
					return (int)Parm.LastUpgrade.CapacityUnionPoints;
				default:
					return 0;
			}
		}

		public ResourceKeeper():base()
		{
			_resourceType = eBuildResourceType.E_RESOURCE_KEEPER;
		}
		/// <summary>
		/// Adds without any cap and always returns false; ResourceGenerator overrides it to clamp
		/// and report overflow.
		/// </summary>
		public virtual bool AddResource(float count,eCurrency currency)
		{
			switch (currency)
			{
			case eCurrency.E_MONEY:
				UsedCapacityMoney+=count;
				break;
			case eCurrency.E_XP:
				UsedCapacityExperience+=count;
				break;
			case eCurrency.E_UNION_POINTS:
				UsedCapacityUnionPoints+=count;
				break;
			}
			return false;
		}
		
		/// <summary>
		/// Overwrites the stored amount; Collect uses it with 0 to empty the store.
		/// </summary>
		public void SetResource(float count,eCurrency currency)
		{
			switch (currency)
			{
			case eCurrency.E_MONEY:
				UsedCapacityMoney = (double)count;
				break;
			case eCurrency.E_XP:
				UsedCapacityExperience = (double)count;
				break;
			case eCurrency.E_UNION_POINTS:
				UsedCapacityUnionPoints = (double)count;
				break;
			}
		}

		public override void CkCurrencyUse()
		{
			// At level 0 the building is not built yet, so the flags come from the level-1 entry
			// instead; e.g. a level-1 money capacity of 500 sets E_MONEY.
			if ((int)Level > 0)
			{
				if (CapacityMoney != 0)
				{
					_currency |= eCurrency.E_MONEY;
				}
				if (CapacityXP != 0)
				{
					_currency |= eCurrency.E_XP;
				}
				if (CapacityUnionPoints != 0)
				{
					_currency |= eCurrency.E_UNION_POINTS;
				}
			}
			else
			{
				if ((int)NextUpgrade.CapacityMoney != 0)
				{
					_currency |= eCurrency.E_MONEY;
				}
				if ((int)NextUpgrade.CapacityExperience != 0)
				{
					_currency |= eCurrency.E_XP;
				}
				if ((int)NextUpgrade.CapacityUnionPoints != 0)
				{
					_currency |= eCurrency.E_UNION_POINTS;
				}
			}
		}

		public override void EndUpgrading ()
		{
			// The generic upgrade-end event fires inside base.EndUpgrading, before this keeper
			// event.
			base.EndUpgrading ();
			EventManager.Instance.callEvent (InGameEvent.RESOURCE_KEEPER_UPGRADE_END, this);
		}

	}//endof cls
}

/*
 * Holds the local player's counts of several currencies and exposes them through one get, set, add
 * and subtract API keyed by eCurrency. Each write raises the matching InGameEvent through
 * EventManager, and every mutator returns this so calls can be chained. The PvP rating is not
 * stored here: reads and writes go to the league manager in Globals state, and writes also copy
 * the change into the local alliance member's Rating when one is found. Adding manager experience
 * can raise the manager level, carrying the remainder over.
 */
namespace Mobile11x11
{
	public class ResourceInfo : IResourceManager
	{

		public ResourceInfo()
		{
		}


		/// <summary>
		/// Backing storage is private, so only the eCurrency methods below read or change it.
		/// </summary>
		private long Money { get; set; }
		private long Experience { get; set; }
		private long ManagerExperience { get; set; }
		private long Fans { get; set; }
		private long Boosters { get; set; }
		private long UnionPoints { get; set; }

		/// <summary>
		/// Currencies not listed in the switch read as 0.
		/// </summary>
		public long GetResourceCount(eCurrency currency)
		{
			switch (currency)
			{
				case eCurrency.E_MONEY:
					return Money;
				case eCurrency.E_XP:
					return Experience;
				case eCurrency.E_BOOST:
					return Boosters;
				case eCurrency.E_MANAGER_XP:
					return ManagerExperience;
                case eCurrency.E_FANS:
                    return Fans;
				case eCurrency.E_UNION_POINTS:
                    return UnionPoints;
				case eCurrency.E_PVP_RATING:
					return Singleton<Globals>.Instance.State.LeagueManager.CurrentPoints;
			}
			return 0;
		}

		/// <summary>
		/// Assigns an absolute value; an unlisted currency changes nothing and raises no event.
		/// </summary>
		public IResourceManager SetResourceCount(eCurrency currency, long value)
		{
			switch(currency)
			{
				case eCurrency.E_MONEY:
					Money = value;
					EventManager.Instance.callEvent(InGameEvent.MONEY_COUNT_CHANGE);
					break;
				case eCurrency.E_XP:
					Experience = value;
					EventManager.Instance.callEvent(InGameEvent.XP_COUNT_CHANGE);
					break;
				case eCurrency.E_BOOST:
					Boosters = value;
					EventManager.Instance.callEvent(InGameEvent.BOOST_COUNT_CHANGE);
					break;
				case eCurrency.E_MANAGER_XP:
					ManagerExperience = value;
					EventManager.Instance.callEvent(InGameEvent.MANAGER_XP_COUNT_CHANGE);
					break;
                case eCurrency.E_FANS:
                    Fans = value;
			        EventManager.Instance.callEvent(InGameEvent.FANS_COUNT_CHANGE);
			        break;
                case eCurrency.E_UNION_POINTS:
                    UnionPoints = value;
                    EventManager.Instance.callEvent(InGameEvent.UNION_POINTS_COUNT_CHANGE);
			        break;
				case eCurrency.E_PVP_RATING:
					// The rating is set through AddPoints alone: adding minus the current points
					// brings it to 0, then the new value is added. E.g. current 1200 and value
					// 1350 give AddPoints(-1200) then AddPoints(1350).
					Singleton<Globals>.Instance.State.LeagueManager.AddPoints(-Singleton<Globals>.Instance.State.LeagueManager.CurrentPoints);
					Singleton<Globals>.Instance.State.LeagueManager.AddPoints((int)value);
					// The alliance copy is updated only when the alliance manager, its local data
					// and the self entry all exist.
					AllianceManager am = Singleton<Globals>.Instance.State.Alliance;
					if (am != null && am.Local != null)
					{
						CommonUserInfo self = am.Local.GetSelf();
						if(self!=null)
							self.Rating = (int)value;
					}
					break;
			}
			
			return this;
		}

		/// <summary>
		/// A zero amount returns at once, with no count changed and no event raised; negative
		/// amounts are applied as given.
		/// </summary>
		public IResourceManager AddResourceCount(eCurrency currency, long value)
		{
			if (value != 0)
			{
				switch(currency)
				{
                    case eCurrency.E_UNION_POINTS:
                        UnionPoints += value;
				        EventManager.Instance.callEvent(InGameEvent.UNION_POINTS_COUNT_CHANGE);
				        break;
					case eCurrency.E_MONEY:
						Money += value;
						EventManager.Instance.callEvent(InGameEvent.MONEY_COUNT_CHANGE);
						break;
					case eCurrency.E_XP:
						Experience += value;
						EventManager.Instance.callEvent(InGameEvent.XP_COUNT_CHANGE);
						break;
					case eCurrency.E_BOOST:
						Boosters += value;
						EventManager.Instance.callEvent(InGameEvent.BOOST_COUNT_CHANGE);
						break;
                    case eCurrency.E_FANS:
				        Fans += value;
				        EventManager.Instance.callEvent(InGameEvent.FANS_COUNT_CHANGE);
				        break;
					case eCurrency.E_MANAGER_XP:
						ManagerExperience += value;
						// E.g. ManagerExperience 80 plus 50 gives 130. If the current level needs
						// 100, that is subtracted, leaving 30, and ManagerLevel rises by one. The
						// parm is then fetched again and checked the same way, until the remainder
						// falls short or no parm comes back.
						bool levelUp = false;
						ManagerLevelParm managerLevelParms = Singleton<Globals>.Instance.GetCurrentManagerLevelParm();
						while (managerLevelParms != null && ManagerExperience >= managerLevelParms.Experience)
						{
							ManagerExperience -= managerLevelParms.Experience;
							Singleton<Globals>.Instance.State.ManagerLevel++;
							levelUp = true;
							managerLevelParms = Singleton<Globals>.Instance.GetCurrentManagerLevelParm();
						}
						// MANAGER_LEVEL_CHANGE is raised once however many levels were gained, and
						// before the experience event.
						if (levelUp)
						{
							EventManager.Instance.callEvent(InGameEvent.MANAGER_LEVEL_CHANGE);
						}
						EventManager.Instance.callEvent(InGameEvent.MANAGER_XP_COUNT_CHANGE);
						break;
					case eCurrency.E_PVP_RATING:
						Singleton<Globals>.Instance.State.LeagueManager.AddPoints((int)value);
						AllianceManager am = Singleton<Globals>.Instance.State.Alliance;
						// In this path the alliance copy also needs a positive local alliance ID.
						if (am != null && am.Local != null && am.Local.ID > 0)
						{
							CommonUserInfo self = am.Local.GetSelf();
							if(self!=null)
								self.Rating += (int)value;
						}
						break;
				}
			}
			return this;
		}

		/// <summary>
		/// Subtracts with no floor, so a count can drop below 0; zero amounts are skipped as in
		/// AddResourceCount.
		/// </summary>
		public IResourceManager SubResourceCount(eCurrency currency, long value)
		{
			if (value != 0)
			{
				switch(currency)
				{
					case eCurrency.E_MONEY:
						Money -= value;
						EventManager.Instance.callEvent(InGameEvent.MONEY_COUNT_CHANGE);
						break;
					case eCurrency.E_XP:
						Experience -= value;
						EventManager.Instance.callEvent(InGameEvent.XP_COUNT_CHANGE);
						break;
					case eCurrency.E_BOOST:
						Boosters -= value;
						UnityEngine.Debug.Log(string.Format("SUB BOOST {0}", value));
						EventManager.Instance.callEvent(InGameEvent.BOOST_COUNT_CHANGE);
						break;
					case eCurrency.E_MANAGER_XP:
						ManagerExperience -= value;
						EventManager.Instance.callEvent(InGameEvent.MANAGER_XP_COUNT_CHANGE);
						break;
					case eCurrency.E_FANS:
						Fans -= value;
						EventManager.Instance.callEvent(InGameEvent.FANS_COUNT_CHANGE);
						break;
					case eCurrency.E_UNION_POINTS:
						UnionPoints -= value;
						EventManager.Instance.callEvent(InGameEvent.UNION_POINTS_COUNT_CHANGE);
						break;
					case eCurrency.E_PVP_RATING:
						// The amount is negated before the int cast, so AddPoints lowers the
						// rating by it.
						Singleton<Globals>.Instance.State.LeagueManager.AddPoints((int)(-value));
						AllianceManager am = Singleton<Globals>.Instance.State.Alliance;
						if (am != null && am.Local != null)
						{
							CommonUserInfo self = am.Local.GetSelf();
							if(self!=null)
								self.Rating -= (int)value;
						}
						break;
				}
			}
			return this;
		}
	}
}

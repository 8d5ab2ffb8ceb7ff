/*
 * Loads every stadium building definition from a YAML sequence and finds one by type. GetByType
 * returns the first match, or null.
 */
using System.Collections.Generic;

namespace Mobile11x11
{
	public class StadiumUpgradesParms
	{
		private List<StadiumUpgradeParm> _upgrades;

		public List<StadiumUpgradeParm> Upgrades
		{
			get { return _upgrades; }
		}

		public void Parse(Selravex.Yaml.Sequence parms)
		{
			_upgrades = new List<StadiumUpgradeParm>();
			foreach (Selravex.Yaml.Mapping parm in parms)
			{
				var upgrade = new StadiumUpgradeParm(parm);
				_upgrades.Add(upgrade);
			}
		}

		public StadiumUpgradeParm GetByType(eStadiumUpgrade type)
		{
			return _upgrades.Find(x => x.Type == type);
		}
	}
}

/*
 * Loads, for each position, the list of perks allowed for it from a YAML mapping. Position keys
 * and perk entries are both parsed as enum names.
 */
using System.Collections.Generic;
using Library11x11;

namespace Mobile11x11
{
	public class PerksParams
	{
		private Dictionary<Positions, List<Perk>> _perksForPos;

		public PerksParams(Selravex.Yaml.Mapping parm)
		{
			_perksForPos = new Dictionary<Positions, List<Perk>>();
			var pos = parm.GetMapping("Positions");
			foreach (Selravex.Yaml.Sequence posp in pos)
			{
				var perklist = new List<Perk>();
				foreach (var s in posp)
				{
					perklist.Add((Perk) System.Enum.Parse(typeof (Perk), s.ToString()));
				}
				_perksForPos[(Positions) System.Enum.Parse(typeof (Positions), posp.key)] = perklist;
			}
		}

		public List<Perk> PerksForPosition(Positions pos)
		{
			// Returns a new list, so callers can change it without touching the stored one. An
			// absent position throws KeyNotFoundException.
			return new List<Perk>(_perksForPos[pos]);
		}
	}
}

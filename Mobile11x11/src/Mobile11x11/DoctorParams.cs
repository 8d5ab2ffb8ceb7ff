/*
 * Reads one specialist's per-level injury numbers from the "InjuriesPerDay" YAML sequence, on top
 * of the fields the base constructor parses. It then answers lookups by level.
 */
using System.Collections.Generic;

namespace Mobile11x11
{
	public class DoctorParams : BaseSpecialistParams 
	{
		protected List<int> _injuriesPerDay;
		public DoctorParams(Selravex.Yaml.Mapping m): base(m)
		{
			_injuriesPerDay = new List<int>();
			var seq = m.GetSequence("InjuriesPerDay");
			foreach (Selravex.Yaml.Scalar s in seq)
			{
				int val = int.Parse(s.text); 
				_injuriesPerDay.Add(val);
			}
		}

		public List<int> InjuriesPerDay
		{
			get { return _injuriesPerDay; }
		}

		/// <summary>
		/// Levels start at 1. For [2,3,5], level 2 gives 3, level 7 is clamped to the last entry 5,
		/// and level 0 or below gives 0.
		/// </summary>
		public int GetInjuriesByLevel(int level)
		{
			if (level > 0 && _injuriesPerDay.Count >= level)
				return _injuriesPerDay[level - 1];
			if(level > 0)
				return _injuriesPerDay[_injuriesPerDay.Count-1];
			return 0;
		}
	}
}

/*
 * Reads the surgeon's per-level injury numbers from the "InjuriesPerDay" YAML sequence, after the
 * base constructor's fields.
 */
using System.Collections.Generic;

namespace Mobile11x11
{
	public class SurgeonParams : BaseSpecialistParams 
	{
		protected List<int> _injuriesPerDay;
		public SurgeonParams(Selravex.Yaml.Mapping m): base(m)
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
		/// Level 1 maps to index 0. Levels past the end use the last entry, and level 0 or below
		/// gives 0.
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

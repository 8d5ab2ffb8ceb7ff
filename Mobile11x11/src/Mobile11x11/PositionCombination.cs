/*
 * Parses one position-combination rule from YAML: level, talent and probability thresholds plus,
 * for each main position, the secondary positions it may combine with. It then answers whether a
 * given player qualifies for this rule.
 */
using System.Collections.Generic;
using Library11x11;

namespace Mobile11x11
{

	public class PositionCombination
	{
		private int _minTalent;
		private int _minTalentToChoose;
		private float _probability;
		private int _minLevel;
		private Dictionary<Positions, List<Positions>> _allowedPositions;

		public PositionCombination(Selravex.Yaml.Mapping parm)
		{
			_minLevel = int.Parse(parm.GetText("Min level").text);
			_minTalent = int.Parse(parm.GetText("Min talent").text);
			_minTalentToChoose = int.Parse(parm.GetText("Min talent to choose").text);
			_probability = float.Parse(parm.GetText("Probability").text);
			_allowedPositions = new Dictionary<Positions, List<Positions>>();
			var pos = parm.GetMapping("Allowed positions");
			foreach (Selravex.Yaml.Sequence posp in pos)
			{
				var poslist = new List<Positions>();
				foreach (var s in posp)
				{
					poslist.Add((Positions) System.Enum.Parse(typeof (Positions), s.ToString()));
				}
				_allowedPositions[(Positions) System.Enum.Parse(typeof (Positions), posp.key)] = poslist;
			}
		}

		/// <summary>
		/// Returns the stored list itself, so a caller that modifies it changes this rule. An
		/// unknown position throws KeyNotFoundException.
		/// </summary>
		public List<Positions> AllowedPositions(Positions pos)
		{
			return _allowedPositions[pos];
		}

		public int MinTalentToChoose
		{
			get { return _minTalentToChoose; }
		}

		/// <summary>
		/// A player qualifies only if they have no combination yet (Combination is NONE) and their
		/// position maps to a non-empty list.
		/// </summary>
		public bool CanReceiveCombination(Player p)
		{
			return p.Combination == Positions.NONE && _allowedPositions.ContainsKey(p.Position) &&
			       _allowedPositions[p.Position].Count > 0;
		}
	}
}

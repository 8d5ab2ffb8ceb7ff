/*
 * Parses one stadium building definition: its type (from the "Name" enum text), building id,
 * required stadium level and its sequence of level rows. It then looks up levels and sums bonuses
 * across them.
 */
using System;
using System.Collections.Generic;
using Selravex.Yaml;

namespace Mobile11x11
{
	
	public class StadiumUpgradeParm
	{
		private eStadiumUpgrade _type;
		private int _stadiumLevel;
		private int _buildId;
		private List<StadiumUpgradeLevelParm> _levels;

		public StadiumUpgradeParm(Selravex.Yaml.Mapping parm)
		{
			_type = (eStadiumUpgrade)Enum.Parse(typeof(eStadiumUpgrade), parm.GetText("Name").text);
			_buildId = int.Parse(parm.GetText("Id").text);
			_stadiumLevel = int.Parse(parm.GetText("StadiumLevel").text);
			_levels = new List<StadiumUpgradeLevelParm>();
			var levels = parm.GetSequence("Upgrades");
			foreach (Mapping i in levels)
			{
				var lvp = new StadiumUpgradeLevelParm(i);
				_levels.Add(lvp);
			}
		}

		public eStadiumUpgrade Type
		{
			get { return _type; }
		}

		public int StadiumLevel
		{
			get { return _stadiumLevel; }
		}

		public List<StadiumUpgradeLevelParm> Levels
		{
			get { return _levels; }
		}

		public int BuildingId
		{
			get
			{
				return _buildId;
			}
		}

		/// <summary>
		/// Matches on each row's Level field, not its list position. It returns null when no row
		/// has that level.
		/// </summary>
		public StadiumUpgradeLevelParm GetLevelParm(int level)
		{
			return _levels.Find(x => x.Level == level);
		}

		public float GetTottalBonus(eCurrency currency)
		{
			float bonus = 0;
			foreach (StadiumUpgradeLevelParm parm in _levels)
			{
				bonus += parm.GetBonus(currency);
			}
			return bonus;
		}

		/// <summary>
		/// Counts the first lvl rows by list position. It agrees with level-based lookups only when
		/// rows are listed from level 1 upward. lvl above the row count throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public float GetBonusOnLvl(eCurrency currency, int lvl)
		{
			float bonus = 0;
			for(int i = 0; i < lvl; ++i)
			{
				StadiumUpgradeLevelParm parm = _levels[i];
				bonus += parm.GetBonus(currency);
			}
			return bonus;
		}

		public string NameAlias
		{
			// Builds the key from the enum name, for example type X gives "upgrade_X".
			get { return "upgrade_" + _type.ToString(); }
		}
	}
}

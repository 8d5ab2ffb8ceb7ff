/*
 * Parses one level row of a stadium building from YAML: price, build cooldown, manager level, fans
 * reward and the experience, PvP and money bonuses. All fields are read as integers with
 * int.Parse, which throws FormatException on non-integer text.
 */
namespace Mobile11x11
{
public class StadiumUpgradeLevelParm
	{
		private int _level;
		private int _price;
		private int _cooldown;
		private int _managerLevel;
		private int _fans;
		private int _expBonus;
		private int _pvpBonus;
		private int _moneyBonus;

		public StadiumUpgradeLevelParm(Selravex.Yaml.Mapping parm)
		{
			_level = int.Parse(parm.GetText("Level").text);
			_price = int.Parse(parm.GetText("Price").text);
			_cooldown = int.Parse(parm.GetText("Cooldown").text);
			_managerLevel = int.Parse(parm.GetText("ManagerLevel").text);
			_fans = int.Parse(parm.GetText("Fans").text);
			_expBonus = int.Parse(parm.GetText("ExpBonus").text);
			_pvpBonus = int.Parse(parm.GetText("PvpBonus").text);
			_moneyBonus = int.Parse(parm.GetText("MoneyBonus").text);
		}

		public int Level
		{
			get { return _level;}
		}

		public int Price
		{
			get { return _price; }
		}

		public int Cooldown
		{
			get { return _cooldown;}
		}

		public int ManagerLevel
		{
			get { return _managerLevel; }
		}

		public int Fans
		{
			get {return _fans;}
		}

		public int ExpBonus
		{
			get { return _expBonus; }
		}
		
		public int PvPBonus
		{
			get { return _pvpBonus; }
		}

		public int MoneyBonus
		{
			get { return _moneyBonus; }
		}

		/// <summary>
		/// Only money, PvP rating and experience have bonuses here. Every other currency, fans
		/// included, gives 0. Fans are granted separately when a level finishes.
		/// </summary>
		public int GetBonus(eCurrency currency)
		{
			switch (currency) 
			{
			case eCurrency.E_MONEY:
				return _moneyBonus;
			case eCurrency.E_PVP_RATING:
				return _pvpBonus;
			case eCurrency.E_XP:
				return _expBonus;
			}
			return 0;
		}
	}
}

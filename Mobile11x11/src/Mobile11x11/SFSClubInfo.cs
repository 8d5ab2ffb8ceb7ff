/*
 * Plain field container for club money, XP, bonus, manager progress, spending totals and language.
 */
namespace Mobile11x11
{
	public class SFSClubInfo
	{
		public int countryId;
		public int startMoney;
		public int money;
		public int xp;
		public int bonus;

		public int managerXP;
		public int managerLvl;

		public int spentMoney;
		public int spentXP;
		public int spentBonus;
		public string language; 
	}
}

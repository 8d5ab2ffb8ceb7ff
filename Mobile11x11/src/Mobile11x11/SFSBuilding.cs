/*
 * Plain field container for a building's state; it holds no logic.
 */
namespace Mobile11x11
{
	public class SFSBuilding
	{
		public string name;
		public int level;
		public long startTime;
		public int process;
		public int availableMoney;
		public int availableXP;
	}
}

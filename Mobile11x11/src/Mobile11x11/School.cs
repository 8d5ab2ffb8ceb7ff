/*
 * Building without extra members; upgrades follow the base class.
 */
using Mobile11x11;

namespace Mobile11x11
{
	public class School : Building
	{
	
		public School():base()
		{}
	}//endof cls
}

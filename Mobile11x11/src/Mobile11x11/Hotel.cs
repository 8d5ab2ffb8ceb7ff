/*
 * Resource generator with no production rules beyond its parent class.
 */
using Mobile11x11;

namespace Mobile11x11
{
	public class Hotel :ResourceGenerator
	{
		
		public Hotel():base()
		{}
		
	}//endof cls
}

/*
 * Resource generator; production and capacity come from its level table.
 */
using Mobile11x11;

namespace Mobile11x11
{
	public class Parking : ResourceGenerator
	{
		public Parking():base()
		{}
 
	}//endof cls
}

/*
 * Resource keeper that also exposes offer and star-offer counts, readable from outside only.
 */
using Mobile11x11;

namespace Mobile11x11
{
	public class Office :ResourceKeeper
	{

		protected int _offers;
		protected int _starOffers;

		public int Offers {get{return _offers;}}
		public int StarOffers {get{return _starOffers;}}
		
		public Office():base()
		{}
	}//endof cls
}

/*
 * Pairs a product id with an end time in seconds. It loads and caches the product's pack info on
 * first read, so a later ID change keeps the earlier pack.
 */
namespace Mobile11x11
{
	public class Subscription
	{
		private PackInfo _packInfo;
		
		public Subscription()
		{
		}

		public int ID { get; set; }

		public long EndDate { get; set; }

		public PackInfo PackInfo
		{
			get
			{
				if (_packInfo == null)
				{
					_packInfo = Globals.Instance.Parms.Products.GetPackInfo(ID);
				}

				return _packInfo;
			}
		}
	}
}

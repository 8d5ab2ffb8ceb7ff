namespace Mobile11x11
{
	/// <summary>
	/// VK item info.
	/// </summary>
	public class VKItemInfo
	{
		public VKItemInfo()
		{
		}
		/// <summary>
		/// Get/set Id.
		/// </summary>
		/// <value>The identifier.</value>
		public int ID { get; set; }
		
		/// <summary>
		/// Get/set Price.
		/// </summary>
		/// <value>The price.</value>
		public int Price { get; set; }
		
		/// <summary>
		/// Get/set Active.
		/// </summary>
		/// <value>The active.</value>
		public bool Active { get; set; }
		
		/// <summary>
		/// Get/set Amount.
		/// </summary>
		/// <value>The amount.</value>
		public int Amount { get; set; }
		
		/// <summary>
		/// Get/set BonusAmount.
		/// </summary>
		/// <value>The bonus amount.</value>
		public int BonusAmount { get; set; }
		
		private PackInfo _packInfo = null;
		public PackInfo PackInfo
		{
			get 
			{
				// The pack is looked up from the global product parameters on first access and
				// cached. A failed lookup leaves the field null, so it is retried on the next
				// read.
				if(_packInfo == null)
				{
					_packInfo = Globals.Instance.Parms.Products.GetPackInfo(ID);
				}
				return _packInfo;
			}
		}
	}

	/// <summary>
	/// This is the shop's description of a pack. ID links it to VKItemInfo and VerificationPack
	/// entries, which resolve their PackInfo through GetPackInfo.
	/// </summary>
	public class PackInfo
	{
		public PackInfo()
		{
			
		}
		public int ID { get; set; }
		
		public ePackLabelType Label { get; set; }
		
		public string Image { get; set; }
		
		public string Alias { get; set; }
		public ePackType PackType { get; set; }
		
		public eSubscriptionType SubscriptionType { get; set; }
		public int SubscriptionDurationSeconds{ get; set; }
		public int SubscriptionSecondsForExtend{ get; set; }
	}


	public class PackCurrency
	{
		public PackCurrency()
		{

		}

		public int ID { get; set; }
		
		public string Name { get; set; }
		
		public string Alias { get; set; }
	}
}

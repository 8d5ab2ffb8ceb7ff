using System.ComponentModel;

namespace Mobile11x11
{
	/// <summary>
	/// Verification pack.
	/// </summary>
	public class VerificationPack
	{
		public VerificationPack()
		{
		}
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>
		/// The identifier.
		/// </value>
		public int ID { get; set; }
		
		/// <summary>
		/// Gets or sets the currency code.
		/// </summary>
		/// <value>
		/// The currency code.
		/// </value>
		public string CurrencyCode { get; set; }

		/// <summary>
		/// Gets or sets the product I.
		/// </summary>
		/// <value>
		/// The product I.
		/// </value>
		public string ProductID { get; set; }

		/// <summary>
		/// Gets or sets the price.
		/// </summary>
		/// <value>
		/// The price.
		/// </value>
		public float Price { get; set; }

		/// <summary>
		/// Gets or sets the local price.
		/// </summary>
		/// <value>
		/// The local price.
		/// </value>
		[DefaultValue(0.0f)]
		public float LocalPrice { get; set; }

		/// <summary>
		/// Gets or sets the currency.
		/// </summary>
		/// <value>
		/// The currency.
		/// </value>
		public PackCurrency Currency { get; set; }

		/// <summary>
		/// Gets or sets the platform.
		/// </summary>
		/// <value>
		/// The platform.
		/// </value>
		public ePlatform Platform { get; set; }
		
		/// <summary>
		/// Gets or sets the product type.
		/// </summary>
		/// <value>
		/// The type of the product.
		/// </value>
		public eProductType ProductType { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Mobile11x11.VerificationPack"/> is active.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if active; otherwise, <c>false</c>.
		/// </value>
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
		
		/// <summary>
		/// Get/set PackInfo.
		/// </summary>
		/// <value>The pack info.</value>
		private PackInfo _packInfo = null;
		public PackInfo PackInfo
		{
			get 
			{
				// This resolves through the global product parameters using this pack's ID. A null
				// result is not cached, so it is looked up again on each read.
				if(_packInfo == null)
				{
					_packInfo = Globals.Instance.Parms.Products.GetPackInfo(ID);
				}
				return _packInfo;
			}
		}
	}
}

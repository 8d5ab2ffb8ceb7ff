using System.Collections.Generic;

namespace Mobile11x11
{
	/// <summary>
	/// VK item parameters.
	/// </summary>
	public class VKItemParams 
	{
		private List<VKItemInfo> _items;

		public VKItemParams()
		{
			_items =  new List<VKItemInfo>();
		}

		/// <summary>
		/// List of VK items.
		/// </summary>
		public List<VKItemInfo> Items
		{
			get { return _items; }
		}

		/// <summary>
		/// Get/set Currency.
		/// </summary>
		/// <value>The currency.</value>
		public PackCurrency Currency { get; set; }

		/// <summary>
		/// Add the specified item to the list.
		/// </summary>
		/// <param name='info'>
		/// Item.
		/// </param>
		public void Add(VKItemInfo info)
		{
			_items.Add(info);	
		}
		
		/// <summary>
		///	Gets specified item
		/// </summary>
		public VKItemInfo GetItem(int id)
		{
			VKItemInfo item = null;
			// This returns the first item with the ID, or null when none matches.
			item = _items.Find(i => i.ID == id);
			return item;
		}

		/// <summary>
		/// Clear all the items.
		/// </summary>
		public void Clear()
		{
			_items.Clear();
		}
	}
}

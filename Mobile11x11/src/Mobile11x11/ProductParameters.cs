using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Mobile11x11
{
	/// <summary>
	/// Product parameters.
	/// </summary>
	public class ProductParameters
	{
		protected List<PackInfo> 			_packInfos;
		protected List<PackCurrency> 		_packCurrency;
		protected List<VerificationPack> 	_verificationPacks;
		protected string[]					_skus;

		public ProductParameters()
		{
			_packInfos = new List<PackInfo>();
			
			_packCurrency = new List<PackCurrency>();
			
			_verificationPacks = new List<VerificationPack>();
		}

		/// <summary>
		///	PackInfos
		/// </summary>
		public List<PackInfo> PackInfos{ get { return _packInfos; } }
		/// <summary>
		/// PackCurrency
		/// </summary>
		public List<PackCurrency> PackCurrency { get { return _packCurrency; } }
		/// <summary>
		/// VerificationPacks
		/// </summary>
		public List<VerificationPack> VerificationPacks{ get { return _verificationPacks; } }

		/// <summary>
		/// Determines whether this instance IsIgnorePack the specified packType.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is ignore pack the specified packType; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='packType'>
		/// Pack type.
		/// </param>
		public bool IsIgnorePack(ePackType packType)
		{
			// Packs of these two types are the ones reported as ignored. All other types return
			// false.
			return packType == ePackType.THREE_KICKERS || packType == ePackType.KEEPER;
		}
		
		/// <summary>
		///	Получить информацию о магазине, предоставляемой бэкэндом
		/// </summary>
		public PackInfo GetPackInfo(int id)
		{
			// This returns the first pack with a matching ID, or null when none exists.
			return _packInfos.Find(pi => pi.ID == id);
		}
	
		/// <summary>
		/// Получить VerificationPack,
		///  предоставляемый бэкэндом (информация такая же, как при нажатии на +GC и +SC в прихожей)
		/// </summary>
		/// <returns>
		/// The verification pack.
		/// </returns>
		/// <param name='productID'>
		/// Product I.
		/// </param>
		public VerificationPack GetVerificationPack(string productID)
		{
			// This finds a pack by store product code. It returns the first match, or null.
			return _verificationPacks.Find(vp => vp.ProductID == productID);
		}
		
		/// <summary>
		/// Gets the verification pack.
		/// </summary>
		/// <returns>
		/// The verification pack.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public VerificationPack GetVerificationPack(int id)
		{
			return _verificationPacks.Find(vp => vp.ID == id);
		}
			
		/// <summary>
		///	Вывод информации о валютах
		/// </summary>
		public PackCurrency GetPackCurrency(int id)
		{
			return _packCurrency.Find(pc => pc.ID == id);	
		}
		
		public string[] Skus
		{
			get
			{
				// The SKU array is built once from the packs present at first access. Packs added
				// to VerificationPacks later are not included.
				if(_skus == null)
				{
					_skus = new string[_verificationPacks.Count];
					for(int i = 0; i < _verificationPacks.Count; i++)
					{
						_skus[i] = _verificationPacks[i].ProductID;
					}
				}
				return _skus;
			}
			
		}
		
		public VerificationPack GetTopJoyItem()
		{
			// This always returns a new object and never null. When no offerwall pack exists, ID
			// keeps its default of 0 and an error is logged.
			VerificationPack vk = new VerificationPack();
			var i = _packInfos.Find(fn => fn.PackType == ePackType.TAPJOY);
			if(i != null)
			{
				vk.ID = i.ID;
			}else
			{
				UnityEngine.Debug.LogError("Call GetTopJoyItem, but no TopJoy item found!");
			}
			return vk;
		}

	}
}

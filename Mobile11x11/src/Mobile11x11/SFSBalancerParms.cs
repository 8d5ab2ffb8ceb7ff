/*
 * Keeps the list of lobby balancer URLs by id plus the default server address. GetUnusedBalancer
 * picks a random balancer on the first try and afterwards the first one in list order not yet
 * tried. It returns null once all have been tried.
 */
using System.Collections.Generic;
using System;
using selrizo;
using Newtonsoft.Json;

namespace Mobile11x11
{
	public class SFSBalancerParms
	{
		private List<SFSBalanceInfo> _balancers;

		public SFSBalancerParms()
		{
			_balancers = new List<SFSBalanceInfo>();
		}

		public string SFSDefaultIP { get; set; }
		public int SFSDefaultPort { get; set; }
		
		public int Count
		{
			get
			{
				return _balancers.Count;
			}
		}

		public void AddBalancerInfo(int id, string url)
		{
			SFSBalanceInfo info = new SFSBalanceInfo();
			info.ID = id;
			info.Url = url;
			
			_balancers.Add(info);
		}
		
		public SFSBalanceInfo GetInfo(int id)
		{
			return _balancers.Find(b => b.ID == id);
		}

		protected SFSBalanceInfo GetRandomBalancer()
		{
			// The index comes from the game's shared random source, bounded by the balancer count.
			int r = (int)Singleton<Globals>.Instance.NkRandom.randomInt((uint)_balancers.Count);
			return _balancers[r];
		}

		public SFSBalanceInfo GetUnusedBalancer(List<SFSBalanceInfo> used)
		{
			if (used.Count == 0)
			{
				return GetRandomBalancer();
			}
			else
			{
				foreach(SFSBalanceInfo info in _balancers)
				{
					// IndexOf compares by reference, since SFSBalanceInfo does not override
					// Equals, so only the same instances count as used.
					if (used.IndexOf(info) < 0)
					{
						return info;
					}
				}
			}

			return null;
		}

		public class SFSBalanceInfo
		{
			public SFSBalanceInfo()
			{
			}

			public int ID { get; set; }
			public string Url { get; set; }
		}
	}
}

/*
 * Keeps the player's subscriptions by product id. It loads them from the server and renews them.
 * It decides whether one may be bought again from the time left and the pack's extension window.
 */
using System.Collections.Generic;

namespace Mobile11x11
{
	public class SubscriptionManager
	{
		private List<Subscription> _subscriptions;
		public SubscriptionManager()
		{
			_subscriptions = new List<Subscription>();
		}

		public void Init(List<selrizo.Subscription> subscriptions)
		{
			foreach (selrizo.Subscription info in subscriptions)
			{
				var sub = new Subscription();
				sub.ID = info.id;
				// Divided by 1000 so EndDate uses the same scale as GetSelravexTime, which it is
				// compared with.
				sub.EndDate = info.end_date / 1000;
				_subscriptions.Add(sub);
			}
		}

		public void AddSubscription(int id)
		{
			var sub = GetSubscription(id);
			if (sub == null)
			{
				sub = new Subscription();
				sub.ID = id;
				_subscriptions.Add(sub);
			}
			// The end time is reset from now rather than added to the old end. Example: now 1000
			// and duration 600 give 1600.
			sub.EndDate = Globals.Instance.GetSelravexTime() + sub.PackInfo.SubscriptionDurationSeconds;
		}

		public Subscription GetSubscription(int id)
		{
			return _subscriptions.Find(s => s.ID == id);
		}

		/// <summary>
		/// Always true when no subscription exists. Otherwise the remaining time must be inside the
		/// extension window. Example: end 1600, now 1300, window 400 gives 300 &lt; 400, so true.
		/// </summary>
		public bool CanBuySubscription(int id)
		{
			var sub = GetSubscription(id);
			if (sub != null)
				return sub.EndDate - Globals.Instance.GetSelravexTime() < sub.PackInfo.SubscriptionSecondsForExtend;
			return true;
		}
	}
}

/*
 * Keeps the client-side state of the transfer market. TransfersInfo picks a configured transfer
 * option by comparing the player's building levels with each option's required level.
 * TransferManager rebuilds its list of TransferSlot offers from the server profile. It also counts
 * down both the time until the offers regenerate and the time until the daily refresh count
 * resets. Regeneration and purchase requests are forwarded to SFSllxll, and TransferSlot is a
 * Player extended with a server id and a price.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using selrizo;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Mobile11x11
{
    public class TransferOption
    {
        private string _buildingName = string.Empty;
        private int _level;
        private int _timePeriod;
        private int _count;

        public string BuilgindName
        {
            get
            {
                return _buildingName;
            }
            set
            {
                _buildingName = value;
            }
        }

        public int Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public int TimePeriod
        {
            get
            {
                return _timePeriod;
            }
            set
            {
                _timePeriod = value;
            }
        }
    }

    public class TransferParam
    {
        protected TransferOption _option;

        public TransferParam()
        {
            _option = new TransferOption();
        }

        public TransferOption Option
        {
            get
            {
                return _option;
            }
        }
    }

    public class TransfersInfo
    {
        protected List<TransferParam> _transfers;

        public TransfersInfo()
        {
            _transfers = new List<TransferParam>();
        }

        public List<TransferParam> Transfers
        {
            get
            {
                return _transfers;
            }
        }

        /// <summary>
        /// Every option is checked and a later match overwrites an earlier one, so the last
        /// qualifying option in list order wins; null means none qualifies. For example, options
        /// (Stadium, 1) then (Stadium, 3) with a level-2 stadium return the first. Each
        /// BuilgindName must match a configured building name, since a failed Find leaves building
        /// null and building.Type throws.
        /// </summary>
        public TransferParam GetCurrent()
        {
            TransferParam result = null;

            foreach (TransferParam parm in _transfers)
            {
                var building = Globals.Instance.Parms.BuildParameters.Find((BuildingParm bp) => { return bp.Name == parm.Option.BuilgindName; });
                var buildings = Globals.Instance.FindBuildingsWithType(building.Type);

                foreach (var b in buildings)
                {
                    if (b.Level >= parm.Option.Level)
                    {
                        result = parm;
                    }
                }
            }

            return result;
        }

        public void AddTransfer(TransferParam parm)
        {
            _transfers.Add(parm);
        }

    }

    public class TransferSlot : Player
    {
        protected int _id;
        protected long _price;
        protected selrizo.ResourceType _priceType;

        public TransferSlot()
        {
        }

        public TransferSlot(Player player, long price, selrizo.ResourceType priceType) : base(player)
        {
            _price = price;
            _priceType = priceType;
        }

        public int Id
        {
            get {
                return _id;
            }
        }

        public long Price
        {
            get
            {
                return _price;
            }
        }

        public selrizo.ResourceType PriceType
        {
            get
            {
                return _priceType;
            }
        }

        /// <summary>
        /// This transfer-kicker overload sets price, price type and id. The purchase overload below
        /// sets only the id, leaving price and price type at their defaults.
        /// </summary>
        public void InitFromKicker(selrizo.TransferKicker tkicker)
        {
            _price = tkicker.price;
            _priceType = tkicker.price_type;
            _id = tkicker.id;

            UpdateFromKicker(tkicker.kicker, false);

            // The kit comes from the player's own team, not from the server data.
            KitInfo = Globals.Instance.State.Team.Kit;
        }

        public void InitFromKicker(selrizo.PurchaseKicker pkicker)
        {
            _id = pkicker.id;

            UpdateFromKicker(pkicker.kicker, false);

            KitInfo = Globals.Instance.State.Team.Kit;
        }

        protected int GetDiscount()
        {
            var promoManager = Globals.Instance.State.PromoManager;

            return promoManager.GetPlayerDiscount(this);
        }
    }

    public class TransferManager
    {
        protected List<TransferSlot> _players; //! Transfer offers
        /// <summary>
        /// Countdown to the next regeneration; when it crosses zero, Update requests new offers
        /// once.
        /// </summary>
        protected double _timeLeft; //! Time before regeneration transfer

		protected float _refreshCountResetTimeLeft; //! Time before refresh count resetting
		protected int _refreshCount; //Refresh count from user-data

        public TransferManager()
        {
            _players = new List<TransferSlot>();
            _timeLeft = 0;
        }

        public long TimeLeft
        {
            get {
                return _timeLeft > 0 ? (long)_timeLeft : 0;
            }
        }

		public float RefreshCountResetTimeLeft
		{
			get {
				return _refreshCountResetTimeLeft;
			}
		}

		public int RefreshCount
		{
			get {
				return _refreshCount;
			}
		}

		public long UpdateTime
		{
			get;
			set;
		}

        public List<TransferSlot> Players
        {
            get
            {
                return _players;
            }
        }

        /// <summary>
        /// When a countdown crosses zero, its request or reset fires once, because the next tick
        /// finds the value at or below zero and skips it. For example, _timeLeft 0.5 and dt 0.7
        /// leave -0.2, so one regeneration request is sent. TimeLeft then reports 0 until
        /// InitFromProfile sets a new value.
        /// </summary>
        public void Update(float dt)
        {
            if (_timeLeft > 0)
            {
                _timeLeft -= dt;

                if (_timeLeft <= 0)
                {
                    SFSllxll.Instance.RequestTransferGeneration(false);
                }
            }

			if(_refreshCountResetTimeLeft > 0)
			{
				_refreshCountResetTimeLeft -= dt;

				if(_refreshCountResetTimeLeft <= 0)
				{
					_refreshCount = 0;
					EventManager.Instance.callEvent(InGameEvent.TRANSFER_QUANTITY_RESET,null);
				}
			}
        }

        public void InitFromProfile(selrizo.Transfer transfer)
        {
			if(transfer != null)
			{
				// Old offers are dropped even when the server's update time is already past, in
				// which case the list stays empty.
				_players.Clear();

				// Server times arrive in milliseconds and are converted before being compared with
				// GetSelravexTime.
				UpdateTime = Utils.ConvertServerTimeFromMs(transfer.transfer_meta.update_time);

				long curTime = Globals.Instance.GetSelravexTime();

				// With no daily_time, the refresh count and its reset countdown keep their
				// previous values.
				if(transfer.transfer_meta.daily_time > 0)
				{
					_refreshCountResetTimeLeft = Utils.ConvertServerTimeFromMs(transfer.transfer_meta.daily_time) - curTime;
					_refreshCount = transfer.transfer_meta.quantity;
				}

				Debug.Log(string.Format("Transfer UpdateTime: {0} {1}", UpdateTime, curTime));

				// Offers are loaded only while the server's update time is still in the future.
				if (UpdateTime > curTime)
				{
					_timeLeft = UpdateTime - Globals.Instance.GetSelravexTime();

					Debug.Log(string.Format("Transfer Kicker Count: {0}", transfer.kickers.Count));

					foreach (var transKicker in transfer.kickers)
					{
						Debug.Log(string.Format("Kicker: {0} {1} {2}", transKicker.kicker.last_name_ru, transKicker.price, transKicker.id));

						var player = new TransferSlot();
						player.InitFromKicker(transKicker);

						Players.Add(player);
					}
				}
			}
            else
			{
				Debug.Log("Transfer ERROR: Empty data from server");
			}
        }

		/// <summary>
		/// The price depends on how many refreshes have been used since the last reset.
		/// </summary>
		public int GetNextRefreshPrice()
		{
			return Globals.Instance.Parms.TransferUpdatePrice.GetNextPrice(_refreshCount);
		}
		
		public void ForceGeneration()
		{
			SFSllxll.Instance.RequestTransferGeneration(true);
			// The count is raised locally at once, so GetNextRefreshPrice already reflects this
			// refresh before the server answers.
			_refreshCount++;
		}

        /// <summary>
        /// The id must be in the list: FindIndex returns -1 otherwise, and RemoveAt(-1) throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void RemovePlayer(int id)
        {
            var index = Players.FindIndex((TransferSlot p) => { return p.Id == id; });
            _players.RemoveAt(index);
        }

        /// <summary>
        /// Only sends the purchase request; the slot stays in Players until RemovePlayer is called.
        /// </summary>
        public void BuyPlayer( TransferSlot player)
        {
            SFSllxll.Instance.RequestBuyTransfer(player.Id);
        }
    }
}

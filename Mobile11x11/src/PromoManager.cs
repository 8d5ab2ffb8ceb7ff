/*
 * Tracks server-driven promotional offers and decides when to show one. Each PromoOffer subclass
 * copies its part of a sales notification into _active, an end time, and pack or player data. It
 * also keeps an Activated flag in PlayerPrefs so the offer is presented once. PromoManager keeps
 * one offer per PromoType and creates offers as notifications arrive. On UI, tutorial and promo
 * events, on the blank main screen only, it activates the first offer that passes its conditions,
 * is active and is not yet activated. Update disables expired offers, and GetPlayerDiscount
 * applies the euro discount by country.
 */
using System.Collections.Generic;
using UnityEngine;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using Mobile11x11;
using Selravex.Yaml;

public class PromoOffer
{
    public PromoType Type;

    /// <summary>
    /// Server-side state, taken from the latest notification; unlike Activated it is not persisted.
    /// </summary>
    protected bool _active = false;
    public virtual bool Activated
    {
        get
        {
            // Stored per PromoType under a key such as EURO_ACTIVATED. A missing key reads as -1
            // and so counts as false.
            int activatedInt = PlayerPrefs.GetInt(Type.ToString() + "_ACTIVATED", -1);
            return activatedInt == 1 ? true : false;
        }

        protected set
        {
            PlayerPrefs.SetInt(Type.ToString() + "_ACTIVATED", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    public bool Active
    {
        get
        {
            return _active;
        }
    }

    protected long _startTime;
    public long StartTime
    {
        get
        {
            return _startTime;
        }
    }
    /// <summary>
    /// Defaults to long.MaxValue, so an offer whose notification never sets an end time, such as
    /// DoubleBoostersOffer, keeps a huge TimeLeft and PromoManager.Update does not disable it.
    /// </summary>
    protected long _endTime = long.MaxValue;
    public long EndTime
    {
        get
        {
            return _endTime;
        }
    }

    public long TimeLeft
    {
        get
        {
            // Becomes negative once the server time from Globals passes EndTime;
            // PromoManager.Update disables the offer when this reaches 0.
            return EndTime - Singleton<Globals>.Instance.GetSelravexTime();
        }
    }

    public PromoOffer()
    {
    }

    public virtual void Activate()
    {
        // Marks the offer as shown before raising PROMO_OFFER_ACTIVATED, so when PromoManager
        // handles that event this offer no longer qualifies.
        Activated = true;
        EventManager.Instance.callEvent(InGameEvent.PROMO_OFFER_ACTIVATED, null);
    }

    public virtual void UpdateFromSalesNotification(object data)
    {

    }
    
    public virtual bool CheckConditions()
    {
        // Base rule for every offer: nothing is offered while the tutorial runs.
        bool isInTutorial = MonoBehaviourSingleton<TutorialController>.Instance.IsInTutorial(); 
        return !isInTutorial;
    }

    public virtual void Reset()
    {
        // Clears only the persisted flag, so an offer that is still active can be offered again.
        Activated = false;
    }

    public virtual void Disable()
    {
        // Clears both the server flag and the persisted flag, then raises PROMO_OFFER_EXPIRED with
        // this offer as content.
        _active = false;
        Activated = false;
        EventManager.Instance.callEvent(InGameEvent.PROMO_OFFER_EXPIRED, this);
    }
}

public class DoubleBoostersOffer : PromoOffer
{
    protected int _packId;
    public int PackId
    {
        get
        {
            return _packId;
        }
    }

    public DoubleBoostersOffer()
    {
        Type = PromoType.DOUBLE_BOOSTERS;
    }

    /// <summary>
    /// Takes only the active flag and pack id; the end time stays at its default.
    /// </summary>
    public override void UpdateFromSalesNotification(object data)
    {
        selrizo.DoubleBoosters doubleBooster = data as selrizo.DoubleBoosters;
        _active = doubleBooster.active;
        _packId = doubleBooster.pack_id;
    }
}

public class EuroPromoOffer : PromoOffer
{
    public const int EURO_DISCOUNT = 50;

    public EuroPromoOffer()
    {
        Type = PromoType.EURO;
    }


    public override void UpdateFromSalesNotification(object data)
    {
        selrizo.Euro euro = data as selrizo.Euro;
        _active = euro.active;
        // end_time arrives in milliseconds and is converted with Utils.ConvertServerTimeFromMs
        // before it becomes the end time.
        _endTime = Utils.ConvertServerTimeFromMs(euro.end_time);
    }

    public override void Activate()
    {
        // The dialog is shown before the base call records the activation.
        PromoDialog.Show(PromoType.EURO);
        base.Activate();
    }

    public override bool CheckConditions()
    {
        // Requires the transfer feature in addition to the base tutorial check.
        bool isTransferMode = Singleton<Globals>.Instance.IsTransferAvailable();
        bool baseCheck = base.CheckConditions();
        return isTransferMode && baseCheck;
    }

    public bool CheckPlayerCountry(Player player)
    {
        EuroPromoParam param = Singleton<Globals>.Instance.Parms.PromoParams[PromoType.EURO] as EuroPromoParam;
        // True when the player's CountryID is in the country list parsed into EuroPromoParam.
        return param.CountryIds.Contains(player.CountryID);
    }
}

public class ThreeKickersOffer : PromoOffer
{
    protected int _packId;
    public int PackID
    {
        get
        {
            return _packId;
        }
    }

    protected List<Player> _players;
    public List<Player> Players
    {
        get
        {
            return _players;
        }
    }

    public ThreeKickersOffer()
    {
        Type = PromoType.THREE_KICKERS;
    }

    /// <summary>
    /// Keyed per pack as well, as in THREE_KICKERS_ACTIVATED_12, so a notification with a new pack
    /// id makes the offer eligible again.
    /// </summary>
    public override bool Activated
    {
        get
        {
            int activatedInt = PlayerPrefs.GetInt(Type.ToString() + "_ACTIVATED_" + _packId, -1);
            return activatedInt == 1 ? true : false;
        }

        protected set
        {
            PlayerPrefs.SetInt(Type.ToString() + "_ACTIVATED_" + _packId, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

	public override void Activate()
	{
		// The activation is recorded even when the dialog is held back because the starter promo
		// is not finished, so that pack is not offered again.
		if (MonoBehaviourSingleton<TutorialController>.Instance.IsStarterPromoFinished())
		{
			PromoDialog.Show(PromoType.THREE_KICKERS);
		}

		base.Activate();
	}

	public override bool CheckConditions()
	{
		return base.CheckConditions();
	}

    public override void UpdateFromSalesNotification(object data)
    {
        selrizo.KickersPromo sale = data as selrizo.KickersPromo;
        // A notification without details ends the offer. Disable runs before _packId changes, so
        // it clears the flag of the previous pack.
        _active = sale.details != null;
        if (!_active)
        {
            Disable();
            return;
        }
        _packId = sale.details.pack_id;
        _endTime = Utils.ConvertServerTimeFromMs(sale.details.end_time);

        // The player list is rebuilt on every notification, one Player per kicker, each wearing
        // the team's current kit.
        _players = new List<Player>();
        foreach (var kicker in sale.details.kickers)
        {
            Player player = new Player();
            player.UpdateFromKicker(kicker);
            player.KitInfo = Singleton<Globals>.Instance.State.Team.Kit;
            _players.Add(player);
        }
    }
}

public class MiniPackOffer : PromoOffer
{
    protected int _packId;
    public int PackID
    {
        get
        {
            return _packId;
        }
    }

    protected Player _player;
    public Player Player
    {
        get
        {
            return _player;
        }
    }

    public MiniPackOffer()
    {
        Type = PromoType.MINIPACK;
    }

    public override bool Activated
    {
        get
        {
            // Same per-pack key scheme as ThreeKickersOffer, for example MINIPACK_ACTIVATED_7.
            int activatedInt = PlayerPrefs.GetInt(Type.ToString() + "_ACTIVATED_" + _packId, -1);
            return activatedInt == 1 ? true : false;
        }

        protected set
        {
            PlayerPrefs.SetInt(Type.ToString() + "_ACTIVATED_" + _packId, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

	public override void Activate()
	{
		// As with three kickers, the activation is recorded whether or not the dialog is shown.
		if (MonoBehaviourSingleton<TutorialController>.Instance.IsMiniPackPromoFinished())
		{
			PromoDialog.Show(PromoType.MINIPACK);
		}

		base.Activate();
	}

	public override bool CheckConditions()
	{
		return base.CheckConditions();
	}

    public override void UpdateFromSalesNotification(object data)
    {
        selrizo.KickersPromo sale = data as selrizo.KickersPromo;
        _active = sale.details != null;
        if (!_active)
        {
            Disable();
            return;
        }
        _packId = sale.details.pack_id;
        _endTime = Utils.ConvertServerTimeFromMs(sale.details.end_time);

        _player = new Player();
        // Only the first kicker of the list becomes the offered player.
        _player.UpdateFromKicker(sale.details.kickers[0]);
		_player.KitInfo = Singleton<Globals>.Instance.State.Team.Kit;
	}
}

public class PromoManager
{
    /// <summary>
    /// One offer per type. UpdatePromoOffers adds entries and none are removed here, so an expired
    /// offer stays with Active false.
    /// </summary>
    Dictionary<PromoType, PromoOffer> _promoOffers = new Dictionary<PromoType, PromoOffer>();

    public PromoManager()
    {
        // Any of these events re-runs the activation check. PROMO_OFFER_ACTIVATED is among them,
        // so after one offer activates the next qualifying one gets considered.
        EventManager.Instance.addEventListener(
            new InGameEvent[] { 
                InGameEvent.DIALOG_CLOSED, 
                InGameEvent.MAIN_GUI_OPEN, 
                InGameEvent.PROMO_OFFERS_UPDATED,
                InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE,
                InGameEvent.TUTORIAL_STEP_DONE,
                InGameEvent.PROMO_OFFER_ACTIVATED
            }, 
            CheckPromoToActivate);
    }

    public void UpdatePromoOffers(selrizo.PromoNotification promoNotification)
    {
        // Each section present in the notification creates its offer on first sight and then
        // updates it; absent sections leave existing offers unchanged.
        if (promoNotification.double_boosters != null)
        {
            if (!_promoOffers.ContainsKey(PromoType.DOUBLE_BOOSTERS))
            {
                _promoOffers.Add(PromoType.DOUBLE_BOOSTERS, new DoubleBoostersOffer());
            }
            _promoOffers[PromoType.DOUBLE_BOOSTERS].UpdateFromSalesNotification(promoNotification.double_boosters);
        }

        if (promoNotification.euro != null)
        {
            if (!_promoOffers.ContainsKey(PromoType.EURO))
            {
                _promoOffers.Add(PromoType.EURO, new EuroPromoOffer());
            }
            _promoOffers[PromoType.EURO].UpdateFromSalesNotification(promoNotification.euro);
        }

        if (promoNotification.three_kickers != null)
        {
            if (!_promoOffers.ContainsKey(PromoType.THREE_KICKERS))
            {
                _promoOffers.Add(PromoType.THREE_KICKERS, new ThreeKickersOffer());
            }
            _promoOffers[PromoType.THREE_KICKERS].UpdateFromSalesNotification(promoNotification.three_kickers);
        }

        if (promoNotification.mini_pack != null)
        {
            if (!_promoOffers.ContainsKey(PromoType.MINIPACK))
            {
                _promoOffers.Add(PromoType.MINIPACK, new MiniPackOffer());
            }
            _promoOffers[PromoType.MINIPACK].UpdateFromSalesNotification(promoNotification.mini_pack);
        }

        EventManager.Instance.callEvent(InGameEvent.PROMO_OFFERS_UPDATED, null);
    }

    public void UpdatePromoOffer(PromoType type, object data)
    {
        // The type must already have been added by UpdatePromoOffers, because the dictionary
        // indexer throws for a missing key.
        PromoOffer offer = _promoOffers[type];
        if (offer != null)
        {
            offer.UpdateFromSalesNotification(data);
        }
        EventManager.Instance.callEvent(InGameEvent.PROMO_OFFERS_UPDATED, null);
    }

    public PromoOffer GetOffer(PromoType type)
    {
        if (_promoOffers.ContainsKey(type) && _promoOffers[type].Active)
        {
            return _promoOffers[type];
        }
        return null;
    }

    public void CheckPromoToActivate(CallEventArgs args)
    {
        // Collects each offer that passes its own conditions, is active on the server and has not
        // been shown; at most one is activated per call.
        List<PromoOffer> offers = new List<PromoOffer>();
        foreach (var offer in _promoOffers)
        {
            var promo = offer.Value;
            bool canActivate = promo.CheckConditions() && promo.Active && !promo.Activated;
            if (canActivate)
            {
                offers.Add(promo);
            }
        }
        // showing offer only in main screen
        if (offers.Count > 0 && Utils.IsBlankMainScreen())
        {
            offers[0].Activate();
        }
    }

    public static PromoParam ParsePromoParam(Node node)
    {
        // The node key must be a PromoType name; Enum.Parse throws on any other text.
        PromoType type = (PromoType)System.Enum.Parse(typeof(PromoType), node.GetKey());
        PromoParam promoParam = null;
        switch (type)
        {
            case PromoType.DOUBLE_BOOSTERS:
                promoParam = new DoubleBoostersPromoParam();
                break;
            case PromoType.EURO:
                promoParam = new EuroPromoParam();
                break;
            case PromoType.THREE_KICKERS:
                promoParam = new ThreeKickersPromoParam();
                break;
            case PromoType.MINIPACK:
                promoParam = new MiniPackPromoParam();
                break;
        }
        // Type comes from the node key, and Parse then fills the subclass fields from the node.
        promoParam.Type = type;
        promoParam.Parse(node);
        return promoParam;
    }

    // can be used to calculate player discounts from promo sales
    public int GetPlayerDiscount(Player player)
    {
        if (_promoOffers.ContainsKey(PromoType.EURO))
        {
            EuroPromoOffer euro = _promoOffers[PromoType.EURO] != null ? _promoOffers[PromoType.EURO] as EuroPromoOffer : null;
            // Checks TimeLeft and country rather than the Active flag. A player from a listed
            // country gets EURO_DISCOUNT, 50; everyone else gets 0.
            if (euro != null && euro.TimeLeft > 0 && euro.CheckPlayerCountry(player))
            {
                return EuroPromoOffer.EURO_DISCOUNT;
            }
        }

        return 0;
    }

    public List<PromoOffer> GetActivePromoOffers()
    {
        List<PromoOffer> offers = new List<PromoOffer>();
        foreach (var offer in _promoOffers)
        {
            if (offer.Value.Active)
            {
                offers.Add(offer.Value);
            }
        }
        return offers;
    }

    public void ResetPromoSettings()
    {
        // Clears the persisted shown flags of all known offers so each can be offered again.
        foreach (var offer in _promoOffers)
        {
            offer.Value.Reset();
        }
    }

    public void Update()
    {
        // Each active offer whose TimeLeft has reached 0 is disabled, which raises
        // PROMO_OFFER_EXPIRED.
        foreach (var offer in _promoOffers)
        {
            if (offer.Value.Active)
            {
                if (offer.Value.TimeLeft <= 0)
                {
                    offer.Value.Disable();
                }
            }
        }
    }
}

/*
 * Fills a mini-pack promo dialog from the current MINIPACK offer and its pack parameters, then
 * keeps the countdown label up to date. Start sets the prices and rewards, draws a slanted strike
 * line over the old price, subscribes to the global timer tick and adds a PromoPlayerCell for the
 * offer's player. The pack ID saved in Start is what OnBuyClick later buys. OnDestroy undoes the
 * timer subscription and closes any profile dialog the cell may have opened.
 */
using UnityEngine;
using Mobile11x11;
using Selravex;
using Selravex.UI;

public class PromoMiniPackContent : PromoContent
{
    [SerializeField]
    private SelravexUILabel _oldPrice;
    [SerializeField]
    private SelravexUISprite _redLine;
    [SerializeField]
    private SelravexUILabel _newPrice;
    [SerializeField]
    private SelravexUILabel _promoTime;
    [SerializeField]
    private SelravexUILabel _moneyLbl;
    [SerializeField]
    private SelravexUILabel _xpLbl;
    [SerializeField]
    private SelravexUILabel _vipLbl;
    [SerializeField]
    private GameObject _promoBack;

    private int _packID;


    private void Start()
    {		
		MiniPackOffer offer = (MiniPackOffer)Globals.Instance.State.PromoManager.GetOffer(PromoType.MINIPACK);
		MiniPackPromoParam param = Globals.Instance.Parms.PromoParams[PromoType.MINIPACK] as MiniPackPromoParam;
		MiniPackPromoParam.PromoItem packInfo = param.GetItemByPackID(offer.PackID);
        _packID = offer.PackID;

        _oldPrice.text = Localization.Get("currency_default").String + packInfo.FakePrice;
        _newPrice.text = Localization.Get("currency_default").String + packInfo.Price;
        // The strike line is 20 units wider than the rendered old price, so a printed size of 100
        // by 20 gives a width of 120.
        _redLine.width = (int) _oldPrice.printedSize.x + 20;
        float angle = 180 / Mathf.PI * Mathf.Atan(_oldPrice.printedSize.y / _oldPrice.printedSize.x) - 5f;
        _redLine.transform.localEulerAngles = new Vector3(0, 0, angle);
        _redLine.transform.localPosition = _oldPrice.transform.localPosition;
        // Each reward label is optional and is filled only when it is assigned.
        if (_moneyLbl != null)
        {
            _moneyLbl.text = packInfo.Money.ToString();
        }
        if (_xpLbl != null)
        {
            _xpLbl.text = packInfo.XP.ToString();
        }
        if (_vipLbl != null)
        {
            _vipLbl.text = packInfo.VIP.ToString();
        }
        
        _promoTime.Format("clock_icon", Utils.FormatTime(offer.TimeLeft, null, "time", false, null, false, 2));
        Selravex.Utils.GlobalTimer.Instnce.addEventListener (Selravex.Utils.GlobalTimer.EVENT_TICK, OnTimerTick);

        // The cell's Player setter uses children the cell builds in its Awake, so Player is
        // assigned only after the cell has been added.
        PromoPlayerCell cell = SelravexUtils.AddChild<PromoPlayerCell> (_promoBack, GlobalVars.PromoPlayerCellPath + "PromoPlayerCell.prefab");
        SelravexUtils.AdjustDepth(cell.gameObject, 3, true);
        cell.Player = offer.Player;
        cell.transform.localPosition = new Vector2(0, 214);
        cell.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
    }

    public void OnTimerTick (Selravex.Utils.GlobalTimer.CallEventArgs arg)
    {
        MiniPackOffer offer = (MiniPackOffer)Globals.Instance.State.PromoManager.GetOffer(PromoType.MINIPACK);
        // The offer is looked up again on every tick, and the label is left as it is once the
        // offer is missing or inactive.
        if (offer != null && offer.Active)
        {
            _promoTime.Format("clock_icon", Utils.FormatTime(offer.TimeLeft, null, "time", false, null, false, 2));    
        }
    }
    
    private void OnDestroy()
    {
        // Undoes the subscription made in Start, so the global timer stops calling OnTimerTick
        // once this object is gone.
        Selravex.Utils.GlobalTimer.Instnce.removeEventListener (Selravex.Utils.GlobalTimer.EVENT_TICK, OnTimerTick);

        PlayerProfileDialog profileDialog = SelravexUIRoot.Instance.GetModuleComponent<PlayerProfileDialog>();
        if(profileDialog!=null)
        {
            profileDialog.DestroyDialogNow(false);
        }
    }
    
    public void OnBuyClick ()
    {
        Preloader.Instance.Show(string.Empty, null);
        // Uses the pack ID saved in Start, and stores the pack info on the payment manager before
        // the purchase starts.
        Globals.Instance.PaymentManager.currentPackInfo = Globals.Instance.Parms.Products.GetPackInfo(_packID);
        InApp.Instance.Purchase(Globals.Instance.Parms.Products.GetVerificationPack(_packID));
        Dialog.DestroyDialog(null);
    }

    public void OnCloseClick ()
    {
        Dialog.DestroyDialog(null);
    }
}

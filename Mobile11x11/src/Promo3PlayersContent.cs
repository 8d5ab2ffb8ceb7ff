/*
 * Fills the three-kickers promo body from the active offer and the promo item that matches the
 * offer's pack ID. Start shows the struck-through old price, the new price and the reward labels,
 * adds one player cell per offered player and starts a countdown. The countdown is refreshed on
 * each global timer tick until OnDestroy unsubscribes. Buying records the pack info and starts the
 * in-app purchase, then closes the owning dialog.
 */
using UnityEngine;

using Selravex;
using Selravex.UI;
using Selravex.Utils;

using Library11x11;
using Mobile11x11;

public class Promo3PlayersContent : PromoContent
{
    [SerializeField]
    private UITable _playersTable;

    [SerializeField]
    private SelravexUILabel _oldPrice;

    [SerializeField]
    private SelravexUISprite _redLine;

    [SerializeField]
    private SelravexUILabel _newPrice;

    [SerializeField]
    private SelravexUILabel _promoTime;

    [SerializeField]
    private SelravexUILabel _boostersLbl;

    [SerializeField]
    private SelravexUILabel _moneyLbl;

    [SerializeField]
    private SelravexUILabel _xpLbl;

    [SerializeField]
    private SelravexUILabel _vipLbl;

    [SerializeField]
    private SelravexUILabel _promoDiscriptionWithVip;

    int _packID;
    
    void Start()
    {
        // Start assumes the offer exists and that the promo params hold a matching item. A null
        // offer or item would fail at the first member access.
        ThreeKickersOffer offer = (ThreeKickersOffer)Globals.Instance.State.PromoManager.GetOffer(PromoType.THREE_KICKERS);
        ThreeKickersPromoParam paramItem = Globals.Instance.Parms.PromoParams[PromoType.THREE_KICKERS] as ThreeKickersPromoParam;
        ThreeKickersPromoParam.PromoItem item = paramItem.GetItemByPackID(offer.PackID);
        _packID = offer.PackID;

        _oldPrice.text = Localization.Get("currency_default").String + item.FakePrice.ToString();
        _newPrice.text = Localization.Get("currency_default").String + item.Price.ToString();
        // The strike line is 20 units wider than the printed old price. It is tilted by
        // atan(height/width) in degrees, minus 5. For a printed size of 100x20, atan(0.2) is about
        // 11.3 degrees, so the angle is about 6.3 degrees.
        _redLine.width = (int)_oldPrice.printedSize.x + 20;

        float angle = Mathf.Rad2Deg * (Mathf.Atan(_oldPrice.printedSize.y / _oldPrice.printedSize.x)) - 5;
        _redLine.transform.localEulerAngles = new Vector3(0f, 0f, angle);
        _redLine.transform.localPosition = _oldPrice.transform.localPosition;

        // These labels are optional in the prefab, so each is filled only when assigned.
        if (_boostersLbl != null) { _boostersLbl.text = item.Boosters.ToString(); }
        if (_moneyLbl != null) { _moneyLbl.text = item.Money.ToString(); }
        if (_xpLbl != null) { _xpLbl.text = item.XP.ToString(); }
        if (_vipLbl != null) { _vipLbl.text = item.VIP.ToString(); }

        if (_promoDiscriptionWithVip != null)
        {
            _promoDiscriptionWithVip.Format(item.VIP.ToString(), "promo_vip");
        }

        _promoTime.Format("clock_icon", Utils.FormatTime(offer.TimeLeft));
        // The listener is removed in OnDestroy; without that, ticks would reach a destroyed
        // component.
        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);

        foreach(Player p in offer.Players)
        {
            // Each cell is created from a prefab whose name comes from the promo item. Its depth
            // is raised by 3 so it draws above the table background.
            PromoPlayerCell cell = SelravexUtils.AddChild<PromoPlayerCell>(_playersTable.gameObject, GlobalVars.PromoPlayerCellPath + item.PlayerCellName + ".prefab");
            SelravexUtils.AdjustDepth(cell.gameObject, 3, true);
            cell.Player = p;
        }
        
        // Repositioning runs once, after all cells have been added.
        _playersTable.Reposition();
    }

    public void OnTimerTick(ExtentionBehaviour.CallEventArgs arg)
    {
        ThreeKickersOffer offer = (ThreeKickersOffer)Globals.Instance.State.PromoManager.GetOffer(PromoType.THREE_KICKERS);
        // The offer is fetched again on every tick, and the label only changes while the offer
        // exists and is active.
        if (offer != null && offer.Active)
        {
            _promoTime.Format("clock_icon", Utils.FormatTime(offer.TimeLeft));
        }
    }

    private void OnDestroy()
    {
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);

        PlayerProfileDialog dlg = SelravexUIRoot.Instance.GetModuleComponent<PlayerProfileDialog>();
        // Any open player profile dialog is destroyed along with this content.
        if (dlg != null) { dlg.DestroyDialogNow(false); }
    }

    public void OnBuyClick()
    {
        Preloader.Instance.Show(string.Empty);

        // The pack info is stored on the payment manager first, so it is already in place when
        // Purchase is called.
        Globals.Instance.PaymentManager.currentPackInfo = Globals.Instance.Parms.Products.GetPackInfo(_packID);
		InApp.Instance.Purchase(Globals.Instance.Parms.Products.GetVerificationPack(_packID));

        Dialog.DestroyDialog();
    }

    public void OnCloseClick()
    {
        Dialog.DestroyDialog();
    }
}

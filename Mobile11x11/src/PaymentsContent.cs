/*
 * Builds the scrollable shop list of payment packs and keeps a VIP progress bar in step with the
 * player's VIP rank. Start adds one item per active pack that can be bought. When a
 * double-boosters offer targets a pack, Start also adds a sale item for it, then a final item
 * whose button opens free boosters. It then subscribes to VIP and promo updates, and OnDestroy
 * removes those subscriptions. SalesUpdated moves the sale item when the offer changes. UpdateData
 * and SetVipXp animate the bar across level-ups one level at a time.
 */
using UnityEngine;
using Mobile11x11;
using System.Collections.Generic;

public class PaymentsContent : MonoBehaviour
{

    [SerializeField]
    private SelravexUIScrollView _scrollView;
    [SerializeField]
    private UIGrid _grid;

    [SerializeField]
    private Selravex.UI.SelravexUISprite VipSprite;
    [SerializeField]
    private ProgressBar VipBar;
    [SerializeField]
    private Selravex.UI.SelravexUILabel VipXpLabel;
    [SerializeField]
    private Selravex.UI.SelravexUILabel Vip0Label;

    [SerializeField]
    private Transform _widgetsPanel;

    [SerializeField]
    private DialogButtonCreator _bonusesButtonCreator;
    [SerializeField]
    private DialogButtonCreator _freeBoostersButtonCreator;

    private List<PaymentItem> pitemList;

    private double _vipXp;
    private int _vipLevel;

    /// <summary>
    /// ID of the pack the current double-boosters offer applies to, or -1 when there is none.
    /// SalesUpdated compares against it to notice a changed offer.
    /// </summary>
    private int boosterSaleId = -1;

    void Start()
    {
        pitemList = new List<PaymentItem>();

        PaymentItem itemCreate;
        // Each pack's GameObject is named by this counter (20, 21, ...). The counter goes up once
        // per pack, not once per item, so a sale item gets the same name as the pack it stands in
        // for.
        int itemDepthStart = 20;

        DoubleBoostersOffer sale = Globals.Instance.State.PromoManager.GetOffer(PromoType.DOUBLE_BOOSTERS) as DoubleBoostersOffer;

        if (sale != null)
            boosterSaleId = sale.PackId;
        else
            boosterSaleId = -1;

        foreach (VerificationPack verificationPack in Globals.Instance.Parms.Products.VerificationPacks)
        {
            if (verificationPack.PackInfo != null && verificationPack.Active)
            {
                // A subscription pack the player can't buy right now is skipped before any item is
                // made for it.
                if (verificationPack.PackInfo.PackType == ePackType.SUBSCRIPTION)
                {
                    if (!Globals.Instance.State.Subscriptions.CanBuySubscription(verificationPack.ID)) continue;
                }

                if (Globals.Instance.Parms.Products.IsIgnorePack(verificationPack.PackInfo.PackType)) continue;

                Debug.Log(string.Format("Alias: {0} ID: {1} PackType: {2}", verificationPack.PackInfo.Alias, verificationPack.ID, verificationPack.PackInfo.PackType));

                itemCreate = Selravex.SelravexUtils.AddChild<PaymentItem>(_grid.gameObject, GlobalVars.PaymentItemPath);
                itemCreate.InitWithItem(verificationPack, RemoveItem);
                itemCreate.gameObject.name = itemDepthStart.ToString();
                pitemList.Add(itemCreate);

                // For the pack on double-boosters sale, the normal item stays in pitemList but is
                // hidden, and a sale item with the same name is added after it. SalesUpdated shows
                // the hidden item again if the offer moves away.
                if (verificationPack.PackInfo.ID == boosterSaleId)
                {
                    itemCreate.gameObject.SetActive(false);

                    itemCreate = Selravex.SelravexUtils.AddChild<PaymentItem>(_grid.gameObject, GlobalVars.PaymentItemPath);
                    itemCreate.InitBoosterSaleItem(verificationPack);
                    itemCreate.gameObject.name = itemDepthStart.ToString();
                    pitemList.Add(itemCreate);
                }

                itemDepthStart++;
            }
        }

        // After all packs, one more item is built from GetTopJoyItem. Its click list is replaced
        // with a new one, so the button runs OnFreeBoostersAndroidIosClick instead of whatever
        // InitWithItem wired. The long name label takes the place of the name and value labels.
        itemCreate = Selravex.SelravexUtils.AddChild<PaymentItem>(_grid.gameObject, GlobalVars.PaymentItemPath);
        itemCreate.InitWithItem(Globals.Instance.Parms.Products.GetTopJoyItem(), RemoveItem);
        itemCreate.gameObject.name = itemDepthStart.ToString();
        pitemList.Add(itemCreate);
        itemCreate._buyButton.Button.onClick = new List<EventDelegate>();

        itemCreate._itemName.gameObject.SetActive(false);
        itemCreate._valueLabel.gameObject.SetActive(false);
        itemCreate._itemNameLong.gameObject.SetActive(true);
        itemCreate._itemNameLong.Alias = itemCreate.PackInfo.Alias;

        itemCreate._buyButton.Label.Type = Selravex.UI.SelravexUILabel.Types.Localized;
        itemCreate._buyButton.Label.Alias = "boosters_free";

        EventDelegate.Add(itemCreate._buyButton.Button.onClick, OnFreeBoostersAndroidIosClick);

        // _vipLevel is the level the bar is showing. It can trail the real rank while a level-up
        // animation plays.
        _vipLevel = Globals.Instance.State.VipRank.Level;
        Globals.Instance.State.VipRank.onAddBooster += UpdateData;
        UpdateData();
        VipSprite.spriteName = Globals.Instance.State.VipRank.Level.ToString();
        VipXp = Globals.Instance.State.VipRank.CurrentCountBooster;
        // Each smooth step of the bar calls SetVipXp, which updates the label and continues any
        // pending level-up.
        VipBar.OnSmoothUpdate += SetVipXp;
        VipBar.SmoothUpdate = true;

        _bonusesButtonCreator.CreateButton();
        _freeBoostersButtonCreator.CreateButton();

        // Lay out the grid once every child exists, then reset the scroll view to fit the new
        // layout.
        _grid.Reposition();
        _scrollView.ResetPosition();

        EventManager.Instance.addEventListener(InGameEvent.PROMO_OFFERS_UPDATED, SalesUpdated);
    }

    void SalesUpdated(ExtentionBehaviour.CallEventArgs obj)
    {
        int currentBoosterSaleID = -1;
        DoubleBoostersOffer sale = Globals.Instance.State.PromoManager.GetOffer(PromoType.DOUBLE_BOOSTERS) as DoubleBoostersOffer;
        if (sale != null)
            currentBoosterSaleID = sale.PackId;

        // Only acts when the offer's pack differs from the one the list was built for. Example:
        // the sale moves from pack 5 to pack 7. The loop shows pack 5's hidden normal item again
        // and keeps its sale item. It then hides pack 7's item and takes that item's name. Below,
        // the kept sale item is set up for pack 7 and given that name.
        if (currentBoosterSaleID != boosterSaleId)
        {
            bool isNeedReposition = false;
            PaymentItem boosterSaleItem = null;
            string boosterSaleItemName = string.Empty;

            foreach (PaymentItem item in pitemList)
            {
                if (item.PackInfo.ID == boosterSaleId)
                {
                    if (item.ItemType == PaymentItem.Type.BoosterSale)
                    {
                        boosterSaleItem = item;
                    }
                    else
                    {
                        item.gameObject.SetActive(true);
                        isNeedReposition = true;
                    }
                }

                if (item.PackInfo.ID == currentBoosterSaleID)
                {
                    item.gameObject.SetActive(false);
                    boosterSaleItemName = item.gameObject.name;
                    isNeedReposition = true;
                }
            }
            
            // With a new offer, the old sale item is reused, or a new one is created at the front
            // of pitemList when none exists. The stored ID is updated only after the new pack is
            // found.
            if (currentBoosterSaleID != -1)
            {
                VerificationPack pack = Globals.Instance.Parms.Products.GetVerificationPack(currentBoosterSaleID);
                if (pack != null)
                {
                    if (boosterSaleItem == null)
                    {
                        boosterSaleItem = Selravex.SelravexUtils.AddChild<PaymentItem>(_grid.gameObject, GlobalVars.PaymentItemPath);
                        pitemList.Insert(0, boosterSaleItem);
                    }

                    boosterSaleItem.InitBoosterSaleItem(pack);
                    boosterSaleItem.gameObject.name = boosterSaleItemName;
                    boosterSaleId = currentBoosterSaleID;
                }
                else if (boosterSaleItem != null)
                {
                    NGUITools.Destroy(boosterSaleItem.gameObject);
                    isNeedReposition = true;
                }
            }
            else if (boosterSaleItem != null)
            {
                NGUITools.Destroy(boosterSaleItem.gameObject);
                isNeedReposition = true;
            }

            if (isNeedReposition)
            {
                _grid.Reposition();
                _scrollView.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Callback passed to each pack item through InitWithItem. It destroys the item and lays out
    /// the grid and scroll view again.
    /// </summary>
    void RemoveItem(PaymentItem item)
    {
        NGUITools.Destroy(item.gameObject);
        _grid.Reposition();
        _scrollView.ResetPosition();
    }

    void OnDestroy()
    {
        Globals.Instance.State.VipRank.onAddBooster -= UpdateData;
        EventManager.Instance.removeEventListener(InGameEvent.PROMO_OFFERS_UPDATED, SalesUpdated);
    }

    void UpdateData()
    {
        Debug.Log(string.Format("PaymentsContent: UpdateData    Level {0}     CurrentCountBooster {1}", Globals.Instance.State.VipRank.Level, Globals.Instance.State.VipRank.CurrentCountBooster));

        // At level 0 the bar is replaced by a label, and nothing else is updated.
        if (Globals.Instance.State.VipRank.Level == 0)
        {
            VipBar.gameObject.SetActive(false);
            Vip0Label.gameObject.SetActive(true);
            return;
        }
        else
        {
            VipBar.gameObject.SetActive(true);
            Vip0Label.gameObject.SetActive(false);
        }

        // The bar already shows the real level, so its range, value, label and sprite are set
        // directly.
        if (_vipLevel == Globals.Instance.State.VipRank.Level)
        {
            VipBar.EndValue = Globals.Instance.State.VipRank.ProgressEndValue;
            VipBar.CurrentValue = Globals.Instance.State.VipRank.CurrentCountBooster;
            VipXp = Globals.Instance.State.VipRank.CurrentCountBooster;
            VipSprite.spriteName = Globals.Instance.State.VipRank.Level.ToString();
            return;
        }

        if (VipBar.CurrentValue == VipBar.EndValue)
        {
            _vipLevel++;
            VipBar.SmoothUpdate = false;
            VipBar.CurrentValue = 0;
            VipBar.SmoothUpdate = true;
            UpdateData();
            // This runs after the recursive call, so the sprite ends on the level just reached.
            VipSprite.spriteName = _vipLevel.ToString();
            return;
        }

        // The bar animates up to the end value of the level being shown.
        VipBar.EndValue = Globals.Instance.State.VipRank.ProgressEndValueForLevel(_vipLevel);
        VipBar.CurrentValue = VipBar.EndValue;
    }

    void SetVipXp()
    {
        VipXp = VipBar.CurrentValue;

        // Calls UpdateData again only when the bar has reached its end and the shown level is
        // still below the rank.
        if (VipBar.CurrentValue == VipBar.EndValue && _vipLevel < Globals.Instance.State.VipRank.Level)
        {
            UpdateData();
        }
    }

    public double VipXp
    {
        get 
        {
            return _vipXp;
        }
        set 
        {
            _vipXp = value;
            // The label caps the shown XP at the bar's end. For example, 130 XP with an end value
            // of 100 reads 100/100.
            VipXpLabel.text = Mathf.Min((int)_vipXp, (int)VipBar.EndValue) + "/" + VipBar.EndValue;
        }
    }

    public void OnBonusesClick()
    {
        VipInfoDialog.Show();
    }

    public void OnFreeBoostersClick()
    {
        Utils.ShowTapjoy();
    }

    /// <summary>
    /// Start wires this method to the free-boosters item's button. It does the same thing as
    /// OnFreeBoostersClick.
    /// </summary>
    public void OnFreeBoostersAndroidIosClick()
    {
        Utils.ShowTapjoy();
    }
}

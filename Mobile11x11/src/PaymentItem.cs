/*
 * Drives one row of the in-app purchase list: it fills labels, sprites and the price button from a
 * VerificationPack and starts the store purchase when clicked. InitWithItem sets up a regular or
 * subscription pack, and InitBoosterSaleItem sets up a double-boosters sale row with a
 * struck-through old amount. Either must run after Awake, which creates the buy button. A click
 * hands PackInfo to PaymentManager, calls InApp.Purchase and listens for SFS_COMPLETE_PAYMENT, so
 * that a bought subscription row can ask its owner to drop it through the callback given to
 * InitWithItem.
 */
using UnityEngine;
using System;
using System.Collections;
using Mobile11x11;
using Selravex.UI;
using Prime31;

public class PaymentItem : MonoBehaviour
{
    public enum Type
    {
        Default,
        Action,
        BoosterSale,
		Subscription
    }

	[SerializeField] private SelravexUISprite _bg;
    [SerializeField] private SelravexUISprite _image;
    [SerializeField] public SelravexUILabel _itemName;
    [SerializeField] public SelravexUILabel _valueLabel;
    [SerializeField] public SelravexUILabel _newValueLabel;
    [SerializeField] public SelravexUISprite _redLine;
    [SerializeField] public DialogButtonCreator _btnCreator;
    [SerializeField] public SelravexUISprite _tagBg;
    [SerializeField] public SelravexUILabel _tagLabel;
    [SerializeField] public SelravexUILabel _multLabel;
    [SerializeField] public SelravexUILabel _itemNameLong;

    public Type ItemType = Type.Default;
    public DialogButton _buyButton;
    int _value;
    public PackInfo PackInfo;

    public bool BoosterSaleItem;

    /// <summary>
    /// Owner's callback for dropping this row. Only InitWithItem sets it, and InitBoosterSaleItem
    /// clears it.
    /// </summary>
    private Action<PaymentItem> RemoveItem;

    VerificationPack _vp;

    void Awake()
    {
        // The button is built at runtime. UIDragScrollView lets drags that start on it scroll the
        // enclosing NGUI scroll view.
        _buyButton = _btnCreator.CreateButton();
        _buyButton.gameObject.AddComponent<UIDragScrollView>();
    }

    public void InitWithItem(VerificationPack item, Action<PaymentItem> removeItem)
    {
        RemoveItem = removeItem;
        PackInfo = item.PackInfo;
        _image.spriteName = item.PackInfo.Image;
        _itemName.Alias = item.PackInfo.Alias;
        UnityEngine.Debug.LogWarning(string.Format("{0} {1}", item.ID, _itemName.Alias));

        string priceStr = string.Empty;
        _vp = item;
        // A LocalPrice of exactly 0 shows the configured Price with the localized default
        // currency; otherwise the store price is shown with its currency code.
        if (_vp.LocalPrice == 0f)
        {
            priceStr = string.Format("{0} {1}", _vp.Price.ToString(), Localization.Get("currency_default").String);
        }
        else
        {
            priceStr = string.Format("{0} {1}", _vp.LocalPrice.ToString(), _vp.CurrencyCode);
        }

        // Amount plus bonus, so 100 and 20 give 120, while the label below shows them apart as
        // 100+20. Without a bonus only 100 appears.
        _value = item.Amount + item.BonusAmount;
        _buyButton.Label.text = priceStr;

        if (item.PackInfo.Label != ePackLabelType.NONE)
        {
            // Any label other than NONE and BEST_PRICE falls to the most_popular text.
            _tagLabel.Alias = item.PackInfo.Label == ePackLabelType.BEST_PRICE ? "best_price" : "most_popular";
            _tagBg.gameObject.SetActive(true);
        }

        string itemValueStr = item.BonusAmount > 0 ? item.Amount.ToString() + "+" + item.BonusAmount : item.Amount.ToString();

        if (item.PackInfo.PackType == ePackType.SUBSCRIPTION)
        {
            _valueLabel.Alias = "payment_subscription_value";
            _valueLabel.Format("booster_icon_big", itemValueStr);

            _bg.color = new Color32 (255, 240, 142, 255); 
        }
        else
        {
            _valueLabel.Format("booster_icon_big", itemValueStr);
        }
        
        // Turns off the sale-only widgets that InitBoosterSaleItem switches on.
        _multLabel.gameObject.SetActive(false);
        _redLine.gameObject.SetActive(false);
        _newValueLabel.gameObject.SetActive(false);
    }

    public void InitBoosterSaleItem(VerificationPack item)
    {
        ItemType = Type.BoosterSale;
        RemoveItem = null;
        PackInfo = item.PackInfo;
        float multiplier = (Singleton<Globals>.Instance.Parms.PromoParams[PromoType.DOUBLE_BOOSTERS] as DoubleBoostersPromoParam).BoosterMultiplier;
        _image.spriteName = item.PackInfo.Image;
        _itemName.Alias = "onetimeoffer1";
        _multLabel.gameObject.SetActive(true);
        _multLabel.text = "x" + multiplier;
        // The displayed new amount keeps the fraction while _value truncates it: Amount 101 with
        // multiplier 1.5 shows 151.5 but stores 151.
        _value = (int)(item.Amount * multiplier);
		_bg.color = new Color32 (255, 240, 142, 255); 

        _valueLabel.Format("booster_icon_big", item.Amount);
        _newValueLabel.gameObject.SetActive(true);
        _newValueLabel.Format("booster_icon_big", item.Amount * multiplier);

        Bounds redLineLabelBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, _valueLabel.transform);
        // Labels wider than 240 units are shrunk to fit 240. The bounds are then measured again so
        // the strike line matches the shrunk text.
        if (redLineLabelBounds.size.x > 240f)
        {
            _valueLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            _valueLabel.width = 240;
            _newValueLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            _newValueLabel.width = 240;
            redLineLabelBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, _valueLabel.transform);
        }

        _redLine.gameObject.SetActive(true);
        // The strike line spans the diagonal of the label bounds plus 20, is tilted by the
        // diagonal's angle less 10 degrees, and is centred on the label. Bounds of 200 by 60 give
        // a width of 228 and about 6.7 degrees.
        _redLine.width = (int)Mathf.Sqrt(Mathf.Pow(redLineLabelBounds.size.x, 2) + Mathf.Pow(redLineLabelBounds.size.y, 2)) + 20;
        float redLineAngle = 180 / Mathf.PI * Mathf.Atan(redLineLabelBounds.size.y / redLineLabelBounds.size.x) - 10;
        _redLine.transform.localEulerAngles = new Vector3(0, 0, redLineAngle);
        _redLine.transform.localPosition = redLineLabelBounds.center;

        string priceStr = string.Empty;
        _vp = item;
        if (_vp.LocalPrice == 0f)
        {
            priceStr = string.Format("{0} {1}", _vp.Price.ToString(), Localization.Get("currency_default").String);
        }
        else
        {
            priceStr = string.Format("{0} {1}", _vp.LocalPrice.ToString(), _vp.CurrencyCode);
        }

        _buyButton.Label.text = priceStr;
    }

    public void OnItemClick()
    {
        Preloader.Instance.Show();
        // This must be set before the purchase starts, because PaymentManager.OnPurchase reads it
        // when the completion event arrives.
        Singleton<Globals>.Instance.PaymentManager.currentPackInfo = PackInfo;
        StartCoroutine(PurchaseItem());
    }

    private IEnumerator PurchaseItem()
    {
        // Waits one frame after the preloader is shown before calling the store.
        yield return null;
        InApp.Instance.Purchase(_vp);
        // The listener is added after each purchase request and removed only in OnDestroy.
        EventManager.Instance.addEventListener(InGameEvent.SFS_COMPLETE_PAYMENT, OnPurchase);
    }

    private void OnPurchase(ExtentionBehaviour.CallEventArgs arg)
    {
        bool isPaymentCompleted = (bool)arg.Content;
        // Only a successful subscription purchase removes this row; other packs stay in the list.
        if (PackInfo.PackType == ePackType.SUBSCRIPTION && isPaymentCompleted)
        {
            RemoveItem.Invoke(this);
        }
    }

    private void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.SFS_COMPLETE_PAYMENT, OnPurchase);
    }
}

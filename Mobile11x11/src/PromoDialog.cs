/*
 * Hosts a promo offer in a modal dialog. Show mounts the "promo_dialog" module and calls Init,
 * which picks a content prefab and a title by promo type. Init also links the content back to this
 * dialog. The dialog closes itself when an expiry event for its own promo type arrives. On destroy
 * it removes that listener and brings the promo button back if the offer is still active.
 */
using UnityEngine;

using Selravex.UI;
using Mobile11x11;

public class PromoDialog : MainDialog 
{
    PromoContent    _promoContent;
    PromoType       _type;
    bool            _firstShow = true;

	public static PromoDialog Show(PromoType type)
	{
        var result = SelravexUIRoot.Instance.Mount<PromoDialog>("promo_dialog");
        // Init must run right after mounting, because it creates the content that OnRefresh later
        // uses.
        result.Init(type);
        return result;
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
        SetContentPad(-4, -4, -5, -1);
	}
	
	protected void Init(PromoType type)
	{
        _type = type;
        
        string contentPath = string.Empty;

        switch(type)
        {
            case PromoType.THREE_KICKERS:
                // For three kickers, the content prefab, title sprite, title alias and
                // close-button visibility all come from the promo item that matches the offer's
                // pack ID. Types not listed keep an empty content path.
                ThreeKickersOffer offer = (ThreeKickersOffer)Globals.Instance.State.PromoManager.GetOffer(PromoType.THREE_KICKERS);
                ThreeKickersPromoParam param = Globals.Instance.Parms.PromoParams[PromoType.THREE_KICKERS] as ThreeKickersPromoParam;
                ThreeKickersPromoParam.PromoItem item = param.GetItemByPackID(offer.PackID);

                contentPath = GlobalVars.Promo3PlayersContentPath + item.ContentName + ".prefab";
                dialogScript.TitleSprite.spriteName = item.TitleSprite;
                this.Title = item.TitleAlias;
                if (!item.NeedCloseBtn) { dialogScript.CloseBtn.gameObject.SetActive(false);  }
            break;

            case PromoType.EURO:
                this.Title = "special_offer_title";
                contentPath = GlobalVars.PromoEuro2016ContentPath;
            break;

            case PromoType.MINIPACK:
                this.Title = "minipack_title";
                contentPath = GlobalVars.PromoMiniPackContentPath;
            break;
        }

        _promoContent = AddContent<PromoContent>(contentPath);
        dlgScript.SpriteBg.gameObject.SetActive(false);
        _promoContent.Dialog = this;
        // The owning dialog is handed to the content so its buttons can close this dialog.
        _firstShow = Globals.Instance.State.PromoManager.GetOffer(type).Activated;

        EventManager.Instance.addEventListener(InGameEvent.PROMO_OFFER_EXPIRED, OnPromoOfferExpired);
    }

    void OnPromoOfferExpired(ExtentionBehaviour.CallEventArgs args)
    {
        PromoOffer o = args.Content as PromoOffer;
        // Expiry events for other promo types are ignored.
        if (o != null && o.Type == _type)
        {
            DestroyDialog();
        }
    }

    override protected void OnRefresh()
    {
        base.OnRefresh();
        // Hidden parts of the content are revealed each time the dialog refreshes.
        _promoContent.ShowContent();
    }
    
    protected override void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.PROMO_OFFER_EXPIRED, OnPromoOfferExpired);

        // restore promo button
        PromoOffer offer = Globals.Instance.State.PromoManager.GetOffer(_type);
        // The button only comes back if the offer still exists and is active; an expired offer
        // leaves it hidden.
        if (offer != null && offer.Active)
        {
            BottomLeftMenu.Instance.ShowPromoButton(_type);
        }

        // Base cleanup runs last, after the listener is removed and the button restored.
        base.OnDestroy();
    }

}

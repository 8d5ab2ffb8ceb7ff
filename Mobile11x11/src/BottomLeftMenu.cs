/*
 * Runs the bottom-left HUD corner. Start attaches a free-skills notification counter to the team
 * button, creates a clickable icon for each activated promo offer, and subscribes to promo-expiry
 * events. OnDestroy removes that subscription. ShowPromoButton is the one path that builds icons;
 * both the startup check and outside callers use it, and it allows only one icon per promo type.
 * Icons are parented to _promoTable, which is repositioned after an icon is added or an expiry
 * event is handled.
 */
using UnityEngine;
using Selravex;
using Selravex.Utils;
using Mobile11x11;
using Selravex.UI;

public class BottomLeftMenu : Module11x11
{
	/// <summary>
	/// Assigned in Awake, so Instance is null until this component has awakened. A later instance
	/// overwrites it.
	/// </summary>
	private static BottomLeftMenu _instance;
	
	[SerializeField]
	SelravexUISprite _teamButton;
	[SerializeField]
	UITable _promoTable;
	
	public static BottomLeftMenu Instance{
		get{return _instance;}
	}
	
	void Awake(){
		_instance = this;
	}
	
	// Use this for initialization
	void Start () {
		NotificationCntr notificationCntr = SelravexUtils.AddChild<NotificationCntr>(_teamButton.gameObject, GlobalVars.NotificationCntrPath);
		// Pushes the counter's depth above the team button's widgets so it draws on top of the
		// button.
		SelravexUtils.AdjustDepth(notificationCntr.gameObject, NGUITools.CalculateNextDepth(_teamButton.gameObject), true);
		notificationCntr.transform.localPosition = new Vector3(258,81);
		notificationCntr.Type = NotificationCntr.eCounterType.PlayersFreeSkills;
		// The existing offers are checked before the expiry listener is registered, so an offer
		// that expires before that point is not handled here.
		CheckPromoButtons();
		EventManager.Instance.addEventListener(InGameEvent.PROMO_OFFER_EXPIRED, OnPromoOfferExpired);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowPlayersList(){
		MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
		GameManager.Instance.SetState(eGameState.E_PLAYER_LIST);
	}
	
	public void ShowMessages(){
	}
	
		private void ShowPromoPlayers()
	{
		PromoDialog.Show(PromoType.THREE_KICKERS);
	}
	
		private void ShowPromoEuro()
	{
		PromoDialog.Show(PromoType.EURO);
	}
	
		private void ShowPromoMiniPack()
	{
		PromoDialog.Show(PromoType.MINIPACK);
	}
	
	private void CheckPromoButtons()
	{
		// Only offers flagged Activated get an icon. Inactive ones in the active list are skipped.
		foreach(PromoOffer offer in Globals.Instance.State.PromoManager.GetActivePromoOffers())
		{
			if (offer.Activated)
			{
				ShowPromoButton(offer.Type);
			}
		}
	}
	
	public void ShowPromoButton(PromoType type)
	{
		// Searches the whole hierarchy under this menu, not just _promoTable, when checking for an
		// existing icon of this type.
		PromoIcon[] promoIconsInChildren = GetComponentsInChildren<PromoIcon>();
		
		foreach(PromoIcon promoIcon in promoIconsInChildren)
		{
			if (promoIcon.Type == type)
			{
				// An icon of this type already exists, so nothing is created and the table is not
				// repositioned.
				return;
			}
		}
		
		PromoIcon promoIcon_;
		
		switch(type)
		{
		case PromoType.EURO:
			promoIcon_ = SelravexUtils.AddChild<PromoIcon>(_promoTable.gameObject, GlobalVars.PromoIconPath);
			// The EURO icon alone gets a localized "offer" label and a stopped animation, and it
			// shows no timer.
			promoIcon_.Icon = "promo_icon_2";
			promoIcon_.Label.Type = SelravexUILabel.Types.Localized;
			promoIcon_.Label.Alias = "offer";
			promoIcon_.Type = type;
			promoIcon_.Sprite.MakePixelPerfect();
			promoIcon_.StopAnimation();
			EventDelegate.Add(promoIcon_.GetComponent<UIButton>().onClick, ShowPromoEuro);
			break;
		
		case PromoType.THREE_KICKERS:
			promoIcon_ = SelravexUtils.AddChild<PromoIcon>(_promoTable.gameObject, GlobalVars.PromoIconPath);
			promoIcon_.Icon = "promo_icon_1";
			promoIcon_.Type = type;
			promoIcon_.Sprite.MakePixelPerfect();
			// THREE_KICKERS and MINIPACK both show a timer, but only THREE_KICKERS starts the icon
			// animation.
			promoIcon_.ShowTimer();
			promoIcon_.tag = "TutorialStarterPromo";
			promoIcon_.StartAnimation();
			EventDelegate.Add(promoIcon_.GetComponent<UIButton>().onClick, ShowPromoPlayers);
			break;
		
		case PromoType.MINIPACK:
			promoIcon_ = SelravexUtils.AddChild<PromoIcon>(_promoTable.gameObject, GlobalVars.PromoIconPath);
			promoIcon_.Icon = "promo_icon_3";
			promoIcon_.Type = type;
			promoIcon_.Sprite.MakePixelPerfect();
			promoIcon_.ShowTimer();
			promoIcon_.tag = "TutorialMiniPackPromo";
			EventDelegate.Add(promoIcon_.GetComponent<UIButton>().onClick, ShowPromoMiniPack);
			break;
		
		default:
			// Any other promo type gets no icon, and the method returns before Reposition.
			return;
		}
		
		_promoTable.Reposition();
	}
	
		private void OnPromoOfferExpired(ExtentionBehaviour.CallEventArgs obj)
	{
		// If Content is not a PromoOffer, no icon is destroyed, but the table is still
		// repositioned below.
		PromoOffer offer = obj.Content as PromoOffer;
		if (offer != null)
		{
			PromoIcon[] promoIconsInChildren = GetComponentsInChildren<PromoIcon>();
		
			foreach(PromoIcon promoIcon in promoIconsInChildren)
			{
				// Every icon whose type matches the expired offer is destroyed, including
				// duplicates.
				if (promoIcon.Type == offer.Type)
				{
					Destroy(promoIcon.gameObject);
				}
			}
		}
		_promoTable.Reposition();
	}
	
	protected override void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.PROMO_OFFER_EXPIRED, OnPromoOfferExpired);
	}
}

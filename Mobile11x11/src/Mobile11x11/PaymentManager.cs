/*
 * Applies server payment notifications to the local game state and reports completed purchases.
 * Init subscribes four handlers on the shared EventManager, and Reset unsubscribes the booster and
 * subscription ones. Booster events overwrite the profile booster count in Globals state and
 * credit VIP boosters. The payment-complete event shows the result and, on success, logs revenue
 * to the Facebook SDK and AppsFlyer. That handler reads currentPackInfo, which
 * PaymentItem.OnItemClick sets just before starting a store purchase, so the field has to describe
 * the pack being bought when the completion event arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using UnityEngine.SceneManagement;
using Facebook.Unity;

namespace Mobile11x11
{
    public class PaymentManager
    {
        /// <summary>
        /// Pack of the purchase in flight. PaymentItem.OnItemClick writes it, and OnPurchase reads
        /// it to decide on subscriptions and to look up the verification pack for analytics.
        /// </summary>
        public PackInfo currentPackInfo = null;

        public PaymentManager()
        {
        }

        public void Init()
        {
            Debug.Log("Payment Manager Init");
            EventManager.Instance.addEventListener(InGameEvent.SFS_BOOSTER_CHANGE, ProcessBoosterChange);
            EventManager.Instance.addEventListener(InGameEvent.SFS_BOOSTER_PAYMENT_CHANGE, ProcessBoosterPaymentChange);
            EventManager.Instance.addEventListener(InGameEvent.SFS_SUBSCRIPTION_BOUGHT, ProcessSubscription);
            EventManager.Instance.addEventListener(InGameEvent.SFS_COMPLETE_PAYMENT, OnPurchase);
        }

        public void Reset()
        {
            EventManager.Instance.removeEventListener(InGameEvent.SFS_BOOSTER_CHANGE, ProcessBoosterChange);
            EventManager.Instance.removeEventListener(InGameEvent.SFS_BOOSTER_PAYMENT_CHANGE, ProcessBoosterPaymentChange);
            EventManager.Instance.removeEventListener(InGameEvent.SFS_SUBSCRIPTION_BOUGHT, ProcessSubscription);
        }

        public void RequestBuyItem(int id)
        {
        }


        public void ProcessBoosterChange(CallEventArgs arg)
        {
            selrizo.BoostersChange data = arg.Content as selrizo.BoostersChange;
            Debug.Log(string.Format("ProcessBoosterChange: {0} - {1}, bonus - {2}", data.boosters, data.delta, 0));

            // Sets rather than adds: data.boosters is taken as the new total, and delta is only
            // logged.
            Singleton<Globals>.Instance.State.Resources.SetResourceCount(eCurrency.E_BOOST, data.boosters);
        }

        public void ProcessBoosterPaymentChange(CallEventArgs arg)
        {
            selrizo.PaymentBoostersChange data = arg.Content as selrizo.PaymentBoostersChange;
            Debug.Log(string.Format("ProcessBoosterChange: {0} - {1}, bonus - {2}", data.profile_boosters, data.vip_boosters, 0));
            // Profile boosters replace the stored count, while VIP boosters are passed to
            // VipRank.AddBoosters with false as its second argument.
            Singleton<Globals>.Instance.State.Resources.SetResourceCount(eCurrency.E_BOOST, data.profile_boosters);
            Singleton<Globals>.Instance.State.VipRank.AddBoosters(data.vip_boosters, false);
        }

        public void ProcessSubscription(CallEventArgs arg)
        {
			selrizo.PaymentBoostersChange data = arg.Content as selrizo.PaymentBoostersChange;
			Debug.Log(string.Format("ProcessSubscription"));
			Singleton<Globals>.Instance.State.VipRank.AddBoosters(data.vip_boosters, false);
        }

        private void OnPurchase(CallEventArgs arg)
        {
            bool isPaymentCompleted = (bool)arg.Content;
            // On the main_gui scene the result dialog opens at once; elsewhere only
            // MainGUI.ShowPaymentResult is set and no dialog is shown here.
            if (SceneManager.GetActiveScene().name == "main_gui")
            {
                Utils.ShowPaymentResultDialog(isPaymentCompleted);
            }
            else
            {
                MainGUI.ShowPaymentResult = true;
            }
            // A subscription is recorded only when the payment succeeded; failed payments still
            // reach the dialog or flag above.
            if (currentPackInfo.PackType == ePackType.SUBSCRIPTION && isPaymentCompleted)
            {
                Singleton<Globals>.Instance.State.Subscriptions.AddSubscription(currentPackInfo.ID);
            }

            if (isPaymentCompleted)
            {
                VerificationPack verificationPack = Singleton<Globals>.Instance.Parms.Products.GetVerificationPack(currentPackInfo.ID);
                if (verificationPack != null)
                {
                    string currency = string.Empty;
                    float price = 0;

                    // Prefers the store's local price, and a LocalPrice of exactly 0 falls back to
                    // Price: LocalPrice 0 with Price 4.99 reports 4.99. Both branches take the
                    // currency from CurrencyCode.
                    if (verificationPack.LocalPrice == 0f)
                    {
                        currency = verificationPack.CurrencyCode;
                        price = verificationPack.Price;
                    }
                    else
                    {
                        currency = verificationPack.CurrencyCode;
                        price = verificationPack.LocalPrice;
                    }
                    Debug.Log("FB " + price + " " + currency);
                    FB.LogPurchase(price, currency);

                    // AppsFlyer receives the same price and currency as Facebook, with the price
                    // sent in its default string form.
                    Dictionary<string, string> eventValues = new Dictionary<string, string>();
                    eventValues.Add("af_revenue", price.ToString());
                    eventValues.Add("af_content_type", verificationPack.Name);
                    eventValues.Add("af_content_id", verificationPack.ProductID);
                    eventValues.Add("af_currency", currency);
                    AppsFlyer.trackRichEvent("af_purchase", eventValues);
                }
            }
        }
    }
}

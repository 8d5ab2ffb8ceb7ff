/*
 * Shows how much of one currency the player lacks and its price in boosters, and buys that
 * shortfall. An Init overload must run first: each problem-specific one picks a currency and a
 * cost and funnels into Init(currency, cost, alias), which stores the shortfall and the booster
 * price. ByResources then sends the exchange request, and OnExchangeSuccess credits the balance,
 * runs OnExchange and closes Dlg.
 */
using UnityEngine;
using System;
using Selravex.UI;

public class NotEnoughResourcesContent : MonoBehaviour
{
    public SelravexUILabel countBusterLbl;
    public SelravexUILabel countResourceLbl;
    public GameObject MoneySpr;
    public GameObject XpSpr;
    public GameObject UnionSpr;
    public SelravexUILabel msgLbl;

    private selrizo.ResourceType resourceType;
    private Mobile11x11.eCurrency currency;
    /// <summary>
    /// Shortfall and booster price are fixed at Init time and reused unchanged when buying and when
    /// crediting.
    /// </summary>
    private int missingResourceCount;
    private int boosterCost;

    public BaseDialog Dlg;
    public DialogButton DlgBtn;

    public System.Action OnExchange;

    /// <summary>
    /// Drops the listener ByResources may have added, so a reply arriving after the dialog is gone
    /// does not reach this object.
    /// </summary>
    void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.BOOSTER_EXCHANGE_SUCCESS, OnExchangeSuccess);
    }

    public void Init(Mobile11x11.eShopProblems problem, Mobile11x11.Building building)
    {
        if ((problem & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) > 0)
        {
            Init(Mobile11x11.eCurrency.E_MONEY, building.NextUpgrade.Money, "not_enough_resources_money_building_text");
        }
    }
    
    public void Init(Mobile11x11.eShopProblems problem, Mobile11x11.Player player)
    {
        Mobile11x11.eCurrency currency = Mobile11x11.eCurrency.E_MONEY;
        long cost = 0;

        // problem is tested as a bit set, so when both the money and XP flags are present the
        // money branch wins.
        if ((problem & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) > 0)
        {
            currency = Mobile11x11.eCurrency.E_MONEY;
            cost = ((Mobile11x11.TransferSlot)player).Price;
        }
        else if ((problem & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_XP) > 0)
        {
            currency = Mobile11x11.eCurrency.E_XP;
            cost = Mobile11x11.Globals.Instance.GetTrainCost(player.Level, (int)player.Talent);
        }

        Init(currency, cost, string.Empty);
    }

    public void Init(Mobile11x11.eShopProblems problem, Mobile11x11.StadiumUpgradeParm parm)
    {
        Mobile11x11.StadiumUpgrade stadiumUpgrade = Mobile11x11.Globals.Instance.State.StadiumUpgrades.GetByType(parm.Type);

        if ((problem & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) > 0)
        {
            Init(Mobile11x11.eCurrency.E_MONEY, stadiumUpgrade.GetNextLevelUpgradePrice(), "not_enough_resources_money_stadium_up_text");
        }
    }

    public void Init(Mobile11x11.eCurrency type, long resourceCost, string msgAlias)
    {
        currency = type;
        if (type == Mobile11x11.eCurrency.E_MONEY)
        {
            resourceType = selrizo.ResourceType.MONEY;
            MoneySpr.SetActive(true);
        }
        else if (type == Mobile11x11.eCurrency.E_XP)
        {
            resourceType = selrizo.ResourceType.XP;
            XpSpr.SetActive(true);
        }
        else if (type == Mobile11x11.eCurrency.E_UNION_POINTS)
        {
            resourceType = selrizo.ResourceType.UNION_POINTS;
            UnionSpr.SetActive(true);
        }

        // The shortfall is cost minus current balance, e.g. a cost of 1500 with 1200 held gives
        // 300.
        missingResourceCount = (int)(resourceCost - Mobile11x11.Globals.Instance.State.Resources.GetResourceCount(type));
        // The booster price scales the shortfall by the current exchange ratio, truncated, and is
        // never below 1.
        boosterCost = Mathf.Max(1, (int)(Mobile11x11.Globals.Instance.Parms.ExchangePrice.GetCurrentRatio(type) * missingResourceCount));
        // The log10(price) - 1 multiplier only applies once it exceeds 1, that is above 100
        // boosters: 50 stays 50, while 1000 becomes 1000 × 2 = 2000.
        boosterCost = (int)(boosterCost * (Mathf.Max(Mathf.Log10(boosterCost) - 1, 1)));
        
        msgLbl.Alias = msgAlias;
        countBusterLbl.text = boosterCost.ToString();
        countResourceLbl.text = missingResourceCount.ToString();
    }

    public void ByResources()
    {
        if (Mobile11x11.Globals.Instance.State.Resources.GetResourceCount(Mobile11x11.eCurrency.E_BOOST) < boosterCost)
	    {
            Utils.ShowProblemDialog(Mobile11x11.eShopProblems.E_NOT_ENOUGH_BOOSTERS);
            Dlg.DestroyDialog();
        }
	    else
	    {
            MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
            // Disabling the button stops repeated taps from sending a second request while the
            // first is pending.
            DlgBtn.ButtonEnabled = false;
            // The listener is added just before the request and is removed again in
            // OnExchangeSuccess or OnDestroy.
            EventManager.Instance.addEventListener(InGameEvent.BOOSTER_EXCHANGE_SUCCESS, OnExchangeSuccess);
            SFSllxll.Instance.ExchangeBoostersRequest(resourceType, missingResourceCount);
	    }
    }

    public void OnExchangeSuccess(ExtentionBehaviour.CallEventArgs arg)
    {
        EventManager.Instance.removeEventListener(InGameEvent.BOOSTER_EXCHANGE_SUCCESS, OnExchangeSuccess);
        // The server has added what the boosters bought; the client's balance follows before the action is retried.
        Mobile11x11.Globals.Instance.State.Resources.AddResourceCount(currency, missingResourceCount);

        // OnExchange runs after the balance is updated; when no callback was given, only a warning
        // is logged.
        if (OnExchange != null)
        {
            OnExchange();
        }
        else
        {
            Debug.LogWarning("No Action on exchange boosters");
        }

        Dlg.DestroyDialog();
    }
}

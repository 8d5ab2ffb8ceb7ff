/*
 * Runs the sale tab: a grid of the player's own team above the same value bar the purchase tab
 * uses. Start builds the bar and the grid and subscribes to resource events and the global timer.
 * OnEnable redraws the grid from the current team each later time the tab opens. Unlike the
 * purchase tab, the countdown here keeps ticking past zero, and the refresh price is re-read on
 * every tick.
 */
using System;
using UnityEngine;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using Mobile11x11;

public class TransferSaleContent : MonoBehaviour
{
    [SerializeField]
    private PlayersGrid _transferGrid;

    private UserValues userValues;

    void OnEnable()
    {
        // On first activation OnEnable runs before Start, so the grid is only updated once it has
        // cells; Start builds the grid itself.
        if (_transferGrid.Cells != null)
        {
            _transferGrid.UpdateData(Singleton<Globals>.Instance.State.Team.TeamList, true);
        }
    }

    void Start()
    {
        userValues = SelravexUtils.AddChild<UserValues>(gameObject, GlobalVars.UserValuesPath);
        userValues.ValuesType = UserValues.Type.Transfer;
        // The bar spans the full width along the bottom edge, and its top sits its own height
        // above that edge, so its height stays fixed.
        userValues.Bg.leftAnchor.Set(transform, 0, 0);
        userValues.Bg.rightAnchor.Set(transform, 1, 0);
        userValues.Bg.bottomAnchor.Set(transform, 0, 0);
        userValues.Bg.topAnchor.Set(transform, 0, userValues.Bg.height);
        // Relative 1 is the bar's top edge, so the grid ends where the bar begins.
        _transferGrid.bottomAnchor.Set(userValues.transform, 1, 0);

        _transferGrid.CreateGrid(Singleton<Globals>.Instance.State.Team.TeamList, eGameState.E_TRANSFER, true);
        _transferGrid.SetLastFilterBevel();

        EventManager.Instance.addEventListener(new InGameEvent[] { InGameEvent.XP_COUNT_CHANGE, InGameEvent.MONEY_COUNT_CHANGE, InGameEvent.BOOST_COUNT_CHANGE, InGameEvent.PLAYER_BOUGHT }, UpdateData);
        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
        EventDelegate.Add(userValues.RefreshButton.onClick, OnRefreshClick);
        UpdateData();
        OnTimerTick();
        OnScreenResize();
    }

    void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.XP_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.MONEY_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.BOOST_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_BOUGHT, UpdateData);
        
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
    }

    void UpdateData(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        userValues.MoneyItem.Label.text = Utils.FormatNumber(Singleton<Globals>.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY), 1e+06);
        userValues.BoosterItem.Label.text = Singleton<Globals>.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST).ToString();
        userValues.PlayerItem.Label.text = Singleton<Globals>.Instance.State.Team.TeamList.Count.ToString() + "/" + Singleton<Globals>.Instance.State.Team.MaxTeamSize;
    }

    void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        Utils.FormatTime((int)Singleton<Globals>.Instance.State.Transfer.TimeLeft, userValues.TimeItem.Label, "time", true, null, false, 2);
        userValues.RefreshLabel.Format("booster_icon_big", Singleton<Globals>.Instance.State.Transfer.GetNextRefreshPrice());
    }

    void OnRefreshClick()
    {
        eShopProblems _prob;
        // As on the purchase tab, a passed check opens the boost confirmation and a failed one
        // shows the problem named in _prob.
        if (Singleton<Globals>.Instance.CkUpdateTransferByBoost(Singleton<Globals>.Instance.State.Transfer.GetNextRefreshPrice(), out _prob))
        {
            ConfirmResourceUseDialog.Show(ConfirmResourceUseDialog.ConfirmType.Transfer, null);
        }
        else
        {
            Utils.ShowProblemDialog(_prob, 0f);
        }
    }

    public void OnScreenResize()
    {
        // Children without ResetAndUpdateAnchors are skipped without an error.
        BroadcastMessage("ResetAndUpdateAnchors", SendMessageOptions.DontRequireReceiver);
        userValues.OnScreenResize();
    }
}

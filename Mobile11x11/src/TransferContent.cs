/*
 * Runs the purchase tab of the transfer dialog: a grid of transfer players above a value bar that
 * shows money, boosters, squad size, time left and refresh price. Awake builds the bar and the
 * help label, Start fills the grid and subscribes to game events, and Init from the owning dialog
 * starts the countdown. When time runs out, the tab hides itself and shows a preloader until the
 * server's new list arrives in OnTransferUpdate. That method redraws the grid, or sets
 * needToRefresh for OnEnable to handle if the tab is inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using Mobile11x11;

public class TransferContent : MonoBehaviour
{
    [SerializeField]
    private UIWidget _widget;
    [SerializeField]
    private SelravexUILabel _heplLabel;
    [SerializeField]
    private PlayersGrid _transferGrid;
    [SerializeField]
    private UIWidget _valuesContainer;

    private UserValues valuesObj;
    private TransferDialog dlg;
    /// <summary>
    /// Set when a new list arrives while the tab is inactive, and cleared once OnEnable redraws the
    /// grid.
    /// </summary>
    private bool needToRefresh = false;

    void Awake()
    {
        valuesObj = SelravexUtils.AddChild<UserValues>(_valuesContainer.gameObject, GlobalVars.UserValuesPath);
        valuesObj.ValuesType = UserValues.Type.Transfer;
        // The container's top is offset by the bar's height, and the bar fills the container with
        // zero offsets, so the bar keeps its own height.
        _valuesContainer.topAnchor.absolute = valuesObj.Bg.height;
        valuesObj.Bg.updateAnchors = UIRect.AnchorUpdate.OnEnable;
        valuesObj.Bg.SetAnchor(_valuesContainer.gameObject, 0, 0, 0, 0);
        UpdateCostLabel();
        EventDelegate.Add(valuesObj.RefreshButton.onClick, RefreshList);

        int officeLevel = (int)Singleton<Globals>.Instance.State.GetBuilding(eBuildingType.OFFICE).Level;
        TutorialChain currentChain = MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain();
        // The help label shows below office level 3 unless the TRANSFER_FINISH tutorial chain is
        // current; the grid then anchors its top under the label.
        if (officeLevel < 3)
        {
            if (currentChain == null || currentChain.Type != eTutorChain.TRANSFER_FINISH)
            {
                _heplLabel.gameObject.SetActive(true);
                _transferGrid.topAnchor.target = _heplLabel.transform;
                _transferGrid.topAnchor.Set(0f, -37f);
            }
        }
    }

    /// <summary>
    /// The optional argument lets this method serve as the TRANSFER_QUANTITY_RESET listener and
    /// also be called directly.
    /// </summary>
    void UpdateCostLabel(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        valuesObj.RefreshLabel.Format("booster_icon_big", Singleton<Globals>.Instance.State.Transfer.GetNextRefreshPrice());
    }

    void Start()
    {
        OnScreenResize();
        _transferGrid.CreateGrid(Singleton<Globals>.Instance.State.Transfer.Players, eGameState.E_TRANSFER, true);
        _transferGrid.SetLastFilterBevel();
        // While the TRANSFER_FINISH chain is active, the grid is emptied right after it is built.
        if (MonoBehaviourSingleton<TutorialController>.Instance.ChainForType(eTutorChain.TRANSFER_FINISH).Active)
        {
            ClearPlayers();
        }
        UpdateData();
        EventManager.Instance.addEventListener(new InGameEvent[] { InGameEvent.XP_COUNT_CHANGE,  InGameEvent.MONEY_COUNT_CHANGE, InGameEvent.BOOST_COUNT_CHANGE, InGameEvent.PLAYER_BOUGHT }, UpdateData);
        EventManager.Instance.addEventListener(InGameEvent.SFS_TRANSFER_GENERATED, OnTransferUpdate);
        EventManager.Instance.addEventListener(InGameEvent.TRANSFER_QUANTITY_RESET, UpdateCostLabel);
    }

    public void Init(TransferDialog dialog)
    {
        dlg = dialog;
        // Any OnEnable that ran before Init found dlg null and skipped the timer, so it is run
        // again here.
        OnEnable();
    }

    void OnEnable()
    {
        if (needToRefresh)
        {
            _transferGrid.UpdateData(Singleton<Globals>.Instance.State.Transfer.Players, true);
            needToRefresh = false;
        }
        if (dlg != null)
        {
            GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
            OnTimerTick();
        }
    }

    void OnDisable()
    {
        dlg.HideContentPreloader();
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
    }

    void RefreshList()
    {
        eShopProblems _prob;
        if (Singleton<Globals>.Instance.CkUpdateTransferByBoost(Singleton<Globals>.Instance.State.Transfer.GetNextRefreshPrice(), out _prob))
        {
            ConfirmResourceUseDialog.Show(ConfirmResourceUseDialog.ConfirmType.Transfer, null);
        }
        else
        {
            Utils.ShowProblemDialog(_prob, 0f);
        }
    }

    void OnTransferUpdate(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        Debug.Log("OnTransferUpdate");
        // The grid redraw and the restart of the countdown, which OnTimerTick stops at zero, only
        // happen while the tab is active; otherwise OnEnable redraws the grid later.
        if (gameObject.activeSelf)
        {
            _transferGrid.UpdateData(Singleton<Globals>.Instance.State.Transfer.Players, true);
            GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
        }
        else
        {
            needToRefresh = true;
        }
        Preloader.Instance.Hide();
        UpdateCostLabel();
        dlg.HideContentPreloader();
        _widget.alpha = 1f;
        // After a new list arrives, the dialog returns to the first tab and closes the profile and
        // confirmation dialogs listed below, if they are open.
        dlg.SelectTab(0);
        CloseDialog<PlayerProfileDialog>();
        CloseDialog<ConfirmTransferDialog>();
        CloseDialog<ConfirmSellDialog>();
    }

    /// <summary>
    /// Destroys the mounted dialog of type T, if there is one.
    /// </summary>
    static void CloseDialog<T> () where T : MainDialog
    {
        T dialog = SelravexUIRoot.Instance.GetModuleComponent<T>();
        if (dialog != null)
        {
            dialog.DestroyDialog(null);
        }
    }
    
    void OnDestroy()
    {
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
        // The listeners that Start added as one array are removed here one event at a time.
        EventManager.Instance.removeEventListener(InGameEvent.XP_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.MONEY_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.BOOST_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_BOUGHT, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_TRANSFER_GENERATED, OnTransferUpdate);
        EventManager.Instance.removeEventListener(InGameEvent.TRANSFER_QUANTITY_RESET, UpdateCostLabel);
    }

    void UpdateData(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        valuesObj.MoneyItem.Label.text = Utils.FormatNumber(Singleton<Globals>.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY), 1e+06);
        valuesObj.BoosterItem.Label.text = Singleton<Globals>.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST).ToString();
        // Squad size reads as count over maximum, for example "18/25".
        valuesObj.PlayerItem.Label.text = Singleton<Globals>.Instance.State.Team.TeamList.Count.ToString() + "/" + Singleton<Globals>.Instance.State.Team.MaxTeamSize;
    }
    
    void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        Utils.FormatTime((int)Singleton<Globals>.Instance.State.Transfer.TimeLeft, valuesObj.TimeItem.Label, "time", true, null, false, 2);
        // At zero the tab is made invisible, the dialog preloader is shown and ticking stops;
        // OnTransferUpdate restores the alpha and the ticking.
        if (Singleton<Globals>.Instance.State.Transfer.TimeLeft <= 0)
        {
            _widget.alpha = 0f;
            dlg.ShowContentPreloader();
            GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
        }
    }

    public void OnScreenResize()
    {
        if (_heplLabel.gameObject.activeSelf)
        {
            _heplLabel.width = _transferGrid.width - 80;
        }
        // DontRequireReceiver keeps children that lack ResetAndUpdateAnchors from raising an
        // error.
        BroadcastMessage("ResetAndUpdateAnchors", SendMessageOptions.DontRequireReceiver);
        valuesObj.OnScreenResize();
    }

    public void ClearPlayers ()
    {
        _transferGrid.UpdateData(new List<TransferSlot>(), true);
    }
}

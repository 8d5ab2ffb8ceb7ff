/*
 * Shows the PvP tournament list with the player's boost and money counts and a label saying
 * whether the classic section is open or closed. Awake builds the values panel. Start builds the
 * grid, subscribes to the currency events and the global timer tick, and OnDestroy removes those
 * same three listeners. While the component is enabled, a coroutine asks the tournament manager to
 * refresh its list every three seconds.
 */
using Mobile11x11;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;


public class PVPTournamentListContent : MonoBehaviour
{
	[SerializeField] private PVPTournamentGrid _tourGrid;
    [SerializeField] private UIWidget _valuesContainer;
    [SerializeField] private SelravexUILabel _sectionCloseOpenLable;

    private UserValues valuesObj;
    private Coroutine updateListCo;

    private void Awake()
	{
		valuesObj = SelravexUtils.AddChild<UserValues>(_valuesContainer.gameObject, GlobalVars.UserValuesPath);
        valuesObj.ValuesType = UserValues.Type.PVPTours;
        // The container's top offset takes the panel background's height, and the background is
        // then anchored to the container with zero offsets, re-anchoring each time it is enabled.
        _valuesContainer.topAnchor.absolute = valuesObj.Bg.height;
        valuesObj.Bg.updateAnchors = UIRect.AnchorUpdate.OnEnable;
        valuesObj.Bg.SetAnchor(_valuesContainer.gameObject, 0, 0, 0, 0);
    }
	

	private void Start()
	{
		OnScreenResize();
        // The grid is built once, from the tours available at start; later ticks only ask the
        // existing cells to recheck their state.
        _tourGrid.CreateGrid(Globals.Instance.Parms.PvPTournamentParams.GetAvailableTours());
        UpdateData();

		EventManager.Instance.addEventListener(InGameEvent.MONEY_COUNT_CHANGE, UpdateData);
        EventManager.Instance.addEventListener(InGameEvent.BOOST_COUNT_CHANGE, UpdateData);

        // Called once directly so the label and cells are set before the first timer tick.
        CheckSection(null);
        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, CheckSection);

    }

    private void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.MONEY_COUNT_CHANGE, UpdateData);
        EventManager.Instance.removeEventListener(InGameEvent.BOOST_COUNT_CHANGE, UpdateData);
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, CheckSection);
    }

    /// <summary>
    /// The argument is unused and defaults to null, so the same method serves as an event handler
    /// and as a direct call from Start.
    /// </summary>
    private void UpdateData(ExtentionBehaviour.CallEventArgs callEventArgs = null)
	{
        valuesObj.BoosterItem.Label.text = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST).ToString();
        valuesObj.MoneyItem.Label.text =  Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY).ToString();
	}

    public void OnScreenResize()
    {
        BroadcastMessage("ResetAndUpdateAnchors", SendMessageOptions.DontRequireReceiver);
        valuesObj.OnScreenResize();
    }

    private void CheckSection(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        PvPTournamentSectionParam section = Globals.Instance.Parms.PvPTournamentParams.GetSectionParams(ePvPTournSection.CLASSIC);
        if (section != null)
        {
            if(section.IsItOpen())
            {
                // The alias is reassigned only when it differs, while Format runs on every tick so
                // the shown time stays current.
                if (_sectionCloseOpenLable.Alias != "pvp_tournament_section_opened")
                {
                    _sectionCloseOpenLable.Alias = "pvp_tournament_section_opened";
                }
                _sectionCloseOpenLable.Format("clock_icon", Utils.FormatTime(section.GetOpenTime(), null, "time", true, null, false, 2));                
            }
            else
            {
                if (_sectionCloseOpenLable.Alias != "pvp_tournament_section_closed")
                {
                    _sectionCloseOpenLable.Alias = "pvp_tournament_section_closed";
                }
                _sectionCloseOpenLable.Format("clock_icon", Utils.FormatTime(section.GetCloseTime(), null, "time", true, null, false, 2));                
            }
        }

        // Cells are rechecked on every tick, even when no classic section params are found.
        UpdateCells();        
    }

    private void UpdateCells()
    {
        foreach(var cell in _tourGrid.Cells)
        {
            cell.CheckSectionState();
        }
    }

    private void OnDisable()
    {
        // Stopping here and starting anew in OnEnable keeps a single polling loop running per
        // enable.
        if(updateListCo != null)
            StopCoroutine(updateListCo);
    }

    private void OnEnable()
    {
        updateListCo = StartCoroutine(UpdateTours());
        UpdateCells();
    }

    public void OnTrophiesClick()
    {
        HallOfFameDialog.Show();
    }

    private System.Collections.IEnumerator UpdateTours()
    {        
        // Runs until OnDisable stops it or the object is destroyed.
        while(true)
        {
            Globals.Instance.State.PvPTournamentManager.UpdateTournamentList();
            yield return new WaitForSeconds(3f);
        }
    }
}

/*
 * Holds the championship screen's three tables, for standings, completed matches and upcoming
 * matches, plus a tab filter that shows one table at a time. Awake connects the filter to
 * SelectTab. Start fills every table from the current division in global state. Reinit refills the
 * tables and reapplies the current tab. UpdateFilterPosition and OnScreenResize keep the tables'
 * top edge just below the filter widget.
 */
using System.Collections.Generic;
using Mobile11x11;
using UnityEngine;

public class ChampionshipContent : MonoBehaviour
{
    [SerializeField]
    private UIWidget _widget;
    [SerializeField]
    private ChampionshipTable _championshipTable;
    [SerializeField]
    private ChampionshipResultsTable _resultsTable;
    [SerializeField]
    private ChampionshipResultsTable _fixturesTable;
    [SerializeField]
    private PlayersGridFilter _tabsFilter;

    public UIWidget Widget
    {
        get
        {
            return _widget;
        }
    }

    public ChampionshipTable ChampionshipTable
    {
        get
        {
            return this._championshipTable;
        }
    }

    public ChampionshipResultsTable ResultsTable
    {
        get
        {
            return this._resultsTable;
        }
    }

    public ChampionshipResultsTable FixturesTable
    {
        get
        {
            return this._fixturesTable;
        }
    }

    private void Awake()
    {
        // The filter calls SelectTab when a tab is picked, and SelectTab writes CurrentType back,
        // so the filter state and the visible table stay in step.
        this._tabsFilter.Init(FilterGroup.Championship, _championshipTable, SelectTab);
        this._tabsFilter.LastButtonHasBevel = true;
    }

    private void Start()
    {
        this.Init();
    }

    public void UpdateFilterPosition()
    {
        // Places the tables' top edge below the filter. For example, a filter 80 high whose bottom
        // anchor is 10 gives -90. The results and fixtures tables copy that value so all three
        // tabs line up, and UpdateAnchors then applies the new offsets.
        this._championshipTable.topAnchor.absolute = -this._tabsFilter.Widget.height - this._tabsFilter.Widget.bottomAnchor.absolute;
        this._resultsTable.topAnchor.absolute = this._championshipTable.topAnchor.absolute;
        this._fixturesTable.topAnchor.absolute = this._championshipTable.topAnchor.absolute;
        this._championshipTable.UpdateAnchors();
        this._resultsTable.UpdateAnchors();
        this._fixturesTable.UpdateAnchors();
        this._tabsFilter.Widget.UpdateAnchors();
    }

    public void Init()
    {
        this._championshipTable.CreateTable<ChampionshipParticipant>(Globals.Instance.State.Championship.CurrentDivision.SortedParticipants);
        this.InitResults(this.ResultsTable);
        this.InitResults(this.FixturesTable);
    }

    private void InitResults(BaseTable table)
    {
        // Both lists are built by this method: comparing against _resultsTable picks completed
        // pods, and any other table gets upcoming pods.
        List<ChampionshipPod> pods = (table == this._resultsTable) ? Globals.Instance.State.Championship.CurrentDivision.GetCompletedPods() : Globals.Instance.State.Championship.CurrentDivision.GetUpcomingPods();
        Dictionary<int, object> subtitles = new Dictionary<int, object>();
        // Starting at -1 forces a subtitle before the first pod. A subtitle keyed by row index is
        // added each time the tour number changes, so tours 1, 1, 2 give subtitles at rows 0 and
        // 2.
        int tour = -1;
        for (int i = 0; i < pods.Count; i++)
        {
            if (tour != pods[i].Tour)
            {
                tour = pods[i].Tour;
                subtitles[i] = new string[]
                {
                    "championship_results_tour",
                    tour.ToString()
                };
            }
        }
        table.CreateTable(pods, subtitles);
    }

    public void Reinit()
    {
        // All three tables are activated before Init rebuilds them; SelectTab then hides the two
        // that are not on the current tab.
        _championshipTable.gameObject.SetActive(true);
        _resultsTable.gameObject.SetActive(true);
        _fixturesTable.gameObject.SetActive(true);

        Init();
        _championshipTable.UpdateHeaderDivizion();
        SelectTab(_tabsFilter.CurrentType);
        _championshipTable.ScrollToPlayerRow();
    }

    public void SelectTab(FilterType filterType)
    {
        _tabsFilter.CurrentType = filterType;
        _championshipTable.gameObject.SetActive(filterType == FilterType.eTable);
        _resultsTable.gameObject.SetActive(filterType == FilterType.eResults);
        _fixturesTable.gameObject.SetActive(filterType == FilterType.eFixtures);
    }

    public void OnScreenResize()
    {
        Utils.UpdateAnchors(gameObject);
        _tabsFilter.UpdateSize();
    }
}

/*
 * Fills a scrolling table with specialist panels, one per staff type that is unlocked. Awake adds
 * builder and coach panels every time. Veteran, scout, doctor and surgeon panels are added only
 * when master class, tutorial progress and building levels allow them. Start snaps the scroll view
 * back when all panels fit. FocusOnSpec scrolls so a chosen panel comes into view.
 */
using selrizo;
using Mobile11x11;
using UnityEngine;
using Building = Mobile11x11.Building;

public class SpecialistsContent : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private UITable _table;

    #endregion

    #region Private

    private SelravexUIScrollView _scrollView;

    private SpecialistPanel _builderPanel;
    private SpecialistPanel _coachPanel;
    private SpecialistPanel _scoutPanel;
    private SpecialistPanel _veteranPanel;
    private SpecialistPanel _surgeonPanel;
    private SpecialistPanel _doctorPanel;

    #endregion

    #region Functions

    #region Monobehaviour

    private void Awake()
    {
        _scrollView = GetComponentInChildren<SelravexUIScrollView>();

        // Builder and coach panels are created here, but they are initialised at the end of Awake.
        _builderPanel = Selravex.SelravexUtils.AddChild<SpecialistPanel>(_table.gameObject, GlobalVars.SpecialistPanelPath);
        _coachPanel = Selravex.SelravexUtils.AddChild<SpecialistPanel>(_table.gameObject, GlobalVars.SpecialistPanelPath);
        if (Globals.Instance.IsMasterClassAvailable())
        {
            _veteranPanel = Selravex.SelravexUtils.AddChild<SpecialistPanel>(_table.gameObject, GlobalVars.SpecialistPanelPath);
            _veteranPanel.Init(SpecialistType.VETERAN);
        }

        Building officeLevel = Globals.Instance.State.GetBuilding(eBuildingType.OFFICE);

        TutorialChain chain = MonoBehaviourSingleton<TutorialController>.Instance.ChainForType(eTutorChain.TRANSFER_GIVE_BOOSTERS);
        // A scout panel needs both of these: the booster tutorial done or active, or scouts
        // already hired. It also needs an office above level 1.
        if (chain.Done || chain.Active || Globals.Instance.State.Staff.Scouts.Level>0)
            if (officeLevel.Level > 1)
            {
                _scoutPanel = Selravex.SelravexUtils.AddChild<SpecialistPanel>(_table.gameObject, GlobalVars.SpecialistPanelPath);
                _scoutPanel.Init(SpecialistType.SCOUT);
            }

        Building medCenterLevel = Globals.Instance.State.GetBuilding(eBuildingType.MEDICAL_CENTRE);
        // A doctor panel needs a medical centre at level 1 or more; a surgeon panel needs level 2
        // or more.
        if (medCenterLevel.Level > 0)
        {
            _doctorPanel = Selravex.SelravexUtils.AddChild<SpecialistPanel>(_table.gameObject, GlobalVars.SpecialistPanelPath);
            _doctorPanel.Init(SpecialistType.DOCTOR);
        }
        if (medCenterLevel.Level > 1)
        {
            _surgeonPanel = Selravex.SelravexUtils.AddChild<SpecialistPanel>(_table.gameObject, GlobalVars.SpecialistPanelPath);
            _surgeonPanel.Init(SpecialistType.SURGEON);
        }

        _builderPanel.Init(SpecialistType.BUILDER);
        _coachPanel.Init(SpecialistType.COACH);
        // Lays out whichever panels were created.
        _table.Reposition();
    }
    
    private void Start()
    {
        // Uses the builder panel's width for every panel. Example: 4 panels 300 wide with padding
        // 20 gives 1200 + 60 = 1260; the position resets only if the scroll panel is wider than
        // that.
        int panelCount = _table.GetChildList().Count;
        int panelWidth = _builderPanel.GetComponent<UISprite>().width;
        float allPanelsWidth = panelCount * panelWidth + (panelCount - 1) * _table.padding.x;
        float dialogWidth = _scrollView.panel.width;

        if (allPanelsWidth < dialogWidth)
        {
            _scrollView.ResetPosition();
        }
    }

    #endregion

    #region Public

    /// <summary>
    /// The panel for type must have been created in Awake; types gated by buildings or tutorial may
    /// have none.
    /// </summary>
    public void FocusOnSpec(SpecialistType type)
    {
        SpecialistPanel panel = null;
        switch (type)
        {
            case SpecialistType.BUILDER:
                panel = _builderPanel;
                break;
            case SpecialistType.COACH:
                panel = _coachPanel;
                break;
            case SpecialistType.DOCTOR:
                panel = _doctorPanel;
                break;
            case SpecialistType.SCOUT:
                panel = _scoutPanel;
                break;
            case SpecialistType.SURGEON:
                panel = _surgeonPanel;
                break;
            case SpecialistType.VETERAN:
                panel = _veteranPanel;
                break;
        }

        _scrollView.ResetPosition();
        // Returns the scroll view to its origin, so the shift below is measured from a known
        // start.
        _scrollView.MoveRelative(-_scrollView.transform.localPosition);

        float panelX = panel.transform.localPosition.x;
        int panelWidth = panel.GetComponent<UISprite>().width;
        float dialogWidth = _scrollView.panel.width;

        // Example: panel at x 1500, width 300, view 1000 gives 1500 + 150 − 1000 = 650. Moving by
        // −650 brings the point 150 right of the panel's position to x 1000.
        float deltaToMove = panelX + panelWidth / 2f - dialogWidth;

        _scrollView.MoveRelative(new Vector3(-deltaToMove, 0));
    }

    public void ScrollToScout()
    {
        FocusOnSpec(SpecialistType.SCOUT);
    }
    
    /// <summary>
    /// Requires the scout panel, which exists only when Awake's scout conditions held.
    /// </summary>
    public void SetTransferTutorial()
    {
        _scoutPanel.SetTransferTutorial();
    }

    #endregion

    #endregion
}

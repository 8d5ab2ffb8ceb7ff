/*
 * Builds the master-class screen content. A bottom bar shows the booster and union-point counts
 * and stays current through resource-change events, and a grid holds one action panel for each of
 * the three training types. The panels share one dictionary, so each can see which players the
 * others hold. After the panels are created, each team player with active training is handed to
 * the panel for their type, which puts that panel into its training state. OnScreenResize splits
 * the available width into three columns, both at Start and when the dialog forwards a resize.
 */
using selrizo;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using System.Collections.Generic;
using UnityEngine;

public class MasterClassContent : ExtentionBehaviour
{
    private const int trainingsHorPad = 30;

    [SerializeField]
    private UIGrid _trainingsGrid;

    [SerializeField]
    private SelravexUISprite _bottom;

    private UIWidget _widget;

    /// <summary>
    /// The same dictionary object is given to each panel's Init before that panel is added to it.
    /// The panels only read it later, when all entries are present.
    /// </summary>
    private Dictionary<MasterClassType, MCActionPanel> _actionsPanels;

    private ValueItem _boosterItem;

    private ValueItem _unionPointsItem;

    private void Awake()
    {
        _widget = GetComponent<UIWidget>();
        _boosterItem = SelravexUtils.AddChild<ValueItem>(_bottom.gameObject, GlobalVars.ValueItemPath);
        _boosterItem.ValueType = ValueItem.Type.Booster;
        _boosterItem.SetSize(290);
        _boosterItem.transform.localPosition = new Vector3(20f, 0f);
        _unionPointsItem = SelravexUtils.AddChild<ValueItem>(_bottom.gameObject, GlobalVars.ValueItemPath);
        _unionPointsItem.ValueType = ValueItem.Type.UnionPoints;
        _unionPointsItem.SetSize(340);
        _unionPointsItem.transform.localPosition = new Vector3(420f, 0f);
        UpdateBottom();
        EventManager.Instance.addEventListener(InGameEvent.BOOST_COUNT_CHANGE, UpdateBottom);
        EventManager.Instance.addEventListener(InGameEvent.UNION_POINTS_COUNT_CHANGE, UpdateBottom);
        _actionsPanels = new Dictionary<MasterClassType, MCActionPanel>();
        MCActionPanel panel = SelravexUtils.AddChild<MCActionPanel>(_trainingsGrid.gameObject, GlobalVars.MasterClassPanelPath);
        panel.Init(MasterClassType.POSITION_TRAINING, _actionsPanels);
        _actionsPanels.Add(MasterClassType.POSITION_TRAINING, panel);
        panel = SelravexUtils.AddChild<MCActionPanel>(_trainingsGrid.gameObject, GlobalVars.MasterClassPanelPath);
        panel.Init(MasterClassType.PERK_TRAINING, _actionsPanels);
        _actionsPanels.Add(MasterClassType.PERK_TRAINING, panel);
        panel = SelravexUtils.AddChild<MCActionPanel>(_trainingsGrid.gameObject, GlobalVars.MasterClassPanelPath);
        panel.Init(MasterClassType.TALENT_TRAINING, _actionsPanels);
        _actionsPanels.Add(MasterClassType.TALENT_TRAINING, panel);
        // If two team players share a training type, the one later in TeamList ends up in that
        // panel.
        foreach (Player player in Singleton<Globals>.Instance.State.Team.TeamList)
        {
            if ((bool)player.MasterClassTrainActive)
            {
                _actionsPanels[player.MasterClassType].TrainingPlayer = player;
            }
        }
    }

    private void Start()
    {
        OnScreenResize();
    }

    private void UpdateBottom(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        _boosterItem.Label.text = Singleton<Globals>.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST).ToString();
        _unionPointsItem.Label.text = Utils.FormatNumber(Singleton<Globals>.Instance.State.Resources.GetResourceCount(eCurrency.E_UNION_POINTS));
    }

    public void OnSpecialistsClick()
    {
        SpecialistsDialog.Show();
    }

    /// <summary>
    /// Anchors are refreshed first, then the width minus 30 is divided into three cells, and each
    /// panel is 30 narrower than its cell. For example, a width of 960 gives cells of 310 and
    /// panels of 280.
    /// </summary>
    public void OnScreenResize()
    {
        BroadcastMessage("ResetAndUpdateAnchors", SendMessageOptions.DontRequireReceiver);
        int cellWidth = Mathf.RoundToInt((_widget.width - 30) / 3f);
        List<Transform> childList = _trainingsGrid.GetChildList();
        foreach (Transform item in childList)
        {
            MCActionPanel panel = item.GetComponent<MCActionPanel>();
            panel.Width = cellWidth - 30;
        }
        _trainingsGrid.cellWidth = cellWidth;
        _trainingsGrid.Reposition();
    }

    /// <summary>
    /// Removes the two resource listeners added in Awake.
    /// </summary>
    protected override void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.BOOST_COUNT_CHANGE, UpdateBottom);
        EventManager.Instance.removeEventListener(InGameEvent.UNION_POINTS_COUNT_CHANGE, UpdateBottom);
        base.OnDestroy();
    }
}

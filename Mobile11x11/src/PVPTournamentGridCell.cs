/*
 * Shows one PvP tournament entry and keeps its action button in step with the player's tournament
 * state, read from the shared PvPTournamentManager. Setting Tour fills the name, cup, prize and
 * participant count, and UpdateData picks leave, cooldown-skip or join mode. Awake creates the
 * button and subscribes to the join and leave events, which rerun UpdateData, and to the
 * list-update event, which reruns UpdatePaticipants. OnDestroy removes those listeners and the
 * cooldown timer tick.
 */
using UnityEngine;
using System.Collections;
using Selravex.UI;
using Mobile11x11;

public class PVPTournamentGridCell : MonoBehaviour
{
  [SerializeField] protected UIWidget _widget;
  [SerializeField] protected SelravexUISprite _cup;
  [SerializeField] protected SelravexUISprite _loading;
  [SerializeField] protected SelravexUILabel _name;
  [SerializeField] protected SelravexUILabel _prize;
  [SerializeField] protected SelravexUILabel _prizeCup;
  [SerializeField] protected SelravexUILabel _mgrLvlNeed;
  [SerializeField] protected GameObject _mgrLvlNeedGO;
  [SerializeField] protected SelravexUILabel _playersCount;
  [SerializeField] protected SelravexUISprite _playersIcon;
  [SerializeField] protected DialogButtonCreator _btnCreator;
  [SerializeField] protected GameObject _winGO;
  [SerializeField] protected SelravexUILabel _winLablel;
  /// <summary>
  /// Holds the running spinner coroutine so it can be stopped before another one starts.
  /// </summary>
  private Coroutine _rotate;
  protected DialogButton _btn;
  protected PvPTournamentParamItem _tour;
  public DialogButton Button {get{ return _btn; }}
  public PvPTournamentParamItem Tour {
    get {
      return _tour;
    }
    set {
      _tour = value;
      _name.Alias = _tour.NameAlias;
      _cup.spriteName = _tour.Icon;
      SetPrizeLabelState();
      UpdateData();
      UpdateAlign();
      UpdatePaticipants();
    }
  }

  private void SetPrizeLabelState()
  {
    int count = Globals.Instance.State.PvPTournamentManager.GetWonCountById(_tour.id);
    // A tournament already won shows only its points reward. Otherwise the booster prize is listed
    // alongside the cup and points, each passed as an icon name followed by its value.
    if (count > 0)
    {
      _prizeCup.Alias = "pvp_tournament_prize_points";
      _prizeCup.Format(new object[]{"Cup", _tour.GetFullRewardBeforeStage(eTourStage.E_FINISHED)});
    }
    else
    {
      _prizeCup.Alias = "pvp_tournament_prize_cup_and_points";
      _prizeCup.Format(new object[]{"booster_icon_big", _tour.BoosterPrize, "Cup", _tour.GetFullRewardBeforeStage(eTourStage.E_FINISHED)});
    }
    _prizeCup.UpdateAnchors();
  }

  public int Width
  {
    get { return _widget.width; }
    set
    {
      _widget.width = value;
      Utils.UpdateAnchors(gameObject);
      UpdateAlign();
    }
  }

  void Awake()
  {
    // UpdateData dereferences _btn, so it relies on this having run before Tour is assigned or
    // OnEnable fires.
    _btn = _btnCreator.CreateButton();
    _btn.AdjustDepth(5);
    EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_JOIN, UpdateData);
    EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LEAVE, UpdateData);
    EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LIST_UPDATE, UpdatePaticipants);
  }

  void OnEnable()
  {
    UpdateData();
  }

  protected void UpdateAlign()
  {
    Transform tr = _prize.transform;
    // Places the prize label at the widget's left edge, past the cup and a 30-unit gap. For
    // example, Width 600 and a cup width of 100 give x = -(300 - 100 - 30) = -170.
    _prize.transform.localPosition = new Vector2(-(Width * .5f - _cup.width - 30), tr.localPosition.y);
    _prizeCup.UpdateAnchors();
  }

  protected void UpdateData(ExtentionBehaviour.CallEventArgs arg = null)
  {
    if (_tour == null)
      return;
    // The button starts hidden. It is shown only when the requirements are met or this is the
    // player's current tournament; otherwise the required manager level is shown.
    _btn.gameObject.SetActive(false);
    eShopProblems info = _tour.CheckRequirements();
    if (info == eShopProblems.E_NONE || Globals.Instance.State.PvPTournamentManager.CurrentTournamentsID == _tour.id)
    {
      _mgrLvlNeedGO.SetActive(false);
      _btn.gameObject.SetActive(true);
      _playersIcon.gameObject.SetActive(true);
      _playersCount.gameObject.SetActive(true);
    }
    else
    {
      _mgrLvlNeedGO.SetActive(true);
      _mgrLvlNeed.text = _tour.Requirements.ManagerLevelMin.ToString();
      _playersIcon.gameObject.SetActive(false);
      _playersCount.gameObject.SetActive(false);
    }

    // Leave mode applies only while the player is in this tournament. The spinner is restarted
    // only on an active object, because Unity cannot start coroutines on inactive ones.
    if (Globals.Instance.State.PvPTournamentManager.CurrentTournamentsID == _tour.id && Globals.Instance.State.PvPTournamentManager.IsInTournament)
    {
      _btn.ButtonEnabled = true;
      _loading.gameObject.SetActive(true);
      if(gameObject.active)
      {
        if(_rotate != null)
          StopCoroutine(_rotate);
        _rotate = StartCoroutine(RotateIndicator());
      }
      _btn.Type = ButtonType.DialogBlue;
      _btn.Label.Alias = "leave";
      EventDelegate.Set(_btn.Button.onClick, OnLeaveClick);
    }
    else
    {
      _loading.gameObject.SetActive(false);
      if(_rotate != null)
        StopCoroutine(_rotate);
      // Mode changes touch the button only when it is visible. During a cooldown, the background
      // anchor widens from -357 to -470 to fit the time and cost. The tick listener is removed
      // before it is added so repeated UpdateData calls register it once.
      if (_btn.gameObject.activeSelf)
      {
        _btn.Type = ButtonType.DialogGreen;
        if (Globals.Instance.State.PvPTournamentManager.GetCooldownById(_tour.id) > 0)
        {
          _btn.Bg.leftAnchor.absolute = -470;
          _btn.Bg.UpdateAnchors();
          _btn.Label.Alias = "string_image_value58";
          UpdateCooldown();
          Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateCooldown);
          Selravex.Utils.GlobalTimer.Instnce.addEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateCooldown);
          EventDelegate.Set(_btn.Button.onClick, OnCooldownSkipClick);
        }
        else
        {
          _btn.Bg.leftAnchor.absolute = -357;
          _btn.Bg.UpdateAnchors();
          if (_tour.EntryPrice > 0)
          {
            _btn.Label.Alias = "image_value58";
            _btn.Label.Format(new object[]{"booster_icon_big", _tour.EntryPrice});
          }
          else
            _btn.Label.Alias = "pvp_tournament_join";
          EventDelegate.Set(_btn.Button.onClick, OnJoinClick);
        }
      }
    
      // While the player is in any tournament other than this one, this cell's button stays
      // disabled.
      if (Globals.Instance.State.PvPTournamentManager.IsInTournament)
        _btn.ButtonEnabled = false;
      else
        _btn.ButtonEnabled = true;
    }
    int count = Globals.Instance.State.PvPTournamentManager.GetWonCountById(_tour.id);
    // The win badge appears only after at least one win and shows the count.
    _winGO.SetActive(count > 0);
    _winLablel.text = count.ToString();
    CheckSectionState();
  }

  public void CheckSectionState()
  {
    // A closed section always hides the button. An open section re-shows it under the same rule as
    // UpdateData but never hides it, so when called alone it leaves an already visible button as
    // is.
    if (Globals.Instance.Parms.PvPTournamentParams.GetSectionParams(_tour.Section).IsItOpen())
    {
      eShopProblems info = _tour.CheckRequirements();
      if (info == eShopProblems.E_NONE || Globals.Instance.State.PvPTournamentManager.CurrentTournamentsID == _tour.id)
        _btn.gameObject.SetActive(true);
    }
    else
      _btn.gameObject.SetActive(false);
  }

  private void UpdateCooldown(ExtentionBehaviour.CallEventArgs arg = null)
  {
    var time = Globals.Instance.State.PvPTournamentManager.GetCooldownById(_tour.id);
    // Shows the remaining time and its booster skip cost each tick. At zero, the cell stops
    // listening and reruns UpdateData, which switches the button to join mode.
    _btn.Label.Format(new object[]{Utils.FormatTime(time, null, "time", true, null, false, 2), "booster_icon_big", Globals.Instance.GetPlayerBoostCost(time)});
    if (time <= 0)
    {
      Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateCooldown);
      UpdateData();
    }
  }
  
  protected void UpdatePaticipants(ExtentionBehaviour.CallEventArgs arg = null)
  {
    if (_tour == null)
      return;
    // Formats participants as current/max, for example "12/32".
    _playersCount.text = Globals.Instance.State.PvPTournamentManager.GetParticipantsCountById(_tour.id) + "/" + _tour.MaxCountParticipants;
    Utils.UpdateAnchors(_loading.gameObject);
  }

  public void ShowPVPTournamentDialog(GameObject go)
  {
    // If the manager's tournament data already refers to this tour, the schedule state opens
    // without new data. Otherwise a fresh PVPTournamentData for this tour is passed in.
    if (Globals.Instance.State.PvPTournamentManager.TournamentData != null && Globals.Instance.State.PvPTournamentManager.TournamentData.GetTourID() == _tour.id)
      GameManager.Instance.SetState(eGameState.E_PVP_TOURNMENT_SCHEDULE);
    else
    {
      PVPTournamentData data = new PVPTournamentData(_tour);
      GameManager.Instance.SetState(eGameState.E_PVP_TOURNMENT_SCHEDULE, data);
    }
  }
  
  protected void OnDestroy()
  {
    EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_JOIN, UpdateData);
    EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LEAVE, UpdateData);
    EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_TOURNAMENTS_LIST_UPDATE, UpdatePaticipants);
    Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateCooldown);
  }

  /// <summary>
  /// Turns the spinner by -30 degrees every 0.04 s. That is 12 steps per full turn, or about 0.48 s
  /// per turn, until the coroutine is stopped.
  /// </summary>
  private IEnumerator RotateIndicator()
  {
    while (true)
    {
      yield return new WaitForSeconds(0.04f);
      _loading.transform.Rotate(0, 0, -30);
    }
  }

  private void OnJoinClick()
  {
    // The cell itself redraws when the join event subscribed in Awake fires.
    Globals.Instance.State.PvPTournamentManager.JoinTournament(_tour.id);
    Globals.Instance.State.PvPTournamentManager.UpdateTournamentList();
  }

  private void OnLeaveClick()
  {
    Globals.Instance.State.PvPTournamentManager.LeaveTournament();
    Globals.Instance.State.PvPTournamentManager.UpdateTournamentList();
    // After leaving, a tournament whose manager-level limit is exceeded is removed from the grid
    // and from its cells.
    if ((_tour.CheckRequirements() & eShopProblems.E_TO_HIGH_MANAGER_LEVEL) != 0)
    {
      // The grid and the owning PVPTournamentGrid are looked up before detaching, because they are
      // no longer ancestors afterwards. Detaching also takes the cell out of the grid's children
      // before Reposition, since Destroy only completes at the end of the frame.
      UIGrid gr = GetComponentInParent<UIGrid>();
      GetComponentInParent<PVPTournamentGrid>().Cells.Remove(this);
        transform.parent = null;
      Destroy(gameObject);
      gr.Reposition();
    }
  }

  private void OnCooldownSkipClick()
  {
    // The button is disabled only when the skip succeeds. A later UpdateData sets its state again.
    if (Utils.TrySkipPvPTournamentCooldown(_tour.id))
      _btn.ButtonEnabled = false;
  }
}

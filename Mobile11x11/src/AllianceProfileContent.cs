/*
 * Shows one alliance's profile: emblem, title, level, members, points, a level progress bar and a
 * ranked member table, plus one main action button whose role depends on the player's relation to
 * that alliance. Init picks the player's own (Local) or another (Remote) alliance record and
 * refreshes at once if the object is active; otherwise OnEnable does it later, because _isInited
 * is already set. Event handlers refresh only while the shown alliance is the player's own. A
 * filter tab swaps the comparer and the rating field, and UpdateMembers then rebuilds the rows and
 * starts a coroutine that scrolls toward the player's row.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Mobile11x11;
using Selravex;
using Selravex.UI;

/// <summary>
/// Контент диалогового окна информации о гильдии.
/// </summary>
public class AllianceProfileContent : MonoBehaviour
{
    /// <summary>
    /// Each tab sets both the sort comparer in OnTabSelect and the rating field that UpdateMembers
    /// writes into each row.
    /// </summary>
    enum Filters
    {
        All,
        Today,
        Yesterday,
        LastSeason
    }


	[SerializeField]
	private GameObject _info;


    /// <summary>
    /// Логотип
    /// </summary>
	[SerializeField]
    private Flag _flag;
	
	[SerializeField]
	private SelravexUILabel _title;
	
	[SerializeField]
	private SelravexUILabel _level;
	
	[SerializeField]
	private SelravexUILabel _members;
	
	[SerializeField]
	private SelravexUILabel _rating;
	
	[SerializeField]
	private DialogButtonCreator _action;
    /// <summary>
    /// Built from _action in Awake; UpdateInfo resets its label, colour, enabled state and click
    /// handler on every refresh.
    /// </summary>
    private DialogButton _actionButton;

	[SerializeField]
	private GameObject _needMgrLevel;
	
	[SerializeField]
	private SelravexUILabel _mgrLevel;
	
	[SerializeField]
	private SelravexUILabel _allianceFull;

    [SerializeField]
	private UIGrid _grid;

	[SerializeField]
    private SelravexUIScrollView _scroll;

    [SerializeField]
    private TabFilter _tableFilter;

	[SerializeField]
	private SelravexUILabel _barCount;
	[SerializeField]
	private SelravexUILabel _playerUPCount;
	[SerializeField]
	private ProgressBar _levelProgressBar;
    [SerializeField]
    private SelravexUILabel _allianceMotto;
    [SerializeField]
    private GameObject _LeaveButton;
    [SerializeField]
    private GameObject _allianceBottomContent;
    [SerializeField]
    private GameObject _UnionPointsConteiner;

    [SerializeField]
    private DialogButtonCreator _JoinButtonAction;
    /// <summary>
    /// Hidden in Awake and at the start of each UpdateInfo; shown only for a pending request or a
    /// joinable alliance.
    /// </summary>
    private DialogButton _JoinButton;

    private AllianceLogo _logo;

	/// <summary>
	/// Null until Init; every event handler tests _isInited first, so none reads it before then.
	/// </summary>
	private AllianceInfo _data = null;
	
	private bool _isInited;

    /// <summary>
    /// Orders the sorted copy of the members; starts as ComparByAllDays to match the default All
    /// filter and must stay paired with _currentFilter.
    /// </summary>
    System.Collections.Generic.Comparer<CommonUserInfo> ComparDelegat;

    /// <summary>
    /// Defaults to All, the first enum value.
    /// </summary>
    Filters _currentFilter;

	private void Awake()
	{
        _actionButton = _action.CreateButton();
        _JoinButton = _JoinButtonAction.CreateButton();

        _JoinButton.gameObject.SetActive(false);

		// Adds the emblem prefab under _info with a square background, size 256 and a fixed local
		// offset; UpdateInfo later applies its type and three colours.
		_logo = SelravexUtils.AddChild<AllianceLogo>(_info, GlobalVars.AllianceLogoPath);
		_logo.BgType = AllianceLogo.BackgroundType.Square;
		_logo.SetSize(256);
		_logo.transform.localPosition = new Vector3(-693,3);


        // Only All starts selected, which agrees with the initial comparer and _currentFilter.
        _tableFilter.AddButton(Filters.All, true, "alliance_filter_all");
        _tableFilter.AddButton(Filters.Today, false, "alliance_filter_today");
        _tableFilter.AddButton(Filters.Yesterday, false, "alliance_filter_yesterday");
        _tableFilter.AddButton(Filters.LastSeason, false, "alliance_filter_last_season");
        _tableFilter.OnButtonSelected = OnTabSelect;


        
        ComparDelegat = new CommonUserInfo.ComparByAllDays();      
	}


	private void OnDestroy()
	{
	}

	/// <summary>
	/// Listeners exist only while enabled; if Init ran while the object was inactive, this is where
	/// the first refresh happens.
	/// </summary>
	private void OnEnable()
	{
        EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_MEMBER_ADDED, OnMemberAdded);
        EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_MEMBER_REMOVED, OnMemberRemoved);
		EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_UPDATED, OnAllianceUpdated);
        EventManager.Instance.addEventListener(InGameEvent.ALLIANCE_LEVEL_UPDATE_EVENT, OnAllianceUpdated);
		if (_isInited)
		{
			UpdateInfo();
			UpdateMembers ();
		}
	}
	
	/// <summary>
	/// Also drops the OnJoinSuccess listener added by JoinToAlliance, so an acceptance arriving
	/// after the panel closes is not handled here.
	/// </summary>
	private void OnDisable()
	{
		EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_MEMBER_ADDED, OnMemberAdded);
        EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_MEMBER_REMOVED, OnMemberRemoved);
        EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_UPDATED, OnAllianceUpdated);
        EventManager.Instance.removeEventListener(InGameEvent.ALLIANCE_LEVEL_UPDATE_EVENT, OnAllianceUpdated);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinSuccess);
	}

	private void OnMemberAdded(ExtentionBehaviour.CallEventArgs arg)
	{
		// Member changes matter only when the shown alliance is the player's own; a remote profile
		// is left as it was.
		if (_isInited && Globals.Instance.State.Alliance.Local.ID == _data.ID)
		{
			UpdateInfo();
			UpdateMembers();
		}
	}

	private void OnMemberRemoved(ExtentionBehaviour.CallEventArgs arg)
	{
		if (_isInited && Globals.Instance.State.Alliance.Local.ID == _data.ID)
		{
			UpdateInfo();
			UpdateMembers();
		}
	}

	private void OnAllianceUpdated(ExtentionBehaviour.CallEventArgs arg)
	{
		// Refreshes header, buttons and progress bar only; the member table is left untouched.
		if (_isInited && Globals.Instance.State.Alliance.Local.ID == _data.ID)
		{
			UpdateInfo();
		}
	}

	public void Init(bool local = true)
	{
		_isInited = true;
		
		// local true shows the player's own alliance, false the Remote record.
		_data = local 
			? Globals.Instance.State.Alliance.Local 
                : Globals.Instance.State.Alliance.Remote;

		if (gameObject.activeSelf)
		{
			UpdateInfo();
            UpdateMembers ();
		}
	}

	/// <summary>
	/// Rows are reused by index, so after sorting cell i always shows the i-th member of the sorted
	/// copy.
	/// </summary>
	private void UpdateMembers()
	{
		bool needReposition = false;

		var grid = _grid.transform;
		int dif = grid.childCount - _data.Members.Count;
		// Destroy takes effect at the end of the frame, so childCount stays fixed here and
		// childCount - i walks back over the last dif children; e.g. 12 children and 10 members
		// destroy children 11 and 10. The fill loop below touches only the first 10.
		if (dif > 0)
		{				
			for (int i = 1; i <= dif; i++)
			{
				Destroy(grid.GetChild(grid.childCount - i).gameObject);
			}
			needReposition = true;
		}
		else if (dif < 0)
		{
			for (int i = 0; i < Mathf.Abs(dif); i++)
			{
				SelravexUtils.AddChild<AllianceProfileUserCell>(_grid.gameObject, GlobalVars.AllianceProfileUserCellPath);
			}
			needReposition = true;
		}

        // Sorting a copy leaves _data.Members in its own order.
        List<CommonUserInfo> DataToSort = new List<CommonUserInfo>(_data.Members);

        DataToSort.Sort(ComparDelegat);

        int PosY = 0;
        int   TargetCellIndex = 0;
        UIWidget TargetWidget = null;

        AllianceProfileUserCell cell;
        for (int i = 0; i < DataToSort.Count; i++)
        {
            cell = grid.GetChild(i).GetComponent<AllianceProfileUserCell>();
            cell.Data = DataToSort[i];
            
            // Finds the local player's row. PosY becomes one cell height unless the row is first
            // or among the last two; e.g. with 10 members index 7 gets cellHeight, while 8, 9 and
            // 0 keep 0.
            if (cell.Data.PlayerId == SFSllxll.Instance.UserData.UserID)
            {
                TargetCellIndex = i;
                TargetWidget = cell.GetComponent<UISprite>();
                if (i < DataToSort.Count - 2)
                {
                    PosY = (int)_grid.cellHeight;    
                }
                if (i < 1)
                {
                    PosY = 0;
                }
            }

            // The setter already drew the stored rating, so the filter's value is written into the
            // object the cell holds, and Refresh below redraws the labels with it.
            switch (_currentFilter)
            {
                case Filters.All:
                    cell.Data.Rating = DataToSort[i].Rating; 
                    break;
                case Filters.Today:
                    cell.Data.Rating = DataToSort[i].RatingToday; 
                    break;
                case Filters.Yesterday:
                    cell.Data.Rating = DataToSort[i].RatingYesterday; 
                    break;
                case Filters.LastSeason:
                    cell.Data.Rating = DataToSort[i].RatingLastSeason;
                    break;
                default:
                    break;
            }

            cell.Refresh();
            // Rank is 1-based; ranks 1 to 3 get a medal background.
            cell.Index = i + 1;
        }
        
        // Only needed when rows were added or removed; reused rows keep their places.
        if (needReposition)
		{
            _grid.Reposition();
		}

        if (_scroll.shouldMoveVertically)
        {
            _scroll.UpdatePosition();
        }
        else
        {
            _scroll.ResetPosition();
        }


        // A player row past index 4 is scrolled toward with offset 0.5. Otherwise, if there are
        // more than 4 rows, the view scrolls to the first row with offset 0. A player missing from
        // the list leaves TargetCellIndex at 0 and takes that second path.
        if (TargetCellIndex > 4)
        {
            StartCoroutine(ScrollTableIfNeeded(TargetWidget, PosY, 0.5f));
        }
        else if (DataToSort.Count > 4)
        {
            TargetWidget = grid.GetChild(0).GetComponent<UISprite>();
            if (TargetWidget != null)
            {
                StartCoroutine(ScrollTableIfNeeded(TargetWidget, PosY, 0));
            }
        }
	}
	
    /// <summary>
    /// Toggles the bottom block, the filter tabs and the union points box, and switches the scroll
    /// panel's bottom and top anchor offsets between two fixed pairs; the anchors are then
    /// recomputed so the new offsets apply.
    /// </summary>
    private void EnabelFullInfo(bool enabel)
    {
        _allianceBottomContent.SetActive(enabel);
        _tableFilter.gameObject.SetActive(enabel);
        _UnionPointsConteiner.SetActive(enabel);

        if (enabel)
        {
            _scroll.panel.bottomAnchor.absolute = 202;
            _scroll.panel.topAnchor.absolute = -430;
        }
        else
        {
            _scroll.panel.bottomAnchor.absolute = 2;
            _scroll.panel.topAnchor.absolute = -306;
        }

        _scroll.panel.UpdateAnchors();
        Utils.UpdateAnchors(_scroll.transform.parent.gameObject);
    }

    private IEnumerator ScrollTableIfNeeded(UIWidget playerCell, int ScrollY, float offset = 0.5f)
    {
        // Yields one frame, so bounds are read after the Destroy calls made in UpdateMembers have
        // removed surplus rows.
        yield return null;

        if (playerCell == null)
        {
            Debug.LogWarning("playerCell == null   ScrollTableIfNeeded cansel!!!");
            yield break;
        }

        var bounds = playerCell.CalculateBounds(_scroll.transform);        
        Vector3 newPos = _scroll.transform.localPosition;

        // offset scales how much of the clip height w is subtracted (0.5 takes half, 0 none), and
        // the clip centre y is added; the softness added here is taken off again on the next line,
        // where ScrollY adds the extra cell height.
        newPos.y = -bounds.min.y - _scroll.panel.baseClipRegion.w * offset + _scroll.panel.baseClipRegion.y + _scroll.panel.clipSoftness.y;
              
        newPos.y += ScrollY - _scroll.panel.clipSoftness.y;

        // Moves of 10 units or less are ignored; larger ones are animated by SpringPanel with
        // strength 10.
        if (Mathf.Abs(_scroll.transform.localPosition.y - newPos.y) > 10)
        {
            SpringPanel.Begin(_scroll.gameObject, newPos, 10f);
        }        
    } 

	private void UpdateInfo()
	{
		// Resets buttons and notices to a neutral state, then configures three cases: a pending
		// request to the own alliance, membership in it, or another alliance that is full, out of
		// reach by manager level, or joinable. The shared header and progress bar are filled last.
		_JoinButton.gameObject.SetActive(false);

		_logo.LogoType = _data.Emblem.Type;
		_logo.SetColor(0, _data.Emblem.BackgroundColor);
		_logo.SetColor(1, _data.Emblem.PrimaryColor);
		_logo.SetColor(2, _data.Emblem.SecondaryColor);
		_actionButton.gameObject.SetActive(true);
		_actionButton.Type = ButtonType.DialogBlue;
		_allianceFull.gameObject.SetActive(false);
		_needMgrLevel.gameObject.SetActive(false);
		_allianceMotto.text = _data.Motto;

		AllianceManager am = Globals.Instance.State.Alliance;

		_actionButton.ButtonEnabled = true;
        _UnionPointsConteiner.SetActive(false);
		// Click handlers are added on every refresh; removing the ones for the other paths keeps
		// a single action bound.
		EventDelegate.Remove(_actionButton.Button.onClick, LeaveFromAlliance);
		if (am.Local.ID == _data.ID)
		{
			EventDelegate.Remove(_actionButton.Button.onClick, JoinToAlliance);

			// Pending request: both buttons read cancel_approve, the reduced layout is shown, and
			// the action button cancels through LeaveFromAlliance, which skips confirmation while
			// WaitingForApprove.
			if (am.Local.WaitingForApprove)
			{
				_LeaveButton.SetActive(false);
				_JoinButton.Type = ButtonType.DialogBlue;
				_JoinButton.Label.Alias = "cancel_approve";
				_JoinButton.gameObject.SetActive(true);
				_actionButton.Label.Alias = "cancel_approve";
				EnabelFullInfo(false);
				EventDelegate.Add(_actionButton.Button.onClick, LeaveFromAlliance);	
			}
			else
			{	
                _UnionPointsConteiner.SetActive(true);
                EnabelFullInfo(true);
				_actionButton.Type = ButtonType.DialogGreen;
				// Play is disabled while the player is in a PvP tournament.
				_actionButton.ButtonEnabled = !Globals.Instance.State.PvPTournamentManager.IsInTournament;
				_actionButton.Label.Alias = "play";
				_LeaveButton.SetActive(true);
				EventDelegate.Add(_actionButton.Button.onClick, OnPlayButton);	
			}

			// The owner gets no leave button, whatever the branch above set.
			if (Globals.Instance.State.Alliance.Role == eAllianceRoles.E_OWNER)
			{
				_LeaveButton.SetActive(false);
			}
		}
		else
		{
			_LeaveButton.SetActive(false);
            EnabelFullInfo(false);
			_mgrLevel.text = _data.MinManagerLevel.ToString();

			// A full alliance is checked before manager level, so at most one of the two notices
			// appears.
			if(_data.Members.Count >= Globals.Instance.Parms.AllianceParam.MaxMembers(_data.Level))
			{	
				_actionButton.gameObject.SetActive(false);
				_allianceFull.gameObject.SetActive(true);	
			}
			else if(_data.MinManagerLevel > Globals.Instance.State.ManagerLevel)
			{
				_actionButton.gameObject.SetActive(false);
				_needMgrLevel.gameObject.SetActive(true);
				_mgrLevel.text = _data.MinManagerLevel.ToString();
			}
			else
			{
				_actionButton.Label.Alias = "join_the_guild";
				_actionButton.Type = ButtonType.DialogGreen;

				_JoinButton.gameObject.SetActive(true);
				// Removes OnPlayButton so that a handler left over from showing the own alliance
				// does not also fire.
				EventDelegate.Remove(_actionButton.Button.onClick, OnPlayButton);
				EventDelegate.Add(_actionButton.Button.onClick, JoinToAlliance);	
			}
		}

        _flag.CountryID = _data.CountryID;   
		_title.text = _data.Title;
		_level.text = _data.Level.ToString();
		_members.text = _data.Members.Count + "/" + Globals.Instance.Parms.AllianceParam.MaxMembers(_data.Level);
		_rating.text = _data.Points.ToString();
		
		_playerUPCount.text = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_UNION_POINTS).ToString();

		int max = Globals.Instance.Parms.AllianceParam.MaxPoints(_data.Level);

		// The bar runs from the previous level's point threshold to this level's; e.g. thresholds
		// 2000 and 5000 with 3200 points put it 1200 of 3000 along and print 3200/5000.
		_levelProgressBar.StartValue = Globals.Instance.Parms.AllianceParam.MaxPoints(_data.Level - 1);
		_levelProgressBar.EndValue = max;
		_levelProgressBar.CurrentValue = _data.Points;

		// When MaxPoints gives zero or less, the bar is forced full (0 to 1 at 1) and the text
		// shows the points alone.
		if(max > 0)
		{
			_barCount.text = string.Format("{0}/{1}" 
			                                 , _data.Points
			                                 , Globals.Instance.Parms.AllianceParam.MaxPoints(_data.Level));
		}
		else
		{
			_levelProgressBar.StartValue = 0f;
			_levelProgressBar.EndValue = 1f;
			_levelProgressBar.CurrentValue = 1;
			_barCount.text = string.Format("{0}", _data.Points);
		}
	}

    /// <summary>
    /// Вступление в гильдию.
    /// </summary>
    public void JoinToAlliance()
    {
        AllianceManager alliance = Globals.Instance.State.Alliance;
        // Refuses when the player already has an alliance record, naming it in the message.
        // Otherwise it subscribes before sending the request, so an acceptance raised during the
        // call is still caught.
        if (alliance.Local.IsInited)
        {
            if (alliance.Local.WaitingForApprove)
            {
                MessageDialog mDialog = Utils.ShowMessageDialog(string.Empty, "alliance_already_waiting_approve", true, true, true, "ok");
                mDialog.Label.Format(alliance.Local.Title);
            }
            else
            {
                MessageDialog mDialog = Utils.ShowMessageDialog(string.Empty, "alliance_already_join", true, true, true, "ok");
                mDialog.Label.Format(alliance.Local.Title);
            }

            // Выдать сообщение о невозможности вступления.
            return;
        }

        EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinSuccess);
        Globals.Instance.State.Alliance.JoinToAlliance(_data.ID);
    }

    /// <summary>
    /// Событие об успешном вступлении в гильдию.
    /// </summary>
    /// <param name="arg">Аргументы события.</param>
    private void OnJoinSuccess(ExtentionBehaviour.CallEventArgs arg)
    {
        // One-shot: removed on first success; OnDisable removes it if the panel closes first.
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinSuccess);

        // Снятие блокировки с окна, дабы сообщение стало кликабельным.
        UIRoot11x11.MountingInProcess = false;

        MessageDialog mDialog = Utils.ShowMessageDialog(string.Empty, "join_message", true, true, true, "ok");
        mDialog.Label.Format(_data.Title);
    }
	
	public void LeaveFromAlliance()
	{
		AllianceManager am = Globals.Instance.State.Alliance;
		
		// A member must confirm in a dialog with an uppercased leave button; a pending request is
		// cancelled at once.
		if (!am.Local.WaitingForApprove)
		{
			Utils.ShowMessageDialogNotLocalized(_data.Title
			                                      , Localization.Get("leave_alliance_msg").String
			                                      , true
			                                      , true
			                                      , Localization.Get("leave_alliance").String.ToUpper()
			                                      , delegate ()
                                                    {
                                                        Globals.Instance.State.Alliance.LeaveFromAlliance();
                                                    });
		}
		else
		{
            am.LeaveFromAlliance();
		}
	}

	public void OnPlayButton()
	{
		// && binds tighter than ?:, so MC_LEAGUE_OPEN is passed only when the league is available
		// and IsPvPMulct is false; otherwise null.
		GameManager.Instance.SetState(eGameState.E_MATCH_CENTRE, 
		                        Globals.Instance.IsPvPLeagueAvailable() 
        // Если игрок - портянка, то Лига должна быть заблокирована
            && !Globals.Instance.State.LeagueManager.IsPvPMulct           
		                        ? (object)eMCState.MC_LEAGUE_OPEN
		                        : null 
		                        , true);
	}

	/// <summary>
	/// Both this and OnRatingBtnClick only show a coming-soon dialog.
	/// </summary>
	public void OnLvlUpBtnClick()
	{
		Utils.ShowComingSoonDialog(true);
	}

	public void OnRatingBtnClick()
	{
		Utils.ShowComingSoonDialog(true);
	}
	
	public void OnTopButtonClick()
	{
		AllianceManager am = Globals.Instance.State.Alliance;
		
		// Own alliance: cancels a pending request without confirmation and does nothing for a
		// member. Other alliance: joins, with JoinToAlliance's checks.
		if (am.Local.ID == _data.ID)
		{
			if (am.Local.WaitingForApprove)
			{
				// Отмена запроса на вступление.
				Globals.Instance.State.Alliance.LeaveFromAlliance();
			}
		}
		else
		{
			// Вступление.
			JoinToAlliance();
		}
	}

    private void OnTabSelect(Enum param)
    {
        // The cast expects one of the Filters values registered in Awake.
        Filters selected = (Filters)param;

        switch (selected)
        {
            case Filters.All:
                ComparDelegat = new CommonUserInfo.ComparByAllDays();
                break;
            case Filters.Today:
                ComparDelegat = new CommonUserInfo.ComparByToday();
                break;
           case Filters.Yesterday:
                ComparDelegat = new CommonUserInfo.ComparByYesterday();
                break;
            case Filters.LastSeason:
                ComparDelegat = new CommonUserInfo.ComparByLastSeason();
                break;
            // An unlisted value keeps the previous comparer but still becomes _currentFilter.
            default:
                break;
        }

        _currentFilter = selected;
        // Rebuilding re-sorts the rows and rewrites each rating for the new filter.
        UpdateMembers ();
    }
}

/*
 * Fills the join dialog's scrolling grid with alliance cells, loaded page by page or by a title
 * search. A request adds a spinner cell, disables the search button and sets
 * _allianceListRequested. The list-received event removes the spinner and adds one
 * JoinAllianceCell per returned alliance. While not searching, Update asks for the next page when
 * the player scrolls near the end. Replies are held so the spinner shows for at least one second.
 * A search cancelled while its reply is pending drops that reply and restarts paging from page 1.
 */
using UnityEngine;


using common;
using selrizo;
using Selravex.UI;
using Mobile11x11;
using Selravex;

public class JoinAllianceContent : MonoBehaviour
{
	[SerializeField]
	private GameObject				_allianceList;
	[SerializeField]
	private UIGrid					_allianceGrid;

	[SerializeField]
	private UIInput					_searchInput;

	[SerializeField]
	private SelravexUIScrollView		_allianceScroll;
	[SerializeField]
	private DialogButtonCreator		_searchButtonCreator;

	/// <summary>
	/// Spinner cell while a request is pending; null after a reply is handled.
	/// </summary>
	protected GameObject			_allianceLoader;
	/// <summary>
	/// Last requested page. It starts at 0, so the first request asks for page 1.
	/// </summary>
	protected int					_alliancePage;
	protected bool					_allianceListRequested;
	/// <summary>
	/// Time of the last request, used to keep the spinner up for at least one second.
	/// </summary>
	protected float					_allianceTime;
	protected BoxCollider			_searchBtnCollider;

	protected bool					_isSearch;
	/// <summary>
	/// Set by OnCancelSearchClick when a search reply is still on its way.
	/// </summary>
	protected bool					_reloadOnReply;

	/// <summary>
	/// Saved in Start so ResetContent can put the scroll view back at its start.
	/// </summary>
	protected Vector3				_scrollDefaultPos;
	protected Vector3				_scrollDefaultOffset;
	
	void Awake()
	{
		// Only the button's collider is kept; it blocks search presses while a request is pending.
		_searchBtnCollider				= _searchButtonCreator.CreateButton().GetComponent<BoxCollider>();
		_searchButtonCreator		= null;
	}
	
	void Start()
	{
		_scrollDefaultPos			= _allianceScroll.transform.localPosition;
		_scrollDefaultOffset		= _allianceScroll.panel.clipOffset;

		EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_LIST_WAS_RECIEVED, ReciveAlliance);
		LoadNextAlliancePage();
	}
	
	void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.SFS_ALLIANCE_LIST_WAS_RECIEVED, ReciveAlliance);
	}
	
	void ReciveAlliance(ExtentionBehaviour.CallEventArgs arg = null)
	{
		// For example, a reply 0.3 s after the request gives diff 0.3, so the coroutine waits 0.7
		// s and calls this again.
		var diff		= Time.time - _allianceTime;
		
		if(diff < 1)
		{
			StartCoroutine(DelayRecive(1 - diff));
			return;
		}
		
		_searchBtnCollider.enabled	= true;
		_allianceListRequested		= false;
		// Destroy takes effect at the end of the frame, so the spinner is detached first to keep
		// Reposition from laying it out.
		_allianceLoader.transform.parent	= null;
		Destroy(_allianceLoader);
		_allianceLoader = null;
		
		// A search was cancelled while its reply was pending; that reply is dropped and the list
		// starts again from page 1.
		if(_reloadOnReply)
		{
			_reloadOnReply			= false;
			LoadNextAlliancePage();
			return;
		}
		
		// LastListAlliances holds the latest reply, whether it came from a page or a search.
		foreach (AllianceInfo it in Globals.Instance.State.Alliance.LastListAlliances)
		{
			var cell 				= SelravexUtils.AddChild<JoinAllianceCell>(_allianceGrid.gameObject, GlobalVars.JoinAllianceCell);
			cell.Data				= it;
		}
		
		if (Globals.Instance.State.Alliance.LastListAlliances.Count == 0)
			_alliancePage--;

		_allianceGrid.Reposition();
		
		// When the content fits the panel, the scroll view is reset so a short list sits at its
		// start.
		if (!_allianceScroll.shouldMoveVertically)
			_allianceScroll.ResetPosition();
	}
	
	System.Collections.IEnumerator DelayRecive(float time)
	{
		yield return new WaitForSeconds(time);
		ReciveAlliance();
	}

	void Update()
	{
		// Paging runs only for the normal list; a search asks for a single page.
		if(_allianceList.activeSelf && !_allianceListRequested && !_isSearch)
		{
			var offset	= _allianceScroll.panel.CalculateConstrainOffset(_allianceScroll.bounds.min, _allianceScroll.bounds.max);

			// Loads the next page once the vertical constrain offset drops below -0.95 × Bottom;
			// with Bottom 200, that is below -190.
			if (offset.y < -_allianceScroll.Bottom * .95f)
				LoadNextAlliancePage();
		}
	}
	
	void LoadNextAlliancePage()
	{
		if(_allianceListRequested)
			return;
		
		_searchBtnCollider.enabled	= false;
		_allianceListRequested		= true;
		_allianceLoader				= SelravexUtils.AddChild(_allianceGrid.gameObject, GlobalVars.LoadingCell);
		_allianceGrid.Reposition();

		// Incremented before the request, so the counter names the page being asked for.
		++_alliancePage;
		
		SFSllxll.Instance.GetAllianceList(_alliancePage, SortOrder.ASC, AllianceSortProperty.creation_date);
		
		_allianceTime				= Time.time;
	}
	
	public void OnSearchClick()
	{
		// Trimmed first, so whitespace counts as empty, and an empty search ends an active one.
		_searchInput.value			= _searchInput.value.Trim();
		
		if(string.IsNullOrEmpty(_searchInput.value))
		{
			if(_isSearch)
				OnCancelSearchClick();

			return;
		}

		_isSearch					= true;
		
		_searchBtnCollider.enabled	= false;
		// Marks a request pending, so Update and LoadNextAlliancePage send nothing while the
		// search runs.
		_allianceListRequested		= true;
		ResetContent();
		ResetContent();
		_allianceLoader				= SelravexUtils.AddChild(_allianceGrid.gameObject, GlobalVars.LoadingCell);
		_allianceGrid.Reposition();

		// A search asks for page 1 only and leaves _alliancePage untouched.
		SFSllxll.Instance.GetAllianceListByTitle(1, _searchInput.value, SortOrder.ASC, AllianceSortProperty.creation_date);
		
		_allianceTime				= Time.time;
	}
	
	public void OnCancelSearchClick()
	{
		_searchInput.value			= string.Empty;

		if(!_isSearch)
			return;

		_isSearch					= false;
		ResetContent();
		// Reset so the next load asks for page 1.
		_alliancePage				= 0;
		// ResetContent destroyed the spinner too. If a reply is still pending, a new spinner is
		// added and that reply is flagged to be dropped.
		if(_allianceListRequested)
		{
			_allianceLoader			= SelravexUtils.AddChild(_allianceGrid.gameObject, GlobalVars.LoadingCell);
			_allianceGrid.Reposition();
			_reloadOnReply			= true;
			return;
		}
		LoadNextAlliancePage();
	}

	void ResetContent()
	{
		// Destroys every grid child, including any spinner, then returns the grid and scroll view
		// to their saved start positions.
		var content					= _allianceGrid.transform;
		
		for(var i = 0; i < content.childCount; i++)
			Destroy(content.GetChild(i).gameObject);
		
		_allianceGrid.transform.localPosition		= Vector3.zero;
		_allianceScroll.transform.localPosition 	= _scrollDefaultPos;
		_allianceScroll.panel.clipOffset			= _scrollDefaultOffset;
	}
}

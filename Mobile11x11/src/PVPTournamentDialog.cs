/*
 * Shows a PvP tournament in a dialog and ties its closing to the tournament manager. Show mounts
 * the dialog and hands the tournament to its content once. Awake checks the league season
 * immediately and again whenever the season-end event fires, each time waiting until mounting is
 * safe. The back button is hidden while a started tournament is unfinished, and closing after the
 * content reports it finished ends it in the manager.
 */
using System.Collections;
using System.Collections.Generic;
using selrizo.pvp;
using Mobile11x11;
using UnityEngine;

public class PVPTournamentDialog : WorldTourDialog
{
	private const int titleFlagPad = 50;

	private PVPTournamentContent _tournamentContent;

	private bool _isInited;

	public PVPTournamentDialog()
	{
	}

	/// <summary>
	/// Returns the mounted dialog, possibly null; Init runs only when both the dialog and the
	/// tournament exist.
	/// </summary>
	public static PVPTournamentDialog Show(PVPTournamentData tournament)
	{
		PVPTournamentDialog dialog = SelravexUIRoot.Instance.Mount<PVPTournamentDialog>("pvp_tournament_dialog", null);
		if (dialog != null && tournament != null)
		{
			dialog.Init(tournament);
		}
		return dialog;
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		infoMenuAlias.Add("menu_pvp_tournament");
		_tournamentContent = AddContent<PVPTournamentContent>(GlobalVars.PVPTournamentContentPath);
		openSound = null;
		OnLeagueSeasonChange();
		EventManager.Instance.addEventListener(InGameEvent.SFS_PVP_SEASON_END, OnLeagueSeasonChange);
	}

	protected override void OnScreenResize()
	{
		base.OnScreenResize();
		if (_tournamentContent)
		{
			_tournamentContent.OnScreenResize();
		}
	}

	protected override void Start()
	{
		base.Start();
	}

	protected void OnLeagueSeasonChange(ExtentionBehaviour.CallEventArgs args = null)
	{
		StartCoroutine(CheckLeagueSeasonCoroutine());
	}

	protected IEnumerator CheckLeagueSeasonCoroutine()
	{
		yield return new WaitUntil(IsSafeForMount);
		CheckLeagueSeason();
	}

	private void CheckLeagueSeason()
	{
		GameApp.Instance.StartCoroutineInstance(Singleton<Globals>.Instance.State.LeagueManager);
	}

	/// <summary>
	/// Only the first call takes effect; later tournaments are ignored.
	/// </summary>
	private void Init(PVPTournamentData tour)
	{
		if (!_isInited)
		{
			Title = tour.Parm.NameAlias;
			_tournamentContent.Init(this, tour);
			_isInited = true;
		}
	}

	protected override void OnRefresh()
	{
		base.OnRefresh();
		if (Singleton<Globals>.Instance.State.PvPTournamentManager.TourIsStarted && !_tournamentContent.IsTournamentFinished)
		{
			((Component)dialogScript.BackBtn).gameObject.SetActive(false);
		}
	}

	protected override void OnShow()
	{
		base.OnShow();
		_tournamentContent.CheckTournamentFinish();
	}

	/// <summary>
	/// Ends the tournament before the base destroys the dialog.
	/// </summary>
	public override void DestroyDialog(GameObject go = null)
	{
		if (_tournamentContent.IsTournamentFinished)
		{
			Singleton<Globals>.Instance.State.PvPTournamentManager.EndTournament();
		}
		base.DestroyDialog(go);
	}

	/// <summary>
	/// Removes the listener added in Awake, so season-end events no longer reach the destroyed
	/// dialog.
	/// </summary>
	protected override void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.SFS_PVP_SEASON_END, OnLeagueSeasonChange);
		base.OnDestroy();
	}
}

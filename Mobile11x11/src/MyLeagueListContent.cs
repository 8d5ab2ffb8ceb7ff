/*
 * Drives the player's league tab. It shows either the ranked member list or, for a player not yet
 * placed, a placeholder that advances the PVP tutorial. Awake wires the play buttons, the info
 * icons and the global timer, and OnDestroy unhooks the timer and icons. InitLeagueInfo fills the
 * grid and headline labels, then starts a coroutine that scrolls toward the local player's row.
 * The scroll uses the extra offset stored while the rows were built.
 */
using System.Collections;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class MyLeagueListContent : MonoBehaviour
{
	public SelravexUIScrollView scrollView;

	public UIGrid grid;

	[Header("League Icon")]
	public UISprite leagueIcon;

	public UILabel divisionLabel;

	[Header("League")]
	public SelravexUILabel leagueNameLabel;

	public SelravexUILabel leaguePointsLabel;

	public UISprite leagueInfoIcon;

	[Header("Time")]
	public SelravexUILabel timeLabel;

	public UISprite currentLeagueInfoIcon;

	[Header("Misc")]
	public UIButton playBtn;

	public UIButton playBtn2;

	public SelravexUILabel helpLabel;

	public GameObject playersListContent;

	public GameObject notInitLeagueContent;

	public Color selectColor;

	/// <summary>
	/// Extra scroll in pixels that keeps rows below the local player in view. It stays 0 when the
	/// player is in the last row.
	/// </summary>
	private int aditionalScrollY;

	/// <summary>
	/// Write-only; the value is formatted as time text and dropped while the label is inactive.
	/// </summary>
	private long TimeSeconds
	{
		set
		{
			if (timeLabel.gameObject.activeInHierarchy)
			{
				Utils.FormatTime(value, timeLabel, "time", true, null, false, 2);
			}
		}
	}

	public void Awake()
	{
		EventDelegate.Add(playBtn.onClick, OnPlayBtnClick);
		EventDelegate.Add(playBtn2.onClick, OnPlayBtnClick);
		SelectContent();
		GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
		UIEventListener.Get(leagueInfoIcon.gameObject).onClick += OnLeagueInfoClick;
		UIEventListener.Get(currentLeagueInfoIcon.gameObject).onClick += OnCurrentLeagueInfoClick;
		// Called once directly so the time shows before the first timer tick.
		OnTimerTick(null);
	}

	private void OnDestroy()
	{
		GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
		UIEventListener.Get(leagueInfoIcon.gameObject).onClick -= OnLeagueInfoClick;
		UIEventListener.Get(currentLeagueInfoIcon.gameObject).onClick -= OnCurrentLeagueInfoClick;
	}

	private void OnLeagueInfoClick(GameObject go)
	{
		LeagueInfoDialog.Show();
	}

	private void OnCurrentLeagueInfoClick(GameObject go)
	{
		CurrentLeagueInfoDialog.Show();
	}

	public void InitLeagueInfo()
	{
		LeagueManager leagueManager = Singleton<Globals>.Instance.State.LeagueManager;
		GameObject gameObject = grid.gameObject;
		UIWidget playerCell = null;
		// Each member gets a 1-based rank. SetData returns true only for the local user, whose
		// cell is kept for scrolling.
		for (int i = 0; i < leagueManager.CurrentLeagueMembers.Count; i++)
		{
			MyLeagueUserCell myLeagueUserCell = SelravexUtils.AddChild<MyLeagueUserCell>(gameObject, GlobalVars.MyLeagueUserCellPath);
			if (myLeagueUserCell.SetData(leagueManager.CurrentLeagueMembers[i], i + 1, selectColor))
			{
				playerCell = myLeagueUserCell.GetComponent<UISprite>();
				// With 10 members, a player at i 0 to 7 gets two cell heights of extra scroll and
				// a player at i = 8 gets one.
				if (i < leagueManager.CurrentLeagueMembers.Count - 2)
				{
					aditionalScrollY = (int)(grid.cellHeight * 2f);
				}
				if (i == leagueManager.CurrentLeagueMembers.Count - 2)
				{
					aditionalScrollY = (int)grid.cellHeight;
				}
			}
		}
		grid.Reposition();
		scrollView.ResetPosition();
		leagueNameLabel.Alias = leagueManager.CurrentLeagueParam.NameAlias;
		// Without a next league, points show alone; otherwise as "current/required", for example
		// "120/300".
		if (leagueManager.NextLeagueParam != null)
		{
			leaguePointsLabel.text = string.Format("{0}/{1}", leagueManager.CurrentPoints, leagueManager.MinimumPointsForNextLeague);
		}
		else
		{
			leaguePointsLabel.text = leagueManager.CurrentPoints.ToString();
		}
		EventDelegate.Add(playBtn.onClick, OnPlayBtnClick);
		EventDelegate.Add(playBtn2.onClick, OnPlayBtnClick);
		StartCoroutine(ScrollTableIfNeeded(playerCell));
		leagueIcon.spriteName = "cup-" + leagueManager.CurrentLeague;
		// Division level 2 shows "II".
		divisionLabel.text = new string('I', leagueManager.CurrentDivisionLevel);
	}

	public void SelectContent()
	{
		LeagueManager leagueManager = Singleton<Globals>.Instance.State.LeagueManager;
		if (leagueManager.IsInitialized)
		{
			playersListContent.SetActive(true);
			notInitLeagueContent.SetActive(false);
			// In league 1 a help line is shown, and the scroll panel's top anchor drops to -110 to
			// make room for it; other leagues use -5. The anchors are then refreshed and a
			// position reset is forced.
			if (leagueManager.CurrentLeague == 1)
			{
				helpLabel.gameObject.SetActive(true);
				helpLabel.Format(new object[2] { "Cup", leagueManager.MinimumPointsForNextLeague });
				scrollView.GetComponent<UIPanel>().topAnchor.Set(1f, -110f);
				Utils.UpdateAnchors(scrollView.gameObject);
				scrollView.ForceResetPosition = true;
			}
			else
			{
				scrollView.GetComponent<UIPanel>().topAnchor.Set(1f, -5f);
				Utils.UpdateAnchors(scrollView.gameObject);
				scrollView.ForceResetPosition = true;
			}
			return;
		}
		playersListContent.SetActive(false);
		notInitLeagueContent.SetActive(true);
		TutorialChain tutorialChain = MonoBehaviourSingleton<TutorialController>.Instance.ChainForType(eTutorChain.PVP);
		TutorialStep currentStep = tutorialChain.GetCurrentStep();
		MonoBehaviourSingleton<TutorialController>.Instance.IsFirstStep();
		// If the PVP tutorial chain is not finished and sits on its first step, it is made active
		// and advanced two steps.
		if (!tutorialChain.Done && tutorialChain.IsFirst(currentStep))
		{
			tutorialChain.Active = true;
			tutorialChain.CurrentStepDone();
			tutorialChain.CurrentStepDone();
		}
	}

	private IEnumerator ScrollTableIfNeeded(UIWidget playerCell)
	{
		// Waits one frame so the grid layout and widget bounds are settled before measuring.
		yield return null;
		if (playerCell == null)
		{
			Debug.LogWarning("playerCell == null   ScrollTableIfNeeded cansel!!!");
			yield break;
		}
		Bounds bounds = playerCell.CalculateBounds(scrollView.transform);
		Vector3 newPos = scrollView.transform.localPosition;
		// This places the bottom of the player's row at the bottom of the clip region. The panel's
		// clip height is halved and its clip centre and vertical softness are added.
		newPos.y = (0f - bounds.min.y) - scrollView.panel.baseClipRegion.w * 0.5f + scrollView.panel.baseClipRegion.y + scrollView.panel.clipSoftness.y;
		newPos.y += aditionalScrollY;
		// Rows within three cell heights of the top need no scroll; otherwise a spring of strength
		// 10 moves the panel.
		if (newPos.y > grid.cellHeight * 3f)
		{
			SpringPanel.Begin(scrollView.gameObject, newPos, 10f);
		}
	}

	private void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		TimeSeconds = Singleton<Globals>.Instance.State.LeagueManager.TimeLeft;
		if (Singleton<Globals>.Instance.State.LeagueManager.TimeLeft < 0)
		{
			Debug.LogWarning(string.Format("League Time Left is less than zero. EndTime: {0} ServerTime: {1}", Singleton<Globals>.Instance.State.LeagueManager.EndDate, Singleton<Globals>.Instance.TimeInfo.ServerTime));
		}
	}

	private void OnPlayBtnClick()
	{
		if (GameManager.Instance.CurrentState.state == eGameState.E_MATCH_CENTRE)
		{
			// Only from the match centre is the league-open marker written into the current
			// state's data before switching.
			GameManager.Instance.CurrentState.data = eMCState.MC_LEAGUE_OPEN;
		}
		else
		{
			Debug.LogWarning("CURRENT STATE IS NOT E_MATCH_CENTRE");
		}
		MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1f);
		GameManager.Instance.SetState(eGameState.E_PVP_LEAGUE, null, true, null);
	}
}

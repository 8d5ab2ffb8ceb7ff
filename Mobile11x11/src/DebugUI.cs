using System.Collections;
using Mobile11x11;
using UnityEngine;

/// <summary>
/// The "Debug" UI module: switches that the gameplay code reads, flipped by its buttons. The
/// settings dialog's "Dbg" button shows and hides the module. The switches are static, so they
/// stay off while the module was never mounted.
/// </summary>
public class DebugUI : MonoBehaviour
{
	public UIButton debugMatchBtn;
	public UILabel debugMatchLabel;
	public UIInput debugScoreInput;
	public UIButton dontShowViewerBtn;
	public UILabel dontShowViewerLabel;
	public UIButton useBotInPvpBtn;
	public UILabel useBotInPvpLabel;
	public UIButton showPlayerInPvpBtn;
	public UILabel showPlayerInPvpLabel;

	/// <summary>
	/// A world tour or championship match is not played in the builder: the score typed in the
	/// module ("player:opponent") is its result.
	/// </summary>
	public static bool IsDebugMatch { get; private set; }

	/// <summary>
	/// A debug match ends without the match viewer.
	/// </summary>
	public static bool DontShowViewer { get; private set; }

	/// <summary>
	/// The PvP opponent search finds a bot after 5 seconds instead of asking the server.
	/// </summary>
	public static bool UseBotInPvp { get; private set; }

	/// <summary>
	/// The viewer shows the user's own player in PvP matches too.
	/// </summary>
	public static bool ShowPlayerInPvp { get; private set; }

	private static int _scorePlayer = 1;
	private static int _scoreOpponent;

	/// <summary>
	/// The team stands in full on the field with a goalkeeper, so a match can be played with it.
	/// </summary>
	public static bool TeamIsValid
	{
		get { return Utils.CheckTeamArrangementValidity(FieldInScheme.ValidPlayersCount); }
	}

	/// <summary>
	/// In a debug match the current match gets the debug score and true is returned; without the
	/// viewer and with a valid team the match ends on the next frame (MATCH_IS_OVER), after the
	/// caller has started to listen. Outside a debug match nothing is set and false is returned.
	/// </summary>
	public static bool SetDebugMatchResult()
	{
		if (!IsDebugMatch)
		{
			return false;
		}
		MatchKeeper match = Singleton<Globals>.Instance.State.CurrentMatch;
		match.ScorePlayer = _scorePlayer;
		match.ScoreOpponent = _scoreOpponent;
		match.PenaltyScorePlayer = -1;
		match.PenaltyScoreOpponent = -1;
		if (DontShowViewer && TeamIsValid)
		{
			GameApp.Instance.StartCoroutine(EndMatchNextFrame());
		}
		return true;
	}

	private static IEnumerator EndMatchNextFrame()
	{
		yield return null;
		EventManager.Instance.callEvent(InGameEvent.MATCH_IS_OVER);
	}

	private void Awake()
	{
		EventDelegate.Add(debugMatchBtn.onClick, () => { IsDebugMatch = !IsDebugMatch; ReadScore(); UpdateLabels(); });
		EventDelegate.Add(dontShowViewerBtn.onClick, () => { DontShowViewer = !DontShowViewer; UpdateLabels(); });
		EventDelegate.Add(useBotInPvpBtn.onClick, () => { UseBotInPvp = !UseBotInPvp; UpdateLabels(); });
		EventDelegate.Add(showPlayerInPvpBtn.onClick, () => { ShowPlayerInPvp = !ShowPlayerInPvp; UpdateLabels(); });
		debugScoreInput.value = _scorePlayer + ":" + _scoreOpponent;
		UpdateLabels();
		gameObject.SetActive(Singleton<Globals>.Instance.IsDebug);
	}

	/// <summary>
	/// Keeps the last good score when the input is not "number:number".
	/// </summary>
	private void ReadScore()
	{
		string[] parts = debugScoreInput.value.Split(':');
		int player, opponent;
		if (parts.Length == 2 && int.TryParse(parts[0], out player) && int.TryParse(parts[1], out opponent))
		{
			_scorePlayer = player;
			_scoreOpponent = opponent;
		}
	}

	private void UpdateLabels()
	{
		debugMatchLabel.text = "Debug match " + (IsDebugMatch ? "on" : "off");
		dontShowViewerLabel.text = "No viewer " + (DontShowViewer ? "on" : "off");
		useBotInPvpLabel.text = "PvP bot " + (UseBotInPvp ? "on" : "off");
		showPlayerInPvpLabel.text = "Player in PvP " + (ShowPlayerInPvp ? "on" : "off");
	}
}

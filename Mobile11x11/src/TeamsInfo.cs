/*
 * Fills a match header with both teams' names, Top11 values, VIP icons and manager levels, taken
 * either from the game state (the user's team as home, the current opponent as guest) or from two
 * replay teams. A level of zero or less hides its icon or label.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;
using ViewerReplay;

public class TeamsInfo : MonoBehaviour
{
	public UIWidget Container;
	
	public UISprite homeVipLevel;
	public UISprite guestVipLevel;
	
	public SelravexUILabel NameHome;
	public SelravexUILabel NameGuest;
	public UILabel homeManagerLevel;
	public UILabel guestManagerLevel;

	public SelravexUILabel Top11Home;
	public SelravexUILabel Top11Guest;

	public void Init()
	{
		GameState state = Singleton<Globals>.Instance.State;
		TeamInfo Home = state.Team;
		NameHome.text = Home.UIName;
		Top11Home.text = Home.LastTimeTop11.ToString();
		InitVipLevel(homeVipLevel, state.VipRank.Level);
		InitManagerLevel(homeManagerLevel, state.ManagerLevel);
		
		TeamInfo Opponent = Singleton<Globals>.Instance.State.CurrentMatch.Opponent;
		NameGuest.text = Opponent.UIName;
		Top11Guest.text = Opponent.LastTimeTop11.ToString();
		InitVipLevel(guestVipLevel, Opponent.VipLevel);
		InitManagerLevel(guestManagerLevel, Opponent.ManagerLevel);
	}
	
	public void Init(TeamForReplay Home, TeamForReplay Opponent)
	{
		// Replay names pass through GetNameWithPlayerCheck, and Top11 is read from the converted
		// team.
		NameHome.text = Utils.GetNameWithPlayerCheck(Home.TeamName);		
		Top11Home.text = Home.Convert().LastTimeTop11.ToString();
		InitVipLevel(homeVipLevel, Home.VipLevel);
		InitManagerLevel(homeManagerLevel, Home.ManagerLevel);
		
		NameGuest.text = Utils.GetNameWithPlayerCheck(Opponent.TeamName);
		Top11Guest.text = Opponent.Convert().LastTimeTop11.ToString();
		InitVipLevel(guestVipLevel, Opponent.VipLevel);
		InitManagerLevel(guestManagerLevel, Opponent.ManagerLevel);
	}
	
	/// <summary>
	/// The level number is the sprite name: level 3 selects sprite "3", and level 0 hides the icon.
	/// </summary>
	private static void InitVipLevel(UISprite vipIcon, int vip)
	{
		vipIcon.gameObject.SetActive(vip > 0);
		vipIcon.spriteName = vip.ToString();
	}
	
	private static void InitManagerLevel(UILabel label, int value)
	{
		// Hides the label's parent rather than the label itself, so the surrounding widget goes
		// too: 0 hides it, 5 shows "5".
		label.parent.gameObject.SetActive(value > 0);
		label.text = value.ToString();
	}
}
